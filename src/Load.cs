using UnityEngine;

/// <summary>
/// No behaviour yet; attached to the object but both hooks are empty.
/// </summary>
public class Load : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
