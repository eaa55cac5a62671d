/*
 * Builds a scrolling list of every hero above level 0 that has a guild. Each hero gets a prefab
 * copy under this object showing its level and sprite, plus a "Using" mark when any party holds
 * it. The loop also fills General.guildName and General.partyID, both indexed by hero id - 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Data;

public class PartyScrollController : MonoBehaviour
{
	[SerializeField] private RectTransform prefab;
	
	// Use this for initialization
	void Start ()
	{
		General.partyName.Clear();
		General.guildName.Clear();
		General.partyID.Clear();
		
		//ギルドの情報を取得
		string query = "SELECT Hero.*, guild_Name_master.name as gname FROM Hero INNER JOIN (guild_hero_master INNER JOIN guild_Name_master ON guild_hero_master.guildid = guild_Name_master.id) ON Hero.id = guild_hero_master.id where lv>0;";
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		DataTable dataTable = sqlDB.ExecuteQuery(query);
		
		int cnt = 1;
		foreach (DataRow row in dataTable.Rows) {
			var obj = Instantiate(prefab);
			obj.SetParent(transform, false);
			
			//パーティに入っているかの判定
			string query1 = "select * from Party";
			// The Party table is read again for every hero. partyID stays 0 when no slot holds the
			// hero.
			DataTable dataTable1 =  sqlDB.ExecuteQuery(query1);
			
			int member = 0;
			int heroID = (int)row["id"];
			int partyID = 0;
			
			// The first party with the hero in any of p1 to p5 wins, and the search stops there.
			foreach (DataRow row1 in dataTable1.Rows) {
				
				int p1 =  (int)row1["p1"];
				int p2 = (int)row1["p2"];
				int p3 = (int)row1["p3"];
				int p4 = (int)row1["p4"];
				int p5 = (int)row1["p5"];
				
				if (p1 == heroID) {
					partyID = (int)row1["id"];
					member = 1;
					break;
				} else if (p2 == heroID) {
					partyID = (int)row1["id"];
					member = 1;
					break;
				} else if (p3 == heroID) {
					partyID = (int)row1["id"];
					member = 1;
					break;
				} else if (p4 == heroID) {
					partyID = (int)row1["id"];
					member = 1;
					break;
				} else if (p5 == heroID) {
					partyID = (int)row1["id"];
					member = 1;
					break;
				}
			}

			// Both lists are read by hero id - 1, so a hero left out (lv 0) keeps its place.
			while (General.guildName.Count < heroID - 1) {
				General.guildName.Add(string.Empty);
				General.partyID.Add(0);
			}
			General.guildName.Add((string)row["gname"]);
			General.partyID.Add(partyID);

			if (member == 1) {
				obj.transform.FindChild("Pt").GetComponent<Text>().text = "Using"; 

				 
			} else {
				obj.transform.FindChild("Pt").GetComponent<Text>().text = string.Empty;

			}


			// Rows are named and given sprites by hero id, which PartyHero reads from the name.
			obj.name = "" + heroID;
			
			Text textLv = obj.transform.FindChild("Lv").GetComponent<Text>();			
			textLv.text = "Lv:" + (int)row["Lv"];

			Image imgHero = obj.transform.FindChild("ButtonHero").GetComponent<Image>();
			// Resources.Load returns null when no sprite exists at this path, which leaves the
			// image blank.
			Sprite imgSpriteHero  = Resources.Load<Sprite>("Sprite/hero/single/"+ heroID );
			imgHero.sprite = imgSpriteHero;
			cnt++;
		}

	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
