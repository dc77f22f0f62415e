using System;

public static class GlobalConsts
{
	/// <summary>
	/// Whole minutes from a time in milliseconds since the Unix epoch until now.
	/// </summary>
	public static long GetTimeLeftFromTimeInMinutes(long timeInMiliseconds)
	{
		return (DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - timeInMiliseconds) / 60000;
	}
}
