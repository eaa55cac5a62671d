// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform). Unity itself is not rebuilt: this holds only what the
// game's scripts call, with the semantics they rely on (see README.md). Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		private string _name = string.Empty;

		public virtual string name { get { return _name; } set { _name = value; } }

		internal virtual bool Alive { get { return !destroyed; } }

		// As in Unity, a destroyed object compares equal to null.
		public static implicit operator bool (Object o) { return !ReferenceEquals(o, null) && o.Alive; }
		public static bool operator == (Object a, Object b) {
			if (!a || !b) return !a && !b;
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy (Object o) { if (!ReferenceEquals(o, null)) Host.toDestroy.Add(o); }
		public static void DestroyObject (Object o) { Destroy(o); }

		public static void DontDestroyOnLoad (Object o) {
			GameObject go = o is Component c ? c.gameObject : o as GameObject;
			Host.kept.Add(go.transform.root.gameObject);
		}

		public static T Instantiate<T> (T original) where T : Object { return (T)Host.Clone(original, null); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return Host.Clone(original, position);
		}

		public static Object FindObjectOfType (Type type) {
			return Host.SceneObjects().SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c) && c);
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject (string name) : this(name, true) {
		}

		internal GameObject (string name, bool inScene) {
			this.name = name;
			Attach(new RectTransform());
			if (inScene) Host.roots.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			active = value;
			if (value) Host.Wake(this);
		}

		internal void Attach (Component c) {
			c.go = this;
			components.Add(c);
		}

		/// <summary>Awake runs at once when the object is active in the scene.</summary>
		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			Attach(c);
			Host.Wake(this);
			return c;
		}

		public T GetComponent<T> () {
			return components.Where(c => c.Alive).OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T> () {
			return components.Where(c => c.Alive).OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T> () {
			return transform.GetComponentsInChildren<T>().FirstOrDefault();
		}

		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) Host.Send(b, methodName, value);
		}

		/// <summary>A path from a root object ("Canvas/Text"); active objects only.</summary>
		public static GameObject Find (string path) {
			string[] parts = path.Split('/');
			foreach (GameObject root in Host.roots.ToArray()) {
				if (root.activeSelf && root.name == parts[0]) {
					Transform t = root.transform.Walk(parts, 1, true);
					if (t != null) return t.gameObject;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Host.SceneObjects().Where(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		internal GameObject go;

		internal override bool Alive { get { return !destroyed && go != null && go.Alive; } }

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T> () { return go.GetComponent<T>(); }
		public T[] GetComponents<T> () { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T> () { return go.GetComponentInChildren<T>(); }

		public T GetComponentInParent<T> () {
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T> () {
			List<T> found = new List<T>(go.GetComponents<T>());
			foreach (Transform child in transform.children) found.AddRange(child.GetComponentsInChildren<T>());
			return found.ToArray();
		}
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		internal bool Live { get { return Alive && enabled && gameObject.activeInHierarchy && Host.InScene(gameObject); } }

		public Coroutine StartCoroutine (string methodName) {
			return StartCoroutine((IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null));
		}

		/// <summary>Runs to the first yield at once, the rest in later frames.</summary>
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Host.Step(c);
			Host.coroutines.Add(c);
			return c;
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wakeAt;
		internal int frame;
		internal bool done;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame {
	}

	public class Transform : Component, IEnumerable {
		internal readonly List<Transform> children = new List<Transform>();
		private Transform _parent;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Transform parent { get { return _parent; } set { SetParent(value); } }
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return children.Count; } }

		public Vector3 lossyScale {
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
			set { localPosition = _parent == null ? value : Vector3.Divide(value - _parent.position, _parent.lossyScale); }
		}

		public void SetParent (Transform p) { SetParent(p, true); }

		public void SetParent (Transform p, bool worldPositionStays) {
			Vector3 world = position, scale = lossyScale;
			bool wasInScene = Host.InScene(gameObject);
			if (_parent != null) _parent.children.Remove(this);
			else Host.roots.Remove(gameObject);
			_parent = p;
			if (p != null) p.children.Add(this);
			else if (wasInScene) Host.roots.Add(gameObject);
			if (worldPositionStays) {
				position = world;
				localScale = p == null ? scale : Vector3.Divide(scale, p.lossyScale);
			}
			Host.Wake(gameObject);
		}

		/// <summary>A path of child names; inactive children are found too.</summary>
		public Transform Find (string path) { return Walk(path.Split('/'), 0, false); }
		public Transform FindChild (string path) { return Find(path); }

		internal Transform Walk (string[] parts, int i, bool activeOnly) {
			if (i == parts.Length) return this;
			foreach (Transform child in children) {
				if (child.name == parts[i] && (!activeOnly || child.gameObject.activeSelf)) {
					Transform t = child.Walk(parts, i + 1, activeOnly);
					if (t != null) return t;
				}
			}
			return null;
		}

		public void SetSiblingIndex (int index) {
			List<Transform> siblings = _parent.children;
			siblings.Remove(this);
			siblings.Insert(Math.Min(index, siblings.Count), this);
		}

		public void Translate (Vector3 translation) { position = position + translation; }

		public IEnumerator GetEnumerator () { return children.ToList().GetEnumerator(); }
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta { get; set; }
	}
}
