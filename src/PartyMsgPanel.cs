/*
 * Slides the panel to x 0 with iTween, then after a one-second pause slides it to x 340 and
 * destroys it; the tween completion callback moves flg from 1 to 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartyMsgPanel : MonoBehaviour {

	private int flg;
	
	void Start(){
		if(flg==0){
			flg=1;
		}
	}
	
	void Update(){
		if(flg==1){
			iTween.MoveTo(gameObject, iTween.Hash("x",0, "time",0.8f, "oncomplete","CompleteHandler", "oncompleteparams","1"));
		}
		
		if(flg==2){
			iTween.MoveTo(gameObject, iTween.Hash("x",340f, "time",0.7f,"delay", 1f, "oncomplete","CompleteHandler", "oncompleteparams","2"));
		}
	}
	
	void CompleteHandler(string message){
		if(message=="1"){
			flg=2;
		}
		
		if(message=="2"){
			Destroy(gameObject);
		}
	}
}
