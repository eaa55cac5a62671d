// Builds what a scene holds for the job tests on the stand-in host: a fresh data folder, objects at
// the paths the scripts look up, prefabs and blank placeholder sprites, and the game's tables made
// from the rows a test puts in their _master tables.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in statics (General, SceneChangeList, the host), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene {

	/// <summary>An empty host showing level, a fresh data folder, and the game's statics cleared.</summary>
	public static void Start (string level) {
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Host.Reset(level);
		Application.platform = RuntimePlatform.LinuxPlayer;
		UnityEngine.Random.InitState(7);
		SceneChangeList.SceneChangeArray.Clear();
		Array.Clear(General.heros, 0, General.heros.Length);
		General.LoadPrefs();
	}

	public static DataTable Sql (string sql, params object[] values) {
		return new SqliteDatabase("GameMaster.db").ExecuteQuery(sql, values);
	}

	public static int Int (string sql, params object[] values) {
		return (int)Sql(sql, values).Rows[0].Values.First();
	}

	/// <summary>The game's tables copied from their _master tables, as Loading makes them.</summary>
	public static void Tables () {
		foreach (string table in General.Table) {
			Sql("create table " + table + " as select * from " + table + "_master");
		}
	}

	/// <summary>The scene object at a path of names, made with whatever is missing on the way.</summary>
	public static GameObject Make (string path) {
		string[] parts = path.Split('/');
		GameObject root = GameObject.Find(parts[0]) ?? new GameObject(parts[0]);
		return parts.Length == 1 ? root : Make(root, string.Join("/", parts.Skip(1)));
	}

	/// <summary>The object at a path under parent, made with whatever is missing on the way.</summary>
	public static GameObject Make (GameObject parent, string path) {
		foreach (string part in path.Split('/')) {
			Transform child = parent.transform.Find(part);
			if (child == null) {
				child = new GameObject(part).transform;
				child.SetParent(parent.transform, false);
			}
			parent = child.gameObject;
		}
		return parent;
	}

	public static T Add<T> (string path) where T : Component, new() {
		return Make(path).AddComponent<T>();
	}

	public static T Add<T> (GameObject parent, string path) where T : Component, new() {
		return Make(parent, path).AddComponent<T>();
	}

	public static Text Text (string path) { return Add<Text>(path); }
	public static Text Text (GameObject parent, string path) { return Add<Text>(parent, path); }

	/// <summary>A prefab registered for Resources.Load(path), out of the scene.</summary>
	public static GameObject Prefab (string path) {
		GameObject prefab = new GameObject(path.Split('/').Last());
		Host.Asset(path, prefab);
		return prefab;
	}

	/// <summary>A script on an object made inactive, so that fields are set before its Awake.</summary>
	public static T Sleeping<T> (string path) where T : Component, new() {
		GameObject g = Make(path);
		g.SetActive(false);
		return g.AddComponent<T>();
	}

	/// <summary>48 blank frames for each of heroes 1..count, loaded into General.heros.</summary>
	public static void Heroes (int count) {
		for (int hero = 1; hero <= count; hero++) {
			for (int frame = 0; frame < 48; frame++) {
				Host.Asset("Sprite/hero/" + hero + "/" + frame, new Sprite { name = hero + "_" + frame });
			}
		}
		General.HeroLoad();
	}

	/// <summary>Sets a script's [SerializeField] field, as the inspector does.</summary>
	public static void Set (object script, string field, object value) {
		script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
	}

	public static string Label (string path) {
		return GameObject.Find(path).GetComponent<Text>().text;
	}

	/// <summary>Mouse down at (x, y) for a frame, then up for a frame.</summary>
	public static void Click (float x, float y) {
		Host.Mouse(x, y, true);
		Host.Frame();
		Host.Mouse(x, y, false);
		Host.Frame();
	}

	public static void Run (int frames) {
		for (int i = 0; i < frames; i++) {
			Host.Frame();
		}
	}

	/// <summary>The exceptions the scripts threw, which the host logs and goes on.</summary>
	public static string[] Errors () {
		return Host.Log.Where(l => l.StartsWith("Exception in ")).ToArray();
	}
}
