using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using GooglePlayGames;
using UnityEngine;

/// <summary>
/// Runs the game as the engine would: opens the LoadingScene, then reads one command a line from
/// standard input, plays it as frames of input and prints the screen after it.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		bool web = false, offline = false;
		int seed = 0;
		string prefs = "PlayerPrefs.txt";
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--web") web = true;
			else if (args[i] == "--offline") offline = true;
			else if (args[i] == "--seed") seed = int.Parse(args[++i]);
			else if (args[i] == "--prefs") prefs = args[++i];
			else { Console.Error.WriteLine("usage: [--web] [--seed N] [--prefs FILE] [--offline]"); return; }
		}
		Console.Write(Session.Start(web, seed, prefs, offline));
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null) {
			if (line.Trim() == "quit") break;
			if (line.Trim().Length > 0) Console.Write(Session.Run(line));
		}
	}
}

public static class Session {
	/// <summary>Sets the engine up as the options say, opens the LoadingScene and runs until the menu is drawn.</summary>
	public static string Start(bool web, int seed, string prefs, bool offline) {
		Host.Reset();
		Application.isWebPlayer = web;
		UnityEngine.Random.seed = seed;
		PlayerPrefs.path = prefs;
		PlayGamesPlatform.sign_in_fails = offline;
		Scenes.Register();
		Host.LoadLevel("LoadingScene");
		Frames(2);
		return Screen();
	}

	static void Frames(int n) {
		for (int i = 0; i < n && !Application.quit; i++) Host.Frame();
	}

	static void Mouse(bool held, float x, float y) {
		Host.mouse_held = held;
		Host.mouse = new Vector3(x, y, 0);
		Host.Frame();
	}

	/// <summary>A button label as the user reads it: tags removed, lines joined by single spaces.</summary>
	public static string Label(string text) {
		string plain = Regex.Replace(text, "</?[a-z]+(=[^>]*)?>", "");
		return string.Join(" ", plain.Split('\n').Select(s => s.Trim()).Where(s => s.Length > 0));
	}

	/// <summary>Plays one command and returns what it says followed by the screen.</summary>
	public static string Run(string command) {
		string[] w = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		Func<int, float> f = i => float.Parse(w[i], System.Globalization.CultureInfo.InvariantCulture);
		string said = "";
		try {
			switch (w[0]) {
			case "frames": Frames((int)f(1)); break;
			case "click":
				string text = command.Trim().Substring(5).Trim();
				var found = Host.buttons.Where(b => Label(b.label).StartsWith(text, StringComparison.OrdinalIgnoreCase)).ToList();
				if (found.Count == 0) { said = "no button " + text + "\n"; break; }
				Rect r = found[0].rect;
				float left = Math.Max(0, r.x), right = Math.Min(UnityEngine.Screen.width, r.x + r.width);
				if (left >= right) { said = "button " + text + " is off the screen\n"; break; }
				float y = UnityEngine.Screen.height - (r.y + r.height / 2);
				Mouse(true, (left + right) / 2, y);
				Mouse(false, (left + right) / 2, y);
				break;
			case "tap": Mouse(true, f(1), f(2)); Mouse(false, f(1), f(2)); break;
			case "drag":
				int n = (int)f(5);
				for (int i = 0; i <= n; i++) Mouse(true, f(1) + (f(3) - f(1)) * i / n, f(2) + (f(4) - f(2)) * i / n);
				Mouse(false, f(3), f(4));
				break;
			case "hold":
				for (int i = 0; i < (int)f(3); i++) Mouse(true, f(1), f(2));
				Mouse(false, f(1), f(2));
				break;
			case "key":
				Host.keys.Add(Enum.Parse<KeyCode>(w[1], true));
				Frames(w.Length > 2 ? (int)f(2) : 1);
				Host.keys.Clear();
				break;
			case "tilt": Host.acceleration = new Vector3(f(1), f(2), -1); break;
			default: said = "unknown command: " + w[0] + "\n"; break;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
			said = "bad command: " + command + "\n";
		}
		// one more frame, so that the screen shows what the input led to
		if (said.Length == 0 && (w[0] == "click" || w[0] == "tap" || w[0] == "drag" || w[0] == "hold")) Frames(1);
		return said + Screen();
	}

	/// <summary>The level, the buttons, the visible texts and bars, speed, view and colour, the song and the log.</summary>
	public static string Screen() {
		StringBuilder s = new StringBuilder();
		s.AppendLine("== " + Application.loadedLevelName + (Application.quit ? " (quit)" : ""));
		if (Host.buttons.Count > 0) s.AppendLine("buttons: " + string.Join(" | ", Host.buttons.Select(b => Label(b.label))));
		foreach (string name in new[] { "Title", "Option_0", "Toggle_0", "Option_1", "Toggle_1", "Option_2", "Toggle_2", "Option_3", "Toggle_3", "Back", "Score", "ScoreMenu", "Avviso" }) {
			GameObject g = GameObject.Find(name);
			if (g != null && g.guiText.text.Length > 0) {
				Vector3 p = g.transform.position;
				s.AppendLine(string.Format("{0} at ({1:F0}, {2:F0}): {3}", name, p.x * UnityEngine.Screen.width, p.y * UnityEngine.Screen.height, Label(g.guiText.text)));
			}
		}
		GameObject score = GameObject.Find("bar_score"), best = GameObject.Find("bar_best");
		if (score != null) s.AppendLine(string.Format("score bar {0:F0} px, best bar {1:F0} px", score.guiTexture.pixelInset.width, best.guiTexture.pixelInset.width));
		GameObject camera = GameObject.Find("Main Camera");
		if (camera != null) s.AppendLine(string.Format("speed {0:F1}, view {1:F1}, tunnel {2}", Move.speed, camera.camera.fieldOfView, Global.m2.color));
		GameObject hub = GameObject.Find("Social_Hub");
		if (hub != null) s.AppendLine("song: " + (hub.audio.isPlaying ? hub.audio.clip.name : "none"));
		foreach (string line in Host.log) s.AppendLine("> " + line);
		Host.log.Clear();
		return s.ToString();
	}
}
