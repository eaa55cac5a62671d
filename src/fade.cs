using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// FADE_IN raises the alpha of the object's Text or Image to full, then sets finish; WAIT holds it.
/// </summary>
public class fade : MonoBehaviour {
	public enum FADE_STATE { WAIT, FADE_IN }

	public FADE_STATE fadeState;
	public bool finish;
	private float speed = 1f;

	void Update () {
		if (fadeState != FADE_STATE.FADE_IN || finish) {
			return;
		}
		Graphic graphic = GetComponent<Graphic>();
		Color c = graphic.color;
		c.a += speed * Time.deltaTime;
		if (c.a >= 1f) {
			c.a = 1f;
			finish = true;
		}
		graphic.color = c;
	}
}
