/*
 * Handles taps and long holds on one hero entry and edits the party on the current page. Presses
 * count only while Party.onCondition is 0, and a long hold shows the hero's guild and scrolls to
 * its party's page. A short release checks the Party table in GameMaster.db, then adds the hero to
 * this page with PartyIn or removes it with PartyOut. After an add, GuildCheck(1) fills
 * GuildNames. The next Update shows that name in a panel, and ViewGuildName then calls
 * GuildCheck() to animate the guildmates. Party.PageCnt and General.partyID are shared with the
 * page-swipe code.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections.Generic;



public class PartyHero : MonoBehaviour , IPointerDownHandler , IPointerUpHandler {

	/// <summary>
	/// Set only when OnPointerDown accepts the press, and cleared by every release.
	/// </summary>
	public bool _pressed { get; private set; }
	
	public bool _callEventFirstPress = false;
	
	public UnityEvent _onLongPress = new UnityEvent();

	public float _intervalAction = 0.2f;

	/// <summary>
	/// Seconds since the press at which the next _onLongPress fires. It is also read on release to
	/// tell a tap from a long hold.
	/// </summary>
	float _nextTime = 0;

	float _pressTime = 0;

	RectTransform prefab;

	int GuildNumCount;

	List<string> GuildNames = new List<string>();

	List<int> GuildCount = new List<int>();

	public RectTransform Pup;

	float _chargePower = 0f;
	
	/// <summary>
	/// 0 while the hold is timed, 1 for the single frame that shows the guild and scrolls, and 2
	/// after that until OnPointerUp sets it back to 0.
	/// </summary>
	int LongTouchFlg = 0;
	float LongTouchTime = 5f;

	bool btnChar = false;

	void Start ()
	{
		
	}
	
	void Update ()
	{
		
		if(LongTouchFlg == 0 )
		{
			// _nextTime starts at 0 and grows by _intervalAction per firing. The firings follow
			// the time since the press, so the hold state is set to 1 once it has been held for
			// LongTouchTime.
			if (_pressed && _nextTime < Time.realtimeSinceStartup - _pressTime)
			{
				// With the defaults, 25 firings bring _nextTime to 5, about five seconds into the
				// press.
				_onLongPress.Invoke();
				
				_nextTime += _intervalAction;

				if(_nextTime >= LongTouchTime){
					
					LongTouchFlg = 1;
					
				}
			}
		}
		

		if(LongTouchFlg == 1)
		{

			// The parent's name must be the numeric hero id, or int.Parse throws.
			// General.guildName and General.partyID are indexed by id - 1.
			string heroIdText =  gameObject.transform.parent.name;
			int heroId = int.Parse(heroIdText);
			
			GameObject heroDesc = GameObject.Find("Canvas 1/HeroDesc");
			heroDesc.GetComponent<Image>().color = new Color(231f / 255f, 1f, 1f, 240f / 255f);
			heroDesc.transform.FindChild ("Text").GetComponent<Text>().text = "所属ギルド [" + General.guildName [heroId - 1 ] +  "]";
			heroDesc.transform.FindChild ("Text").GetComponent<Text>().color = new Color(0, 0, 0, 255f);

			// Pt is empty for a hero in no party, because PartyIn writes it and PartyOut clears
			// it. Only heroes already placed scroll to their page.
			if( gameObject.transform.parent.FindChild("Pt").GetComponent<Text>().text == string.Empty ){

			}else{

				float width,moveto;
				float page0X = GameObject.Find("Canvas/ScrollView/content/0").transform.position.x;
				float page1X = GameObject.Find("Canvas/ScrollView/content/1").transform.position.x;
				width = page0X - page1X;
				// This is the same page-position formula as PartyFrameMoving, using the page
				// stored for this hero.
				moveto = -(width/2) + (width)*(General.partyID[heroId - 1] + 1);

				GameObject content = GameObject.Find("Canvas/ScrollView/content");
				iTween.MoveTo(content, iTween.Hash("x", moveto , "time" , 0.5f, "oncomplete", "OnCompleteHandler", "oncompletetarget", gameObject));

				// Keeps Party.PageCnt in step with the scrolled view, so later swipes and taps act
				// on that page.
				Party.PageCnt = General.partyID[heroId - 1];
				
			}
			LongTouchFlg = 2;
			
		}


		// GuildCheck(1) fills GuildNames during a release, and it is drained here on the next
		// frame. The panel therefore appears once per add.
		if(GuildNames.Count > 0){

			ViewGuildName();
			GuildNames.Clear();

		}
	}


	public void OnPointerDown(PointerEventData _eventData)
	{  
		// While onCondition is nonzero the press is ignored, so _pressed stays false and no hold
		// is timed.
		if( Party.onCondition == 0 ){

			_pressed = true;
			_pressTime = Time.realtimeSinceStartup;

			if (_callEventFirstPress)
			{ 
				_onLongPress.Invoke();
			}
		}
	}
	
	public void OnPointerUp(PointerEventData _eventData)
	{
		// The hold state is reset on every release, including releases of presses that were
		// ignored.
		_pressed = false;
		_chargePower = 0f;
		LongTouchFlg = 0;

		int onquest = 0;


		GameObject heroDesc = GameObject.Find("Canvas 1/HeroDesc");
		heroDesc.GetComponent<Image>().color = new Color(231f, 255f, 255f, 0f);
		heroDesc.transform.FindChild ("Text").GetComponent<Text>().color = new Color(0, 0, 0, 0f);


		// The page's MSG text marks a party that is out on a quest. On such a page a tap neither
		// adds nor removes.
		Text msg = GameObject.Find ("Canvas/ScrollView/content/" + Party.PageCnt + "/MSG").GetComponent<Text>();

		if(msg.text == "During Quest starting"){

			onquest = 1;

		}

		// A press counts as a tap only if it was taken (onCondition 0) and the hold stayed under
		// LongTouchTime.
		if ( Party.onCondition == 0 && _nextTime < LongTouchTime )
		{



			int slot = 0;
			int PartyHeroPage = 0;


			string heroIdText =  gameObject.transform.parent.name;
			int heroId = int.Parse(heroIdText);
			
			SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
			


			int PartyExist = 0;
			
			// Makes sure a Party row exists for the current page by inserting one with a blank
			// text column and zero members. PartyIn's update then has a row to change.
			DataTable existing = sqlDB.ExecuteQuery("select count(id) as ct from Party where id=" + Party.PageCnt);
			
			foreach (DataRow row in existing.Rows) {
				PartyExist = (int)row["ct"];
			}
			
			if(PartyExist == 0)
			{
				
				sqlDB.ExecuteQuery("insert into Party values(" + Party.PageCnt + ",'',0,0,0,0,0)");
				
			}

			string query2 = "select * from Party";
			
			DataTable dt2 = sqlDB.ExecuteQuery(query2);
			
			int PartyIDNum = 0;		
			int PartyInCheck = 0;
			
			
			// Scans every party. The slot is reset after each match, so PartyHeroPage ends as
			// the last party that holds this hero.
			foreach (DataRow row in dt2.Rows) {	

				PartyIDNum = (int)row["id"];
				
				if ( heroId == (int)row["p1"] ){
					slot = 1;
				}
				if ( heroId == (int)row["p2"] ){
					slot = 2;
				}
				if ( heroId == (int)row["p3"] ){
					slot = 3;
				}
				if ( heroId == (int)row["p4"] ){
					slot = 4;
				}
				if ( heroId == (int)row["p5"] ){
					slot = 5;
				}
				if ( slot >= 1){
					PartyHeroPage = PartyIDNum;
					PartyInCheck = 1;
					slot = 0;
				}
			}


			// A hero in no party is added to this page, and a hero in this page's party is
			// removed. A hero in another page's party is left alone.
			if(onquest == 0){

				if(PartyInCheck == 0){
					
					PartyIn();
					
				}else{
					
					if(PartyHeroPage == Party.PageCnt){
						PartyOut(heroId);
						
					}else{
						
					}

				}

			}


		}

		// Resets the hold clock so the next press is timed from zero. It must come after the tap
		// test above, which reads _nextTime.
		_nextTime = 0f;
	}
	
	void PartyIn()
	{
		GameObject heros = GameObject.Find ("Canvas/ScrollView/content/" + Party.PageCnt + "/Heros" );
	
		int heroCount = heros.transform.childCount;

		// Nothing is added when the page already holds PartyNumMax child objects.
		if(heroCount < Party.PartyNumMax){

			GameObject prefab = (GameObject) Resources.Load("Prefab/pAnimHero");
			
			RectTransform rectTransform = prefab.GetComponent<RectTransform>();


			string heroIdText =  gameObject.transform.parent.name;
			int heroId = int.Parse(heroIdText);

			// Records the hero's page, which the long hold uses to scroll to it.
			General.partyID[heroId - 1] = Party.PageCnt;

			// SE
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_equip");



			// The walk frames 9, 10, 11, 10 are set on the loaded prefab before it is cloned, so
			// the clone starts with them. GuildCheck() may later replace them with win frames.
			SpriteAnimation component = rectTransform.GetComponent<SpriteAnimation> ();
			component.clips.Clear ();
			component.clips = new List<Sprite>();
			component.clips.Add (General.heros[heroId - 1 , 9]);
			component.clips.Add (General.heros[heroId - 1 , 10]);
			component.clips.Add (General.heros[heroId - 1 , 11]);
			component.clips.Add (General.heros[heroId - 1 , 10]);
			component.isLoop = true;


			heros = GameObject.Find ("Canvas/ScrollView/content/" + Party.PageCnt + "/Heros" ).gameObject;
			


			RectTransform clone_rectTransform = UnityEngine.Object.Instantiate (rectTransform) as RectTransform;
			
			// The negative x scale mirrors the sprite horizontally.
			clone_rectTransform.transform.localScale = new Vector3(-103f, 103f);
			
			// Naming the clone by hero id lets PartyOut and GuildCheck find it at Heros/<id>.
			clone_rectTransform.name = "" + heroId;
				
			clone_rectTransform.SetParent (heros.transform,false);
			

			
			// Marks the hero's list entry as in use. Update reads this Pt text to decide whether a
			// long hold scrolls.
			Text ptText = GameObject.Find ("Canvas 1/ScrollView/Content/" + heroIdText + "/Pt").GetComponent<Text>();
			ptText.text = "使用中";

			
			
			// The results include the Heros object itself, whose name "Heros" fails to parse and is
			// skipped by the catch. Only hero children named by id are collected.
			Transform[] children = heros.transform.GetComponentsInChildren<Transform>();
			
			// Children are read in sibling order, so the hero just parented is normally last.
			// GuildCheck(1) relies on this when it takes the last member as the added hero.
			List <int> memberIds = new List<int>();
			
			foreach(Transform node in children)
			{
				try {
					memberIds.Add(int.Parse (node.name));
				} catch(System.Exception exception)
				{
					Debug.Log("error : " +  exception);
				}
				
			}
			
			
			// Pads the list with 0 up to PartyNumMax. 0 marks an empty slot, and GuildCheck skips
			// it.
			for( int i=memberIds.Count; i<Party.PartyNumMax; i++){
				
				memberIds.Add(0);
				
			}
			
			
			SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
			
			// Assumes PartyNumMax is at least 5. Otherwise indexing memberIds[4] throws.
			string sql = "p1=" + memberIds[0] + ",p2=" + memberIds[1] + ",p3=" + memberIds[2] + ",p4=" + memberIds[3] + ",p5=" + memberIds[4] +"";
			
			sql = "update Party set " + sql + " where id=" + Party.PageCnt;
			
			sqlDB.ExecuteQuery(sql);
			
			// Runs after the update, so GuildCheck reads the new member list.
			GuildCheck(1);

		}
		
	}
	
	public void PartyOut(int num)
	{
	
		GameObject TargetParty;
	
		TargetParty = GameObject.Find ("Canvas/ScrollView/content/" + Party.PageCnt + "/Heros/" + num );
		

		Destroy (TargetParty);
		
		
		
		string query = "select * from Party where id=" + Party.PageCnt;
		
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		
		
		DataTable dt = sqlDB.ExecuteQuery(query);
		
		List <int> ids = new List<int>();
		
		foreach (DataRow row in dt.Rows) {
			
			ids.Add((int)row["p1"]);
			ids.Add((int)row["p2"]);
			ids.Add((int)row["p3"]);
			ids.Add((int)row["p4"]);
			ids.Add((int)row["p5"]);
		}
		
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("poyo");
		
		// Only the first slot holding this id is dropped. Later members shift up one slot and 0 is
		// appended, so the party stays packed at the front. Example: 4, 9, 2, 0, 0 with 9 removed
		// becomes 4, 2, 0, 0, 0.
		foreach(int val in ids)
		{
			if(val == num)
			{
				ids.Remove(val);
				break;
			}
			
		}

		Text ptText = GameObject.Find ("Canvas 1/ScrollView/Content/" + num + "/Pt").GetComponent<Text>();
		ptText.text = "";
		

		string sql = "";
		
		for( int i=ids.Count; i<Party.PartyNumMax; i++){
			
			ids.Add(0);
			
		}
		
		
		sql = "p1=" + ids[0] + ",p2=" + ids[1] + ",p3=" + ids[2] + ",p4=" + ids[3] + ",p5=" + ids[4] +"";
		
		sql = "update Party set " + sql + " where id=" + Party.PageCnt;


		sqlDB.ExecuteQuery(sql);

		GuildCheck (0);

		// idlist covers the remaining party and is used below to count how many of them share the
		// removed hero's guild.
		string idlist = "";

		for( int i = 0; i < ids.Count ;i++){

			if( i != ids.Count-1 ){
				idlist = idlist + "guild_hero_master.id=" + ids[i] + " Or ";
			}else{
				idlist = idlist + "guild_hero_master.id=" + ids[i];
			}

		}

		sql = "select * from guild_hero_master where id=" + num;
	
		dt = sqlDB.ExecuteQuery(sql);
	
		int guildId = 0;
	
		foreach (DataRow row in dt.Rows) {
	
			guildId = (int)row["guildid"];
		
		}
	

		// ids is reused here to hold every hero of the removed hero's guild.
		sql = "select * from guild_hero_master where guildid=" + guildId;
	
		dt = sqlDB.ExecuteQuery(sql);

		ids.Clear();

		foreach (DataRow row in dt.Rows) {
			ids.Add((int)row["id"]);
		}


		// HAVING keeps only that guild's group. ct is the number of remaining party members in the
		// guild, and guildmateCount stays 0 when there are none.
		sql = "select count(id) as ct , guildid from guild_hero_master where "+ idlist +" group by guildid HAVING (((guild_hero_master.guildid)=" + guildId + "))";
		dt = sqlDB.ExecuteQuery(sql);

		int guildmateCount = 0;

		foreach (DataRow row in dt.Rows) {
			guildmateCount = (int)row["ct"];
		}


		// Effects are rebuilt for each guildmate found on this page: the old effect_up is removed,
		// and a new one is added only while at least two remain. Example: three guildmates with
		// one removed leave ct 2, so the effect stays. Two with one removed leave ct 1, so it
		// goes.
		for( int i = 0; i < ids.Count; i++){

			GameObject hero = GameObject.Find("Canvas/ScrollView/content/" + Party.PageCnt + "/Heros/" + ids[i]);
			if(hero != null){

				Transform oldeffect = hero.transform.FindChild("effect_up");

				if(oldeffect != null){

					DestroyObject(oldeffect.gameObject);

				}

				if(hero != null && guildmateCount > 1){

					Vector3 effectPosition = new Vector3(-0.05f,-0.08f);
					RectTransform clone_rectTransformPup = UnityEngine.Object.Instantiate (Pup, effectPosition, Quaternion.identity) as RectTransform;
					clone_rectTransformPup.name = "effect_up";
					clone_rectTransformPup.SetParent (hero.transform,false);

				}

			}

		}

	}

	/// <summary>
	/// afterAdd is 1 after an add. Only then are the names of guilds with two or more members
	/// collected for the message.
	/// </summary>
	public void GuildCheck (int afterAdd){


		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");

		string query = "select * from Party where id=" + Party.PageCnt;
		DataTable dt = sqlDB.ExecuteQuery(query);

		List <int> members = new List<int>();

		foreach (DataRow row in dt.Rows) {
			// Zero slots are skipped, so members holds only placed heroes, in slot order.
			if(row["p1"] != null && (int)row["p1"] != 0){ members.Add((int)row["p1"]); }
			if(row["p2"] != null && (int)row["p2"] != 0){ members.Add((int)row["p2"]); }
			if(row["p3"] != null && (int)row["p3"] != 0){ members.Add((int)row["p3"]); }
			if(row["p4"] != null && (int)row["p4"] != 0){ members.Add((int)row["p4"]); }
			if(row["p5"] != null && (int)row["p5"] != 0){ members.Add((int)row["p5"]); }
		}


		if(members.Count > 0){

			// The last nonzero slot is taken as the hero just added, matching the order PartyIn
			// writes.
			int addedHeroId = members[members.Count - 1];

			string addedGuild = "";
			string guildQuery = "SELECT guild_Name_master.name FROM guild_Name_master INNER JOIN guild_hero_master ON guild_Name_master.id = guild_hero_master.guildid WHERE guild_hero_master.id=" + addedHeroId;
			dt = sqlDB.ExecuteQuery(guildQuery);

			foreach (DataRow row in dt.Rows) {

				addedGuild = (string) row["name"];

			}


			string idlist = "";

			for( int i = 0; i < members.Count ;i++){
				
				if( i != members.Count-1 ){
					idlist = idlist + "guild_hero_master.id=" + members[i] + " Or ";
				}else{
					idlist = idlist + "guild_hero_master.id=" + members[i];
				}
				
			}
			
			// cnt is the number of party members under each guild name. Example: members 3, 7 and
			// 12, with 7 and 12 in one guild, give that guild cnt 2, so its name is collected.
			query = "SELECT guild_Name_master.name, Count(guild_Name_master.name) AS cnt FROM guild_Name_master INNER JOIN guild_hero_master ON guild_Name_master.id = guild_hero_master.guildid WHERE "+ idlist +" GROUP BY guild_Name_master.name;";
			dt = sqlDB.ExecuteQuery(query);
			
			int memberCount = 0;
			
			foreach (DataRow row in dt.Rows) {
				
				memberCount = (int)row["cnt"];

				if( memberCount > 1 && afterAdd == 1){
					GuildNames.Add((string)row["name"]);
				}
			}



			// Keeps only the added hero's own guild, whatever other bonus guilds sort after it.
			// Adding an unrelated hero shows nothing.
			GuildNames.RemoveAll(name => name != addedGuild);


		}

	}



	void ViewGuildName(){
		
		// Any earlier MsgPanel is destroyed first. Update calls this only when GuildNames is
		// nonempty, so the last entry exists.
		GameObject oldPanel = GameObject.Find ("PanelCanvas/MsgPanel");
		if (oldPanel != null) {
			
			Destroy (oldPanel);
			
		} 
		
		GameObject panelPrefab = (GameObject) Resources.Load("Prefab/MsgPanel");
		
		GameObject panelCanvas = GameObject.Find("PanelCanvas");
		
		RectTransform rectTransformPrefab = panelPrefab.GetComponent<RectTransform>();
		
		RectTransform clone_rectTransformPrefab = UnityEngine.Object.Instantiate (rectTransformPrefab) as RectTransform;
		
		clone_rectTransformPrefab.name = "MsgPanel";
		
		clone_rectTransformPrefab.transform.localPosition = new Vector3(0, 480f);
		
		clone_rectTransformPrefab.SetParent (panelCanvas.transform,false);
		
		Text text = clone_rectTransformPrefab.FindChild("Text").GetComponent<Text>();
		
		text.text = GuildNames[GuildNames.Count - 1];

		// The overload without arguments then applies the win animation and effect to the
		// guildmates.
		GuildCheck ();


	}


	void GuildCheck (){
		
		
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		
		string query = "select * from Party where id=" + Party.PageCnt;
		DataTable dt = sqlDB.ExecuteQuery(query);
		
		List <int> members = new List<int>();
		
		foreach (DataRow row in dt.Rows) {
			if(row["p1"] != null && (int)row["p1"] != 0){ members.Add((int)row["p1"]); }
			if(row["p2"] != null && (int)row["p2"] != 0){ members.Add((int)row["p2"]); }
			if(row["p3"] != null && (int)row["p3"] != 0){ members.Add((int)row["p3"]); }
			if(row["p4"] != null && (int)row["p4"] != 0){ members.Add((int)row["p4"]); }
			if(row["p5"] != null && (int)row["p5"] != 0){ members.Add((int)row["p5"]); }
		}
		
		
		if(members.Count == 0){
			return;
		}
		
		
		string idlist = "";
		for( int i = 0; i < members.Count ;i++){
			
			if( i != members.Count-1 ){
				idlist = idlist + "guild_hero_master.id=" + members[i] + " Or ";
			}else{
				idlist = idlist + "guild_hero_master.id=" + members[i];
			}
			
		}
		
		// HAVING keeps only guilds with at least two members in this party. Every hero of those
		// guilds is then looked up on the current page.
		query = "SELECT guild_Name_master.name, guild_hero_master.guildid, Count(guild_Name_master.name) AS cnt FROM guild_Name_master INNER JOIN guild_hero_master ON guild_Name_master.id = guild_hero_master.guildid WHERE "+ idlist +" GROUP BY guild_Name_master.name, guild_hero_master.guildid HAVING (((Count(guild_Name_master.name))>1))";
		dt = General.sqlDB.ExecuteQuery(query);
		
		List <int> guildIds = new List<int>();

		
		foreach (DataRow row in dt.Rows) {
			
			guildIds.Add((int)row["guildid"]);

		}
		
		List <int> guildmateIds = new List<int>();
		for( int j = 0; j < guildIds.Count; j++){
			
			query = "select * from guild_hero_master where guildid=" + guildIds[j];
			
			dt = General.sqlDB.ExecuteQuery(query);
			foreach (DataRow row in dt.Rows) {
				
				guildmateIds.Add((int)row["id"]);
				
			}
			
		}

		Vector3 effectPosition = new Vector3(-0.05f,-0.08f);


		for( int i = 0; i < guildmateIds.Count; i++){
			
			GameObject hero_obj;
			
			hero_obj = GameObject.Find("Canvas/ScrollView/content/" + Party.PageCnt + "/Heros/" + guildmateIds[i]);
			
			if(hero_obj != null){
				
				GameObject effObj;
				SpriteAnimation SpriteAnimationScript;
				
				effObj = GameObject.Find("Canvas/ScrollView/content/" + Party.PageCnt + "/Heros/" + guildmateIds[i] + "/effect_up");


				SpriteAnimationScript =  hero_obj.GetComponent<SpriteAnimation>();

			
				SpriteAnimationScript.clips.Clear();
				SpriteAnimationScript.clips = new List<Sprite>();
				// Frames 24 and 25, then frame 26 six times, played without looping.
				SpriteAnimationScript.clips.Add(General.heros[int.Parse(hero_obj.name) - 1, 24]);
				SpriteAnimationScript.clips.Add(General.heros[int.Parse(hero_obj.name) - 1, 25]);
				SpriteAnimationScript.clips.Add(General.heros[int.Parse(hero_obj.name) - 1, 26]);
				SpriteAnimationScript.clips.Add(General.heros[int.Parse(hero_obj.name) - 1, 26]);
				SpriteAnimationScript.clips.Add(General.heros[int.Parse(hero_obj.name) - 1, 26]);
				SpriteAnimationScript.clips.Add(General.heros[int.Parse(hero_obj.name) - 1, 26]);
				SpriteAnimationScript.clips.Add(General.heros[int.Parse(hero_obj.name) - 1, 26]);
				SpriteAnimationScript.clips.Add(General.heros[int.Parse(hero_obj.name) - 1, 26]);
				SpriteAnimationScript.isLoop = false;


				// effect_up is added only when missing, so repeated checks do not stack effects.
				if(effObj == null){
			
					RectTransform clone_rectTransformPup = UnityEngine.Object.Instantiate (Pup, effectPosition, Quaternion.identity) as RectTransform;
					clone_rectTransformPup.transform.SetParent (hero_obj.transform,false);
					clone_rectTransformPup.name = "effect_up";
					
				}


				

			}
			
		}
		
		
		
		
	}


	public void HeroClick()
	{

		btnChar = true;
		
		LongPress();
		
	}


	public void LongPress()
	{
		// Adds 3 per call. OnPointerUp resets _chargePower to 0.
		_chargePower += 3f;
	}
	
}
