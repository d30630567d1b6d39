// Stand-in for UnityEngine.PlayerPrefs: kept in PlayerPrefs.json under Application.persistentDataPath,
// read at first use, written by Save() (and at quit).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Prefs reads the whole JSON file into a dictionary on first access, and every later call
	/// changes only that dictionary, so nothing reaches the disk until Save; Forget drops the
	/// dictionary so the next access reads the file again.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;

		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
					prefs = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
						: new Dictionary<string, string>();
				return prefs;
			}
		}

		internal static void Forget() { prefs = null; }

		// Each value is kept with its type's letter, so a value read as another type gives the default.
		static string Get(string key, char type) =>
			Prefs.TryGetValue(key, out string v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null;

		public static void SetInt(string key, int value) { Prefs[key] = "i" + value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Prefs[key] = "f" + value.ToString("R", CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { Prefs[key] = "s" + value; }
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Get(key, 's') ?? defaultValue;
		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static void DeleteKey(string key) { Prefs.Remove(key); }

		public static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}
	}
}
