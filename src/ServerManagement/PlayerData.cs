namespace RoadSettlers.Scripts.ServerManagement
{
	/// <summary>
	/// One player of a game, played by a human or by the computer.
	/// </summary>
	public class PlayerData
	{
		public bool IsHuman;
	}
}
