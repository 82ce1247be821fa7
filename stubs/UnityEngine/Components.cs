// Stand-in for the game engine's built-in components and assets: GUIText, GUITexture, Camera,
// colliders, AudioSource and AudioClip, Material and Shader, Texture2D and Font. They hold the
// values the scripts set; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine {
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }

	public class GUIText : Behaviour {
		public string text = "";
		public int fontSize;
		public Color color = Color.white;
		public bool richText;
		public TextAnchor anchor;
		public TextAlignment alignment;
	}

	public class GUITexture : Behaviour {
		public Color color = Color.gray;
		public Rect pixelInset;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
	}

	public class Collider : Component {
		/// <summary>The collider's box in world space, as its smallest and largest corner.</summary>
		internal (Vector3, Vector3) Bounds() {
			Vector3 h = (this is BoxCollider ? ((BoxCollider)this).size : Vector3.one) / 2;
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
			for (int i = 0; i < 8; i++) {
				Vector3 p = transform.TransformPoint(new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
				min = new Vector3(System.Math.Min(min.x, p.x), System.Math.Min(min.y, p.y), System.Math.Min(min.z, p.z));
				max = new Vector3(System.Math.Max(max.x, p.x), System.Math.Max(max.y, p.y), System.Math.Max(max.z, p.z));
			}
			return (min, max);
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip effect) { }
	}

	public class Shader : Object {
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object {
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public Shader shader;
		public Color color = Color.white;
		public Material(Shader shader) { this.shader = shader; }
		public void SetFloat(string property, float value) { floats[property] = value; }
		public float GetFloat(string property) { float v; return floats.TryGetValue(property, out v) ? v : 0; }
	}

	public class Texture2D : Object {
		public Texture2D(int width, int height) { }
	}

	public class Font : Object { }
}
