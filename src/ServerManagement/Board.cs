/*
 * Board of a running game, holding its maps in order.
 */
using System.Collections.Generic;

namespace RoadSettlers.Scripts.ServerManagement
{
	public class Board
	{
		public List<Map> Maps = new List<Map>();
	}
}
