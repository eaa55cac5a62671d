// Stand-in for iTween, the tween library the game used: MoveTo (key x) and FadeTo (key alpha)
// with time, delay, oncomplete, oncompletetarget and oncompleteparams. A tween is a component on
// the tweened object that moves linearly over frames; at its end oncomplete is sent, with its
// params, to oncompletetarget, else to the tweened object. A call identical to a tween still
// running on that object is ignored.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour {
	private Hashtable args;
	private string key;
	private float elapsed;
	private bool done;

	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) { Launch(target, "x", args); }

	/// <summary>Fades the Text and Image of the object and its children.</summary>
	public static void FadeTo (GameObject target, Hashtable args) { Launch(target, "alpha", args); }

	private static void Launch (GameObject target, string key, Hashtable args) {
		foreach (iTween t in target.GetComponents<iTween>()) {
			if (!t.done && t.key == key && t.args.Count == args.Count && args.Keys.Cast<object>().All(k => Equals(t.args[k], args[k]))) return;
		}
		iTween tween = target.AddComponent<iTween>();
		tween.key = key;
		tween.args = args;
	}

	private float Get (string name) { return args.ContainsKey(name) ? Convert.ToSingle(args[name]) : 0f; }

	void Update () {
		if (done) return;
		float delay = Get("delay"), end = delay + Get("time");
		float before = Math.Max(elapsed, delay);
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		// The share of the rest of the way that this frame covers.
		float share = elapsed >= end ? 1f : (elapsed - before) / (end - before);
		float goal = Get(key);
		if (key == "x") {
			Vector3 p = transform.position;
			p.x += (goal - p.x) * share;
			transform.position = p;
		} else {
			foreach (Graphic g in GetComponentsInChildren<Graphic>()) {
				Color c = g.color;
				c.a += (goal - c.a) * share;
				g.color = c;
			}
		}
		if (share < 1f) return;
		done = true;
		Destroy(this);
		if (args.ContainsKey("oncomplete")) {
			GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
			receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
		}
	}
}
