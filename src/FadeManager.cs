using UnityEngine;
using System.Collections;

/// <summary>
/// Loads scenes after an interval in seconds. LoadLevel records the scene being left in
/// SceneChangeList.SceneChangeArray, and ReturnLevel goes back to the last scene recorded there.
/// </summary>
public class FadeManager : SingletonMonoBehaviour<FadeManager> {

	public void LoadLevel (string scene, float interval) {
		SceneChangeList.SceneChangeArray.Add(Application.loadedLevelName);
		StartCoroutine(TransScene(scene, interval, false));
	}

	/// <summary>The same without recording, for a list that reloads itself.</summary>
	public void LoadLevel_nonAdd (string scene, float interval) {
		StartCoroutine(TransScene(scene, interval, false));
	}

	/// <summary>Loads the scene over the current one, as the sell-all dialog over the item list.</summary>
	public void LoadAddLevel (string scene, float interval) {
		StartCoroutine(TransScene(scene, interval, true));
	}

	public void ReturnLevel (float interval) {
		int last = SceneChangeList.SceneChangeArray.Count - 1;
		string scene = SceneChangeList.SceneChangeArray[last];
		SceneChangeList.SceneChangeArray.RemoveAt(last);
		StartCoroutine(TransScene(scene, interval, false));
	}

	private IEnumerator TransScene (string scene, float interval, bool additive) {
		yield return new WaitForSeconds(interval);
		if (additive) {
			Application.LoadLevelAdditive(scene);
		} else {
			Application.LoadLevel(scene);
		}
	}
}
