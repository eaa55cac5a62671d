using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Slides the panel to x 0, then after a one second pause slides it to x 340 and destroys it.
/// </summary>
public class PartyMsgPanel : MonoBehaviour {

	private int state;
	
	void Start(){
		if(state==0){
			state=1;
		}
	}
	
	void Update(){
		// MoveTo is started again every frame while in a state; the state changes only when a
		// tween's oncomplete fires.
		if(state==1){
			iTween.MoveTo(gameObject, iTween.Hash("x",0, "time",0.8f, "oncomplete","CompleteHandler", "oncompleteparams","1"));
		}
		
		if(state==2){
			iTween.MoveTo(gameObject, iTween.Hash("x",340f, "time",0.7f,"delay", 1f, "oncomplete","CompleteHandler", "oncompleteparams","2"));
		}
	}
	
	void CompleteHandler(string message){
		if(message=="1"){
			state=2;
		}
		
		if(message=="2"){
			Destroy(gameObject);
		}
	}
}
