// Stand-in for the Unity engine's Debug class: the engine is not part of this project, so the
// warnings that the game would write to the Unity console are printed to the standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}
	}
}
