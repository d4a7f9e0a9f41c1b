/*
 * Forwards each call to Unity's PlayerPrefs under the same key, so values written here and values
 * written through PlayerPrefs directly are the same entries.
 */
using UnityEngine;

namespace PridaRix
{
	/// <summary>
	/// The game's settings and save metadata in PlayerPrefs; a bool is kept as the int 1 or 0.
	/// </summary>
	public static class CustomPlayerPrefs
	{
		public static int GetInt(string key, int defaultValue = 0)
		{
			return PlayerPrefs.GetInt(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
		}

		public static bool GetBool(string key, bool defaultValue)
		{
			// Any stored nonzero int reads as true, not just 1; the default is turned into 1 or 0
			// first, so a missing key returns defaultValue unchanged.
			return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
		}

		public static void SetBool(string key, bool value)
		{
			PlayerPrefs.SetInt(key, value ? 1 : 0);
		}

		public static string GetString(string key)
		{
			return PlayerPrefs.GetString(key);
		}

		public static void SetString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
		}

		public static bool HasKey(string key)
		{
			return PlayerPrefs.HasKey(key);
		}

		public static void DeleteAll()
		{
			PlayerPrefs.DeleteAll();
		}

		public static void Flush()
		{
			// PlayerPrefs.Save writes the changed preferences to persistent storage.
			PlayerPrefs.Save();
		}
	}
}
