// Stand-in for UnityEngine's runtime services that the game's scripts call: Application,
// PlayerPrefs, Resources, Time, Input, Debug, Mathf, Random, Camera, Sprite, SpriteRenderer,
// audio and the inspector attributes. There is no renderer, sound device or Android device here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine {

	public enum RuntimePlatform { LinuxPlayer, Android }

	public enum KeyCode { Escape }

	public static class Application {
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath { get; set; } = Directory.GetCurrentDirectory();
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string loadedLevelName { get; internal set; } = string.Empty;

		/// <summary>The load ends the current frame.</summary>
		public static void LoadLevel (string name) { Load(name, false); }
		public static void LoadLevelAdditive (string name) { Load(name, true); }
		public static AsyncOperation LoadLevelAsync (string name) { return new AsyncOperation(name); }

		internal static void Load (string name, bool additive) {
			Host.pendingLevel = name;
			Host.pendingAdditive = additive;
		}
	}

	public class AsyncOperation {
		private readonly string level;
		private bool allow = true;

		internal AsyncOperation (string level) {
			this.level = level;
			Application.LoadLevel(level);
		}

		/// <summary>Held at 0.9 while activation is not allowed.</summary>
		public float progress { get { return allow ? 1f : 0.9f; } }

		public bool allowSceneActivation {
			get { return allow; }
			set {
				allow = value;
				Host.pendingLevel = value ? level : null;
			}
		}
	}

	/// <summary>Kept in a file under Application.persistentDataPath, written by Save.</summary>
	public static class PlayerPrefs {
		private static Dictionary<string, object> data;
		private static string loadedFrom;

		private static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		private static Dictionary<string, object> Data {
			get {
				if (loadedFrom != File) {
					loadedFrom = File;
					data = new Dictionary<string, object>();
					if (System.IO.File.Exists(File)) {
						foreach (KeyValuePair<string, JsonElement> e in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File))) {
							data[e.Key] = e.Value.ValueKind == JsonValueKind.Number ? e.Value.GetInt32() : (object)e.Value.GetString();
						}
					}
				}
				return data;
			}
		}

		internal static void Reload () { loadedFrom = null; }

		public static int GetInt (string key, int defaultValue = 0) {
			return Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static string GetString (string key, string defaultValue = "") {
			return Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetInt (string key, int value) { Data[key] = value; }
		public static void SetString (string key, string value) { Data[key] = value; }
		public static bool HasKey (string key) { return Data.ContainsKey(key); }

		public static void Save () {
			Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Data));
		}
	}

	/// <summary>Paths are case-insensitive; a missing asset loads as null.</summary>
	public static class Resources {
		public static Object Load (string path) { return Host.Asset(path); }

		/// <summary>On a prefab, a component type gives the prefab's component.</summary>
		public static T Load<T> (string path) where T : Object {
			Object asset = Load(path);
			if (asset is GameObject g && typeof(Component).IsAssignableFrom(typeof(T))) return g.GetComponent<T>();
			return asset as T;
		}

		/// <summary>The assets right in the folder, in the order they were registered.</summary>
		public static T[] LoadAll<T> (string path) where T : Object {
			path = path.ToLowerInvariant() + "/";
			return Host.assets.Where(a => a.Key.StartsWith(path) && a.Key.IndexOf('/', path.Length) < 0)
				.Select(a => a.Value).OfType<T>().ToArray();
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	/// <summary>Set by the host (Host.Mouse, Host.Key) before a frame.</summary>
	public static class Input {
		internal static bool held;
		private static bool wasHeld;
		private static bool down;
		private static bool up;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown (int button) { return down; }
		public static bool GetMouseButton (int button) { return held; }
		public static bool GetMouseButtonUp (int button) { return up; }
		public static bool GetKey (KeyCode key) { return keys.Contains(key); }

		internal static void BeginFrame () {
			down = held && !wasHeld;
			up = !held && wasHeld;
		}

		internal static void EndFrame () { wasHeld = held; }

		internal static void Reset () {
			held = wasHeld = down = up = false;
			keys.Clear();
			mousePosition = new Vector3(0, 0, 0);
		}
	}

	public static class Debug {
		public static void Log (object message) { Host.Log.Add(string.Empty + message); }
	}

	public static class Mathf {
		public static int CeilToInt (float f) { return (int)Math.Ceiling(f); }
		public static int Min (int a, int b) { return Math.Min(a, b); }
	}

	public static class Random {
		private static System.Random random = new System.Random();

		/// <summary>min inclusive, max exclusive.</summary>
		public static int Range (int min, int max) { return max <= min ? min : random.Next(min, max); }

		public static void InitState (int seed) { random = new System.Random(seed); }
	}

	/// <summary>Screen and world coordinates are the same here.</summary>
	public class Camera : Behaviour {
		private static readonly Camera fallback = new GameObject("Main Camera", false).AddComponent<Camera>();

		/// <summary>The scene's camera tagged MainCamera, else its first camera, else a default one.</summary>
		public static Camera main {
			get {
				Camera[] cameras = Host.SceneObjects().Select(g => g.GetComponent<Camera>()).Where(c => c != null).ToArray();
				return cameras.FirstOrDefault(c => c.tag == "MainCamera") ?? cameras.FirstOrDefault() ?? fallback;
			}
		}

		public Vector3 WorldToScreenPoint (Vector3 position) { return position; }
		public Vector3 ScreenToWorldPoint (Vector3 position) { return position; }
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Behaviour {
		public Sprite sprite { get; set; }

		/// <summary>A sprite covers one unit of the object's scale.</summary>
		public Bounds bounds {
			get { return new Bounds(transform.position, sprite == null ? new Vector3(0, 0, 0) : Vector3.Abs(transform.lossyScale)); }
		}
	}

	public class AudioClip : Object {
	}

	/// <summary>No sound device: the clip set is what would play.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip { get; set; }

		public void Play () {
		}
	}

	/// <summary>No Android device here: a call is only logged.</summary>
	public class AndroidJavaObject {
		private readonly string className;

		public AndroidJavaObject (string className, params object[] args) { this.className = className; }

		public void Call (string methodName, params object[] args) {
			Debug.Log("AndroidJavaObject " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute {
		public RangeAttribute (float min, float max) {
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public RequireComponent (Type type) {
		}
	}
}
