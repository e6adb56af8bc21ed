// Stand-in for the game's server SDK (ZallaDexLogin): an in-memory server for this process. Stats, xp and
// the cloud save change here before the callback runs; there is no sign-in, so AccessToken stays null
// unless a test sets it.
using System;
using SimpleJSON;

namespace ZallaDexLogin
{
	public static class GameServer
	{
		public static JSONClass playerStats = NewStats ();
		public static string AccessToken;
		public static string GameID = "game";
		public static string IMEI = "device";
		public static Building[] BuildList = new Building[0];
		public static string savedGame;

		public static DateTime ServerTime { get { return DateTime.Now; } }

		static JSONClass NewStats ()
		{
			var stats = new JSONClass ();
			stats ["playerLvl"].AsInt = 1;
			stats ["xp"].AsInt = 0;
			stats ["coin"].AsInt = 0;
			stats ["gem"].AsInt = 10;
			return stats;
		}

		/// <summary>Sets or adds to the named stat, then answers with the stats.</summary>
		public static void statsQuery (StatsQuery query, Action<string, string> callback)
		{
			JSONNode stat = playerStats [query.stat];
			stat.AsInt = query.action == StatsAction.set ? query.value : stat.AsInt + query.value;
			if (callback != null)
				callback (null, playerStats.ToString ());
		}

		public static void addXP (int xp, Action<string, string> callback)
		{
			statsQuery (new StatsQuery (StatsAction.earn, "xp", xp), callback);
		}

		public static void uploadSave (string save, Action<string, string> callback)
		{
			savedGame = save;
			if (callback != null)
				callback (null, "saved");
		}

		public static void downloadSave (Action<string, string> callback)
		{
			callback (savedGame == null ? "no save" : null, savedGame);
		}

		public static void Reset ()
		{
			playerStats = NewStats ();
			AccessToken = null;
			BuildList = new Building[0];
			savedGame = null;
		}
	}
}
