// Stand-in for the Unity engine: PlayerPrefs, kept in a JSON file (System.Text.Json) that FilePath names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string mPath;
		static Dictionary<string, object> mData; // values are int, float or string

		static PlayerPrefs() { FilePath = Path.Combine(Path.GetTempPath(), "PlayerPrefs.json"); }

		/// <summary>The file the values live in; setting it loads that file (empty when it does not exist).</summary>
		public static string FilePath
		{
			get { return mPath; }
			set
			{
				mPath = value;
				mData = new Dictionary<string, object>();
				if (!File.Exists(value)) return;
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(value)))
					foreach (JsonProperty p in doc.RootElement.EnumerateObject())
					{
						int i;
						if (p.Value.ValueKind == JsonValueKind.String) mData[p.Name] = p.Value.GetString();
						else if (p.Value.TryGetInt32(out i)) mData[p.Name] = i;
						else if (p.Value.ValueKind == JsonValueKind.Number) mData[p.Name] = p.Value.GetSingle();
					}
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { object v; return mData.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		/// <summary>A stored int counts too (a whole float reads back from the file as one).</summary>
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			object v;
			if (!mData.TryGetValue(key, out v)) return defaultValue;
			return v is float ? (float)v : v is int ? (int)v : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "") { object v; return mData.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }

		public static void SetInt(string key, int value) { mData[key] = value; Save(); }
		public static void SetFloat(string key, float value) { mData[key] = value; Save(); }
		public static void SetString(string key, string value) { mData[key] = value; Save(); }
		public static bool HasKey(string key) { return mData.ContainsKey(key); }
		public static void DeleteKey(string key) { mData.Remove(key); Save(); }
		public static void DeleteAll() { mData.Clear(); Save(); }

		/// <summary>Writes the file (each Set already does).</summary>
		public static void Save() { File.WriteAllText(mPath, JsonSerializer.Serialize(mData)); }
	}
}
