// Stand-in for the Unity engine: PlayerPrefs, kept in <persistentDataPath>/PlayerPrefs.txt
// (written by Save, on Quit and on Simulation.Reset)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {
	public sealed class PlayerPrefs {
		static SortedDictionary<string, object> values;
		static string loadedFrom;
		static bool dirty;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static SortedDictionary<string, object> Values {
			get {
				// Unlike Unity, a change of persistentDataPath reloads from the new file here, and
				// values not yet written to the old file are dropped.
				if (values == null || loadedFrom != FilePath) Load();
				return values;
			}
		}

		static void Load() {
			values = new SortedDictionary<string, object>(StringComparer.Ordinal);
			loadedFrom = FilePath;
			dirty = false;
			if (!File.Exists(loadedFrom)) return;
			foreach (string line in File.ReadAllLines(loadedFrom, Encoding.UTF8)) {
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]), v = Unescape(parts[2]);
				switch (parts[0]) {
					case "int": values[key] = int.Parse(v, CultureInfo.InvariantCulture); break;
					case "float": values[key] = float.Parse(v, CultureInfo.InvariantCulture); break;
					default: values[key] = v; break;
				}
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s) {
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					char c = s[++i];
					b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				} else b.Append(s[i]);
			}
			return b.ToString();
		}

		static void Set(string key, object value) { Values[key] = value; dirty = true; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) dirty = true; }
		public static void Save() { dirty = true; Flush(); }

		// not in Unity: every key with its int, float or string value (the host prints them)
		public static SortedDictionary<string, object> GetAll() { return new SortedDictionary<string, object>(Values, StringComparer.Ordinal); }

		internal static void Flush() {
			if (!dirty || values == null) return;
			dirty = false;
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in values) {
				string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				b.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
			File.WriteAllText(loadedFrom, b.ToString(), new UTF8Encoding(false));
		}

		internal static void Reset() {
			Flush();
			values = null;
			loadedFrom = null;
			dirty = false;
		}
	}
}
