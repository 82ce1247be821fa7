// Stand-in for the game engine's object model: Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour, with the hierarchy math and the calls that the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		string object_name;
		internal bool destroyed;
		public virtual string name { get { return object_name; } set { object_name = value; } }

		/// <summary>False for null and for a destroyed object, as the engine's objects are.</summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		/// <summary>Clones the whole hierarchy of a GameObject (or of a component's GameObject) into the scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			GameObject clone = Clone(source, null, scripts);
			clone.transform.localPosition = position;
			clone.transform.localRotation = rotation;
			foreach (MonoBehaviour s in scripts) Host.Awake(s);
			// Gives back the cloned GameObject even when a component was passed; Unity returns the
			// clone's matching component instead.
			return clone;
		}

		static GameObject Clone(GameObject g, Transform parent, List<MonoBehaviour> scripts) {
			GameObject c = new GameObject(g.name);
			c.tag = g.tag;
			c.SetActive(g.activeSelf);
			if (parent != null) c.transform.Attach(parent);
			c.transform.localPosition = g.transform.localPosition;
			c.transform.localRotation = g.transform.localRotation;
			c.transform.localScale = g.transform.localScale;
			foreach (Component o in g.components) {
				if (o is Transform) continue;
				Component n = (Component)Activator.CreateInstance(o.GetType());
				bool script = o is MonoBehaviour;
				for (Type t = o.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!script || f.IsPublic) f.SetValue(n, f.GetValue(o));
				if (o is Behaviour) ((Behaviour)n).enabled = ((Behaviour)o).enabled;
				c.Attach(n);
				if (script) scripts.Add((MonoBehaviour)n);
			}
			foreach (Transform child in g.transform) Clone(child.gameObject, c.transform, scripts);
			return c;
		}

		/// <summary>Destroys at once: a GameObject with its children leaves the scene, a component its GameObject.</summary>
		public static void Destroy(Object o) {
			// Unity delays destruction until after the current Update loop; here the object is
			// gone, and tests false, as soon as this returns.
			if (!o) return;
			GameObject g = o as GameObject;
			if (g == null) {
				Component c = (Component)o;
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			foreach (Transform child in g.transform) Destroy(child.gameObject);
			g.transform.Attach(null);
			Host.scene.Remove(g);
			foreach (Component c in g.components) c.destroyed = true;
			g.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object o) {
			GameObject g = o as GameObject ?? ((Component)o).gameObject;
			g.persistent = true;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool persistent;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Host.scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>
		/// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		internal void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			Attach(c);
			if (c is MonoBehaviour) Host.Awake(c as MonoBehaviour);
			return c;
		}

		public T GetComponent<T>() where T : class {
			foreach (Component c in components)
				if (c is T) return c as T;
			return null;
		}

		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		/// <summary>The first active object of the scene with this name, or null.</summary>
		public static GameObject Find(string name) {
			foreach (GameObject g in Host.scene)
				if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		/// <summary>Calls the method on every script of this object and of its active children.</summary>
		public void BroadcastMessage(string method, SendMessageOptions options) {
			// The options argument is ignored; in Unity, RequireReceiver logs an error when no
			// script has the method.
			List<MonoBehaviour> receivers = new List<MonoBehaviour>();
			Collect(receivers);
			foreach (MonoBehaviour m in receivers) Host.Call(m, method);
		}

		void Collect(List<MonoBehaviour> receivers) {
			if (!activeInHierarchy) return;
			foreach (Component c in components)
				if (c is MonoBehaviour) receivers.Add((MonoBehaviour)c);
			foreach (Transform child in transform) child.gameObject.Collect(receivers);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public GUIText guiText { get { return gameObject.guiText; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public Camera camera { get { return gameObject.camera; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public void BroadcastMessage(string method, SendMessageOptions options) { gameObject.BroadcastMessage(method, options); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string method) { return StartCoroutine(method, null); }
		/// <summary>Starts the IEnumerator method of that name, with the value as its argument if it takes one.</summary>
		public Coroutine StartCoroutine(string method, object value) {
			MethodInfo m = Host.Method(GetType(), method);
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
			return StartCoroutine((IEnumerator)m.Invoke(this, args));
		}
	}

	/// <summary>Position, rotation and scale relative to the parent; the world pose follows the parents.</summary>
	public sealed class Transform : Component, IEnumerable {
		Transform parent_transform;
		List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 localEulerAngles { set { localRotation = Quaternion.Euler(value); } }

		public Vector3 position {
			get { return parent_transform == null ? localPosition : parent_transform.TransformPoint(localPosition); }
			set { localPosition = parent_transform == null ? value : parent_transform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parent_transform == null ? localRotation : parent_transform.rotation * localRotation; }
			set { localRotation = parent_transform == null ? value : Quaternion.Inverse(parent_transform.rotation) * value; }
		}

		public Vector3 lossyScale {
			get { return parent_transform == null ? localScale : Vector3.Scale(parent_transform.lossyScale, localScale); }
		}

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parent_transform == null ? local : parent_transform.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 local = parent_transform == null ? p : parent_transform.InverseTransformPoint(p);
			Vector3 d = Quaternion.Inverse(localRotation) * (local - localPosition);
			return new Vector3(d.x / localScale.x, d.y / localScale.y, d.z / localScale.z);
		}

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent {
			get { return parent_transform; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				Attach(value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}

		internal void Attach(Transform p) {
			if (parent_transform != null) parent_transform.children.Remove(this);
			parent_transform = p;
			if (p != null) p.children.Add(this);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public Transform FindChild(string name) {
			foreach (Transform t in children)
				if (t.name == name) return t;
			return null;
		}
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
