// Stand-in for UnityEngine.Application (Unity engine): scenes are not written here, so loads and quits are
// recorded for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		public static bool quitRequested;
		public static readonly List<int> loadedLevels = new List<int> ();
		public static readonly List<int> additiveLevels = new List<int> ();

		public static void Quit ()
		{
			quitRequested = true;
		}

		public static void LoadLevel (int index)
		{
			loadedLevels.Add (index);
		}

		public static AsyncOperation LoadLevelAdditiveAsync (int index)
		{
			additiveLevels.Add (index);
			return new AsyncOperation ();
		}

		internal static void Clear ()
		{
			quitRequested = false;
			loadedLevels.Clear ();
			additiveLevels.Clear ();
		}
	}
}
