/*
 * Animates a hero image by cycling its sprite through frames 9, 10, 11, 10 of General.heros, using
 * the object's name as the hero index. Start fades to the loading scene when the sprite table is
 * still empty.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class QuestCharAmination : MonoBehaviour {

	private int frame;
	float AnimTimer;
	private  int[] move = new int[4];

	// Use this for initialization
	void Start () {
		if(General.heros[0,0] == null){
			SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("loading",0.1f);		
		}

		move[0] = 9;
		move[1] = 10;
		move[2] = 11;
		move[3] = 10;
		Image image = gameObject.GetComponent<Image>();
		string name = gameObject.name;
		int i = int.Parse(name);
		image.sprite = General.heros[i,9];
	}

	void Update () {
		
		AnimTimer += Time.deltaTime;
		
		// Every 0.3 seconds the timer resets and HeroAnim shows the next frame. frame wraps from 3
		// to 0, so move repeats.
		if(AnimTimer >= 0.3f)
		{
			
			AnimTimer = 0;
			StartCoroutine("HeroAnim");
			
		}
	}

	IEnumerator HeroAnim () {

		string name = gameObject.name;
		int i = int.Parse(name);
		Image image = gameObject.GetComponent<Image>();
		image.sprite = General.heros[i,move[frame]];

		frame++;
		if(frame >= 4){
			frame = 0;
		}
		yield return new WaitForSeconds(2f);

	}
}
