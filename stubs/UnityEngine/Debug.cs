// Stand-in for UnityEngine.Debug (Unity engine): logs go to the console and are kept for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		public static readonly List<string> logs = new List<string> ();

		public static void Log (object message)
		{
			logs.Add (message + string.Empty);
			System.Console.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Log (message);
		}

		public static void DrawRay (Vector3 start, Vector3 dir, Color color)
		{
		}
	}
}
