    /*
     * Fills one party frame on the party creation view. The frame's object name is its party id,
     * which selects the Party row. PartyMemberLoad fills up to five slot images from that row and
     * shows the summed A, D and S stats scaled by the guild bonus. The trigger callbacks record
     * which hero is dragged over which frame in the public static DragHeroId and DragFrameId.
     * GuildCheck marks heroes in the frame who share a guild with arrow effects; ct only counts
     * seconds since Start for the debug log lines.
     */
    using System;
    using UnityEngine;
    using UnityEngine.UI;
    using System.Collections.Generic;
    using System.Numerics;


    public class PartyFrameContent : MonoBehaviour
    {
        public static int DragHeroId;
        public static int DragFrameId;
        public RectTransform BG;
        public RectTransform PartyName;
        public RectTransform[] Heros;
        public RectTransform Atk;
        public RectTransform Def;
        public RectTransform Sch;
        public RectTransform Msg;


        float ct;
        /// <summary>
        /// Non-empty slot ids in slot order. GuildCheck reads it, so PartyMemberLoad must fill it
        /// first.
        /// </summary>
        List<int> ids = new List<int>();

        void Start()
        {
            ct = 0;
            PartyMemberLoad();
        }

        void Update() {
            ct+=Time.deltaTime;

        }
        public void PartyMemberLoad()
        {

            // The frame object must be named with its party id, or int.Parse throws.
            int page = int.Parse(gameObject.name);

            string sql = "select * from party where id=" + page;
            SqliteDatabase sqliteDB = new SqliteDatabase("GameMaster.db");
            DataTable resultrecord = sqliteDB.ExecuteQuery(sql);

            string name = string.Empty;//Party name
            ids.Clear();

            Debug.Log("init:"+ct);

            foreach (DataRow record in resultrecord.Rows)
            {
                name = (string)record["name"];
                // Zero slots are skipped, so ids are packed: p1=4, p2=0, p3=9 gives [4, 9], shown
                // in the first two slot images.
                for (int i = 1; i <= 5; i++)
                {
                    int id = (int)record["p" + i];
                    if (id > 0)
                    {
                        ids.Add(id);
                    }

                }
            }
            Debug.Log("Hero load:" + ct);
            if (ids.Count > 0)
            {
                for (int i = 0; i < 5; i++)
                {
                    if (i < ids.Count)
                    {
                        // Hero ids start at 1, so row id - 1 of General.heros is used. The id text
                        // written here is what GuildCheck later matches against.
                        this.Heros[i].FindChild("Image").GetComponent<Image>().sprite = General.heros[ids[i] - 1, 9];
                        this.Heros[i].FindChild("Image").GetComponent<Image>().enabled = true;
                        this.Heros[i].FindChild("Image").GetComponent<BoxCollider2D>().enabled= true;
                        this.Heros[i].FindChild("Image/id").GetComponent<Text>().text = ids[i] + "";

                    }
                    else
                    {
                        this.Heros[i].FindChild("Image").GetComponent<Image>().enabled = false;
                        this.Heros[i].FindChild("Image").GetComponent<BoxCollider2D>().enabled = false;
                        // "0" never equals a hero id, since ids start at 1, so GuildCheck never
                        // marks an empty slot.
                        this.Heros[i].FindChild("Image/id").GetComponent<Text>().text = "0";
                    }
                }
                Debug.Log("sprites init:" + ct);
                //ステータス格納する場所。
                
                BigInteger ats = 0;
                BigInteger deff = 0;
                BigInteger schs = 0;

                for (int i = 0; i < ids.Count; i++)
                {
                    // GetStatus leaves its results in General.atk, def and sch, so they must be
                    // read right after each call.
                    General.GetStatus(ids[i]);
                    ats += General.atk;
                    deff += General.def;
                    schs += General.sch;
                }
                Debug.Log("status load:" + ct);
                int bonus = General.GuildBonus(page);

                // The bonus is a percentage, multiplied before dividing to keep precision: 1000
                // attack with bonus 120 gives 1000 * 120 / 100 = 1200.
                ats = ats * bonus / 100;
                deff = deff * bonus / 100;
                schs = schs * bonus / 100;

                Atk.GetComponent<Text>().text = "A:" + ats;
                Def.GetComponent<Text>().text = "D:" + deff;
                Sch.GetComponent<Text>().text = "S:" + schs;

                GuildCheck(page, gameObject);
                Debug.Log("guild check:" + ct);
            }
            else
            {
                // An empty party disables the frame's quest button, when the frame has one.
                if (gameObject.transform.FindChild("QuestGoButton") != null)
                {
                    gameObject.transform.FindChild("QuestGoButton").GetComponent<Button>().interactable = false;
                }
            }
        }//OnTriggerのほうが判定通りやすい

        
        void OnTriggerEnter2D(Collider2D c)
        {

            if (gameObject.tag == "PartyCreateView_Frame" && c.tag == "PartyCreateView_Hero")
            {
                //色変えたら終
                DragFrameId = int.Parse(gameObject.name);
                DragHeroId = int.Parse(c.name);
                gameObject.transform.FindChild("BG/Frame").GetComponent<Image>().color = new Color(255, 0, 0);
            }
        }
        void OnTriggerStay2D(Collider2D c)
        {

            // Stay repeats Enter's work every physics step. If the dragged hero leaves one frame
            // while still over another, the ids cleared by Exit are set again.
            if (gameObject.tag == "PartyCreateView_Frame" && c.tag == "PartyCreateView_Hero")
            {


                //色変えたら終
                DragFrameId = int.Parse(gameObject.name);
                DragHeroId = int.Parse(c.name);
                gameObject.transform.FindChild("BG/Frame").GetComponent<Image>().color = new Color(255, 0, 0);
            }

        }
        void OnTriggerExit2D(Collider2D c)
        {
            
            if (gameObject.tag == "PartyCreateView_Frame" && c.tag == "PartyCreateView_Hero")
            {

                gameObject.transform.FindChild("BG/Frame").GetComponent<Image>().color = new Color(255, 255, 255);
                // -1 in both marks that no hero is over a frame.
                DragFrameId = -1;
                DragHeroId = -1;

            }
        }
        void GuildCheck(int Frameid,GameObject frame)
        {
            //一回ペアレント間を消す

            for(int i=1;i<=5;i++){
                // Old arrows are destroyed first, so repeated loads do not stack them. Slot
                // children are named 1 to 5.
                GameObject target = frame.gameObject.transform.FindChild("Heros/" + i + "/Image/effects").gameObject;
                foreach(Transform effect in target.transform){
                    Destroy(effect.gameObject);
                }
            }
            SqliteDatabase sqliteDB = new SqliteDatabase("GameMaster.db");
            // Returning on an empty list keeps the WHERE clause below from being empty.
            if (ids.Count == 0)
            {
                return;
            }
            string IdWhere = string.Empty;
            //communicationを作る
            for (int i = 0; i < ids.Count; i++)
            {
                if (i != ids.Count - 1)
                {
                    IdWhere += "guild_hero_master.id=" + ids[i] + " Or ";
                }
                else
                {
                    IdWhere += "guild_hero_master.id=" + ids[i];

                }
            }


            // Groups the frame's heroes by guild and keeps only guilds with more than one of them.
            string sql = "SELECT guild_Name_master.name, guild_hero_master.guildid, Count(guild_Name_master.name) AS cnt FROM guild_Name_master " +
            "INNER JOIN guild_hero_master ON guild_Name_master.id = guild_hero_master.guildid " +
            "WHERE " + IdWhere + " GROUP BY guild_Name_master.name, guild_hero_master.guildid HAVING (((Count(guild_Name_master.name))>1))";
            DataTable resultrecord2 = General.sqlDB.ExecuteQuery(sql);


            //同名ギルドチェック
            List<int> SameGuildId = new List<int>();
            foreach (DataRow record2 in resultrecord2.Rows)
            {
                SameGuildId.Add((int)record2["guildid"]);


            }
            //同名ギルドの人を取り出す
            List<int> SameGuildHeroId = new List<int>();

            // Fetches every hero of each matched guild. The slot scan below keeps only those
            // sitting in this frame.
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

            RectTransform EffectArrow_prefab;//エフェクトの矢印
            Vector3 upEffectPosition = new Vector3(-0.05f, -0.08f);

            for (int i = 0; i < SameGuildHeroId.Count; i++)
            {
                UpObj = null;
                for(int j=1;j<=5;j++){
                    
                    // Reads the id text set by PartyMemberLoad, so empty slots parse as 0.
                    int slotId = int.Parse(frame.gameObject.transform.FindChild("Heros/"+j+"/Image/id").GetComponent<Text>().text);
                    if(slotId == SameGuildHeroId[i]){
                        UpObj = frame.transform.FindChild("Heros/"+j+"/Image/effects").gameObject;
                        break;
                    }
                }
                    
                if (UpObj != null)
                {
                    
                    EffectArrow_prefab = Resources.Load<RectTransform>("Prefab/effect_up");
                    RectTransform arrow = Instantiate(EffectArrow_prefab, upEffectPosition, Quaternion.identity) as RectTransform;
                    arrow.SetParent(UpObj.transform,false);
                    arrow.transform.localScale = new Vector3(60, 60);
                    // Scale and local position are set after parenting, which places the arrow in
                    // the slot's effects container and replaces the position passed to
                    // Instantiate.
                    arrow.transform.localPosition = new Vector3(-9, -9);
                    arrow.name = "effect_up";

                }

            }

    }

}
