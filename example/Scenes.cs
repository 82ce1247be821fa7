using System;
using UnityEngine;

/// <summary>
/// The scenes that the game's code names, built as the engine's editor would have laid them out.
/// Art and sound are blank placeholders.
/// </summary>
public static class Scenes {
	public static void Register() {
		Host.RegisterScene("LoadingScene", LoadingScene);
		Host.RegisterScene("GameScene", GameScene);
		Host.RegisterScene("SettingsScene", SettingsScene);
		Host.RegisterScene("AboutScene", () => { });
	}

	static void LoadingScene() {
		GameObject hub = new GameObject("Social_Hub");
		hub.AddComponent<AudioSource>();
		AudioManager audio = hub.AddComponent<AudioManager>();
		audio.songs = Clips(Enum.GetNames(typeof(Songs)));
		audio.effects = Clips(Enum.GetNames(typeof(Effects)));
		hub.AddComponent<global::LoadingScene>();
	}

	static AudioClip[] Clips(string[] names) {
		return Array.ConvertAll(names, n => new AudioClip { name = n });
	}

	// the ring's cubes 0-7 stand where Ring.reset_children_positions puts them; 8 is off the ball's path
	static readonly Vector3[] ring_cubes = {
		new Vector3(-5, 15, 0), new Vector3(5, 15, 0), new Vector3(15, 5, 0), new Vector3(15, -5, 0),
		new Vector3(5, -15, 0), new Vector3(-5, -15, 0), new Vector3(-15, -5, 0), new Vector3(-15, 5, 0),
		new Vector3(0, -35, 0)
	};

	static GameObject Cube(string tag, Transform parent, Vector3 position) {
		GameObject cube = new GameObject("Cube") { tag = tag };
		cube.AddComponent<BoxCollider>();
		if (parent != null) cube.transform.parent = parent;
		cube.transform.localPosition = position;
		cube.transform.localScale = new Vector3(10, 10, 10);
		return cube;
	}

	static void GameScene() {
		GameObject ring = new GameObject("Ring");
		ring.AddComponent<Ring>();
		foreach (Vector3 p in ring_cubes) Cube("cubes", ring.transform, p);
		GameObject cube = Cube("temp_cubes", null, Vector3.zero);
		cube.AddComponent<ReserveCube>();

		Tunnel tunnel = new GameObject("Tunnel").AddComponent<Tunnel>();
		tunnel.ring_prefab = Host.Prefab(ring);
		tunnel.cube_prefab = Host.Prefab(cube);

		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<BoxCollider>();
		camera.AddComponent<Move>();

		GameObject gui = new GameObject("GUI");
		Menu_GUI menu = gui.AddComponent<Menu_GUI>();
		menu.textures = new Texture2D[8];
		for (int i = 0; i < 8; i++) menu.textures[i] = new Texture2D(1, 1);
		menu.gui_font = new Font();
		menu.mat = new Material(Shader.Find("Diffuse"));
		menu.mat2 = new Material(Shader.Find("Diffuse"));
		foreach (string name in new[] { "fade", "bar_back", "bar_score", "bar_best", "Score_base" })
			Child(gui, name).AddComponent<GUITexture>();
		foreach (string name in new[] { "Score", "ScoreMenu", "Avviso" })
			Child(gui, name).AddComponent<GUIText>();
	}

	static GameObject Child(GameObject parent, string name) {
		GameObject g = new GameObject(name);
		g.transform.parent = parent.transform;
		return g;
	}

	static void SettingsScene() {
		foreach (string name in new[] { "Title", "Back", "Option_0", "Option_1", "Option_2", "Option_3", "Toggle_0", "Toggle_1", "Toggle_2", "Toggle_3" })
			new GameObject(name).AddComponent<GUIText>();
		new GameObject("Settings").AddComponent<Settings_GUI>();
	}
}
