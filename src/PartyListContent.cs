/*
 * Builds one frame per party row under this object at load, naming each frame by party id and
 * filling its name, message and quest button. Quest rows supply the ids of parties that are away,
 * stored in the static PartyListCreate.QuestGO. The one-shot General.QuestToParty flag is moved
 * into PartyListCreate.FromQuest to decide whether quest buttons show.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartyListContent : MonoBehaviour {

	public RectTransform PartyList;

	void Awake () {
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		string query = "select * from quest";
		DataTable dt=sqlDB.ExecuteQuery(query);
		foreach (DataRow row in dt.Rows) {
			// QuestGO is static and only appended here; PartyListCreate.Start is what clears it.
			PartyListCreate.QuestGO.Add((int)row["GoParty"]);
		}

		query = "select * from party";
		dt = sqlDB.ExecuteQuery(query);
		int partyId = 0;
		foreach (DataRow row in dt.Rows) {
			RectTransform frame = Instantiate(PartyList);

			partyId=(int)row["id"];
			frame.name=string.Empty+partyId;
			frame.transform.SetParent(gameObject.transform);
			// An empty name falls back to Party plus the id, e.g. Party3.
			if((string)row["name"]==string.Empty){
				frame.gameObject.transform.FindChild("PartyName").GetComponent<Text>().text="Party"+partyId;
			} else {
				frame.gameObject.transform.FindChild("PartyName").GetComponent<Text>().text=(string)row["name"];
			}
			if(partyId==0){
				frame.gameObject.transform.FindChild("MSG").GetComponent<Text>().text="Main Party";
			}
			frame.transform.localScale=new Vector3(1f,1f,1f);

			//Party Frame Vis
			frame.gameObject.SetActive(true);
			if (General.QuestToParty) {
				PartyListCreate.FromQuest = true;
				General.QuestToParty = false;
			}
			//during quest check
			int isQuesting = 0;
			// isQuesting holds the matching party id, so party 0 never counts as away.
			for (int i = 0; i < PartyListCreate.QuestGO.Count; i++) {
				if (partyId == PartyListCreate.QuestGO [i]) {
					isQuesting = partyId;
					break;
				}
			}


			if (PartyListCreate.FromQuest) {
				frame.gameObject.transform.FindChild("QuestGoButton").gameObject.SetActive(true);
				//during quest
				if (isQuesting > 0) {
					frame.gameObject.transform.FindChild("QuestGoButton").GetComponent<Button>().interactable=false;
					frame.gameObject.transform.FindChild("QuestGoButton").gameObject.transform.FindChild("Text").GetComponent<Text>().text="During Quest\nstarting";
				} else if(partyId > 0){
					frame.gameObject.transform.FindChild("QuestGoButton").GetComponent<Button>().interactable=true;
					frame.gameObject.transform.FindChild("QuestGoButton").gameObject.transform.FindChild("Text").GetComponent<Text>().text="Quest\nDeparture";
				} else{
					//party 0 is main party
					frame.gameObject.transform.FindChild("QuestGoButton").gameObject.SetActive(false);
				}
				//from quest off
			} else {
				frame.gameObject.transform.FindChild("QuestGoButton").gameObject.SetActive(false);
			}

			//during quest
			if (isQuesting > 0) {
				// The drag and remove scripts compare against this exact text to block changes.
				frame.gameObject.transform.FindChild("MSG").GetComponent<Text>().text="During Quest starting";
			}		
		}

	}//Awake
	
	void Update () {

	}
}
