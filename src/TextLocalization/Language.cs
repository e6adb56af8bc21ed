using System.Collections.Generic;
using UnityEngine;

namespace TextLocalization
{
	/// <summary>
	/// The game's texts by key, read from Resources/Language/(SettingData.language), one "key=text" a line.
	/// </summary>
	public static class Language
	{
		static string loaded;
		static readonly Dictionary<string, string> texts = new Dictionary<string, string> ();

		/// <summary>
		/// The text of the key, or the key itself when the language file has none.
		/// </summary>
		public static string text (string key)
		{
			string lang = SystemSettings.SettingData.instance.language;
			if (loaded != lang) {
				loaded = lang;
				texts.Clear ();
				TextAsset file = Resources.Load<TextAsset> ("Language/" + lang);
				if (file != null) {
					foreach (string line in file.text.Split ('\n')) {
						int eq = line.IndexOf ('=');
						if (eq > 0)
							texts [line.Substring (0, eq).Trim ()] = line.Substring (eq + 1).Trim ();
					}
				}
			}
			string value;
			return texts.TryGetValue (key, out value) ? value : key;
		}

		public static Dialog dialog (string key, GenericCallback<bool> callback)
		{
			return new Dialog (text (key), callback);
		}

		public static Dialog dialog (string key, string arg, GenericCallback<bool> callback)
		{
			return new Dialog (string.Format (text (key), arg), callback);
		}

		public static Dialog dialog (string key, string arg1, string arg2, GenericCallback<bool> callback)
		{
			return new Dialog (string.Format (text (key), arg1, arg2), callback);
		}
	}
}
