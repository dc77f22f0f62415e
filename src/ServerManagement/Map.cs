/*
 * One map of a board; only its prefab number is held.
 */
namespace RoadSettlers.Scripts.ServerManagement
{
	public class Map
	{
		public int MapPrefabNumber;
	}
}
