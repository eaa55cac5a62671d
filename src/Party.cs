/*
 * Builds the party screen. Start places hero sprites on each party page from the Party table,
 * marks pages whose party is away on a quest, picks the page to show from the last scene recorded
 * in SceneChangeList, and adds up-arrow effects to heroes on that page who share a guild. The
 * static PageCnt is shared with other scripts; PartyCondButton, for one, reads it every frame.
 * Pages are found by name under Canvas/ScrollView/content, so these lookups need page children
 * named by party id to exist. A tutorial panel is shown on the first visit, and Update hides it
 * after three seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Numerics;
//パーティの編成画面

public class Party : MonoBehaviour {
	//メインパーティに入る最大人数
	public static int PartyNumMax = 5;
	//パーティ最大
	public static int PartyMax = 20;

    //メイン＋クエストの合計パーティ数
    public static int PageCnt;
    //パーティ情報量
    public static int[,] PartyList;
    //多分使ってない
    public static int[] Partys;

    //メインパーティからクエスト情報を取り出す時使うっぽい。
    public static int ptcnt;

    //クエストパーティがすべて冒険に出ていないときつくる
    public static int onCondition;

    //???はじめからクエストをしていたかどうか
    public static int ReturnFlg;
    public RectTransform Pup;
    private int desc_flg=0;
    private float timer;
	void Start () {

        SqliteDatabase sqliteDB = new SqliteDatabase("GameMaster.db");
        // Defaults to 1 when the key was never saved, so the panel appears on the first visit
        // only; the key is set to 0 and saved right away.
        int PartyDesc = PlayerPrefs.GetInt("PartyDescription", 1);
        GameObject Pdesc = GameObject.Find("tutorial_main/PartyDescription");
        desc_flg = 0;
        if (PartyDesc==1) {
            PlayerPrefs.SetInt("PartyDescription",0);
            PlayerPrefs.Save();

            desc_flg = 1;
            Pdesc.gameObject.SetActive(true);

        }else{
            Pdesc.gameObject.SetActive(false);
        }

        // PartyIn below needs the hero sprites, so they are loaded here if the shared table is
        // still empty.
        if (General.heros[0, 0] == null)
        {
            General.HeroLoad();
        }

        PartyList = new int[PartyMax, PartyNumMax];
        Partys = new int[PartyMax];


        string sql;
        int cnt = 0;
        //パーティーのデーターベースに一行も無かったら
        sql = "SELECT Count(Party.id) AS ct FROM Party";
        DataTable resultrecord = sqliteDB.ExecuteQuery(sql);
        foreach (DataRow record in resultrecord.Rows)
        {
            cnt = (int)record["ct"];

        }
        //メインパーティの作成
        if (cnt == 0)
        {


            // With no rows at all, a main party with id 0 holding hero 1 is inserted, so there is
            // always at least one party to lay out.
            sql = "insert into party(id,p1,p2,p3,p4,p5)" +
            " values" +
            "(0,1,0,0,0,0)";
            sqliteDB.ExecuteQuery(sql);
        }



        sql = "select * from Party";// メインパーティとそのほかのパーティの情報を取り出します。
        DataTable resultrecord2 = sqliteDB.ExecuteQuery(sql);




        int page = 0;
        //このSETの数だけ繰り返す
        foreach (DataRow record in resultrecord2.Rows)
        {
            int p1 = 0;
            int p2 = 0;
            int p3 = 0;
            int p4 = 0;
            int p5 = 0;
            //取り出すパーティ
            page = (int)record["id"];

            // A null or 0 slot counts as empty, and only non-zero ids reach PartyIn below.
            if (record["p1"] != null)
            {
                p1 = (int)record["p1"];

            }
            if (record["p2"] != null)
            {
                p2 = (int)record["p2"];

            }
            if (record["p3"] != null)
            {
                p3 = (int)record["p3"];
            }
            if (record["p4"] != null)
            {
                p4 = (int)record["p4"];
            }
            if (record["p5"] != null)
            {
                p5 = (int)record["p5"];
            }


            // Slot order is kept, so heroes are added to the page's Heros container from p1 to p5.
            if (p1 != 0) { PartyIn(page, p1); }
            if (p2 != 0) { PartyIn(page, p2); }
            if (p3 != 0) { PartyIn(page, p3); }
            if (p4 != 0) { PartyIn(page, p4); }
            if (p5 != 0) { PartyIn(page, p5); }

            //クエストに行ってるパーティの場合
            string sql2 = "select * from Quest where GoParty=" + page;
            DataTable resultrecord3 = sqliteDB.ExecuteQuery(sql2);
            // Any quest row naming this party marks its page. PartyCondButton compares against
            // this exact text to lock the send button.
            foreach (DataRow record3 in resultrecord3.Rows)
            {
                GameObject.Find("Canvas/ScrollView/content/" + page + "/MSG").GetComponent<Text>().text = "During Quest starting";



            }



        }

        //引数にどこから渡されてきたか入れるようにしたので、それに基づいた、はじめのページ
        if (SceneChangeList.SceneChangeArray.Count > 0)
        {
            // The last entry is the scene the player came from. Coming from quest with ReturnFlg 1
            // keeps PageCnt from the previous visit; otherwise page 1, the first quest party, is
            // shown and scrolled to.
            string back = SceneChangeList.SceneChangeArray[SceneChangeList.SceneChangeArray.Count - 1];//Scene移動の配列を参照しているので

            //クエストシーンからの時は、ページ番号を維持して、メニューシーンの時はメインパーティのページにする
            if (back == "quest")
            {
                //クエスト途中、クエストから帰ってくるとかなら、ページ維持
                if (ReturnFlg == 1)
                {
                }
                else
                {
                    PageCnt = 1;//だったらページ一個目
                }
                PartyFrameMoving(PageCnt);
            }
            else
            {
                // Coming from any other scene opens the main party page.
                PageCnt = 0;
            }

        }
        else
        {
            PageCnt = 0;
        }

        //冒険に派遣するボタン
        GameObject sendButton = GameObject.Find("PartyCndButton/condition");

        //同名ギルドチェック

         GuildCheck();


        //Pageカウントがクエストに移っているものだった時は冒険に派遣するボタンを押せないようにする

        int arrayeCnt = SceneChangeList.SceneChangeArray.Count;
        // The send button appears only when the screen was reached from the quest scene.
        if (arrayeCnt > 0)
        {
            if (SceneChangeList.SceneChangeArray[SceneChangeList.SceneChangeArray.Count - 1] == "quest")
            {
                sendButton.SetActive(true);
            }
            else
            {
                sendButton.SetActive(false);
            }
        }
        else
        {
            sendButton.SetActive(false);
        }

	}
	private void Update(){
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {   // [Android] Back Buttonが押されたら、クエスト画面に戻る
            // The back key returns to the quest scene only when the screen was opened from there;
            // otherwise it does nothing here.
            if (SceneChangeList.SceneChangeArray.Count > 0 && SceneChangeList.SceneChangeArray[SceneChangeList.SceneChangeArray.Count - 1] == "quest")
            {
                SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("quest", 0.2f);
            }

        }
        if (desc_flg == 1)
        {
           
            // timer is never reset, so it counts from the screen's start, and the panel hides once
            // three seconds have passed.
            timer += Time.deltaTime;
            if(timer>=3.0f){
                desc_flg=0;
                GameObject Pdesc = GameObject.Find("tutorial_main/PartyDescription");
                Pdesc.gameObject.SetActive(false);
            }
        }
	}
	//パーティーにヒーロー加入
	public static void PartyIn(int page,int num ){

        // The clip list is rebuilt on the loaded prefab before Instantiate, so the new instance
        // carries this hero's frames.
        GameObject prefab = (GameObject)Resources.Load("Prefab/PAnimHero");
        RectTransform panel = prefab.GetComponent<RectTransform>();
        SpriteAnimation spriteAnimation = panel.GetComponent<SpriteAnimation>();

        //アニメのパターンを一回ゼロにする
        //getcomponet<Spriteanimation>を引っ張ってClipから有線ジャー発掘する
        spriteAnimation.clips.Clear();
        spriteAnimation.clips = new List<Sprite>();

        //Clips欄に追加する

        spriteAnimation.clips.Add(General.heros[num - 1, 9]);
        spriteAnimation.clips.Add(General.heros[num - 1, 10]);
        spriteAnimation.clips.Add(General.heros[num - 1, 11]);
        spriteAnimation.clips.Add(General.heros[num - 1, 10]);
        spriteAnimation.isLoop = true;


        GameObject heros = GameObject.Find("Canvas/ScrollView/content/" + page + "/Heros").gameObject;

        
        RectTransform hero = Instantiate(panel);
        // The negative x scale mirrors the sprite horizontally.
        hero.transform.localScale = new Vector3(-103.0f, 103.0f);
        // Naming the instance by hero id lets GuildCheck find it by path under the page's Heros.
        hero.name = "" + num;
        hero.SetParent(heros.transform, false);




        //予定しているクエストパーティの人々をPTで入っているか判定できるようにマネージャーに情報を渡す
        Text ptText = GameObject.Find("Canvas 1/ScrollView/Content/" + num + "/" + "Pt").GetComponent<Text>();
        // The hero's entry in the second canvas is found by hero id, and its Pt label marks the
        // hero as placed in a party.
        ptText.text = "Using";

    }

	
	
	//パーティフレームを徐々に動かして、左に映す情報を変えるPT0が最初に左にあるイメージ
	public void PartyFrameMoving(int ct)
	{
		
		
		
		float init_x;
		float move_x;
		float next_x = GameObject.Find("Canvas/ScrollView/content/0").transform.position.x;
		
		
		init_x = next_x * 3;//Positionは3、4、5にいるので動きは3限定
		move_x = (init_x) +(next_x) * (1.5f * ct);//1.5scaleの時の距離だけ動ける
        move_x = init_x;
		
		
		GameObject content = GameObject.Find("Canvas/ScrollView/content");
	
		// Tweens the content container to move_x over 0.1 seconds.
		iTween.MoveTo(content, iTween.Hash("x", move_x, "time", 0.1f));

        
	}
	
	//データベースにあるパーティ情報をすべて取り出す
	
	public void PartyListOut(){
		for(int i=0;i<PartyMax;i++){
			int ptl= PartyList[i,0];
			
			
			string outpt1 = "" + (PartyList[i,0])+","+(PartyList[i,1])+","+(PartyList[i,2])+","+(PartyList[i,3]);
			
			
			
		}
	}
    //現在のページに割り当てられているパーティのIDをすべて取り出す。
    void GuildCheck()
    {
        // Reads only the row of the page being shown.
        string sql = "select * from Party where id=" + PageCnt;
        SqliteDatabase sqliteDB = new SqliteDatabase("GameMaster.db");
        DataTable resultrecord = sqliteDB.ExecuteQuery(sql);

        List<int> PartyIdAll = new List<int>();//パーティのId一覧をとる Party
        foreach (DataRow record in resultrecord.Rows)
        {

            if (record["p1"] != null && (int)record["p1"] != 0) { PartyIdAll.Add((int)record["p1"]); }
            if (record["p2"] != null && (int)record["p2"] != 0) { PartyIdAll.Add((int)record["p2"]); }
            if (record["p3"] != null && (int)record["p3"] != 0) { PartyIdAll.Add((int)record["p3"]); }
            if (record["p4"] != null && (int)record["p4"] != 0) { PartyIdAll.Add((int)record["p4"]); }
            if (record["p5"] != null && (int)record["p5"] != 0) { PartyIdAll.Add((int)record["p5"]); }



        }
        // An empty party returns here, which also keeps the WHERE clause below from being empty.
        if (PartyIdAll.Count == 0) { return; }
        //同名ギルドの人数の割り出し

        string IdWhere = string.Empty;
        //communicationを作る
        for (int i = 0; i < PartyIdAll.Count; i++)
        {
            // Builds an OR chain over the party's hero ids; for heroes 3 and 7 it gives
            // "guild_hero_master.id=3 Or guild_hero_master.id=7".
            if (i != PartyIdAll.Count - 1)
            {
                IdWhere += "guild_hero_master.id=" + PartyIdAll[i] + " Or ";
            }
            else
            {
                IdWhere += "guild_hero_master.id=" + PartyIdAll[i];

            }
        }


        // Counts the party's heroes per guild and keeps only the guilds that have more than one of
        // them.
        sql = "SELECT guild_Name_master.name, guild_hero_master.guildid, Count(guild_Name_master.name) AS cnt FROM guild_Name_master " +
        "INNER JOIN guild_hero_master ON guild_Name_master.id = guild_hero_master.guildid " +
        "WHERE " + IdWhere + " GROUP BY guild_Name_master.name, guild_hero_master.guildid HAVING (((Count(guild_Name_master.name))>1));";
        DataTable resultrecord2 = General.sqlDB.ExecuteQuery(sql);


        //同名ギルドチェック
        List<int> SameGuildId = new List<int>();
        foreach (DataRow record2 in resultrecord2.Rows)
        {

            SameGuildId.Add((int)record2["guildid"]);


        }
        //同名ギルドの人を取り出す
        List<int> SameGuildHeroId = new List<int>();

        // This fetches every hero of each matched guild, not only party members. The page lookup
        // below returns null for the others, so only heroes on the page get an arrow.
        for (int i = 0; i < SameGuildId.Count; i++)
        {
            sql = "select * from guild_hero_master where guildid=" + SameGuildId[i];
            DataTable resultrecord3 = General.sqlDB.ExecuteQuery(sql);

            foreach (DataRow record3 in resultrecord3.Rows)
            {
                SameGuildHeroId.Add((int)record3["id"]);

            }
        }

            GameObject UpObj;//エフェクト追加するヒーロー

            Vector3 upEffectPosition = new Vector3(-0.05f, -0.08f);


            for (int i = 0; i < SameGuildHeroId.Count; i++)
            {
                UpObj = GameObject.Find("Canvas/ScrollView/content/" + PageCnt + "/Heros/" + SameGuildHeroId[i]);

                if (UpObj != null)
                {
                    // Each matching hero gets its own Pup instance, parented without keeping its
                    // world position.
                    RectTransform arrow = Instantiate(Pup, upEffectPosition, Quaternion.identity) as RectTransform;
                    arrow.SetParent(UpObj.transform,false);
                    arrow.name = "effect_up";
                }

            }
    
    }
}
