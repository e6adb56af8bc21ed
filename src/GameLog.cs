/*
 * Keeps encrypted text logs in PlayerPrefs under caller-chosen keys, with entries joined by '|'.
 * Each append decrypts the stored value, adds the new text and re-encrypts it through
 * GameSecurity.StringCipher.
 */
using UnityEngine;

public class GameLog
{
	/// <summary>
	/// 開一個欄寫日志。
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="text">Text.</param>
	public static void AddLog (string key, string text)
	{
		if (PlayerPrefs.HasKey (key)) {
			// If the stored value cannot be decrypted, the old contents are dropped and the key
			// restarts with only this entry.
			try {
				PlayerPrefs.SetString (key, GameSecurity.StringCipher.Encrypt (GameSecurity.StringCipher.Decrypt (PlayerPrefs.GetString (key)) + '|' + text));
			} catch {
				PlayerPrefs.SetString (key, GameSecurity.StringCipher.Encrypt (text));
			}
		} else
			PlayerPrefs.SetString (key, GameSecurity.StringCipher.Encrypt (text));
	}

	/// <summary>
	/// 假如找到有那行日志，返還那個日志，否則返回null。
	/// </summary>
	/// <returns>The log.</returns>
	/// <param name="key">Key.</param>
	public static string GetLog (string key)
	{
		if (PlayerPrefs.HasKey (key)) {
			try {
				return GameSecurity.StringCipher.Decrypt (PlayerPrefs.GetString (key));
			} catch {
				// An undecryptable entry is deleted, so later calls find no key.
				PlayerPrefs.DeleteKey (key);
				return null;
			}
		} else
			return null;
	}

	/// <summary>
	/// 刪除一個欄。
	/// </summary>
	/// <param name="key">Key.</param>
	public static void ClearLog (string key)
	{
		if (PlayerPrefs.HasKey (key))
			PlayerPrefs.DeleteKey (key);
	}
}
