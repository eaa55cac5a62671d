/*
 * Fills the hero status screen for the hero in General.SelectedHero when the scene starts. It
 * reads stats, equipment ids and skill ids from the Hero table of GameMaster.db, then runs
 * follow-up queries for each non-zero skill, the guild name and every equipment slot. The results
 * go into Text and SpriteRenderer children under Canvas/View/content/StatusContents. All queries
 * run in sequence on one SqliteDatabase and reuse the same query and DataTable variables.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Data;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ViewHeroStatus : MonoBehaviour {

	// Use this for initialization
	void Start () {
				// A SelectedHero of 0 is treated as hero 1, so the id queries and the
				// SelectedHero-1 index into General.heros below never receive 0.
				if (General.SelectedHero==0) {
						General.SelectedHero=1;
				}
				// Every value starts at zero or empty so the screen still fills when the Hero
				// query returns no row; a zero skill id later leaves that skill's labels blank.
				int lv=0;
				int atk=0;
				int def=0;
				int sch=0;
				int hardlv=0;
				int skill1id=0,skill1lv=0;
				int skill2id=0,skill2lv=0;
				int skill3id=0,skill3lv=0;
				string skillname1=string.Empty,skilldesc1=string.Empty;
				string skillname2=string.Empty,skilldesc2=string.Empty;
				string skillname3=string.Empty,skilldesc3=string.Empty;
				int weaponID=0,armorID=0,shieldID=0,globeID=0,shoesID=0,accesoryID=0,helmID=0;
				string heroname=string.Empty;
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		string query = "select * from Hero where id=" + General.SelectedHero;
				
		DataTable dt = sqlDB.ExecuteQuery(query);
				
		// If several rows came back, the last one wins because each pass overwrites the same
		// locals; each cast requires the column to hold an integer or string, and a null column
		// throws.
		foreach (DataRow row in dt.Rows)
		{
						lv=(int)row["Lv"];
						atk=(int)row["Atk"];
						def=(int)row["Def"];
						sch=(int)row["Sch"];
						weaponID=(int)row["Weapon"];
						armorID=(int)row["Armor"];
						shieldID=(int)row["Shield"];
						globeID=(int)row["Globe"];
						shoesID=(int)row["Shoes"];
						accesoryID=(int)row["Accesory"];
						helmID=(int)row["Helm"];
						skill1id=(int)row["Skill1id"];
						skill2id=(int)row["Skill2id"];
						skill2lv=(int)row["Skill2Lv"];
						skill3id=(int)row["Skill3id"];
						skill3lv=(int)row["Skill3Lv"];
						
						hardlv=(int)row["HardLv"];
						skilldesc1=string.Empty;
						skilldesc2=string.Empty;
						skilldesc3=string.Empty;
						heroname=(string)row["heroName"];
						
		}
						// A skill's level and text come from its hero_skill row joined to skill
						// for this hero; with no matching row the name stays empty and the level
						// keeps the value it already had.
						if (skill1id!=0) {
								query="SELECT hero_skill.lv, skill.name, skill.desc FROM hero_skill INNER JOIN skill ON hero_skill.sid = skill.id WHERE skill.id="+skill1id+" AND hero_skill.hid="+General.SelectedHero;
								dt = sqlDB.ExecuteQuery(query);
								foreach (DataRow row in dt.Rows)
								{
												skillname1=(string)row["name"];
												skilldesc1=(string)row["desc"];
												skill1lv=(int)row["lv"];
								}
						}
						if (skill2id!=0) {
								query="SELECT hero_skill.lv, skill.name, skill.desc FROM hero_skill INNER JOIN skill ON hero_skill.sid = skill.id WHERE skill.id="+skill2id+" AND hero_skill.hid="+General.SelectedHero;
								dt = sqlDB.ExecuteQuery(query);
								foreach (DataRow row in dt.Rows)
								{
												skillname2=(string)row["name"];
												skilldesc2=(string)row["desc"];
												skill2lv=(int)row["lv"];
								}
						}
						
						if (skill3id!=0) {
								query="SELECT hero_skill.lv, skill.name, skill.desc FROM hero_skill INNER JOIN skill ON hero_skill.sid = skill.id WHERE skill.id="+skill3id+" AND hero_skill.hid="+General.SelectedHero;
								dt = sqlDB.ExecuteQuery(query);
								foreach (DataRow row in dt.Rows)
								{
												skillname3=(string)row["name"];
												skilldesc3=(string)row["desc"];
												skill3lv=(int)row["lv"];
								}
						}
	
		// Each lookup requires the named child to exist under StatusContents, otherwise
		// GetComponent is called on null and throws.
		GameObject content=GameObject.Find("Canvas/View/content/StatusContents");
		Text level=content.transform.FindChild("Level").GetComponent<Text>();
		// These labels first show the raw Hero-table stats; Attack, Defence and Search are
		// rewritten later from General's values.
		level.text="Lv:"+lv;
		Text attack=content.transform.FindChild("Attack").GetComponent<Text>();
		attack.text="Atk:"+atk;
		Text defence=content.transform.FindChild("Defence").GetComponent<Text>();
		defence.text="Def:"+def;
		Text search=content.transform.FindChild("Search").GetComponent<Text>();
		search.text="Sch:"+sch;
		Text hard=content.transform.FindChild("Hard").GetComponent<Text>();
		hard.text="Hard:"+hardlv;

		// An empty or null name falls back to a label such as Hero.3.
		if(heroname==string.Empty||heroname==null){
			heroname="Hero."+General.SelectedHero;
		}
		content.transform.FindChild("HeroName").GetComponent<Text>().text=heroname;
		Text skill1name=content.transform.FindChild("Skills/SkillName1").GetComponent<Text>();
		Text skill1desc=content.transform.FindChild("Skills/SkillDesc1").GetComponent<Text>();
		Text skill2name=content.transform.FindChild("Skills/SkillName2").GetComponent<Text>();
		Text skill2desc=content.transform.FindChild("Skills/SkillDesc2").GetComponent<Text>();
		Text skill3name=content.transform.FindChild("Skills/SkillName3").GetComponent<Text>();
		Text skill3desc=content.transform.FindChild("Skills/SkillDesc3").GetComponent<Text>();
		// A skill id of 0 blanks both labels; otherwise a skill named Fire at level 2 shows as
		// Fire Lv2.
		if(skill1id!=0){
			skill1name.text=skillname1+" Lv"+skill1lv;
			skill1desc.text=skilldesc1;
		}else{
			skill1name.text=string.Empty;
			skill1desc.text=string.Empty;		
		}
		if(skill2id!=0){
			skill2name.text=skillname2+" Lv"+skill2lv;
			skill2desc.text=skilldesc2;
		}else{
			skill2name.text=string.Empty;
			skill2desc.text=string.Empty;		
		}
		if(skill3id!=0){
			skill3name.text=skillname3+" Lv"+skill3lv;
			skill3desc.text=skilldesc3;
		}else{
			skill3name.text=string.Empty;
			skill3desc.text=string.Empty;		
		}

		// The guild row is matched on guild_hero_master.id equal to the hero id; with no match the
		// Guild label is set to an empty string.
		query="SELECT guild_hero_master.id, name FROM guild_hero_master INNER JOIN guild_Name_master ON guild_hero_master.guildid = guild_Name_master.id WHERE guild_hero_master.id="+General.SelectedHero;
		string guildname=string.Empty;
		dt = sqlDB.ExecuteQuery(query);
		foreach (DataRow row in dt.Rows)
		{
			guildname=(string)row["name"];
		}
		Text guild=content.transform.FindChild("Guild").GetComponent<Text>();
		guild.text=string.Empty+guildname;
		
		SpriteRenderer heroSpriteRenderer  = content.transform.FindChild("1_0").GetComponent<SpriteRenderer>();
		SpriteAnimation heroSpriteAnimation  = content.transform.FindChild("1_0").GetComponent<SpriteAnimation>();
		heroSpriteAnimation.clips.Clear();
		// HeroLoad runs only when heros[0,0] is null, which this code takes to mean the table is
		// not loaded yet.
		if(General.heros[0,0]==null){
			General.HeroLoad();
		}

		// Clips are added in the order 9, 10, 11, 10 from row SelectedHero-1, so hero 1 reads row
		// 0.
		heroSpriteAnimation.clips.Add(General.heros[General.SelectedHero-1,9]);
		heroSpriteAnimation.clips.Add(General.heros[General.SelectedHero-1,10]);
		heroSpriteAnimation.clips.Add(General.heros[General.SelectedHero-1,11]);
		heroSpriteAnimation.clips.Add(General.heros[General.SelectedHero-1,10]);
		
		//装備アイテム表示***********************
		query="SELECT src, name, attack, wtype, typename, item.lv as lv, item.plus as plus ";
		// Hero links to item through Hero.Weapon and item to weapon and wtype through item.typeid;
		// with no rows the icon stays null and the name stays None.
		query+="FROM (Hero INNER JOIN item ON Hero.Weapon = item.id) INNER JOIN (weapon INNER JOIN wtype ON weapon.wtype = wtype.id) ON item.typeid = weapon.id ";
		query=query+"WHERE Hero.id="+General.SelectedHero;
		
		Sprite weaponspriteIcon =null;
		string weaponName="None";		
		string weaponstatus=string.Empty;
		
		dt = sqlDB.ExecuteQuery(query);
		GameObject weapon=GameObject.Find("Canvas/View/content/StatusContents/Equip/Weapon");
		float weaponTotalAtk=0f;
		foreach (DataRow row in dt.Rows)
		{
			string str=(string)row["src"];
			// Resources.Load takes paths without extensions, so sword.png becomes
			// sprite/item/weapon/sword.
			str=str.Replace(".png",string.Empty);
			str="sprite/item/weapon/"+str;
			weaponspriteIcon = Resources.Load<Sprite>(str);
			weaponName=(string)row["name"]+"Lv:"+(int)row["lv"];
			weaponstatus="Attack:+"+((int)row["attack"]+(int)row["plus"])+"%";
			// The weapon bonus is a percentage of base attack: attack 10 plus 5 gives a rate of
			// 115, so a base Atk of 40 becomes 40*115/100 = 46.
			int atkRate=100+(int)row["attack"]+(int)row["plus"];
			weaponTotalAtk=(float)atk*atkRate/100;//装備アイテム適用攻撃力-------------
			
		}
		// A zero result, from no weapon row or a base attack of 0, falls back to the base attack.
		if(weaponTotalAtk==0f){
			weaponTotalAtk=atk;
		}
		// The Attack, Defence and Search labels below read General.atk, def and sch after this
		// call, not the totals computed in this method.
		General.GetStatus(General.SelectedHero);
		attack.text="Attack:"+General.atk;
		
		SpriteRenderer weaponicon=weapon.transform.FindChild("110").GetComponent<SpriteRenderer>();
		weaponicon.sprite=weaponspriteIcon;
		Text weaponNameText=weapon.transform.FindChild("itenName").GetComponent<Text>();
		weaponNameText.text=weaponName;
		Text weaponnum=weapon.transform.FindChild("itemNum").GetComponent<Text>();
		weaponnum.text=weaponstatus;

		SpriteRenderer icon;
		Text itemNameText;
		Text itemnum;
		float itemTotalDef=0;
		float itemTotalSch=0;
		// i chooses the table and column name, the UI slot name and the kind of bonus: 1 to 3
		// (helm, armor, shield) add to defence, 4 and 5 (shoes, globe) add to search, and 6
		// (accesory) shows a skill.
		for(int i=1;i<7;i++)
		{
			string dbname=string.Empty;
			string slotName=string.Empty;
			switch(i){
			case 1:dbname="helm";slotName="Head";break;
			case 2:dbname="armor";slotName="Armor";break;
			case 3:dbname="shield";slotName="Shield";break;
			case 4:dbname="shoes";slotName="Shoes";break;
			case 5:dbname="globe";slotName="Globe";break;
			case 6:dbname="accesory";slotName="Accesory";break;
			}
			query="SELECT item.id,item.lv, item.plus, src, defence,  name ";
			// dbname is used both as the Hero column and as the joined table, so Hero.helm joins
			// the helm table on item.typeid.
			query+="FROM (Hero INNER JOIN item ON Hero."+dbname+" = item.id) INNER JOIN "+dbname+" ON item.typeid = "+dbname+".id ";
			query=query+"WHERE Hero.id="+General.SelectedHero;
			// Resetting these on each pass makes a slot with no row show None instead of the
			// previous slot's item.
			weaponspriteIcon =null;
			weaponName="None";		
			weaponstatus=string.Empty;
			
			dt = sqlDB.ExecuteQuery(query);
			GameObject slot=GameObject.Find("Canvas/View/content/StatusContents/Equip/"+slotName);
			foreach (DataRow row in dt.Rows)
			{
				string str=(string)row["src"];
				str=str.Replace(".png",string.Empty);
				weaponspriteIcon = Resources.Load<Sprite>("sprite/item/"+dbname+"/"+str);
				weaponName=(string)row["name"]+"Lv:"+(int)row["lv"];
				if(i<4){
				weaponstatus="Defence:+"+((int)row["defence"]+(int)row["plus"])+"%";
				// Bonuses add up as percent points across slots, so +5 and +3 give an itemTotalDef
				// of 8.
				itemTotalDef+=(int)row["defence"]+(int)row["plus"];
				}else if(i<6){
				weaponstatus="Search:+"+((int)row["defence"]+(int)row["plus"])+"%";
				itemTotalSch+=(int)row["defence"]+(int)row["plus"];
				}else if(i==6){
					string skilleffect=string.Empty;
					// The accessory's skill comes from item.skillid, and it overwrites the third
					// skill labels that were written from the hero's own skills earlier.
					string query2="SELECT skill.name AS sname,skill.desc, item.skilllv FROM item INNER JOIN skill ON item.skillid = skill.id WHERE item.id="+(int)row["id"];
					Debug.Log(query2);
					DataTable dt2 = sqlDB.ExecuteQuery(query2);
					foreach (DataRow row2 in dt2.Rows)
					{
						skilleffect=(string)row2["sname"]+" Lv:"+(int)row2["skilllv"];
						skill3name.text=(string)row2["sname"]+" Lv"+(int)row2["skilllv"];
						skill3desc.text=(string)row2["desc"];
					}
					weaponstatus="Skill:"+skilleffect;
					
					
				}
				// The icon is set only when a row exists, so an empty slot keeps whatever sprite
				// its 110 child had; the name and status labels below are always written.
				weaponicon=slot.transform.FindChild("110").GetComponent<SpriteRenderer>();
				weaponicon.sprite=weaponspriteIcon;
				
				
			}
			itemNameText=slot.transform.FindChild("itenName").GetComponent<Text>();
			itemNameText.text=weaponName;
			itemnum=slot.transform.FindChild("itemNum").GetComponent<Text>();
			itemnum.text=weaponstatus;
			
		}	

		// Def 20 with itemTotalDef 8 gives 20*108/100 = 21.6; a zero result falls back to def.
		float totaldef=(float)def*(100+itemTotalDef)/100;//装備アイテム適用防御力-------------
		if(totaldef==0f){
			totaldef=def;
		}
		defence.text="Defence:"+General.def;
		
		// Search uses the shoes and globe sum: Sch 10 with 15 gives 11.5.
		float totalsch=(float)sch*(100+itemTotalSch)/100;//装備アイテム適用探索力-------------
		if(totalsch==0f){
			totalsch=sch;
		}
		search.text="Search:"+General.sch;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
