/*
 * Shows an achievement notice on this Canvas, which is bound to the Main Camera at start, and
 * destroys the object once it has no children left.
 */
using UnityEngine;
using UnityEngine.UI;

public class achievement : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Camera cam=GameObject.Find("Main Camera").GetComponent<Camera>();
		Canvas can =this.gameObject.GetComponent<Canvas>();
		can.worldCamera=cam;
			GameObject text= this.gameObject.transform.FindChild("MsgPanel/Text").GetComponent<Text>().gameObject;
			text.GetComponent<Text>().text="Earn new achievements ";
	}
	
	// Update is called once per frame
	void Update () {
	if (this.gameObject.transform.childCount==0) {
			Destroy(this.gameObject);
		}
	}
}
