using UnityEngine;
using System.Collections;

/// <summary>
/// Loads scenes after an interval in seconds. LoadLevel records the scene being left in
/// SceneChangeList.SceneChangeArray, and ReturnLevel goes back to the last scene recorded there.
/// A call made while a change is under way is ignored, so a key held over frames makes one change.
/// </summary>
public class FadeManager : SingletonMonoBehaviour<FadeManager> {

	private bool changing;

	public void LoadLevel (string scene, float interval) {
		if (changing) return;
		SceneChangeList.SceneChangeArray.Add(Application.loadedLevelName);
		StartCoroutine(TransScene(scene, interval, false));
	}

	/// <summary>The same without recording, for a list that reloads itself.</summary>
	public void LoadLevel_nonAdd (string scene, float interval) {
		if (changing) return;
		StartCoroutine(TransScene(scene, interval, false));
	}

	/// <summary>Loads the scene over the current one, as the sell-all dialog over the item list.</summary>
	public void LoadAddLevel (string scene, float interval) {
		if (changing) return;
		StartCoroutine(TransScene(scene, interval, true));
	}

	public void ReturnLevel (float interval) {
		if (changing) return;
		StartCoroutine(TransScene(null, interval, false));
	}

	/// <summary>
	/// With no scene, takes the last one recorded when the interval is over, so the scene being
	/// left keeps its history until it is gone.
	/// </summary>
	private IEnumerator TransScene (string scene, float interval, bool additive) {
		changing = true;
		yield return new WaitForSeconds(interval);
		if (scene == null) {
			int last = SceneChangeList.SceneChangeArray.Count - 1;
			scene = SceneChangeList.SceneChangeArray[last];
			SceneChangeList.SceneChangeArray.RemoveAt(last);
		}
		if (additive) {
			Application.LoadLevelAdditive(scene);
		} else {
			Application.LoadLevel(scene);
		}
		changing = false;
	}
}
