// Stand-in for UnityEngine.PlayerPrefs (Unity engine): kept in memory for the run.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static bool HasKey (string key)
		{
			return values.ContainsKey (key);
		}

		public static string GetString (string key, string defaultValue = "")
		{
			object v;
			return values.TryGetValue (key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetString (string key, string value)
		{
			values [key] = value;
		}

		public static void DeleteKey (string key)
		{
			values.Remove (key);
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}
	}
}
