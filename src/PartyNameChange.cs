/*
 * Toggles a party row between showing its name and editing it. BeginPartyNameChange reveals the
 * sibling InputField. EndPartyNameChange hides the field, copies its text to the sibling PartyName
 * label, saves it to the Party table and shows the label and change button again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PartyNameChange : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	//入力プルダウンの表示切替
	public void BeginPartyNameChange () {


		var field = gameObject.transform.parent.Find("InputField").GetComponent<InputField>();
		field.gameObject.SetActive(true);

	}

	//入力プルダウンの表示切替
	public void EndPartyNameChange () {

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_equip");

		var field = gameObject.transform.parent.Find("InputField").GetComponent<InputField>();
		field.gameObject.SetActive(false);

		//入力インプットされたらパーティ名をDBに格納
		string chName =　string.Empty + field.text;
		// The parent object's name must be a plain integer party id, or int.Parse throws before
		// anything is saved.
		int partyId = int.Parse(gameObject.transform.parent.name);
		gameObject.transform.parent.FindChild("PartyName").GetComponent<Text>().text = string.Empty + chName;

		//DB情報格納
		string query = "update Party set name='" + chName.Replace("'", "''") + "' where id=" + partyId;
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		sqlDB.ExecuteQuery(query);


		//入力テキストの表示切替
		gameObject.transform.parent.Find("PartyName").GetComponent<Text>().gameObject.SetActive(true);


		//変更ボタンの表示切替
		gameObject.transform.parent.Find("PartyNameChangeButton").GetComponent<Button>().gameObject.SetActive(true);
	}
}
