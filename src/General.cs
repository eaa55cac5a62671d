/*
 * Holds game-wide state in static fields (money, experience, settings, dungeon and enemy data)
 * together with the helpers that persist it and work on the SQLite file GameMaster.db. LoadPrefs
 * fills the saved values from PlayerPrefs and SavePrefs writes them back. InitialTable creates
 * missing tables from their "_master" copies. GetStatus builds one hero's stats from the hero row,
 * equipment, skills and Dimengeion, and writes them into the static atk, def and sch fields.
 * GetHeroAttack calls GetStatus for each party member and replaces those fields with the sums, so
 * callers read them right after the call. StringFormat turns large BigIntegers into short strings
 * with unit letters.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Numerics;
using UnityEngine.UI;
using Mono.Data.Sqlite;

public class General : MonoBehaviour {

	/// <summary>
	/// HeroLoad fills row i from the folder "Sprite/hero/(i+1)". The second index is the sprite's
	/// position within that folder.
	/// </summary>
	public static Sprite[,] heros = new Sprite[63,48];//JOB数　HITABLE MAX

	public static int StatusReturn;
	public static int PartyToHeroStatus;

	public static DateTime GameStart;

	public static int SelectedHero = 0;//Party敵選択
	public static int SelectedItemType = 0;//Itemを択

	public static int AdClick = 0;
    //guild名===================================
    public static List<string> guildName = new List<string>();
    //party名==================
    public static List<string> partyName = new List<string>();
    public static List<int> partyID = new List<int>();
    //DB
    public static SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");

    public static int Spattack_Skip = 0;

    //Status
    public static BigInteger Money;
	public static BigInteger Exp;
	
	public static int TapPower;

    //sejyouhenkou
	public static int SortIndex;
	public static int PageIndex= 0;
	public static string  SortSceneName;

	public static bool QuestToParty;

	/// <summary>
	/// These are output slots, not stored stats. GetStatus resets them for one hero, and
	/// GetHeroAttack overwrites them with party totals, so any later call replaces what a caller
	/// read before.
	/// </summary>
	public static BigInteger atk;
	public static BigInteger def;
	public static BigInteger sch;
	public static BigInteger TotalAtk;
	public static BigInteger TotalDef;
	public static BigInteger TotalSch;
	public static BigInteger HitPoint;

    //Skill===========================
    public static bool AutoMove;
    public static bool AutoEXP;
    public static int AutoEXPSpeed;
    public static int AutoSellFlg;  //0:使わない 1:使う
    public static int AutoSellRank; //何レアまで


    //Sound======================
    public static int BGM;
    public static int SE;
    public static int Push;

    /// <summary>
    /// In GetStatus each point here adds 5% to every stat. A value of 2 gives a multiplier of 110.
    /// </summary>
    public static int Dimengeion;

    //Event======================
    public static bool Event_Run = false;
    /// <summary>
    /// LoadPrefs reads this from the "Event" key and writes it straight back, so that key exists
    /// after the first load. SavePrefs does not store it.
    /// </summary>
    public static int _EventScene;

    //show_List_system_100317 item==0 generater==1 available== 2  anytime==3
    public static int ItemListViewType;

    //Dungeon
    public static int NowDungeon;
    public static int DungeonMax;

    //Enemy
    public static List<Sprite> EnemySprite = new List<Sprite>();
    public static List<BigInteger> EnemyHP = new List<BigInteger>();
    public static List<BigInteger> EnemyPay = new List<BigInteger>();
    public static List<BigInteger> EnemyPrise = new List<BigInteger>();
    public static List<BigInteger> EnemyAttack = new List<BigInteger>();
    public static List<int> EnemyOpen = new List<int>();
    public static List<int> EnemyRank = new List<int>();
    public static List<int> EnemyDown = new List<int>();

    public static List<int> SPARate = new List<int>();
    public static List<int> SPAid = new List<int>();
    public static int SPAchar = 0;

    public static int ReturnView = 0;

    //DB
    public static string[] Table = {
		"accesory",
		"armor",
		"globe",
		"helm",
		"Party",
		"Quest",
		"shield",
		"shoes",
		"weapon",
		"Hero",
		"skill",
		"item",
        "guild_Name",
        "guild_hero"
	};

	// Use this for initialization
	void Start () {


	}

	/// <summary>
	/// The label update sits in an empty catch. In a scene without "Score/txtGold" the lookup
	/// throws, and only Money changes.
	/// </summary>
	public static void AddMoney(BigInteger m){
		Money+=m;

		try{
			GameObject.Find("Score/txtGold").GetComponent<Text>().text = string.Empty +StringFormat(Money);

		}catch{

		}

	}

	/// <summary>
	/// Same pattern as AddMoney. Exp always grows, and the "Score/txtExp" label is refreshed only
	/// when it exists.
	/// </summary>
	public static void AddExp(BigInteger e){
		Exp+=e;
		
		try{
			
			GameObject.Find("Score/txtExp").GetComponent<Text>().text = string.Empty +StringFormat(Exp);

		}catch{
			
		}
	}

	/// <summary>
	/// PlayerPrefs.Save at the end flushes the keys to disk. Without it they may be lost if the app
	/// stops before Unity saves on its own.
	/// </summary>
	public static void SavePrefs(){
       
		PlayerPrefs.SetString("Money",string.Empty +Money);
		PlayerPrefs.SetString("Exp",string.Empty +Exp);
		PlayerPrefs.SetInt("NowDungeon",NowDungeon);
		PlayerPrefs.SetInt("TrainHero",TrainChange.TrainHero);

        if (Dimengeion == 0)
        {
            PlayerPrefs.SetInt("Dimengeion", 0);
        }
        else
        {
            PlayerPrefs.SetInt("Dimengeion", Dimengeion);
        }

        PlayerPrefs.SetInt("BGM",BGM);
		PlayerPrefs.SetInt("SE",SE);
		PlayerPrefs.SetInt("PUSH",Push);
        PlayerPrefs.SetInt("SPAttack_Skip", Spattack_Skip);
        PlayerPrefs.SetInt("AutoSellFlg",AutoSellFlg);
        PlayerPrefs.SetInt("AutoSellRank", AutoSellRank);

        PlayerPrefs.Save();
		
	}
	
	/// <summary>
	/// Missing string keys come back empty and are read as "0". Missing int keys take the defaults
	/// given here: 1 for BGM, SE and PUSH, and 0 for the rest.
	/// </summary>
	public static void LoadPrefs(){
		string m = PlayerPrefs.GetString("Money");
		if (m == null || m == string.Empty) {
			m = "0";//0でLoad
		}
        Money = new BigInteger(string.Empty + m);

        Dimengeion = PlayerPrefs.GetInt("Dimengeion", 0);
        BGM = PlayerPrefs.GetInt("BGM", 1);
		SE = PlayerPrefs.GetInt("SE", 1);
		Push = PlayerPrefs.GetInt("PUSH", 1);
        Spattack_Skip = PlayerPrefs.GetInt("SPAttack_Skip", 0);
        AutoSellFlg = PlayerPrefs.GetInt("AutoSellFlg", 0);
        AutoSellRank = PlayerPrefs.GetInt("AutoSellRank", 0);


            string e = PlayerPrefs.GetString("Exp");
		if (e == null || e == string.Empty) {
			e = "0";//0でLoad
		}

        Exp =  new BigInteger(string.Empty +e);

		var st =	DateTime.Now.ToBinary().ToString();

        // On first launch no "StartDate" key exists, so the current time (as DateTime.ToBinary) is
        // stored. On later launches the stored value is read back, so GameStart stays the first
        // launch time.
        string sd = PlayerPrefs.GetString("StartDate",st);
		PlayerPrefs.SetString("StartDate",sd);
		GameStart =	DateTime.FromBinary(Convert.ToInt64(sd));

		NowDungeon = PlayerPrefs.GetInt("NowDungeon");
		TrainChange.TrainHero = PlayerPrefs.GetInt("TrainHero");
        if(PlayerPrefs.HasKey("Event"))
        {
            _EventScene = PlayerPrefs.GetInt("Event");
        }
        else
        {
            _EventScene = 0;
        }
        PlayerPrefs.SetInt("Event", _EventScene);
		
		PlayerPrefs.Save();
	}
	/// <summary>
	/// The name must be letters, digits or underscores, or the method reports failure and stops
	/// before any SQL is built. If sqlite_master has no table of that name, one is created as a
	/// full copy of "&lt;name&gt;_master". An existing table is left as it is. Both outcomes are
	/// shown through Message.
	/// </summary>
	public static void InitialTable(string tableName){

		if (string.IsNullOrEmpty(tableName) || !System.Text.RegularExpressions.Regex.IsMatch(tableName, "^[A-Za-z0-9_]+$")) {
			Message("DataBase Check Faild " + tableName);
			return;
		}

		try{
            SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");

            string sSql = "SELECT COUNT(*) as ct FROM sqlite_master WHERE type='table' AND name='"+tableName+"'";

			DataTable result = sqlDB.ExecuteQuery(sSql);

			int count = 0;
			
			foreach (DataRow dr in result.Rows) {
				// COUNT(*) returns exactly one row, so this loop only reads 0 or 1.
				count =(int)dr["ct"];
				}

				if(count== 0){

				string send = "create table "+ tableName +" as select * from "+ tableName +"_master";


				sqlDB.ExecuteQuery(send);

				}

			Message("DataBase Check Success");

			}
		catch(SqliteException e)
			{
			Message("DataBase Check Faild " + e);
			}
		}

	/// <summary>
	/// There is no try/catch here, unlike AddMoney. The scene must contain "Canvas/Text" with a
	/// Text component.
	/// </summary>
	public static void Message(string mes){
		Text txt_Loading = GameObject.Find("Canvas/Text").GetComponent<Text>();
		txt_Loading.text = mes;
	}
		
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Each folder's sprites go into row i in load order. The method ends by copying TotalDef into
	/// HitPoint.
	/// </summary>
	public static void HeroLoad(){

		for (int i = 0;i <= 63; i++)
		{
            var herosspt = Resources.LoadAll<Sprite>("Sprite/hero/" + (i+1));
			for (int j = 0;j < herosspt.Length; j++)//48
			{
                heros[i, j] = herosspt[j];
			}}
		HitPoint = TotalDef;
	}

	/// <summary>
	/// Slots p1 to p5 that hold 0 count as empty and are skipped. For example, p1=3, p2=0 and p3=7
	/// give the members [3, 7]. With no matching Party row the list is empty, and atk, def and sch
	/// end as 0.
	/// </summary>
	public static void GetHeroAttack (int partyID){

        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");

		string sql = "select * from Party where id=?";

		DataTable result = sqlDB.ExecuteQuery(sql, partyID);

		List<int> member= new List<int>();
	
		foreach (DataRow dr in result.Rows) {
			int val = (int)dr["p1"];

			if (val != 0) {
				member.Add ((int)dr ["p1"]);
			}
		
			val = (int)dr["p2"];

			if (val != 0) {
				member.Add ((int)dr ["p2"]);
			}
		
			val = (int)dr["p3"];
			if (val != 0) {
				member.Add ((int)dr ["p3"]);
			}
		
			val = (int)dr["p4"];
			if (val != 0) {
				member.Add ((int)dr ["p4"]);
			}
		
			val = (int)dr["p5"];
			if (val != 0) {
				member.Add ((int)dr ["p5"]);
			}

		}

		// GetStatus sets atk, def and sch for one hero, so the members are summed here.
		BigInteger tatk = new BigInteger("0");
		BigInteger tdef = new BigInteger("0");
		BigInteger tsch = new BigInteger("0");

		for (int k = 0; k<member.Count; k++) {
			GetStatus (member [k]);
			tatk += atk;
			tdef += def;
			tsch += sch;
			}
		atk = tatk;
		def = tdef;
		sch = tsch;
		}

	public static void  GetStatus(int id){
		BigInteger  tatk = new BigInteger("0");
		BigInteger  tdef = new BigInteger("0");
		BigInteger  tsch = new BigInteger("0");

		string sql = "select * from hero where id=" +id;

        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");

		int weapon =0; int armor =0; int globe =0; int shield =0;int shoes = 0; int accesory =0;int helm =0;

		int Sk1id =0; int Sk1Lv =0; int Sk2id =0; int Sk2Lv =0; int Sk3id =0; int Sk3Lv =0;

		// The fields are cleared first. If the hero row is missing, the base stats stay 0, and
		// every multiplier then leaves them at 0.
		atk = 0;
		sch = 0;
		def = 0;
		
		DataTable result = sqlDB.ExecuteQuery(sql);
		

		
		foreach (DataRow dr in result.Rows) {
			
			
			tatk = new BigInteger(string.Empty +dr["Atk"]);
			tdef = new BigInteger(string.Empty +dr["Def"]);
			tsch = new BigInteger(string.Empty +dr["Sch"]);

			weapon = (int)dr["Weapon"];
			armor = (int)dr["Armor"];
			globe = (int)dr["Globe"];
			shield = (int)dr["Shield"];
			shoes = (int)dr["Shoes"];
			accesory = (int)dr["Accesory"];
			helm = (int)dr["Helm"];

			Sk1id = (int)dr["Skill1id"];
			Sk1Lv = (int)dr["Skill1Lv"];
			Sk2id = (int)dr["Skill2id"];
			Sk2Lv = (int)dr["Skill2Lv"];
			Sk3id = (int)dr["Skill3id"];
			Sk3Lv = (int)dr["Skill3Lv"];

        }

        // Stats come out 100 times the stored base before any multiplier. With every multiplier at
        // 100, a base Atk of 5 yields 500.
        tatk *= 100;
		tdef *= 100;
		tsch *= 100;
		
		BigInteger Bweapon = new BigInteger ("0");
		
		// A weapon's attack is its weapon-table attack plus the item's plus value, joined through
		// item.typeid. A weapon id of 0, or no row, leaves Bweapon at 0, so after adding 100 the
		// multiplier is 100%.
		sql = "SELECT [attack]+[plus] AS atk,name FROM item INNER JOIN weapon ON weapon.id=item.typeid where item.id=" +weapon;
		
		result = sqlDB.ExecuteQuery(sql);
		
		foreach (DataRow dr in result.Rows) {
			string dval = ((int)dr["atk"]).ToString();
			
			if (dval == null) {
				dval = string.Empty +0;
			}
			
			
			Bweapon = new BigInteger (dval);
			
		}
		
		Bweapon += 100;
		
		BigInteger BtotalDef = new BigInteger ("0");

        BigInteger BtotalSpeDef = new BigInteger("0");

        string itemType = string.Empty;
		int itemId=0;
		
		// Helm, armor and shield (t 1 to 3) add to the def multiplier. Shoes and globe (t 4 and 5)
		// add to the sch multiplier. For example, helm 10 and armor 15 give BtotalDef 25, which
		// becomes 125 after adding 100.
		for (int t= 1; t<6; t++) {
			switch (t) {
			case 1:
				itemType = "helm";
				itemId = helm;
				break;
			case 2:
				itemType = "armor";
				itemId = armor;
				break;
			case 3:
				itemType = "shield";
				itemId = shield;
				break;
			case 4:
				itemType = "shoes";
				itemId = shoes;
				break;
			case 5:
				itemType = "globe";
				itemId = globe;
				break;
			}
			sql = "SELECT [defence]+[plus] AS d FROM item INNER JOIN " + itemType + " ON " + itemType + ".id=item.typeid where item.id = " + itemId;
			
			result = sqlDB.ExecuteQuery (sql);
			
			
			foreach (DataRow dr in result.Rows) {
				int val = 0;
                val = (int)dr["d"];
                if (t >=4 ) {
					BtotalSpeDef += new BigInteger (val);
                }	else {
					BtotalDef+=new BigInteger(val);
                }
            }
		}

        BtotalSpeDef += 100;
		
		BtotalDef += 100;//防御力を一旦/100より後に防具・盾の防具を加算する方式に変更したため100を足しといた
        
        BigInteger BSkill = new BigInteger("0");
        BigInteger BDefSkill = new BigInteger("0");
        BigInteger BSpeDefSkill = new BigInteger("0");
        
        // Each skill contributes base*(1+0.75*lv), summed over the hero's skills and rounded. Atk
        // 10 at level 2 gives 10+10*1.5=25. Grouping by hid and filtering to this hero leaves at
        // most one row.
        sql = "SELECT Round(Sum([atk]+([atk]*([lv]*0.75)))) AS a, Round(Sum([def]+([def]*([lv]*0.75)))) AS d, Round(Sum([sch]+([sch]*([lv]*0.75)))) AS s FROM skill INNER JOIN hero_skill ON skill.id = hero_skill.sid GROUP BY hero_skill.hid HAVING hero_skill.hid=" + id;
		
		result = sqlDB.ExecuteQuery(sql);
		
		foreach (DataRow dr in result.Rows) {
			
			string skall = ((double)dr["a"]).ToString ();
			
			if (skall == null) {
				skall = string.Empty + 0;
			}

			BSkill = new BigInteger (string.Empty + skall);

            skall = ((double)dr["d"]).ToString ();
			
			if (skall == null) {
				skall = string.Empty + 0;
			}
			
			BDefSkill = new BigInteger (string.Empty + skall);

            skall = ((double)dr["s"]).ToString();
            
            if (skall == null) {
				skall = string.Empty + 0;
			}
			
			BSpeDefSkill = new BigInteger (string.Empty + skall);

        }
		
		sql = "select accesory from hero where id=" + id;
		
		result = sqlDB.ExecuteQuery(sql);
		
		int accid = 0;
		foreach (DataRow dr in result.Rows) {
			
			
			accid = (int)dr["Accesory"];
			

		}
		
		// An accessory with an id above 0 adds its item skill through the same level formula,
		// using item.skillid. An id of 0 skips the query.
		if (accid > 0) {
			sql = "SELECT Round(Sum([atk]+([atk]*([lv]*0.75)))) AS a, Round(Sum([def]+([def]*([lv]*0.75)))) AS d, Round(Sum([sch]+([sch]*([lv]*0.75)))) AS s FROM item INNER JOIN skill ON item.skillid = skill.id GROUP BY item.id HAVING (((item.id)=" + accid + "))";
			
			
			result = sqlDB.ExecuteQuery(sql);
			
			foreach (DataRow dr in result.Rows) {
				
				string skall = ((double)dr["a"]).ToString ();

				if (skall == null) {
					skall = string.Empty + 0;
				}

                BSkill += new BigInteger(string.Empty + skall);

                skall = ((double)dr["d"]).ToString ();
				
				if (skall == null) {
					skall = string.Empty + 0;
				}

                BDefSkill += new BigInteger(string.Empty + skall);

                skall = ((double)dr["s"]).ToString ();
				
				if (skall == null) {
					skall = string.Empty + 0;
				}
				
				BSpeDefSkill += new BigInteger (string.Empty + skall);

			}
		}
		
		// Adding 100 turns each summed bonus into a percentage. A bonus of 50 becomes 150, which
		// is ×1.5.
		BSkill += 100;
		BDefSkill += 100;
        BSpeDefSkill += 100;
        BigInteger Bdimension = Dimengeion * 5;
		Bdimension += 100;
		
		// Each stat is scaled in three steps, each multiplier being a percentage over 100: gear,
		// then skills, then dimension. With base Atk 5 (500 after the *100), weapon 20 (Bweapon
		// 120), skill 50 (BSkill 150) and Dimengeion 2 (Bdimension 110), the result is 500*120/100=600,
		// then 900, then 990. Integer division truncates at each step, so changing the order can
		// change the result.
		tatk = (tatk * Bweapon  / 100);
		tdef = (tdef * BtotalDef / 100);
		tsch = (tsch * BtotalSpeDef / 100);
		
		
		tatk = (tatk * BSkill / 100);
		tdef = (tdef * BDefSkill / 100);
        tsch = (tsch * BSpeDefSkill / 100);


        tatk = (tatk * Bdimension / 100);
		tdef = (tdef * Bdimension / 100);
		tsch = (tsch*Bdimension / 100);

		atk = tatk;
		def = tdef;
		sch = tsch;
        
    }
	
	/// <summary>
	/// All five slots are read, zeros included. For each guild, the count is the number of party
	/// members in guild_hero_master with that guild, and only guilds with at least 2 members are
	/// kept. The method returns 100 plus 4 per counted member. Two heroes in one guild and three in
	/// another give 5, so 120. A lone guild member adds nothing.
	/// </summary>
	public static int GuildBonus(int partyID){

        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");

		List<int>m = new List<int>();

		string sql = "select * from party where id="+partyID;

		DataTable result = sqlDB.ExecuteQuery(sql);

		
		foreach (DataRow dr in result.Rows) {
			for (int k = 1; k <= 5; k++) {
				int val = (int)dr["p"+k];
				m.Add(val);
			}
		}


		string sql2 = "SELECT Count(guild_hero_master.guildid) AS ct FROM guild_hero_master WHERE(((guild_hero_master.id) = " 
				+ m[0] +")) OR(((guild_hero_master.id) = " 
				+ m[1] +")) OR(((guild_hero_master.id) = " 
				+ m[2] +")) OR(((guild_hero_master.id) = " 
				+ m[3] +")) OR(((guild_hero_master.id) = " 
				+ m[4] +")) " 
				+ "GROUP BY guild_hero_master.guildid HAVING (((Count(guild_hero_master.guildid)) > 1)); ";


		result =  sqlDB.ExecuteQuery(sql2);

		int count = 0;

		foreach (DataRow dr in result.Rows) {
			count+= (int)dr["ct"];
		}

		count*=4;
		count+=100;

		return count;
	}

	/// <summary>
	/// The rate is Skill1Lv+Skill2Lv, plus the equipped accessory's skilllv, plus a guild term. For
	/// example, levels 3 and 2, accessory level 1 and three guildmates give 5+1+15=21.
	/// </summary>
	public static int SPAttackRate(int id){

        int SPrate = 0;
		
		string sql = "select Skill1Lv+Skill2Lv AS slv from hero where id=" + id;
		
		DataTable result = sqlDB.ExecuteQuery (sql);
		
		foreach (DataRow dr in result.Rows) {
			int slv = (int)dr["slv"];
			
			SPrate += slv;
			
		}
		
		sql = "SELECT item.skilllv FROM Hero INNER JOIN item ON Hero.Accesory = item.id WHERE Hero.id=" + id;
		
		result = sqlDB.ExecuteQuery (sql);
		
		foreach (DataRow dr in result.Rows) {
			int acslv = (int)dr["skilllv"];
			
			SPrate += acslv;
		}
		
		//GuildBonus
		int guildid = 0;


		// With no guild_hero row, guildid stays 0 and the query filters on guild 0.
		sql = "select guildid from guild_hero where id=" + id;
		
		result = sqlDB.ExecuteQuery(sql);
		
		foreach (DataRow dr in result.Rows) {
			guildid = (int)dr["guildid"];
		}
		
		//PartyID
		//ギルドBonus計算
		
		sql = "select * from party where id=0" ;
		
		List<int> member= new List<int>();
		
		string wstr = string.Empty;
		result = sqlDB.ExecuteQuery(sql);
		
		foreach (DataRow dr in result.Rows) {
			if ((int)dr["p1"]>0) {
				member.Add ((int)dr ["p1"]);
			}

			if ((int)dr["p2"] > 0) {
				member.Add ((int)dr ["p2"]);
			}

			if ((int)dr["p3"] > 0) {
				member.Add ((int)dr ["p3"]);
			}
			
			if ((int)dr["p4"] > 0) {
				member.Add ((int)dr ["p4"]);
			}
	
			if ((int)dr["p5"] > 0) {
				member.Add ((int)dr ["p5"]);
			}			
		
		}
		
		// This builds "id=a or id=b ..." from the occupied slots. If the party is empty, wstr
		// stays empty and no query is made, as "()" is no valid WHERE.
		for (int j = 0; j < member.Count; j++){
			if (j < member.Count - 1) {
				wstr += "id=" + member [j] + " or ";
			} else {
				wstr += "id=" + member [j];
			}
		}
		
		int BonusCt = 0;
		
		sql = "SELECT Count(guild_hero_master.guildid) AS gct FROM guild_hero_master WHERE (" 
			+ wstr 
			+ ") and guildid="
			+ guildid 
			+ " GROUP BY guild_hero_master.guildid;";
		
		result = wstr == string.Empty ? new DataTable() : sqlDB.ExecuteQuery(sql);
		
		
		foreach (DataRow dr in result.Rows) {
			BonusCt = (int)dr["gct"];			
		}
		
		// The guild term counts the members of party 0 who share this hero's guild. It applies
		// only at 2 or more, and each one adds 5.
		if (BonusCt > 1) {
			SPrate += BonusCt * 5;
		}
		
		return SPrate;
	}

    /// <summary>
    /// This multiplies a by b a total of loop-1 times, with b kept to two decimals: a=1000, loop=3,
    /// b=1.5 gives 1000*150/100*150/100=2250. A loop of 1 or less returns a unchanged. b*100 is
    /// printed to seven digits, as Unity's runtime printed a float (1.2f*100 is "120", not
    /// "120.00001"), and must print as a whole number for the BigInteger parse to succeed.
    /// </summary>
    public static BigInteger roop (BigInteger a, int loop,float b){
		BigInteger temp = 0;

		b *= 100;
		BigInteger br =new BigInteger(b.ToString("G7"));

		temp = a;

		for (int i = 0; i < loop - 1; i++) {
			temp *= br;
			temp /= 100;
		}
		return temp;
		
	}

	//===============================実績
	
	public static void achievement(int id){
        // The get flag is written only when the row exists and is still 0. Either way the
        // "Prefab/msgCanvas" prefab is instantiated on every call.
        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");

        string sql = "select * from achievement where id=" + id;

		int get= 0;

		DataTable result = sqlDB.ExecuteQuery (sql);


		
		foreach (DataRow dr in result.Rows) {
			if ((int)dr["get"] == 0) {
				
				get = 1;
			}
		}

		if (get == 1) {
			sql = "update achievement set get=1 where id=" + id;

			sqlDB.ExecuteQuery(sql);
			
		}
		
		//小出し
		
		GameObject m = (GameObject)Resources.Load ("Prefab/msgCanvas");
		Instantiate (m);
		
	}

	//アイテム図鑑ゲットカウンター
	public static int GetItemAchievement(int type,int id){
        // The method marks the item as got in its type's table, then counts all got rows. It
        // returns the message id whose threshold equals that count exactly, or 0. Helm at count 10
        // returns 13, and count 11 returns 0. Type 6 skips the database and returns 0. Unknown
        // types act as weapon.
        string tablename=string.Empty;
		int achievementId = 0;
		int[] thresholds = new int[]{};
		int[] msgid = new int[]{} ;

		switch (type) {
		case 1:
			tablename = "helm";
			thresholds = new int[]{1,10,20,43};
			msgid = new int[]{12,13,14,15};
			break;
		case 2:
			tablename = "armor";
			thresholds = new int[]{1,10,20,42};
			msgid = new int[]{16,17,18,19};
			break;
		case 3:
			tablename = "shield";
			thresholds = new int[]{1,10,17};
			msgid = new int[]{23,24,25};
			break;
		case 4:
			tablename = "shoes";
			thresholds = new int[]{1,10};
			msgid = new int[]{26,27};
			break;
		case 5:
			tablename = "globe";
			thresholds = new int[]{1,10,18};
			msgid = new int[]{20,21,22};
			break;
		case 6:
			tablename = "accesory";
			break;
		case 7:
			tablename = "weapon";
			thresholds = new int[]{1,10,50,100,200,300,386};
			msgid = new int[]{5,6,7,8,9,10,11};
			break;
		default:
			tablename = "weapon";
			thresholds = new int[]{1,10,50,100,200,300,386};
			msgid = new int[]{5,6,7,8,9,10,11};
			break;
		}
		if (type != 6) {

            SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");

			string sql = "update " + tablename + " set Get=1 where id=" + id;
			
			sqlDB.ExecuteQuery (sql);
			
			// Marking an item that was already got leaves this count unchanged. If the count sits
			// on a threshold, the same id comes back again.
			sql = "SELECT Count(Get) AS ct FROM "+tablename+" GROUP BY Get HAVING Get=1";
			
			DataTable result = sqlDB.ExecuteQuery(sql);
			

			
			int count = 0;
			foreach (DataRow dr in result.Rows) {
				count = (int)dr["ct"];
			}

			for (int i = 0; i < thresholds.Length; i++) {
				if(count == thresholds [i]){
					achievementId = msgid [i];
				}
			}


		}


		return achievementId;	
	}

	//================　BigIntegerのエコ演算　＝＝＝＝＝＝＝＝＝＝
	public static string StringFormat(BigInteger number){
		if (number == 0 || number == null) {
			return "0";
		}

		string[] FormatChar = new string[]{
			string.Empty,
			"k",
			"M",
			"G",
			"T",
			"P",
			"E",
			"Z",
			"Y"
		};
		//数字コンバート　BigInteger演算が複雑で使わなかった場合、使う場合は数値を全てstringに（明示的にキャストを行うようにしておいてください)
		string[] suuji = new string[]{
			"0",
			"1",
			"2",
			"3",
			"4",
			"5",
			"6",
			"7",
			"8",
			"9"
		};


		string printstr = string.Empty;
		

		int count = 0;
		
		int ftcount = 0;

        try
            {
                BigInteger n = new BigInteger("1000000000000000000000000000");
                // From 10^27 on, the units below end at "Y" (10^24), so the value is shown as "∞"
                // and not scaled.
                if (number >= n)
                {
                    return "∞";
                }
            
            
            }catch
        {
    
        }
        
         try{
        // Keeping at most 8 digits by dropping whole groups of three keeps ftcount aligned with
        // FormatChar. Each division shifts the unit letters up by one step.
        while (number.ToString().Length > 8) {
            number /= 1000;

			ftcount ++;
			
		}

	    }catch{
            Debug.Log("error : " + number);
	    }

        //演算
        for (; number>0 ; number/=10){
            
            // A count divisible by 3 marks the lowest digit of a three-digit group. This is where
            // the group's unit letter is placed, to the right of that group's digits.
            int placeInGroup = count %3;
			
			BigInteger remainder = number %10;
			
			// The remainder is always 0 to 9, so parsing its text gives a direct index into suuji.
			int digit = int.Parse(string.Empty +remainder);//剰余余り

			if (placeInGroup == 0) {
				// The letter is added only when the remaining value's last four digits are not all
				// zero. With FormatChar[0] empty, 1000 is built as "1k000".
				if(number%10000 > 0){
					printstr = FormatChar[(count/3)+ftcount]+printstr;
				}

				printstr = suuji[digit]+printstr;

			}else{
				printstr = suuji[digit]+printstr;
			}
			
			count ++;


		}
		
		return printstr;
	}

}
