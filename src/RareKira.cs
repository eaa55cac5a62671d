/*
 * Moves a sparkle sprite to a random local spot each time its SpriteAnimation timer reads 0.
 */
using UnityEngine;

public class RareKira : MonoBehaviour {

    SpriteAnimation anim;
    bool jumped;
	// Use this for initialization
	void Start () {
        anim = this.GetComponent<SpriteAnimation>();
        jumped = false;
	}
	
	// Update is called once per frame
	void Update () {
        
        // jumped resets on any frame where the test fails, including the frame after a jump, so a
        // timer that stays at 0 causes a jump every other frame.
        if(anim.AnimTimer == 0 && jumped == false){
            jumped = true;
            float x = Random.Range(-16, 29);
            float y = Random.Range(-1, 40);
            transform.localPosition = new Vector3(x, y);
        } else {
            jumped = false;
        }
	}
}
