/*
 * Every 0.3 seconds, changes the hero image to the next sprite from General.heros. The hero id is
 * parsed each frame from the Image/id text, and id 0 leaves the image untouched. State 0 loops the
 * walk frames 9, 10, 11, 10. Any other state plays the win frames and then sets state back to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartyHeroAnimation : MonoBehaviour {

	public int state = 0;
	private float timer = 0;
	private int count = 0;
	private int id = 0;
	private int[] move = {9,10,11,10};
	private int[] win = {24,25,26,26,26};


	// Use this for initialization
	void Start () {
		state = 0;
		count = 0;
	}
	
	// Update is called once per frame
	void Update () {

		id = int.Parse(gameObject.transform.FindChild("Image/id").GetComponent<Text>().text);

		if(id != 0){

			timer += Time.deltaTime;
			
			if (timer >= 0.3f){
				
				timer = 0; 
				
				if(state == 0){
					
					if(count >= 4){
						
						count = 0;
						
					}
					
					gameObject.transform.FindChild("Image").GetComponent<Image>().sprite = (General.heros[id-1, move[count]]);
					
					
				}else{
					
					if(count >= 5){
						state = 0;
						count = 0;
					}
					
					gameObject.transform.FindChild("Image").GetComponent<Image>().sprite = (General.heros[id-1, win[count]]);
					
				}
				
				count++;
				
			}


		}

	
	}




}
