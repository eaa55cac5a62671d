/*
 * Drives the quest confirmation screen. Awake starts Unity Ads. Each frame, Update turns the ad
 * button on or off depending on whether an ad is ready, and watches the first party member's
 * sprite animation. When that animation finishes, it slides the hero group off to the right and
 * loads the quest scene. Confirm records the departure in the Quest table, switches every party
 * member to a non-looping animation and may schedule an Android notification. ShowAds plays an ad
 * and, only if it is watched to the end, shortens the return time to 70% and then calls Confirm.
 * The state field moves 0→1→2→3, so each stage runs once.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System.Collections.Generic;

public class ConfirmButton : MonoBehaviour
{
	/// <summary>
	/// State 0 waits for the animation, 1 is set just before MoveToOut (which turns it into 2), 2
	/// starts the scene load and 3 means the load has been started.
	/// </summary>
	private int state;

	void Start ()
	{
	}

	void  Awake ()
	{
		if (Advertisement.isSupported) {
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		} else {
			Debug.Log ("Platform not supported");
		}

		Debug.Log ("Advertisement.Init");
	}

	// Update is called once per frame
	void Update ()
	{
		try {
			// Any exception from this lookup, such as a missing hero object or an empty
			// PartyMember list, is caught and ignored. That way the ad button check below still
			// runs every frame.
			SpriteAnimation SA = GameObject.Find ("Canvas/PartyFrame/Heros/" + QuestConfirm.PartyMember [0]).GetComponent<SpriteAnimation> ();
			if (SA.isFinish && state == 0) {
				state = 1;
				MoveToOut ();
			}

			// MoveToOut has already turned state into 2 in this same frame, so the scene load
			// starts in the same Update as the 0.5 s slide.
			if (state == 2) {
				state = 3;
				SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("quest", 0.2f);
			}
		} catch {
		}

		//UnityAds Check
		if (Advertisement.IsReady ()) {
			// The label and interactable flag are set again on every frame, so the button follows
			// ad readiness as it changes.
			var target = GameObject.Find ("Canvas/btnConfirmAds");
			target.GetComponent<Button> ().interactable = true;
			target.transform.FindChild ("Text").GetComponent<Text> ().text = "Quest time 30% OFF to see the video ad !";
		} else {
			var target = GameObject.Find ("Canvas/btnConfirmAds");
			target.GetComponent<Button> ().interactable = false;
			target.transform.FindChild ("Text").GetComponent<Text> ().text = "please wait a moment";
		}
	}

	private void MoveToOut ()
	{
		if (state == 1) {
			state = 2;
			GameObject target = GameObject.Find ("Canvas/PartyFrame/Heros");
			iTween.MoveTo (target, iTween.Hash ("x", 300, "time", 0.5f));
		}
	}

	public void Confirm ()
	{
		int GoPartyID = Party.PageCnt;
		string ReturnTime = QuestConfirm.ReturnDate;
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_yes");
		SqliteDatabase sqlDB = new SqliteDatabase ("GameMaster.db");
		// go=1 marks the quest as sent. The row is chosen by QuestMenuBase.Quest, and the party
		// page and return date are written in as text.
		string sqlQuery = "update Quest set go=1,goparty=" + GoPartyID + ",Return='" + ReturnTime + "' where id=" + QuestMenuBase.Quest;
		sqlDB.ExecuteQuery (sqlQuery);

		// Hero sprites are loaded only when the first slot is still empty.
		if (General.heros [0, 0] == null) { // heros empty line
			General.HeroLoad ();
		}

		for (int cnt = 0; cnt < QuestConfirm.PartyMember.Count; cnt++) {
			GameObject target = GameObject.Find ("Canvas/PartyFrame/Heros/" + QuestConfirm.PartyMember [cnt]);
			SpriteRenderer img = target.GetComponent<SpriteRenderer> ();
			SpriteAnimation SA = target.GetComponent<SpriteAnimation> ();
			SA.clips.Clear ();
			SA.clips = new List<Sprite> ();
			// Member ids start at 1, hence the -1. Frames 24 and 25 are followed by 26 three
			// times, so the last pose is held. Because isLoop is false, the animation can finish
			// and trigger the exit in Update.
			SA.clips.Add (General.heros [QuestConfirm.PartyMember [cnt] - 1, 24]);
			SA.clips.Add (General.heros [QuestConfirm.PartyMember [cnt] - 1, 25]);
			SA.clips.Add (General.heros [QuestConfirm.PartyMember [cnt] - 1, 26]);
			SA.clips.Add (General.heros [QuestConfirm.PartyMember [cnt] - 1, 26]);
			SA.clips.Add (General.heros [QuestConfirm.PartyMember [cnt] - 1, 26]);
			SA.isLoop = false;

		}

		if (General.Push == 1) {
			AndroidJavaObject plugin = new AndroidJavaObject ("com.raltedex_ind.localnotifyplugin.localNotification");

			if (plugin != null) {
				// The seconds come from the on-screen text, and int.Parse throws if that text is
				// not an integer. n is returnSec plus 0 to 499, since the integer Range leaves out
				// 500.
				int returnSec = int.Parse (GameObject.Find ("Canvas/returnSec").GetComponent<Text> ().text);
				int n = UnityEngine.Random.Range (0, 500);
				n += returnSec;
				plugin.Call ("sendNotification", "Heroes has returned from Quest", returnSec, n);
			}
		}
	}

	public void Return ()
	{
		// Both flags are set before the fade, so the previous scene can find them on return.
		Party.ReturnFlg = 1;
		PartyListCreate.FromQuest = true;
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_yes");
		SingletonMonoBehaviour<FadeManager>.Instance.ReturnLevel (0.1f);
	}

	public void ShowAds ()
	{
		if (Advertisement.IsReady ()) {

			ShowOptions options = new ShowOptions ();
			options.pause = false;
			options.resultCallback = delegate(ShowResult result) {
				// Only a watched ad cuts the time and sends the party.
				if (result != ShowResult.Finished) {
					return;
				}
				//Get Time 30%
				int sec = int.Parse (GameObject.Find ("Canvas/returnSec").GetComponent<Text> ().text);
				Debug.Log ("before:" + sec);
				// Example: 3600 s becomes 2520 s. The cast truncates the fraction.
				sec = (int)(sec * 0.7);
				Debug.Log ("after:" + sec);
				GameObject.Find ("Canvas/returnSec").GetComponent<Text> ().text = "" + sec;

				// 2520 s splits into hou 0, min 42 and sec 0, which is the input for the TimeSpan
				// below.
				int hou = sec / (60 * 60);
				sec = sec - (hou * 60 * 60);
				int min = sec / 60;
				sec = sec - (min * 60);

				System.DateTime now = System.DateTime.Now;

				System.TimeSpan questTime = new System.TimeSpan (hou, min, sec);
				System.TimeSpan oneMinute = new System.TimeSpan (0, 1, 0);
				// Short quests are rounded up, so the return date is always at least one minute
				// away.
				if (questTime < oneMinute) {
					questTime = new System.TimeSpan (0, 1, 0);
				}

				QuestConfirm.ReturnDate = (now + questTime).ToString ("yyyy/MM/dd HH:mm");
				Debug.Log ("return:" + QuestConfirm.ReturnDate);

				// Confirm runs only after the ad, so it writes the shortened ReturnDate set just
				// above.
				Confirm ();
			};


			// A null placement shows the default ad placement.
			Advertisement.Show (null, options);
		}
	}
}
