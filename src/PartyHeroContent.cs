/*
 * When the object wakes, builds one list entry for each hero with a level above 0 in
 * GameMaster.db. Each clone is named by hero id and gets its sprite, level, stats and guild name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class PartyHeroContent : MonoBehaviour {

	public RectTransform Hero;

	float ct = 0;

	// Use this for initialization	
	void Awake ()
	{

		Debug.Log  ("single hero init.");
		
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		

		string query = "select * from hero where lv>0";
		

		DataTable dt = sqlDB.ExecuteQuery(query);
		
		int heroId = 0;
		
		foreach (DataRow row in dt.Rows) {

			RectTransform clone_rectTransform = UnityEngine.Object.Instantiate (Hero) as RectTransform;

			Debug.Log  ("single hero Instantiate.");

			heroId = (int)row["id"];
			

			clone_rectTransform.name = "" + heroId;
			
			
			
			// The sprite is set before the child is renamed, because FindChild("PartyDragSprite")
			// no longer finds it afterwards.
			clone_rectTransform.transform.FindChild("PartyDragSprite").GetComponent<Image>().sprite = General.heros[heroId - 1,9];
						
			clone_rectTransform.transform.FindChild("PartyDragSprite").gameObject.name = "Hero" + heroId;
			
			clone_rectTransform.SetParent (gameObject.transform);
			
			clone_rectTransform.transform.FindChild("Lv").GetComponent<Text>().text = "Lv:" + (int)row["Lv"] ;

			
			// SetParent keeps the world transform by default, which can change the local scale, so
			// the scale is reset to 1.
			clone_rectTransform.transform.localScale = new Vector3 (1f, 1f, 1f);
			
			// GetStatus fills the shared General.atk, def and sch for this hero. They are read
			// just below, before the next hero overwrites them.
			General.GetStatus(heroId);

			Debug.Log  ("single hero getstatus.");

			clone_rectTransform.gameObject.SetActive(true);

			clone_rectTransform.transform.FindChild("StatusPanel/Atk").GetComponent<Text>().text = "A:" + General.atk;
			clone_rectTransform.transform.FindChild("StatusPanel/def").GetComponent<Text>().text = "D:" + General.def;
			clone_rectTransform.transform.FindChild("StatusPanel/sch").GetComponent<Text>().text = "S:" + General.sch;


			//ギルド所属表示用
			query = "SELECT guild_hero_master.id, guild_Name_master.name, Hero.Lv FROM(guild_hero_master INNER JOIN guild_Name_master ON guild_hero_master.guildid = guild_Name_master.id) INNER JOIN Hero ON guild_hero_master.id = Hero.id WHERE Hero.id=" + heroId;

			DataTable dt2 = sqlDB.ExecuteQuery(query);
			Debug.Log  ("single hero guildname.");
			// If a hero has several guild rows, the last row's name is shown. With no row, the
			// text stays as the template has it.
			foreach (DataRow row2 in dt2.Rows) {

				string HeroGuildName = (string)row2["name"];

				clone_rectTransform.transform.FindChild ("GuildNamePanel/GuildName").GetComponent<Text> ().text = "" + HeroGuildName;
			}

		}

	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
