// Stand-in for the game engine's immediate-mode GUI: buttons are hit-tested against the mouse
// release and recorded for the host's screen print; styles hold what the scripts set.
namespace UnityEngine {
	public class GUIStyleState {
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public int fontSize;
		public bool richText;
		public FontStyle fontStyle;
		public Font font;
		public TextAnchor alignment;

		public GUIStyle() { }
		/// <summary>A copy with states of its own, so changing the copy leaves the original.</summary>
		public GUIStyle(GUIStyle other) {
			normal = new GUIStyleState { background = other.normal.background, textColor = other.normal.textColor };
			hover = new GUIStyleState { background = other.hover.background, textColor = other.hover.textColor };
			fontSize = other.fontSize;
			richText = other.richText;
			fontStyle = other.fontStyle;
			font = other.font;
			alignment = other.alignment;
		}
	}

	public static class GUI {
		/// <summary>True when mouse button 0 is released inside the Rect in this frame (GUI y grows downward).</summary>
		public static bool Button(Rect position, string text, GUIStyle style) {
			Host.buttons.Add((text, position));
			Vector3 m = Input.mousePosition;
			return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(m.x, Screen.height - m.y));
		}
	}
}
