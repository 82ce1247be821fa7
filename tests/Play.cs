using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the example's scenes as a new program would: the engine and the game's
/// static state are made new, then the example opens the LoadingScene.
/// </summary>
public static class Play {
	public static string prefs;

	static Dictionary<FieldInfo, object> initial;

	static object Copy(object v) { return v is Array ? ((Array)v).Clone() : v; }

	public static string Start(bool web = false, bool offline = false, bool keep_prefs = false) {
		if (!keep_prefs || prefs == null) prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		if (initial == null) {
			initial = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(Move).Assembly.GetTypes()) {
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly && !t.IsGenericTypeDefinition) initial[f] = Copy(f.GetValue(null));
			}
		}
		foreach (KeyValuePair<FieldInfo, object> f in initial) f.Key.SetValue(null, Copy(f.Value));
		return Session.Start(web, 1, prefs, offline);
	}

	public static string Run(params string[] commands) {
		string screen = "";
		foreach (string c in commands) screen = Session.Run(c);
		return screen;
	}

	/// <summary>Saves the record values through the game's own SecurePlayerPrefs, then starts the program again.</summary>
	public static string Saved(params (Keys key, int value)[] values) {
		foreach (var v in values) SecurePlayerPrefs.SetInt(v.key, v.value);
		SecurePlayerPrefs.WriteChannel();
		return Start(Global.web, keep_prefs: true);
	}

	/// <summary>n frames in which the ball has no collider and stays on the centre of its ring, so it cannot die.</summary>
	public static void Unhurt(int n) {
		Transform ball = GameObject.Find("Main Camera").transform;
		UnityEngine.Object.Destroy(ball.GetComponent<BoxCollider>());
		for (int i = 0; i < n && !Application.quit; i++) {
			Vector3 ring = Global.rings[Global.array_index].transform.position;
			ball.position = new Vector3(ring.x, ring.y, ball.position.z);
			Host.Frame();
		}
		ball.gameObject.AddComponent<BoxCollider>();
	}

	/// <summary>Frames until the post-run menu shows, at most n.</summary>
	public static string UntilDeath(int n = 6000) {
		for (int i = 0; i < n && !Menu_GUI.end_death_animation; i++) Host.Frame();
		Assert.True(Menu_GUI.end_death_animation, "the run did not end");
		return Session.Screen();
	}
}
