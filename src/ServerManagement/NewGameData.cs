using System.Collections.Generic;
using System.Linq;

namespace RoadSettlers.Scripts.ServerManagement
{
	/// <summary>
	/// Settings of a game that is started or loaded.
	/// </summary>
	public class NewGameData
	{
		public bool MultiplayerGame;
		public bool GoodTokens;
		public bool MountainsExpansionRules;
		public bool ThreeGamesSet;
		public int MapNumber;
		public List<PlayerData> PlayersData = new List<PlayerData>();

		public int GetHumanPlayersCount()
		{
			return PlayersData.Count(player => player.IsHuman);
		}
	}
}
