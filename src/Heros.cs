using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fills the object's SpriteAnimation with a hero's frames from General.heros. The hero is the
/// object's name where it is a hero id, else General.SPAchar, the cut-in's attacker. n is how many
/// times the run plays; 0 plays it without end.
/// </summary>
public class Heros : MonoBehaviour {
	public enum Hero_State { Wait, Attack1 }

	public Hero_State herostate;

	private int[] wait = {9, 10, 11, 10};
	private int[] attack1 = {24, 25, 26};

	public void State_Wait (int n) {
		Play(wait, n);
	}

	public void State_Attack1 (int n) {
		Play(attack1, n);
	}

	private void Play (int[] frames, int n) {
		int id;
		if (!int.TryParse(gameObject.name, out id)) {
			id = General.SPAchar;
		}
		SpriteAnimation anim = GetComponent<SpriteAnimation>();
		anim.clips = new List<Sprite>();
		for (int k = 0; k < n || k == 0; k++) {
			foreach (int f in frames) {
				anim.clips.Add(General.heros[id - 1, f]);
			}
		}
		anim.isLoop = n == 0;
		anim.isFinish = false;
	}
}
