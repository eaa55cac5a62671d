/*
 * Settles a finished quest when the scene starts. It sums the stats of the party sent on
 * QuestMenuBase.Quest and rolls for success against a rate set by rank and raised by search. It
 * pays gold and experience, cut to a third on failure, and stores a reward box tier in num. It
 * then spawns a success or failure animation for each member and clears the quest row. On success,
 * PopupStart spells out the message letter by letter.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Numerics;

public class QuestComplete : MonoBehaviour {

	/// <summary>
	/// Reward box tier from 1 to 5. After a failure it is lowered by two, with a floor of 0.
	/// </summary>
	public static  int num = 0;

	public RectTransform compText;

	string[] letters;
	string message = "Quest Success!";

	// Use this for initialization
	void Start () {
		
		int questID = QuestMenuBase.Quest;
		// goparty and rank are indexed by quest id - 1, so quest ids start at 1.
		int partyNum = QuestMenuBase.goparty[questID-1];
		
		General.TotalAtk = new BigInteger("0");
		General.TotalDef = new BigInteger("0");
		General.TotalSch = new BigInteger("0");
		
		List<int> partyList = new List<int>();
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db"); 
		string query = "select * from party where id=" + partyNum;
		
		DataTable dataTable = sqlDB.ExecuteQuery(query);
		foreach (DataRow row in dataTable.Rows) { 
			// A slot value of 0 means the slot is empty, so it is left out.
			if(row["p1"] != null && (int)row["p1"] != 0 ){
				partyList.Add((int)row["p1"]);
			}
			if(row["p2"] != null && (int)row["p2"] != 0 ){
				partyList.Add((int)row["p2"]);
			}
			if(row["p3"] != null && (int)row["p3"] != 0 ){
				partyList.Add((int)row["p3"]);
			}
			if(row["p4"] != null && (int)row["p4"] != 0 ){
				partyList.Add((int)row["p4"]);
			}
			if(row["p5"] != null && (int)row["p5"] != 0 ){
				partyList.Add((int)row["p5"]);
			}
		}
		
		
		for(int k = 0;k < partyList.Count; k++){
			if(partyList[k] == 0){
				partyList.RemoveAt(k);
			}
		}
		
		for(int i = 0;i < partyList.Count ; i++){
			// GetStatus fills General.atk, def and sch for one hero, so it must run before those
			// values are added.
			General.GetStatus(partyList[i]);
			General.TotalAtk = General.TotalAtk + General.atk;
			General.TotalDef = General.TotalDef + General.def;
			General.TotalSch = General.TotalSch + General.sch;
		}
		
		//成功失敗判定
		int rank = QuestMenuBase.rank[questID - 1];
		// rate is indexed by rank directly, so rank must be between 0 and 14.
		int[] rate = {95,90,84,80,73,67,62,55,50,45,40,35,30,20,10};
		
		
		// For rank 0 with TotalSch 5000: 9500 + 50 = 9550, and 9550 / 100 = 95. Each 10000 of
		// search adds one point.
		BigInteger totalRate = new BigInteger(rate[rank] * 100);
		totalRate += General.TotalSch / 100;
		totalRate = totalRate / 100;
		
		// Range(0,100) gives 0 to 99, so a rate of 95 succeeds on 95 of them, and 100 or more
		// always succeeds.
		int roll = UnityEngine.Random.Range(0,100);
		int res = 0;
		
		if(totalRate > roll){
			res = 1;
			SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("bgm_quest_comp");
		}else{
			res =0;
			SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("bgm_quest_faild");
		}

		
		//報酬
		BigInteger moneyBonus = new BigInteger("0");
		BigInteger expBonus = new BigInteger("0");
		// Indexed by quest id - 1, so ids 1 to 15 fit. The same base is used for both gold and
		// experience.
		BigInteger[] rewards = {100,300,800,3200,5000,7200,12800,16200,20100,24600,35400,42200,59700,86700,106700};
		
		// Range(80,120) yields 80 to 119. Quest 1 with TotalAtk 0 and a factor of 90 pays
		// 100*90/100 = 90 gold.
		BigInteger randWR = new BigInteger(UnityEngine.Random.Range(80,120));
		
		moneyBonus = rewards[questID-1] + General.TotalAtk;
		moneyBonus = (moneyBonus * randWR) / 100 ;
		
		randWR = new BigInteger(UnityEngine.Random.Range(80,120));
		
		// Experience adds defence where gold adds attack, and it draws its own random factor.
		expBonus = rewards[questID-1] + General.TotalDef;
		expBonus = (expBonus * randWR) / 100 ;
		
		
		if(res == 1){
			GameObject.Find("Canvas/Panel/Gold").GetComponent<Text>().text = "" + General.StringFormat(moneyBonus) + " Gold";
			GameObject.Find("Canvas/Panel/Exp").GetComponent<Text>().text = "" + General.StringFormat(expBonus) + " Exp";
		}else{
			// On failure a third is kept, rounded down, so 90 gold becomes 30.
			moneyBonus = moneyBonus / 3;
			expBonus = expBonus / 3;
			GameObject.Find("Canvas/Panel/Gold").GetComponent<Text>().text = "" + General.StringFormat(moneyBonus) + " Gold";
			GameObject.Find("Canvas/Panel/Exp").GetComponent<Text>().text = "" + General.StringFormat(expBonus) + " Exp";
		}
		
		General.AddMoney(moneyBonus);
		General.AddExp(expBonus);
		
		//アイテム
		int itemRand = UnityEngine.Random.Range(0, 100);
		
		//クエストランクによって箱のランクがつく
		if(questID <= 5){
			if(itemRand <= 30){ 
				num = 1;
			}else if(itemRand > 30 && itemRand <= 75){
				num = 2;
			}else{
				num = 3;
			}
		}else if(questID > 5 && questID <= 9){
			if(itemRand <= 25){ 
				num = 1;
			}else if(itemRand > 25 && itemRand <= 60){
				num = 2;
			}else if(itemRand > 60 && itemRand <= 85){
				num = 3;
			}else{
				num = 4;
			}
		}else{
			if(itemRand <= 15){ 
				num = 1;
			}else if(itemRand > 15 && itemRand <= 40){
				num = 2;
			}else if(itemRand > 40 && itemRand <= 75){
				num = 3;
			}else if(itemRand > 75 && itemRand <= 90){
				num = 4;
			}else{
				num = 5;
			}
		}
		
		if(res == 0){			
			GameObject.Find ("Canvas/QuestMes").gameObject.SetActive (false);		
			// Failure hides the success message and lowers the tier by two, so tiers 1 and 2
			// become 0.
			num -= 2;
			
			if(num <= 0){
				num = 0;
			}			
		}else{
			
			GameObject.Find ("Canvas/failure").gameObject.SetActive (false);
			StartCoroutine ("PopupStart");
		}
		
		int PCnt = partyList.Count;
		float setX = ((PCnt - 1)*0.125f);
		for(int i = 0; i < partyList.Count; i++){			

			float x = setX - 0.25f*i;
			GameObject animHero = (GameObject)Resources.Load("Prefab/AnimHero");
			RectTransform prefab = animHero.GetComponent<RectTransform> ();

			// The clips are set on the loaded prefab asset before Instantiate, so each copy takes
			// the frames set just before it.
			SpriteAnimation spriteAnimation = prefab.GetComponent<SpriteAnimation> ();
			spriteAnimation.clips.Clear ();
			spriteAnimation.clips = new List<Sprite> ();
			
			// Success loops frames 24, 25 and then 26 held for three steps. Failure shows frame 30
			// once. Hero ids are 1-based here.
			if(res == 1){
				spriteAnimation.clips.Add(General.heros[partyList[i]-1,24]);
				spriteAnimation.clips.Add(General.heros[partyList[i]-1,25]);
				spriteAnimation.clips.Add(General.heros[partyList[i]-1,26]);
				spriteAnimation.clips.Add(General.heros[partyList[i]-1,26]);
				spriteAnimation.clips.Add(General.heros[partyList[i]-1,26]);
				spriteAnimation.isLoop = true;
			}else{
				spriteAnimation.clips.Add(General.heros[partyList[i]-1,30]);
				spriteAnimation.isLoop = false;
			}
			
			GameObject parentPanel = GameObject.Find("Canvas/Heros").gameObject;

			var obj = Instantiate(prefab);
			// The negative x scale mirrors the hero horizontally.
			obj.GetComponent<RectTransform>().transform.localScale = new Vector3(-103, 103);
			obj.transform.SetParent(parentPanel.transform, false);
			obj.name = "" + partyList[i];
			
		}
		
		// Clearing go, goparty and return runs only after the rewards and box tier are set.
		query = "update Quest set go=0,goparty=0,return='' where id=" + questID;
		sqlDB.ExecuteQuery(query);
		
	}
	
	/// <summary>
	/// Each character of message gets its own compText copy under Canvas/QuestMes, one every 0.05
	/// seconds. The 14 characters take about 0.7 seconds.
	/// </summary>
	IEnumerator PopupStart ()
	{
		
		Vector3 pos = new Vector3 (0f, 0f);
		Vector3 scale = new Vector3(1f,1f);
		
		letters = new string[message.Length];
		
		for (int j = 0; j < message.Length; j++) {			
			letters [j] = message.Substring (j, 1);			
		}
		
		for (int i = 0; i < letters.Length; i++) {			
			
			RectTransform letter = Instantiate (compText, pos, Quaternion.identity)as RectTransform;
			Text letterText = letter.GetComponent<Text> ();
			
			GameObject questMes = GameObject.Find ("Canvas/QuestMes");
			
			letter.transform.SetParent (questMes.transform);
			
			letterText.text =  letters [i];			
			
			letter.transform.localScale = scale;
			yield return new WaitForSeconds (0.05f);			
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
