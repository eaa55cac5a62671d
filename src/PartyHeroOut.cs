/*
 * Removes a hero from the party on the current page when it is clicked, then rebuilds the bonus
 * markers of that hero's guild. Update tests the click against 2D colliders and blocks removal
 * while the page's party is on a quest. It also keeps this hero's sprite animation looping every
 * frame. PartyOut rewrites the party row with the remaining members moved forward and zero-filled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PartyHeroOut :MonoBehaviour{

	/// <summary>
	/// Prefab cloned as the effect_up marker under each guildmate that still qualifies.
	/// </summary>
	public RectTransform Pup;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetMouseButtonDown(0)){

			Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Collider2D col=Physics2D.OverlapPoint(mousePosition);
			//PartyPageNum Check
			if(col!=null){
				Text status=GameObject.Find( "Canvas/ScrollView/content/"+Party.PageCnt+"/MSG").GetComponent<Text>();
				Debug.Log(string.Empty+status.text);
				// Compares against the exact MSG text that marks a party away on a quest.
				if(status.text=="During Quest starting"){
						//process stop

				} else {
					//process
					GameObject heroFrame = col.transform.gameObject;
					// The clicked collider's object name must be the hero id as an integer string.
					int heroFrameID = int.Parse(heroFrame.name);
					//solution
					PartyOut(heroFrameID);
				}
			}
		
		}

		HeroAnimationChange();


	}

	void HeroAnimationChange(){
		GameObject HeroGO=GameObject.Find ("Canvas/ScrollView/content/" + Party.PageCnt + "/Heros/" + this.name);
		if (HeroGO != null) {
			int heroID=int.Parse(this.name);
			SpriteAnimation anim = HeroGO.GetComponent<SpriteAnimation> ();
			// When a non-looping animation ends, it is replaced by frames 9, 10, 11, 10 of the
			// hero's row, and setting isLoop keeps this from repeating.
			if (anim.isFinish  && anim.isLoop==false) {
				anim.clips.Clear ();
				anim.clips = new List<Sprite> ();
				anim.clips.Add (General.heros [heroID - 1, 9]);
				anim.clips.Add (General.heros [heroID - 1, 10]);
				anim.clips.Add (General.heros [heroID - 1, 11]);
				anim.clips.Add (General.heros [heroID - 1, 10]);
				anim.isLoop = true;
				anim.isFinish = false;
			}
		}
	}

	public void PartyOut(int num){
					
					//heromini request
					GameObject HeroGO=GameObject.Find ("Canvas/ScrollView/content/" + Party.PageCnt + "/Heros/" + num);

					Destroy(HeroGO);
					//DB Change
					//PartyMig DB
					string query = "select * from Party where id=" + Party.PageCnt;
					SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
					DataTable dt = sqlDB.ExecuteQuery(query);
					List<int> PartyMembers = new List<int> ();
					foreach (DataRow row in dt.Rows) {
						// All five columns are read, zeros included, so empty slots stay in the
						// list.
						PartyMembers.Add ((int)row ["p1"]);
						PartyMembers.Add ((int)row ["p2"]);
						PartyMembers.Add ((int)row ["p3"]);
						PartyMembers.Add ((int)row ["p4"]);
						PartyMembers.Add ((int)row ["p5"]);
					}
					
					AudioManager.Instance.PlaySE("poyo");


					// Only the first slot equal to num is removed, and the loop stops right after
					// the list changes.
					foreach (int memID in PartyMembers) {
						if (memID == num) {
							PartyMembers.Remove (memID);
							break;
						}
					}
					Text ptText = GameObject.Find ("Canvas 1/ScrollView/Content/" + num + "/Pt").GetComponent<Text> ();
					ptText.text = string.Empty;
					//update
					string slots = string.Empty;
		// Padding with zeros up to Party.PartyNumMax and writing p1 to p5 moves the rest forward,
		// e.g. 3,8,5,0,0 without 8 becomes 3,5,0,0,0.
		for (int j = PartyMembers.Count; j < Party.PartyNumMax; j++) {
						PartyMembers.Add (0);
					}
					slots = "p1="+PartyMembers[0]+ ",p2="+PartyMembers[1]+",p3="+PartyMembers[2]+",p4="+PartyMembers[3]+",p5="+PartyMembers[4];
					query = "update Party set " + slots + " where id=" + Party.PageCnt;
					sqlDB.ExecuteQuery(query);

		//Partyout is heroes_down

		string idWhere=string.Empty;

		for (int i=0;i<PartyMembers.Count;i++){
			if(i != PartyMembers.Count-1){
				idWhere = idWhere + "guild_hero_master.id=" + PartyMembers[i]  + " Or ";
			} else {
				idWhere = idWhere + "guild_hero_master.id=" + PartyMembers[i];
			}
		}

		//Guild Check
		query = "select * from guild_hero_master where id="+num;
		dt = sqlDB.ExecuteQuery(query);

		// guildID stays 0 when the removed hero has no guild row.
		int guildID = 0;
		foreach (DataRow row in dt.Rows) {
			guildID = (int)row ["guildid"];
		}
		//member check include guildid
		query = "select * from guild_hero_master where guildid=" + guildID;
		dt = sqlDB.ExecuteQuery(query);
		PartyMembers.Clear ();
		foreach (DataRow row in dt.Rows) {
			PartyMembers.Add ((int)row ["id"]);
		}//chosen hero guild


		//Other Hero Check
		query = "select count(id) as ct , guildid from guild_hero_master where "+idWhere+" group by guildid HAVING (((guild_hero_master.guildid)="+guildID+"))";
		// ct counts the remaining party members, zeros included in the filter, that belong to the
		// removed hero's guild.
		dt = sqlDB.ExecuteQuery(query);
		int guildmateCount = 0;
		foreach (DataRow row in dt.Rows) {
			guildmateCount = (int)row ["ct"];
		}

		for (int i = 0; i < PartyMembers.Count; i++) {

			GameObject go = GameObject.Find ("Canvas/ScrollView/content/" + Party.PageCnt + "/Heros/" + PartyMembers [i]);
			//child destroy
			if (go != null) {
				//effect destroy
				Transform child = go.transform.FindChild ("effect_up");
				if (child != null) {
					Destroy (child.gameObject);
				}

				// Every guildmate on the page loses its marker and gets a new one only when more
				// than one member of the guild remains.
				if (go != null && guildmateCount > 1) {

					Vector3 vec = new Vector3 (-0.05f, -0.08f);

					RectTransform effect = Instantiate (Pup, vec, Quaternion.identity) as RectTransform;
					effect.name = "effect_up";
					effect.SetParent (go.transform, false);
				}
			}
		}


	}//PartyOut

}
