/*
 * Lets the player drag a hero icon from the hero list onto a party frame and record that hero in
 * the party. Update polls the left mouse button and calls OnMouseDown, OnMouseDrag and OnMouseUp
 * in that order each frame. OnMouseDown spawns a floating copy and OnMouseDrag moves it. OnMouseUp
 * writes the hero into the party table, recomputes the frame's stats, shows a guild message and
 * rebuilds guild effects. The drop target comes from the static PartyFrameContent.DragFrameId and
 * DragHeroId. Membership lives in the static PartyListCreate.PartyInHeros, which Update also reads
 * to hide heroes already placed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class PartyHeroDrugDrop : MonoBehaviour {

	// mouse drag
	bool isClicked = false;
	/// <summary>
	/// Last mouse position in world space; each drag step moves the copy by the difference from
	/// this point.
	/// </summary>
	Vector2 currentPoint;
	/// <summary>
	/// The floating copy parented under Canvas; while it is not null a second press cannot start
	/// another drag.
	/// </summary>
	GameObject DragObject = null;
	Vector3 BasePoint;
	/// <summary>
	/// Hero id, taken once in Start from the parent object's name.
	/// </summary>
	int id;
	int inHero;
	/// <summary>
	/// Filled by GuildCheck(int); ViewGuildName displays its last entry.
	/// </summary>
	List<string> GuildNames = new List<string>();

	/// <summary>
	/// The parent object's name must be an integer string, which int.Parse turns into the hero id.
	/// </summary>
	void Start () {
		//status join check
		id=int.Parse(gameObject.transform.parent.name); // frame

	}

	void Update () {
		// The handlers are called from polling rather than from collider events, so every object
		// carrying this script runs them; OnMouseDown filters by the hit collider's name.
		if (Input.GetMouseButtonDown (0)) {
			OnMouseDown ();
		}
		if (Input.GetMouseButton (0)) {
			OnMouseDrag ();
		}
		if (Input.GetMouseButtonUp (0)) {
			OnMouseUp ();
		}
		//InHero Check
		inHero=PartyListCreate.PartyInHeros.IndexOf(id);
		// IndexOf returns -1 when the hero is in no party; any index of 0 or more hides the icon
		// and labels the slot as in use.
		if (inHero >= 0) {
			// Not Display
			gameObject.GetComponent<Image>().enabled=false;
			gameObject.transform.parent.transform.FindChild("GuildID").GetComponent<Text>().text="Using";

		} else {
			gameObject.GetComponent<Image>().enabled=true;
			gameObject.transform.parent.transform.FindChild("GuildID").GetComponent<Text>().text=string.Empty;
		}

	}//Update

	void OnMouseDown() {
		// The mouse is projected at the icon's own screen depth so the world point lies in the
		// icon's plane for the 2D overlap test.
		Vector3 screenPoint = Camera.main.WorldToScreenPoint(transform.position);
		Vector3 worldPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
		Vector2 mousePoint = new Vector2(worldPosition.x,worldPosition.y);
		Collider2D col = Physics2D.OverlapPoint(mousePoint);

		if (col != null && isClicked == false) {
			// A downward ray from the mouse point returns the first collider hit, and that
			// collider's object must have this icon's name, so only the icon under the pointer
			// starts a drag.
			RaycastHit2D hit = Physics2D.Raycast(mousePoint, -Vector2.up);

			if(hit && hit.collider.gameObject.name == gameObject.name && DragObject == null){
				//not party hero
				int isInHero = 0;
				// A hero already listed in any party cannot be dragged again.
				for (int i = 0; i < PartyListCreate.PartyInHeros.Count; i++) {
					if(int.Parse(gameObject.transform.parent.name)== PartyListCreate.PartyInHeros[i]){
						isInHero = 1;
						break;
					}
				}

				if(isInHero==0){
					//Drag Hero SE
					AudioManager.Instance.PlaySE("poyo");
					// The target ids are reset to -1 so OnMouseUp commits only when they are set
					// to a valid frame and hero during this drag.
					PartyFrameContent.DragFrameId=-1;
					PartyFrameContent.DragHeroId=-1;

					DragObject = Instantiate(Resources.Load("Prefab/DragHero") as GameObject );
					// Rows of General.heros are indexed by hero id minus 1, e.g. hero 12 uses row
					// 11, and column 9 gives the sprite shown.
					DragObject.GetComponent<Image> ().sprite = General.heros [int.Parse(gameObject.transform.parent.name) - 1, 9];//mini chara
					DragObject.transform.SetParent (GameObject.Find ("Canvas").transform, false);//rect transform
					// The copy carries the hero id string as its name.
					DragObject.name=gameObject.transform.parent.name;
					DragObject.transform.localScale=new Vector3(3f,3f);

					// Starting delta tracking at the press point keeps the first drag step from
					// jumping.
					currentPoint = new Vector2(mousePoint.x, mousePoint.y);
					isClicked = true;
					DragObject.transform.position=currentPoint;

					//list scroll disable
					GameObject.Find("HeroCanvas/Scroll").GetComponent<ScrollRect>().enabled=false;


					BasePoint=gameObject.transform.position;
				}
			}
		}
	}//OnMouseDown

	void OnMouseDrag() {
		
		if(!isClicked) { return; }

		// Depth comes from the dragged copy, so the mouse maps into the copy's plane.
		Vector3 screenPoint = Camera.main.WorldToScreenPoint(DragObject.transform.position);
		Vector3 worldPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
		Vector2 mousePoint = new Vector2(worldPosition.x,worldPosition.y);

		// Adds the mouse movement since the last frame, e.g. copy at (1,1) and mouse moving from
		// (0,0) to (0.2,-0.1) gives (1.2,0.9).
		DragObject.transform.position = new Vector2(
			DragObject.transform.position.x + (mousePoint.x - currentPoint.x),
			DragObject.transform.position.y + (mousePoint.y - currentPoint.y)
		);

		currentPoint = mousePoint;

	}//OnMouseDrag

	void OnMouseUp() {
		// Scrolling is restored on every release, whether or not a drag began.
		if(!GameObject.Find("HeroCanvas/Scroll").GetComponent<ScrollRect>().enabled){
			GameObject.Find("HeroCanvas/Scroll").GetComponent<ScrollRect>().enabled=true;
		}

		// A drop is committed only when the hero id is above 0, the frame id is 0 or more, and the
		// frame's MSG text is not the in-quest text PartyListContent writes.
		if (DragObject != null) {

					//Drag Hero Check
					if (PartyFrameContent.DragHeroId > 0 && PartyFrameContent.DragFrameId >= 0 && (GameObject.Find("PartyCanvas/Scroll/content/" + PartyFrameContent.DragFrameId + "/MSG").GetComponent<Text> ().text != "During Quest starting") ) {
						//DataBase initialize
						SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
						//Drag Frame Status
						string query = "select * from party where id=" + PartyFrameContent.DragFrameId;
						// Only the target frame's row is read; slots p1 to p5 holding a value
						// above 0 count as members.
						DataTable dt = sqlDB.ExecuteQuery(query);
						List<int> PartyMembers = new List<int> ();//Current Join Party Members
						foreach (DataRow row in dt.Rows) {
							for (int i = 1; i <= 5; i++) {
								int heroID = (int)row ["p" + i];
								if (heroID > 0) {
									PartyMembers.Add (heroID);
								}
							}
						}
						//frame over check
						if (PartyMembers.Count + 1 > Party.PartyNumMax) {
							//Not Update Party OK
						} else {
							//join OK

							AudioManager.Instance.PlaySE("se_equip");
							
							// The new hero goes in the column after the number of filled slots,
							// which assumes filled slots start at p1 without gaps, e.g. members in
							// p1 and p2 give a count of 2 and write p3. A party already at
							// Party.PartyNumMax gets no write, but the guild check and stat totals
							// below still run.
							query = "update party set p"+(PartyMembers.Count+1)+"="+PartyFrameContent.DragHeroId+" where id="+PartyFrameContent.DragFrameId;
							sqlDB.ExecuteQuery(query);
							
							//over frame check
							PartyFrameContent frame = GameObject.Find ("PartyCanvas/Scroll/content/" + PartyFrameContent.DragFrameId).GetComponent<PartyFrameContent>();
							// Reloading the frame after the update makes it show the new member.
							frame.PartyMemberLoad();

							//DB change
							PartyListCreate.PartyInHeros.Add (PartyFrameContent.DragHeroId);

							//dump id
							PartyMembers.Add (PartyFrameContent.DragHeroId);
						}//if frame numbers


						// GuildCheck(1) rereads the updated row, so after a successful join the
						// dropped hero is its last member.
						GuildCheck (1);
						if (GuildNames.Count > 0) {
							ViewGuildName ();
						}

						//status
						BigInteger atk_score = 0;
						BigInteger def_score = 0;
						BigInteger sch_score = 0;
						// General.GetStatus sets General.atk, def and sch for one member at a
						// time, so each call is read before the next.
						for (int i=0; i < PartyMembers.Count; i++) {

								General.GetStatus (PartyMembers [i]);
								atk_score += General.atk;
								def_score += General.def;
								sch_score += General.sch;

							}

						//Guild Bonus
						int guildBonus = General.GuildBonus (PartyFrameContent.DragFrameId);

						// The guild bonus is a percentage applied with integer division, e.g. atk
						// 250 with bonus 120 gives 300, and 333 with bonus 110 gives 366.
						atk_score=atk_score* guildBonus/100;
						def_score=def_score* guildBonus/100;
						sch_score=sch_score* guildBonus/100;

						//Score
						GameObject.Find ("PartyCanvas/Scroll/content/" + PartyFrameContent.DragFrameId + "/StatusInfo/Atk").GetComponent<Text> ().text = "攻:" + atk_score;
						GameObject.Find ("PartyCanvas/Scroll/content/" + PartyFrameContent.DragFrameId + "/StatusInfo/def").GetComponent<Text> ().text = "防:" + def_score;
						GameObject.Find ("PartyCanvas/Scroll/content/" + PartyFrameContent.DragFrameId + "/StatusInfo/sch").GetComponent<Text> ().text = "探:" + sch_score;

						// The quest button is enabled only if the frame has one and the party has
						// a member; nothing here disables it.
						if(GameObject.Find ("PartyCanvas/Scroll/content/" + PartyFrameContent.DragFrameId + "/QuestGoButton")!=null){
						// quest go button enable
						Debug.Log ("DragFrame:" + PartyFrameContent.DragFrameId+ " PartyCount:"+PartyMembers.Count);
						if (PartyMembers.Count > 0) {
								GameObject.Find ("PartyCanvas/Scroll/content/" + PartyFrameContent.DragFrameId + "/QuestGoButton").GetComponent<Button> ().interactable = true;
						}
						}


					}//if Drag

					//Instance Hero Delete
					GameObject parent = GameObject.Find("Canvas");
					// Every child of Canvas is destroyed, not only the dragged copy created there.
					foreach(Transform child in parent.transform) {
						Destroy(child.gameObject);
					}


					//Frame Check
					if (PartyFrameContent.DragFrameId >= 0) {
						//Frame Color
						GameObject.Find("PartyCanvas/Scroll/content/"+PartyFrameContent.DragFrameId+"/BG/Frame").GetComponent<Image>().color=new Color(255f,255f,255f);
					}
			// Clearing both ids and DragObject ends the drag so the next press can start a new
			// one.
			PartyFrameContent.DragFrameId=-1;
			PartyFrameContent.DragHeroId=-1;
			DragObject = null;

			}//if DragObject

		// Cleared on every release so OnMouseDrag stops moving anything.
		isClicked = false;

	}//OnMouseUp


	/// <summary>
	/// Collects guild names shared by two or more members of the dropped-on party into GuildNames,
	/// but only when afterAdd is 1.
	/// </summary>
	public	void GuildCheck(int afterAdd){
		//sql
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		//select id identify
		string query = "select * from Party where id=" + PartyFrameContent.DragFrameId;
		DataTable dt = sqlDB.ExecuteQuery(query);
		List<int> PartyMembers = new List<int> ();
		// Null and zero slots are skipped, so the list keeps slot order p1 to p5.
		foreach (DataRow row in dt.Rows) {
			//null check
			if (row["p1"]!=null && (int)row ["p1"] != 0) {
				PartyMembers.Add ((int)row ["p1"]);
			}
			if (row["p2"]!=null && (int)row ["p2"] != 0) {
				PartyMembers.Add ((int)row ["p2"]);
			}
			if (row["p3"]!=null && (int)row ["p3"] != 0) {
				PartyMembers.Add ((int)row ["p3"]);
			}
			if (row["p4"]!=null && (int)row ["p4"] != 0) {
				PartyMembers.Add ((int)row ["p4"]);
			}
			if (row["p5"]!=null && (int)row ["p5"] != 0) {
				PartyMembers.Add ((int)row ["p5"]);
			}
		}



		// With no members nothing here runs, and GuildNames keeps what it held before.
		if (PartyMembers.Count > 0) {
			//Now Hero GuildID
			int nowID = PartyMembers [PartyMembers.Count - 1];
			// nowID is the last filled slot; if that hero has several guild rows, the last row
			// read sets the name.
			string nowGuildName = string.Empty;
			query = "SELECT guild_Name_master.name FROM guild_Name_master INNER JOIN guild_hero_master ON guild_Name_master.id = guild_hero_master.guildid WHERE guild_hero_master.id=" + nowID;
			dt = sqlDB.ExecuteQuery (query);
			foreach (DataRow row in dt.Rows) {
				nowGuildName = (string)row ["name"];
			}


			// Builds an OR filter over all members, e.g. members 4 and 7 give
			// guild_hero_master.id=4 Or guild_hero_master.id=7.
			string idstring=string.Empty;
			for (int i = 0; i < PartyMembers .Count; i++) {
				if(i != PartyMembers.Count-1){
					idstring = idstring + "guild_hero_master.id=" + PartyMembers [i] + " Or ";
				} else {
					idstring = idstring + "guild_hero_master.id=" + PartyMembers [i];
				}
			}
			// Groups the members by guild name with a count; a count above 1 means two or more
			// members share that guild.
			query = "SELECT guild_Name_master.name, Count(guild_Name_master.name) AS cnt FROM guild_Name_master INNER JOIN guild_hero_master ON guild_Name_master.id = guild_hero_master.guildid WHERE "+idstring+" GROUP BY guild_Name_master.name;";
			dt = sqlDB.ExecuteQuery (query);

			// Names left from an earlier drop are dropped first.
			GuildNames.Clear();
			foreach (DataRow row in dt.Rows) {
				int cnt=(int)row ["cnt"];
				if (cnt > 1 && afterAdd == 1) {
					GuildNames.Add ((string)row ["name"]);
				}
			}//data check
			//Clear: only the dropped hero's own guild stays, whatever other bonus guilds sort after it
			GuildNames.RemoveAll(name => name != nowGuildName);
		}//No Hero Check
	}//guildcheck void

	/// <summary>
	/// Replaces any MsgPanel under PanelCanvas with a new one showing the last GuildNames entry,
	/// then redraws the slot effects; indexing the last entry needs the non-empty check the caller
	/// makes.
	/// </summary>
	void ViewGuildName(){
		//Destroy Before MsgPanel
		GameObject oldPanel=GameObject.Find("PanelCanvas/MsgPanel");
		if(oldPanel!=null){
			Destroy(oldPanel);
		}


		GameObject prefab=(GameObject)Resources.Load("Prefab/MsgPanel");
		GameObject panelCanvas = GameObject.Find("PanelCanvas");
		RectTransform panelPrefab=prefab.GetComponent<RectTransform>();
		// X 0, Y 0 is filed center position
		//draged Frame position search
		float targetY = GameObject.Find ("PartyCanvas/Scroll/content/" + PartyFrameContent.DragFrameId).GetComponent<RectTransform> ().position.y;

		RectTransform panel = Instantiate(panelPrefab);
		panel.name="MsgPanel";
		// The local position is set before SetParent with worldPositionStays false, so it becomes
		// the offset inside PanelCanvas.
		panel.transform.localPosition = new Vector3(0, 300);

		panel.SetParent(panelCanvas.transform,false);
		Text text = panel.FindChild("Text").GetComponent<Text>();

		text.text = GuildNames[GuildNames.Count-1];
		// The parameterless overload redraws effects for the same drop frame.
		GuildCheck();
	}//view
	
	/// <summary>
	/// Clears the effects of all five slots on the drop frame, finds guilds with two or more party
	/// members and marks each slot whose hero belongs to one of them.
	/// </summary>
	void GuildCheck(){
		//Effect AllDestroy
		for (int i = 1; i <= 5; i++) {
			Debug.Log("Frame:"+PartyFrameContent.DragFrameId+" i:"+i);
			GameObject effects=GameObject.Find("PartyCanvas/Scroll/content/"+PartyFrameContent.DragFrameId+"/Heros/"+i+"/Image/effects").gameObject;
			foreach(Transform child in effects.transform) {
				Destroy(child.gameObject);
			}
		}
		//default select
		string query = "select * from Party where id=" + PartyFrameContent.DragFrameId;
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		DataTable dt = sqlDB.ExecuteQuery(query);
		List<int> PartyMembers = new List<int> ();
		foreach (DataRow row in dt.Rows) {
			//DB null error process
			if (row["p1"]!=null && (int)row ["p1"] != 0) {
				PartyMembers.Add ((int)row ["p1"]);
			} 
			if (row["p2"]!=null && (int)row ["p2"] != 0) {
				PartyMembers.Add ((int)row ["p2"]);
			}
			if (row["p3"]!=null && (int)row ["p3"] != 0) {
				PartyMembers.Add ((int)row ["p3"]);
			}
			if (row["p4"]!=null && (int)row ["p4"] != 0) {
				PartyMembers.Add ((int)row ["p4"]);
			}
			if (row["p5"]!=null && (int)row ["p5"] != 0) {
				PartyMembers.Add ((int)row ["p5"]);
			}
		}//party create

		// Effects are cleared before this return, so an empty party ends with none shown.
		if (PartyMembers.Count == 0) {
			//not hero
			return;
		}

		string idstring=string.Empty;
		for (int i = 0; i < PartyMembers .Count; i++) {
			if(i != PartyMembers.Count-1){
				idstring = idstring + "guild_hero_master.id=" + PartyMembers [i] + " Or ";
			} else {
				idstring = idstring + "guild_hero_master.id=" + PartyMembers [i];
			}
		}//num loop


		//valid Guild ID get
		query = "SELECT guild_Name_master.name, guild_hero_master.guildid, Count(guild_Name_master.name) AS cnt FROM guild_Name_master INNER JOIN guild_hero_master ON guild_Name_master.id = guild_hero_master.guildid WHERE "+idstring+" GROUP BY guild_Name_master.name, guild_hero_master.guildid HAVING (((Count(guild_Name_master.name))>1))";
		// These queries use General.sqlDB rather than the local connection; HAVING keeps only
		// guilds counted more than once.
		dt = General.sqlDB.ExecuteQuery(query);
		List<int> GuildIDs_select = new List<int>();
		foreach (DataRow row in dt.Rows) {
			//Guild ID Dump
			GuildIDs_select.Add((int)row["guildid"]);
		}
		// Holds every hero of each qualifying guild, including heroes outside this party; the slot
		// scan below skips those.
		List<int> Guild_HeroID = new List<int>();

		for (int i=0; i<GuildIDs_select.Count; i++) {
			//heros by guild
			query="select * from guild_hero_master where guildid="+GuildIDs_select[i];
			dt = General.sqlDB.ExecuteQuery(query);
			foreach (DataRow row in dt.Rows) {
				//HeroID Dump
				Guild_HeroID.Add((int)row["id"]);
			}
		}//GuildIDs



		//Effect Create
		Vector3 vec = new Vector3(-0.05f,-0.08f);
		for (int i = 0; i < Guild_HeroID.Count; i++) {
			//hero search to effect_up
			GameObject slotEffects = null;
			int slot=0;
			// A slot matches when the integer in its Image/id text equals the guild hero id; the
			// first match wins.
			for(int j=1;j<=5;j++){
				//InstanceID Check to heroID
				int heroid=int.Parse(GameObject.Find("PartyCanvas/Scroll/content/"+PartyFrameContent.DragFrameId+"/Heros/"+j+"/Image/id").GetComponent<Text>().text);
				if(heroid==Guild_HeroID[i]){
					slotEffects=GameObject.Find("PartyCanvas/Scroll/content/"+PartyFrameContent.DragFrameId+"/Heros/"+j+"/Image/effects");
					slot=j;
					break;
				}
			}

			//re update
			if (slotEffects != null) {
				GameObject effGO=GameObject.Find("PartyCanvas/Scroll/content/"+PartyFrameContent.DragFrameId+"/Heros/"+slot+"/Image/effect_up");
				//animation
				GameObject slotObject=GameObject.Find("PartyCanvas/Scroll/content/"+PartyFrameContent.DragFrameId+"/Heros/"+slot);
				// PartyHeroAnimation.state is set to 1 for each matched slot, even when an effect
				// already exists.
				slotObject.GetComponent<PartyHeroAnimation>().state=1;


				if(effGO==null){
					RectTransform effectPrefab=Resources.Load<RectTransform>("Prefab/effect_up");
					// The prefab is placed under the slot's effects with scale 60 and local offset
					// (-9,-9).
					RectTransform effect=(RectTransform)Instantiate(effectPrefab,vec,Quaternion.identity);  
					effect.SetParent(slotEffects.transform, false);
					effect.transform.localScale=new Vector3(60f,60f);
					effect.transform.localPosition=new Vector3(-9f,-9f);
					effect.name="effect_up";

				}
			}
		}

	}//UpEffect

}//Class
