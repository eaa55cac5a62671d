/*
 * GoQuest plays a sound, parses the parent object's name into Party.PageCnt and fades to
 * QuestConfirm, which looks up that party id.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PartyQuestGoButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void  GoQuest ()
	{
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");

				var buttonOwner = gameObject.transform.parent.gameObject;
				int pageCnt = int.Parse(buttonOwner.name);
				Party.PageCnt = pageCnt;
				SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("QuestConfirm", 0.2f);

	}
}
