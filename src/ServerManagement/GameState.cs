using System.Collections.Generic;
using System.Linq;

namespace RoadSettlers.Scripts.ServerManagement
{
	/// <summary>
	/// State of a running game.
	/// </summary>
	public class GameState
	{
		public bool MultiplayerGame;
		public bool GoodsTokenGame;
		public bool MountainsBuildersSettlersGame;
		public Board Board;
		public int GamesAmountInSet;
		/// <summary>
		/// Milliseconds since the Unix epoch at which the game started.
		/// </summary>
		public long StartTimeInMiliseconds;
		public List<PlayerData> PlayersData = new List<PlayerData>();

		public int NumberOfPlayers
		{
			get { return PlayersData.Count; }
		}

		public int GetNumberOfHumanPlayers()
		{
			return PlayersData.Count(player => player.IsHuman);
		}
	}
}
