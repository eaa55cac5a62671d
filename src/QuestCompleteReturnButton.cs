using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class QuestCompleteReturnButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
		
		/// <summary>
		/// Returns to the quest scene.
		/// </summary>
		public void  ReturnQuest () {
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("quest",0.1f);
		}
}
