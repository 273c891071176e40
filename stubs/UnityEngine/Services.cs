// Part of the plain stand-in for the Unity engine: application, preferences, resources and the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public enum SystemLanguage {
		Catalan, Chinese, Danish, Dutch, English, French, Lithuanian, Norwegian, Portuguese, Romanian, Russian,
		SerboCroatian, Spanish, Unknown
	}

	public static class Application {
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// Unity reports the device's language; this stub parses the GAME_LANGUAGE setting instead
		/// and gives English when it names no value.
		/// </summary>
		public static SystemLanguage systemLanguage {
			get { return Enum.TryParse(Settings.Text("GAME_LANGUAGE", "English"), true, out SystemLanguage l) ? l : SystemLanguage.English; }
		}
		public static void LoadLevel(int index) { Host.RequestLoad(index, false); }
		public static void LoadLevel(string name) { Host.RequestLoad(Host.SceneIndex(name), false); }
		public static void LoadLevelAdditive(string name) { Host.RequestLoad(Host.SceneIndex(name), true); }
		/// <summary>
		/// Only prints the URL, where Unity opens it in a browser.
		/// </summary>
		public static void OpenURL(string url) { Host.Print("[OpenURL] " + url); }
		public static void Quit() {
			if (Host.quit) return;
			Host.SendToAll("OnApplicationQuit", null);
			Host.quit = true;
			Host.Print("[Quit]");
		}
	}

	public static class Debug {
		public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Host.Print("Warning: " + message); }
		public static void LogError(object message) { Host.Print("Error: " + message); }
	}

	// Values by key, kept in a tab-separated file (GAME_PREFS, default PlayerPrefs.txt in the working folder).
	public static class PlayerPrefs {
		static Dictionary<string, object> values;
		static string Path { get { return Settings.Text("GAME_PREFS", "PlayerPrefs.txt"); } }

		internal static void Reload() { values = null; }

		static Dictionary<string, object> Values() {
			if (values != null) return values;
			values = new Dictionary<string, object>();
			if (!File.Exists(Path)) return values;
			foreach (string line in File.ReadAllLines(Path)) {
				string[] parts = line.Split('\t');
				if (parts.Length < 3) continue;
				string text = Uri.UnescapeDataString(parts[2]);
				string key = Uri.UnescapeDataString(parts[1]);
				if (parts[0] == "int") values[key] = int.Parse(text, CultureInfo.InvariantCulture);
				else if (parts[0] == "float") values[key] = float.Parse(text, CultureInfo.InvariantCulture);
				else values[key] = text;
			}
			return values;
		}

		/// <summary>
		/// Rewrites the whole file on every set, where Unity keeps changes in memory until Save or
		/// quit.
		/// </summary>
		static void Set(string key, object value) {
			Values()[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values) {
				string kind = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
				string text = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				lines.Add(kind + "\t" + Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(text));
			}
			File.WriteAllLines(Path, lines);
		}

		static T Get<T>(string key, T fallback) {
			return Values().TryGetValue(key, out object v) && v is T t ? t : fallback;
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	// Assets by name from the Resources folders copied beside the program.
	public static class Resources {
		public static Object Load(string path) {
			string folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(folder)) return null;
			foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories)) {
				string relative = System.IO.Path.GetRelativePath(folder, file).Replace('\\', '/');
				string withoutExtension = System.IO.Path.ChangeExtension(relative, null);
				// Every matching file comes back as a TextAsset, where Unity gives the asset's own
				// type, such as a texture.
				if (withoutExtension == path) return new TextAsset { name = System.IO.Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
			}
			return null;
		}
	}
}
