using UnityEngine;

/// <summary>
/// Used on level-up effects; the animation event OnAnimationFinish removes the object.
/// </summary>
public class LvUpAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	// アニメ再生後、自分自身を破棄
	void OnAnimationFinish()
	{
		Destroy(this.gameObject);
	}
}
