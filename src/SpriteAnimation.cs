using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Steps through clips on the object's SpriteRenderer or Image, one every interval seconds.
/// AnimTimer counts up from 0 within each frame. After the last frame the animation starts over
/// when isLoop is set, else it sets isFinish and holds the last frame. A new clips list starts
/// from its first frame.
/// </summary>
public class SpriteAnimation : MonoBehaviour {
	public List<Sprite> clips = new List<Sprite>();
	public bool isLoop = true;
	public bool isFinish;
	public float AnimTimer;
	public float interval = 0.1f;

	private List<Sprite> playing;
	private int frame;

	void Update () {
		if (clips != playing) {
			playing = clips;
			frame = 0;
			AnimTimer = 0;
		}
		if (clips.Count == 0) {
			return;
		}
		AnimTimer += Time.deltaTime;
		if (AnimTimer >= interval) {
			AnimTimer = 0;
			if (frame < clips.Count - 1) {
				frame++;
			} else if (isLoop) {
				frame = 0;
			} else {
				isFinish = true;
			}
		}
		Sprite sprite = clips[frame < clips.Count ? frame : clips.Count - 1];
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		if (spriteRenderer != null) {
			spriteRenderer.sprite = sprite;
		} else if (GetComponent<Image>() != null) {
			GetComponent<Image>().sprite = sprite;
		}
	}
}
