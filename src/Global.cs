using UnityEngine;

/// <summary>
/// State shared by the scripts: the ring buffer and its index, the spawn countdown, the pending
/// curve, the track being played, and the two materials of the tunnel.
/// </summary>
public static class Global {
	public static GameObject[] rings;
	public static int array_index;
	public static int after_delay;
	public static int lunghezza_curva;
	public static Vector3 direzione_curva;
	public static TRACK current_track;
	public static bool hyper_mode;
	// true while the tunnel turns: Move then ignores hits and the ring check
	public static bool is_rotating;
	public static Transform tunnel;
	public static TunnelRotation tunnelRotation;
	public static Material m;
	public static Material m2;
	// the one shader both materials get in Menu_GUI.Start
	public static Shader shader = Shader.Find("Custom/Tunnel");

	// the web build takes keyboard input and has no store, share or trophy buttons
	public static bool web {
		get { return Application.isWebPlayer; }
	}

	// recolours the tunnel; the start ramp of a run begins from this colour
	public static void changeColor(Color c) {
		m2.color = c;
	}

	// recolours both materials
	public static void changeFullColor(Color c) {
		m.color = c;
		m2.color = c;
	}
}
