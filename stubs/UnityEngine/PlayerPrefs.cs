// Stand-in for the Unity engine: PlayerPrefs, kept in one file under Application.persistentDataPath
// (written at each change, read again when that folder changes).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FILE_NAME = "PlayerPrefs.txt";
		static Dictionary<string, object> s_Values;
		static string s_Folder;

		static Dictionary<string, object> Values
		{
			get
			{
				string folder = Application.persistentDataPath;
				if (s_Values == null || folder != s_Folder)
				{
					s_Folder = folder;
					s_Values = Read(Path.Combine(folder, FILE_NAME));
				}
				return s_Values;
			}
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		/// <summary>
		/// Writes the file at every change, where Unity keeps changes in memory until Save is
		/// called or the application quits.
		/// </summary>
		static void Set(string key, object value) { Values[key] = value; Save(); }

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		// One line per key: type letter, key and value, tab-separated and escaped.
		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				object v = pair.Value;
				string type = v is int ? "i" : v is float ? "f" : "s";
				string text = v is float ? ((float)v).ToString("R", CultureInfo.InvariantCulture) : v.ToString();
				sb.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(text)).Append('\n');
			}
			File.WriteAllText(Path.Combine(s_Folder, FILE_NAME), sb.ToString());
		}

		static Dictionary<string, object> Read(string file)
		{
			var values = new Dictionary<string, object>();
			if (!File.Exists(file)) return values;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string text = Unescape(parts[2]);
				values[Unescape(parts[1])] = parts[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture)
					: parts[0] == "f" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
			}
			return values;
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					c = n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
