using UnityEngine;
using UnityEngine.UI;
using System.Numerics;
using System.Data.SqlTypes;

/// <summary>
/// This is a floating label that rises 0.3 units every frame and destroys itself after _lifetime
/// seconds.
/// </summary>
public class GetExpText : MonoBehaviour {
	float timer = 0;
	float _lifetime = 1f;

	// Use this for initialization
	void Start () {
		}
	
	// Update is called once per frame
	void Update () {

		timer += Time.deltaTime;

		if (timer >= _lifetime) {
			Destroy(gameObject);
			
		} else{
			// The rise is per frame, not per second, so its speed depends on the frame rate.
			float move = gameObject.transform.position.y;
			move += 0.3f;
			gameObject.transform.position = new Vector3 (gameObject.transform.position.x, move);
		}

	}
}
