// Stand-in for the game's score server: values per user id and key, kept in memory and seeded from the JSON
// file DataFile names.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
	public static class ScoreServer
	{
		static string mDataFile;
		static readonly Dictionary<string, Dictionary<string, string>> mValues = new Dictionary<string, Dictionary<string, string>>();

		/// <summary>Seed {"USERID":{"Score":120,...},...} (numbers or strings, kept as their text); setting it drops
		/// every value and loads the file (none when null or missing).</summary>
		public static string DataFile
		{
			get { return mDataFile; }
			set
			{
				mDataFile = value;
				mValues.Clear();
				if (value == null || !File.Exists(value)) return;
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(value)))
					foreach (JsonProperty user in doc.RootElement.EnumerateObject())
						foreach (JsonProperty v in user.Value.EnumerateObject())
							SetValue(user.Name, v.Name, v.Value.ValueKind == JsonValueKind.String ? v.Value.GetString() : v.Value.GetRawText());
			}
		}

		public static void SetValue(string userId, string key, string value)
		{
			Dictionary<string, string> values;
			if (!mValues.TryGetValue(userId, out values)) mValues[userId] = values = new Dictionary<string, string>();
			values[key] = value;
		}

		/// <summary>Null when unset.</summary>
		public static string GetValue(string userId, string key)
		{
			Dictionary<string, string> values;
			string v;
			return mValues.TryGetValue(userId, out values) && values.TryGetValue(key, out v) ? v : null;
		}

		/// <summary>The ids (in list order, each once) that have a value for key, with that value.</summary>
		public static IDictionary<string, string> GetValues(IList<string> userIds, string key)
		{
			Dictionary<string, string> result = new Dictionary<string, string>();
			foreach (string id in userIds)
			{
				string v = GetValue(id, key);
				if (v != null) result[id] = v;
			}
			return result;
		}
	}
}
