// Stand-in for Unity 4's PlayerPrefs: key=value lines in <folder>/PlayerPrefs.txt.
using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, string> s_data;
		static string s_file;

		// stand-in only: (re)loads the folder's file, empty when none
		public static void SetFolder(string _folder) {
			s_file = Path.Combine(_folder, "PlayerPrefs.txt");
			s_data = new Dictionary<string, string>();
			if (File.Exists(s_file)) foreach (string line in File.ReadAllLines(s_file)) {
				int i = line.IndexOf('=');
				if (i > 0) s_data[line.Substring(0, i)] = line.Substring(i + 1);
			}
		}
		static Dictionary<string, string> Data() {
			if (s_data == null) SetFolder(Directory.GetCurrentDirectory());
			return s_data;
		}
		public static int GetInt(string _key, int _default = 0) { return Data().TryGetValue(_key, out string s) && int.TryParse(s, out int v) ? v : _default; }
		public static string GetString(string _key, string _default = "") { return Data().TryGetValue(_key, out string s) ? s : _default; }
		public static void SetInt(string _key, int _value) { Data()[_key] = _value.ToString(); }
		public static void SetString(string _key, string _value) { Data()[_key] = _value; }
		/// <summary>
		/// Only Save writes the file, while Unity also writes prefs to disk when the application
		/// quits.
		/// </summary>
		public static void Save() { Data(); File.WriteAllLines(s_file, s_data.Select(kv => kv.Key + "=" + kv.Value)); }
	}
}
