using System;

public static class GlobalConsts
{
	/// <summary>
	/// Whole minutes from a time in milliseconds since the Unix epoch until now.
	/// </summary>
	public static long GetTimeLeftFromTimeInMinutes(long timeInMilliseconds)
	{
		return (DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - timeInMilliseconds) / 60000;
	}
}
