using UnityEngine;

/// <summary>
/// The walking party. MoveFromout slides it from off screen (x -300) to its place (x 0), then it
/// walks on (Move); Wait stands still.
/// </summary>
public class HeroMoving : MonoBehaviour {
	public enum Hero_State { Move, MoveFromout, Wait }

	public Hero_State state;
	private float speed = 600f;

	void Update () {
		if (state != Hero_State.MoveFromout) {
			return;
		}
		Vector3 p = transform.localPosition;
		p.x += speed * Time.deltaTime;
		if (p.x >= 0) {
			p.x = 0;
			state = Hero_State.Move;
		}
		transform.localPosition = p;
	}
}
