/*
 * Removes a hero from a party slot when that slot is clicked on the party screen. Update tests the
 * click against the "Lock" layer and checks that the clicked hero is this slot's and the party is
 * not starting a quest. It then clears the slot in the party table, moves the remaining members
 * forward and rewrites the row. Afterwards it refreshes the slot and frame, rebuilds
 * PartyListCreate.PartyInHeros from every party, and recomputes the frame's totals with its guild
 * bonus. Last, GuildCheck redraws the guild effects.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Numerics;

public class RemoveParty : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetMouseButtonDown(0)){
            //対象のレイヤー
            var targetLayer = 1 << LayerMask.NameToLayer("Lock");
            //クリックしたスクリーン座標をrayに変換
            Vector3 dist = Camera.main.WorldToScreenPoint (transform.position);
            // Using this object's screen depth as z puts the click point in the slots' plane
            // before the overlap test.
            Vector3 mousePos = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, dist.z));
            //2D座標に当たり判定を飛ばす
            var hitSearch = Physics2D.OverlapPoint (new Vector2 (mousePos.x, mousePos.y),targetLayer);
            //ヒットすれば対象のGameObjectが格納される
            if(hitSearch){
                //rayを発射
                var hit = Physics2D.Raycast (mousePos, -(Vector2.up));
                //もしrayが何かに衝突したら
                if (hit) {
                    GameObject obj = hitSearch.gameObject;
                    // Every slot carrying this script runs the same test, so the clicked hero id
                    // is compared with this slot's own id text below and only the matching slot
                    // acts.
                    int clickedId = int.Parse(obj.transform.FindChild("id").GetComponent<Text>().text);
                    if(this.gameObject.GetComponent<Image>().sprite != null){
                        try{
                            // The object three parents up is the party frame, whose name is the
                            // party id. Its MSG text blocks removal while it reads "During Quest
                            // starting".
                            GameObject parent = this.gameObject.transform.parent.transform.parent.transform.parent.gameObject;
                            if(parent.transform.FindChild("MSG").GetComponent<Text>().text != "During Quest starting"){
                                int partyID = int.Parse(parent.name);
                                int slotId = int.Parse(this.gameObject.transform.FindChild("id").GetComponent<Text>().text);
                                if(clickedId == slotId){
                                    SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("poyo");
                                    string sql_p = "select * from party where id=" + partyID ;
                                    SqliteDatabase sqlDB_p = new SqliteDatabase("GameMaster.db");
                                    DataTable table_p = sqlDB_p.ExecuteQuery(sql_p);
                                    int slot = 0;
                                    //今からパーティを削除するキャラのパーティでの配置を検索し位置番号を取得
                                    foreach (DataRow dr in table_p.Rows) {
                                        // slot becomes the first position 1..5 that holds the
                                        // hero. It stays 0 when the hero is not in this party, and
                                        // then nothing changes.
                                        for(int i = 1;i <= 5 ;++i ){
                                            if((int)dr["p" + i] == clickedId){
                                                slot = i;
                                                break;
                                            }
                                        }
                                    }
                                    //もし該当インスタンス検索時にパーティに含まれているかを検索
                                    if(slot > 0){
                                        //DB上からもキャラを消す
                                        sql_p = "update party set p" + slot + "=0 where id=" + partyID;
                                        sqlDB_p.ExecuteQuery(sql_p);
                                        //並びかえを行う
                                        //まずはパーティDBから読み込んだデータをサーチ 
                                        sql_p = "select * from party where id=" + partyID;
                                        table_p = sqlDB_p.ExecuteQuery(sql_p);
                                        // Remaining members are gathered in order and padded with
                                        // zeros to five, which moves them forward. For example,
                                        // 4,7,9,0,0 with 7 removed is stored as 4,0,9,0,0 and then
                                        // rewritten as 4,9,0,0,0.
                                        List<int> party = new List<int>();
                                        foreach (DataRow dr in table_p.Rows) {
                                            for (int i = 1; i <= 5; ++i) {
                                                if ((int)dr["p" + i] > 0) {
                                                    party.Add((int)dr["p" + i]);
                                                }
                                            }
                                        }
                                        //ゼロで空白の分を詰める
                                        for(int i = party.Count + 1; i <= 5;  ++i){
                                            party.Add(0);
                                        }
                                        //DBを並びかえたリストで上書き
                                        sql_p = "update party set p1=" + party[0] + ",p2=" + party[1] + ",p3=" + party[2] + ",p4=" + party[3] + ",p5=" + party[4] + " where id=" + partyID;
                                        sqlDB_p.ExecuteQuery(sql_p);
                                        //画面描画を修正
                                        this.gameObject.GetComponent<Image>().enabled = false;
                                        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                                        this.gameObject.transform.FindChild("id").GetComponent<Text>().text = "0";
                                        PartyFrameContent partyContent = GameObject.Find("PartyCanvas/Scroll/content/" + partyID).GetComponent<PartyFrameContent>();
                                        partyContent.PartyMemberLoad();

                                        //最後にパーティに編成されているかのリストを更新しておく
                                        sql_p = "select * from party";
                                        // Rebuilt from all parties, so it holds every hero id
                                        // placed in any party.
                                        PartyListCreate.PartyInHeros.Clear();
                                        table_p = sqlDB_p.ExecuteQuery(sql_p);
                                        List<int> partyCnt = new List<int>();
                                        foreach (DataRow dr in table_p.Rows) {
                                            for (int i = 1; i <= 5; ++i) {
                                                int sortingPartyID = (int)dr["p" + i];
                                                if(sortingPartyID > 0){
                                                    partyCnt.Add((int)dr["p" + i]);
                                                    PartyListCreate.PartyInHeros.Add(sortingPartyID);
                                                }
                                            }
                                        }
                                        //書き込んだパーティリストを回して、パーティ個別のUIにステータスを書き込む

                                        //パーティステータスの初期化
                                        BigInteger TotalAtk = 0;
                                        BigInteger TotalDef = 0;
                                        BigInteger TotalSch = 0;
                                        //パーティリストからキャラを一人ずつみていく
                                        for(int i = 0; i < party.Count; i++){
                                            Debug.Log("id:" + party[i]);
                                            General.GetStatus(party[i]);
                                            TotalAtk = TotalAtk + General.atk;
                                            TotalDef = TotalDef + General.def;
                                            TotalSch = TotalSch + General.sch;
                                        }
                                        // The same guild bonus as PartyFrameContent applies to the totals.
                                        int bonus = General.GuildBonus(partyID);
                                        // bonus is a percentage and BigInteger division truncates,
                                        // so a total of 1234 with bonus 110 becomes 135740 / 100 =
                                        // 1357.
                                        TotalAtk = TotalAtk * bonus / 100;
                                        TotalDef = TotalDef * bonus / 100;
                                        TotalSch = TotalSch * bonus / 100;
                                        Debug.Log("TotalAtk:" + TotalAtk);
                                        //パーティ表記用UIにステータスを反映させる
                                        GameObject.Find("PartyCanvas/Scroll/content/" + partyID + "/StatusInfo/Atk").GetComponent<Text>().text = "A:"+TotalAtk;
                                        GameObject.Find("PartyCanvas/Scroll/content/" + partyID + "/StatusInfo/def").GetComponent<Text>().text = "D:"+TotalDef;
                                        GameObject.Find("PartyCanvas/Scroll/content/" + partyID + "/StatusInfo/sch").GetComponent<Text>().text = "S:"+TotalSch;
                                        GameObject.Find("PartyCanvas/Scroll/content/" + partyID + "/BG/Frame").GetComponent<Image>().color = new Color(255, 255, 255);

                                        //パーティのメンバーを一人以上からメンバー0にした時
                                        //Questから来てる場合クエストに行けるかのボタン表示
                                        if(PartyListCreate.FromQuest && party.Count == 0 && GameObject.Find("PartyCanvas/Scroll/content/" + partyID + "/QuestGoButton")!=null){
                                            GameObject.Find("PartyCanvas/Scroll/content/" + partyID + "/QuestGoButton").GetComponent<Button>().interactable = true;
                                        }
                                        // GuildCheck redraws the effect markers for the new
                                        // lineup.
                                        GameObject PartyF = GameObject.Find("PartyCanvas/Scroll/content/" + partyID).gameObject;
                                        GuildCheck(partyID, PartyF);
                                    }
                                }
                            }
                        }
                        catch (System.NullReferenceException ne){}
                    }
                }
            }
        }
	}

    /// <summary>
    /// Clears the effect children of all five hero slots. It then adds an effect_up copy to each
    /// slot whose hero belongs to a guild with at least two members in this party.
    /// </summary>
    private void GuildCheck(int Frameid, GameObject frame){
        for(int i=1; i<=5; i++){
            GameObject effects = frame.gameObject.transform.FindChild("Heros/"+i+"/Image/effects").gameObject;
            // Destroy takes effect at the end of the frame, so the children can be removed while
            // they are being enumerated.
            foreach (Transform child in effects.transform) {
                //親の下にいる子供をすべて削除していく
                Destroy(child.gameObject);
            }
        }
        string sql = "select * from Party where id=" + Frameid;
        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
        DataTable table = sqlDB.ExecuteQuery(sql);
        List<int> members = new List<int>();
        foreach (DataRow dr in table.Rows) {
            // The null check runs before the cast, so a NULL column is skipped.
            if(dr["p1"] != null && (int)dr["p1"] != 0){
                members.Add((int)dr["p1"]);
            }
            if(dr["p2"] != null && (int)dr["p2"] != 0){
                members.Add((int)dr["p2"]);
            }
            if(dr["p3"] != null && (int)dr["p3"] != 0){
                members.Add((int)dr["p3"]);
            }
            if(dr["p4"] != null && (int)dr["p4"] != 0){
                members.Add((int)dr["p4"]);
            }
            if(dr["p5"] != null && (int)dr["p5"] != 0){
                members.Add((int)dr["p5"]);
            }
        }
        // An empty party returns here after its effects were already cleared, so its frame shows
        // none.
        if(members.Count == 0){
            return;
        }


        // Builds an OR filter over the members, so members 4 and 9 give "guild_hero_master.id=4 Or
        // guild_hero_master.id=9".
        string idWhere = string.Empty;
        for(int i=0; i<members.Count; i++){
            if(i != members.Count-1){
                idWhere = idWhere+"guild_hero_master.id=" + members[i] + " Or ";
            } else {
                idWhere = idWhere+"guild_hero_master.id=" + members[i];
            }
        }
        // Grouping by guild and keeping counts above 1 leaves only guilds with two or more of
        // these members. This query and the next ones run through General.sqlDB rather than the
        // local connection.
        sql = "SELECT guild_Name_master.name, guild_hero_master.guildid, Count(guild_Name_master.name) AS cnt FROM guild_Name_master INNER JOIN guild_hero_master ON guild_Name_master.id = guild_hero_master.guildid WHERE " + idWhere +" GROUP BY guild_Name_master.name, guild_hero_master.guildid HAVING (((Count(guild_Name_master.name))>1))";
        table = General.sqlDB.ExecuteQuery(sql);
        List<int> guild = new List<int>();
        foreach (DataRow dr in table.Rows){
            guild.Add((int)dr["guildid"]);
        }
        List<int> GuildInHero = new List<int>();
        // Collects every hero of each qualifying guild, including heroes not in the party; those
        // find no matching slot below and get no effect.
        for(int i=0; i<guild.Count; i++){
            sql = "select * from guild_hero_master where guildid=" + guild[i];
            table = General.sqlDB.ExecuteQuery(sql);
            foreach (DataRow dr in table.Rows){
                GuildInHero.Add((int)dr["id"]);
            }
        }
        Vector3 effectPosition = new Vector3(-0.05f, -0.08f);
        for(int j=0; j<GuildInHero.Count; j++){
            GameObject targetEffects = null;
            for(int i=1; i<=5; i++){
                // Each slot's Image/id text is the hero shown there, and only the first slot that
                // matches gets the effect.
                int val = int.Parse(frame.gameObject.transform.FindChild("Heros/"+i+"/Image/id").GetComponent<Text>().text);
                Debug.Log("id:"+ val +" <-> GuildInHero:" + GuildInHero[j]);
                if(val == GuildInHero[j]){
                    targetEffects = frame.transform.FindChild("Heros/"+i+"/Image/effects").gameObject;
                    break;
                }
            }
            // The copy is parented without keeping its world position. Its local position is then
            // set to (-9,-9) with scale 60, which replaces the effectPosition it was created at.
            if(targetEffects != null){
                //エフェクトのロード
                var objLoad = Resources.Load<RectTransform>("Prefab/effect_up");
                //エフェクトの生成
                var obj = Instantiate(objLoad, effectPosition, Quaternion.identity) as RectTransform;
                //この親のレイヤーの下にエフェクトを置く
                obj.SetParent(targetEffects.transform, false);
                //エフェクトの大きさを設定する
                obj.transform.localScale = new Vector3(60f, 60f); 
                //この親上に置いたエフェクトの表記場所をずらす
                obj.transform.localPosition = new Vector3(-9,-9);
                //エフェクトの名前を名付ける
                obj.name = "effect_up";
            }
        }
    }
}
