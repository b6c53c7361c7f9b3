// Stand-in for the Unity engine (UnityEngine): plain replacement so the game's scripts run without Unity.
// PlayerPrefs kept in memory and saved to a plain text file (key<TAB>type<TAB>value per line);
// Resources.Load reading files from the Resources folder beside the program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, KeyValuePair<string, string>> data = Read();

		internal static string File
		{
			get { return Host.prefsFile ?? Environment.GetEnvironmentVariable("UNITY_PREFS_FILE") ?? "playerprefs.txt"; }
		}

		internal static void Reload() { data = Read(); }

		static Dictionary<string, KeyValuePair<string, string>> Read()
		{
			Dictionary<string, KeyValuePair<string, string>> d = new Dictionary<string, KeyValuePair<string, string>>();
			if (!System.IO.File.Exists(File)) return d;
			foreach (string line in System.IO.File.ReadAllLines(File, Encoding.UTF8)) {
				string[] p = line.Split('\t');
				if (p.Length == 3) d[p[0]] = new KeyValuePair<string, string>(p[1], p[2]);
			}
			return d;
		}

		static string Get(string key, string type)
		{
			KeyValuePair<string, string> v;
			return data.TryGetValue(key, out v) && v.Key == type ? v.Value : null;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v = Get(key, "int");
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			string v = Get(key, "float");
			return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
		}
		public static void SetInt(string key, int value) { data[key] = new KeyValuePair<string, string>("int", value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { data[key] = new KeyValuePair<string, string>("float", value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void DeleteKey(string key) { data.Remove(key); }
		/// <summary>
		/// Nothing reaches the file unless Save is called, unlike Unity, which also writes the
		/// preferences when the application quits.
		/// </summary>
		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, KeyValuePair<string, string>> e in data)
				sb.Append(e.Key).Append('\t').Append(e.Value.Key).Append('\t').Append(e.Value.Value).Append('\n');
			System.IO.File.WriteAllText(File, sb.ToString(), new UTF8Encoding(false));
		}
	}

	public static class Resources
	{
		static string Dir
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		public static Object Load(string path)
		{
			string p = Path.Combine(Dir, path), name = Path.GetFileName(path);
			if (File.Exists(p + ".txt")) return new TextAsset { name = name, text = File.ReadAllText(p + ".txt", Encoding.UTF8) };
			if (File.Exists(p + ".png")) {
				byte[] h = new byte[24];
				// Only the PNG header is read, taking the width and height from the big-endian
				// IHDR fields at bytes 16 and 20. Unity imports the whole image.
				using (FileStream f = File.OpenRead(p + ".png")) f.ReadExactly(h, 0, 24);
				return new Texture2D(BigEndian(h, 16), BigEndian(h, 20)) { name = name };
			}
			foreach (string ext in new[] { ".wav", ".ogg", ".mp3" })
				if (File.Exists(p + ext)) return new AudioClip { name = name };
			return null;
		}

		static int BigEndian(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }
	}
}
