/*
 * Shows the confirmation for sending party Party.PageCnt on quest QuestMenuBase.Quest. It spawns a
 * walking sprite for each member and records their ids in PartyMember. It then sums their stats,
 * scales them by the guild bonus and displays them. From the quest's base time and the total
 * search it works out the trip length and stores the return time in ReturnDate. On Android the
 * back key returns to the previous scene when that scene was "party".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System.Data;
using System.Numerics;

public class QuestConfirm : MonoBehaviour {

	private int PageCnt;
	/// <summary>
	/// Local return time formatted as yyyy/MM/dd HH:mm, always at least one minute from now.
	/// </summary>
	public static string ReturnDate;

	/// <summary>
	/// Cleared on each Start, then filled with member ids in slot order.
	/// </summary>
	public static  List<int> PartyMember = new List<int>();

	// Use this for initialization
	void Start () {
		
		// Hero sprites are loaded only while the first entry of the table is still empty.
		if( General.heros[0,0] == null){
			General.HeroLoad();
		}
		
		PartyMember.Clear();
		PageCnt = Party.PageCnt;
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db"); 
		string query = "select * from party where id=" + PageCnt;
		DataTable dataTable = sqlDB.ExecuteQuery(query);
		
		General.TotalAtk = new BigInteger("0");
		General.TotalDef = new BigInteger("0");
		General.TotalSch = new BigInteger("0");
		
		foreach (DataRow row in dataTable.Rows) { 
			int partyID = (int)row["id"];
			int p1 = 0;
			int p2 = 0;
			int p3 = 0;
			int p4 = 0;
			int p5 = 0;
			
			if(row["p1"] != null) {p1 = (int)row["p1"];}
			if(row["p2"] != null) {p2 = (int)row["p2"];}
			if(row["p3"] != null) {p3 = (int)row["p3"];}
			if(row["p4"] != null) {p4 = (int)row["p4"];}
			if(row["p5"] != null) {p5 = (int)row["p5"];}
			
			// Slot p1 is added even when it is 0. Slots p2 to p5 are added only when nonzero.
			PartyIn(1,p1);
			PartyMember.Add(p1);
			General.GetStatus(p1);
			General.TotalAtk = General.TotalAtk + General.atk; 
			General.TotalDef = General.TotalDef + General.def; 
			General.TotalSch = General.TotalSch + General.sch; 
			
			if(p2 != 0){
				PartyIn(2,p2);
				PartyMember.Add(p2);
				General.GetStatus(p2);
				General.TotalAtk =General.TotalAtk +General.atk;
				General.TotalDef = General.TotalDef + General.def; 
				General.TotalSch =General.TotalSch + General.sch;
			}
			
			if(p3 != 0){
				PartyIn(3,p3);
				PartyMember.Add(p3);
				General.GetStatus(p3);
				General.TotalAtk =General.TotalAtk +General.atk; 
				General.TotalDef =General.TotalDef +General.def; 
				General.TotalSch =General.TotalSch +General.sch;
			}
			
			if(p4 != 0){
				PartyIn(4,p4);
				PartyMember.Add(p4);
				General.GetStatus(p4);
				General.TotalAtk =General.TotalAtk +General.atk;
				General.TotalDef =General.TotalDef +General.def;
				General.TotalSch =General.TotalSch +General.sch;
			}
			
			if(p5 != 0){
				PartyIn(5,p5);
				PartyMember.Add(p5);
				General.GetStatus(p5);
				General.TotalAtk =General.TotalAtk +General.atk;
				General.TotalDef =General.TotalDef +General.def;
				General.TotalSch =General.TotalSch +General.sch;
			}
			
		}
		
		// GuildBonus acts as a percentage. A bonus of 120 turns an attack total of 500 into 600,
		// rounding down.
		int BonusAll = General.GuildBonus(PageCnt);
		General.TotalAtk = General.TotalAtk * BonusAll /100 ;
		General.TotalDef = General.TotalDef * BonusAll /100 ;
		General.TotalSch = General.TotalSch * BonusAll /100;
		
		
		string query1 = "select * from Quest where id=" + QuestMenuBase.Quest;
		DataTable dataTable1 = sqlDB.ExecuteQuery(query1);
		
		int qId = 0;
		string qName = string.Empty;
		string qTime = string.Empty;
		foreach (DataRow row in dataTable1.Rows) { 
			qId = (int)row["id"];
			qName = (string)row["Name"];
			qTime = (string)row["Time"];
			
		}
		
		
		gameObject.transform.FindChild("Atk").GetComponent<Text>().text = "Attack：" + General.TotalAtk;
		gameObject.transform.FindChild("Def").GetComponent<Text>().text = "Defence：" + General.TotalDef;
		gameObject.transform.FindChild("Sch").GetComponent<Text>().text = "Search：" + General.TotalSch;
		
		
		// The total is divided as a BigInteger and read as a double, which holds any total.
		double Sch = double.Parse("" + General.TotalSch / 100);
		
		int Chour,Cmin,Csec ;
		string[] timeArray = qTime.Split(':');
		Chour = int.Parse(timeArray[0]);
		Cmin = int.Parse(timeArray[1]);
		Csec = int.Parse(timeArray[2]);
		
		// A base time of 1:00:00 is 3600 s. With TotalSch 10000, Sch is 100 and fixer is 200, so
		// the trip is 3600/200*100 = 1800 s. With no search the trip stays 3600 s.
		double Qtime =Chour * 60 *60 + Cmin * 60 + Csec;
		double fixer = Sch+100;
		Qtime = Qtime / fixer;
		Qtime *= 100;
		// The cast drops the fractional seconds.
		int CQtime = (int)Qtime;
		
		GameObject.Find("Canvas/returnSec").GetComponent<Text>().text = "" + CQtime;
		
		// The seconds are split back into hours, minutes and seconds, so 1800 gives 0 h, 30 min
		// and 0 s.
		Chour = CQtime / 3600;
		CQtime = CQtime - (Chour * 3600);
		Cmin = CQtime / 60;
		CQtime = CQtime - ( Cmin * 60 );
		Csec = CQtime;
		
		System.DateTime now = System.DateTime.Now;
		
		System.TimeSpan timeSpan = new System.TimeSpan(Chour, Cmin, Csec);
		System.TimeSpan oneMinute = new  System.TimeSpan(0,1,0);
		
		// Trips shorter than one minute are raised to one minute.
		if(timeSpan < oneMinute){
			timeSpan = new System.TimeSpan(0, 1, 0);
		}
		
		Debug.Log("return -> " +timeSpan);
		
		System.DateTime after = now + timeSpan;
		ReturnDate = after.ToString("yyyy/MM/dd HH:mm");				

		
		Text textTime= GameObject.Find("Canvas/Time").GetComponent<Text>();
		textTime.text = "Quest End Time： " + ReturnDate;
		
		Debug.Log("" + 	SceneChangeList.SceneChangeArray[SceneChangeList.SceneChangeArray.Count-1]);
	}

	// Update is called once per frame
	void Update () {
		
		if (Application.platform == RuntimePlatform.Android) {
			// The last entry of SceneChangeArray is treated as the previous scene, so the list
			// must not be empty.
			if(Input.GetKey(KeyCode.Escape) && (SceneChangeList.SceneChangeArray[SceneChangeList.SceneChangeArray.Count-1] == "party" )) {
				SingletonMonoBehaviour<FadeManager>.Instance.ReturnLevel(0.1f);
				
			}
		}
	}
	/// <summary>
	/// Loads every sprite under sprite/hero/&lt;num&gt; and loops frames 9, 10, 11 and 10, so the
	/// folder needs at least 12 sprites. The copy is named by hero id and placed under
	/// Canvas/PartyFrame/Heros.
	/// </summary>
	public void PartyIn(int ct , int num){
		GameObject animHero = (GameObject)Resources.Load("Prefab/AnimHero");
		RectTransform prefab = animHero.GetComponent<RectTransform> ();
		
		Sprite[] walks = Resources.LoadAll<Sprite>("sprite/hero/" + num);
		
		SpriteAnimation  spriteAnimation = prefab.GetComponent<SpriteAnimation>();
		spriteAnimation.clips.Clear();
		spriteAnimation.clips = new List<Sprite>();
		spriteAnimation.clips.Add(walks[ 9]);
		spriteAnimation.clips.Add(walks[ 10]);
		spriteAnimation.clips.Add(walks[ 11]);
		spriteAnimation.clips.Add(walks[ 10]);
		spriteAnimation.isLoop = true;
		
		GameObject parentPanel = GameObject.Find("Canvas/PartyFrame/Heros").gameObject;
		
		var obj = Instantiate(prefab);
		obj.GetComponent<RectTransform>().transform.localScale = new Vector3(103, 103);
		obj.name = "" + num;
		obj.transform.SetParent(parentPanel.transform, false);
		
	}
}
