/*
 * Holds the static party state the party screen scripts share and shows the party tutorial once.
 * Start rebuilds PartyInHeros from every party row and resets QuestGO and FromQuest, taking over
 * General.QuestToParty if still set. Awake and Update show the tutorial image on the first visit
 * and remove it after three seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PartyListCreate : MonoBehaviour {
	
	
	public static bool FromQuest;
	/// <summary>
	/// Ids above 0 from every party slot; a hero in two rows appears twice.
	/// </summary>
	public static List<int> PartyInHeros=new List<int>();

	public static  List<int> QuestGO= new List<int>();

	// Use this for initialization
	void Start () {
		PartyInHeros.Clear ();

		QuestGO.Clear ();
		FromQuest = false;
		if (General.QuestToParty) {
			FromQuest = true;
			General.QuestToParty = false;
		}
		//Current Party Heros
		//DB update
		string query = "select * from party";
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		DataTable dt = sqlDB.ExecuteQuery(query);
		foreach (DataRow row in dt.Rows){
			for(int i=1;i<=5;i++){
				int partyHeroID=(int)row["p"+i];
				if(partyHeroID>0){
					PartyInHeros.Add(partyHeroID);
				}
			}
		}

	}
	float counter=0;
	
	int tutorial_show=0;
	void Awake(){
		// The tutorial_party key is saved as 1 at once, so the image appears only on the first
		// visit.
		int tutorial = PlayerPrefs.GetInt ("tutorial_party", 0);
		if (tutorial == 0) {
			GameObject Parent = GameObject.Find ("tutorial_main").gameObject;
			string Path = string.Empty;
			Path="tutorial_party";
			GameObject TutorialImage=Instantiate(Resources.Load("Prefab/tutorial/"+Path)) as GameObject;
			TutorialImage.transform.SetParent(Parent.transform,false);
			TutorialImage.name="tutorial";
			TutorialImage.transform.FindChild("Text").GetComponent<Text>().text="※This screen will disappear after 3 seconds";
			TutorialImage.transform.SetSiblingIndex(0);
			tutorial=1;
			PlayerPrefs.SetInt("tutorial_party",1);
			PlayerPrefs.Save();
			tutorial_show=1;
		}
	}//Awake
	

	void Update () {
		//Tutorial Show
		if(tutorial_show==1){
			// Time adds up from the first Update that sees the flag, and the image is destroyed
			// once it reaches 3 seconds.
			counter+=Time.deltaTime;
			if(counter>=3.0){
				tutorial_show=0;
				GameObject tutorial_image = GameObject.Find("tutorial_main/tutorial").gameObject;
				Destroy(tutorial_image);
			}
		}
		
	}//Update
	
}
