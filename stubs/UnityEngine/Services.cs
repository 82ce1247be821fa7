// Stand-in for the game engine's services: Input (set by the host each frame), Screen, Time,
// Random (seeded by the host), Application, PlayerPrefs (kept in a file) and Debug.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum KeyCode { None, Backspace, Escape, UpArrow, DownArrow, RightArrow, LeftArrow, A, D, S, W }

	public static class Input {
		public static Vector3 mousePosition { get { return Host.mouse; } }
		public static Vector3 acceleration { get { return Host.acceleration; } }
		public static bool GetKey(KeyCode key) { return Host.keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key) && !Host.keys_before.Contains(key); }
		/// <summary>
		/// Only button 0 is tracked; other buttons always read false, where Unity reports them too.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && Host.mouse_held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Host.mouse_held && !Host.mouse_before; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !Host.mouse_held && Host.mouse_before; }
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 600;
		public static float dpi = 190;
	}

	public static class Time {
		/// <summary>
		/// Fixed at one sixtieth of a second, where Unity measures the real length of the last
		/// frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
		public static float time { get; internal set; }
	}

	public static class Random {
		static System.Random generator = new System.Random(0);
		public static int seed { set { generator = new System.Random(value); } }
		/// <summary>An int from min up to max, max left out.</summary>
		public static int Range(int min, int max) { return max <= min ? min : min + generator.Next(max - min); }
	}

	public static class Application {
		public static bool isWebPlayer;
		public static string loadedLevelName;
		/// <summary>Set by Quit: the host ends the program.</summary>
		public static bool quit;
		public static void LoadLevel(string name) { Host.pending_level = name; }
		public static void Quit() { quit = true; Debug.Log("Application.Quit"); }
		/// <summary>
		/// Only logs the address; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void ExternalEval(string script) { Debug.Log("ExternalEval: " + script); }
	}

	public static class PlayerPrefs {
		static Dictionary<string, string> values;
		static string file = "PlayerPrefs.txt";

		/// <summary>The file that holds the values, one "key=value" a line; set by the host.</summary>
		public static string path { get { return file; } set { file = value; values = null; } }

		static Dictionary<string, string> Values() {
			if (values != null) return values;
			values = new Dictionary<string, string>();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file)) {
					int i = line.IndexOf('=');
					if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
				}
			return values;
		}

		public static bool HasKey(string key) { return Values().ContainsKey(key); }
		public static string GetString(string key) { string v; return Values().TryGetValue(key, out v) ? v : ""; }
		public static void SetString(string key, string value) { Values()[key] = value; }
		public static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values()) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(file, lines);
		}
	}

	public static class Debug {
		public static void Log(object message) { Host.log.Add(message == null ? "Null" : message.ToString()); }
	}
}
