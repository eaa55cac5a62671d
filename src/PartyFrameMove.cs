/*
 * Moves the party pages one page per horizontal swipe. It polls the left mouse button every frame
 * and measures the drag from the press point. Past 50 pixels it steps Party.PageCnt within 0 to
 * PartyMax - 1 and tweens the scroll content to that page. Each step also refreshes the condition
 * button when the last recorded scene is "quest".
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Turns a horizontal swipe into a one-page move of the party pages. The moving flag blocks further
/// page moves until the iTween move ends and calls OnCompleteHandler.
/// </summary>
public class PartyFrameMove : MonoBehaviour
{

	/// <summary>
	/// 0 when idle and 1 while a page tween runs. OnMouseDrag starts a move only at 0.
	/// </summary>
	int moving = 0;

	public RectTransform MoveHero;

	/// <summary>
	/// These are static, so every instance of this component shares them.
	/// </summary>
	static Vector3 startPos;
	static Vector3 direction;
	static Vector3 endPos;

	float _speed = 0.3f;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			OnMouseDown();
		}	
		
		if (Input.GetMouseButton(0))         
		{            
			OnMouseDrag();        
		}         
		
		if (Input.GetMouseButtonUp(0))         
		{            
			OnMouseUp();        
		}	
	}
		
	
	void OnMouseDown()       
	{            
		startPos = Input.mousePosition;
    }
	

	void OnMouseDrag()         
	{               
		direction = Input.mousePosition - startPos;


		// The offset is measured from the press point, not from the last frame. A drag held past
		// the threshold therefore repeats the move each time a tween ends and resets moving.
		if ( direction.x < -50.0f  && moving == 0)
		{
			moving = 1;
			PartyFrameMoveR();
		}
		if ( direction.x > 50.0f && moving == 0)
		{
			moving = 1;
			PartyFrameMoveL();
		}
	}


	void OnMouseUp()         
	{         
	} 


	public void PartyFrameMoveR()
	{

		Party.PageCnt++;

		// At the last page the index stays where it is, but PartyFrameMoving still runs. The tween
		// still plays and its completion clears moving.
		if(Party.PageCnt >= Party.PartyMax ){

			Party.PageCnt = Party.PartyMax - 1;
		
		}

		PartyFrameMoving();


	}

	public void PartyFrameMoveL()
	{
		Party.PageCnt--;
		
		if(Party.PageCnt < 0){
			
			Party.PageCnt = 0;
			
		}
		
		
		PartyFrameMoving();

	}
	
	
	public void PartyFrameMoving(){
		
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");


		float width,moveto;
		float page0X = GameObject.Find("Canvas/ScrollView/content/0").transform.position.x;
		float page1X = GameObject.Find("Canvas/ScrollView/content/1").transform.position.x;
		width = page0X - page1X;
		// Example: page 0 at x 100 and page 1 at x 300 give width -200. For PageCnt 1, moveto =
		// 100 + (-200)(2) = -300.
		moveto = -(width/2) + (width)*(Party.PageCnt+1);

		
		GameObject content = GameObject.Find("Canvas/ScrollView/content");
		iTween.MoveTo(content, iTween.Hash("x", moveto , "time" , 0.5f, "oncomplete", "OnCompleteHandler", "oncompletetarget", gameObject));



		if (SceneChangeList.SceneChangeArray.Count > 0){

			string SceneName = SceneChangeList.SceneChangeArray[SceneChangeList.SceneChangeArray.Count - 1];

			if( SceneName == "quest" ){
				if (QuestMenuBase.go.Count > 0){
				
					// Quest is used as 1-based here. The condition button is disabled when that
					// quest's go entry is above zero and enabled otherwise.
					if( QuestMenuBase.go[QuestMenuBase.Quest - 1] > 0 ){
					
						GameObject.Find("PartyCndButton/condition").GetComponent<Button>().interactable = false;
					
					}else{

						GameObject.Find("PartyCndButton/condition").GetComponent<Button>().interactable = true;

					}
				}
			}

		}


	}

	void OnCompleteHandler() {
		moving = 0;
	}


}
