/*
 * Rolls the loot for a finished quest, stores each won item in GameMaster.db, and lays out one
 * prefab copy per item under this object. LoadItemList first clears the static parallel lists. For
 * each item it rolls a rank from the quest number, an equipment type, and an item of that type,
 * plus a skill and skill level for accessories. The chosen row is appended to the lists, so index
 * i across all of them describes the same item. The item is then either sold under auto-sell or
 * inserted into the item table with the next free id, and its achievement is checked.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Data;
using System.Numerics;
using UnityEngine.UI;

public class QuestGetItemContoller : MonoBehaviour {
    //アイテムリスト生成時使用するStock
    public static List<int> itemid = new List<int>();
    public static List<int> itemLv = new List<int>();
    public static List<int> itemPlus = new List<int>();
    public static List<int> itemPlusNum = new List<int>();
    public static List<string> itemSrc = new List<string>();
    public static List<string> itemName = new List<string>();
    public static List<int> itemNum = new List<int>();
    public static List<string> itemType = new List<string>();
    public static List<int> itemTypeNum = new List<int>();
    public static List<int> itemRank = new List<int>();
    public static List<int> itemSkillID = new List<int>();
    public static List<int> itemSkillLV = new List<int>();
    /// <summary>
    /// Overwritten at the end of LoadItemList with the number of items actually won, after empty
    /// rolls have been subtracted.
    /// </summary>
    public static int max = 5;
    /// <summary>
    /// Prefab copied once per won item into this transform.
    /// </summary>
    public RectTransform p;

    void Start() {
        ///<summary>
        ///アイテムの獲得数表示、アイテムリスト作成を行う
        /// </summary>
        LoadItemList(1);
    }

    /// <summary>
    /// type 1 draws QuestComplete.num items and any other value draws one. Every call replaces the
    /// contents of the static lists, so entries from an earlier call are gone.
    /// </summary>
    public void LoadItemList(int type) {
        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
        string sql = string.Empty;
        int questid = QuestMenuBase.Quest;
        // Quest 0 is treated as quest 1, which uses the lowest rank table.
        if (questid == 0) { questid = 1; }


        ///<summary>
        ///アイテムIDリスト作成
        /// </summary>
        //アイテムスクロール作成用にリストをクリア
        itemid.Clear();
        itemLv.Clear();
        itemPlus.Clear();
        itemPlusNum.Clear();
        itemSrc.Clear();
        itemName.Clear();
        itemNum.Clear();
        itemType.Clear();
        itemTypeNum.Clear();
        itemRank.Clear();
        itemSkillID.Clear();
        itemSkillLV.Clear();
        string typeName = string.Empty;
        int pick = 0;//アイテム群の数合わせ用カウント
        int num = 0;
        //UI生成分のアイテムを抽選
        if (type == 1) {
            num = QuestComplete.num;
        } else {
            num = 1;
        }

        for (int i = 0; i < num; i++) {
            // r is in 0..999 and picks the rank through cumulative thresholds that depend on the
            // quest number. For quests 1 and 2, 0..700 gives rank 0 (701 in 1000), 701..880 rank
            // 1, 881..980 rank 2 and 981..999 rank 3 (19 in 1000), so r = 900 gives rank 2. Later
            // quest bands raise the lowest possible rank, up to 4 from quest 12 on, with a top of
            // rank 10.
            int r = UnityEngine.Random.Range(0, 1000);
            int rank = 0;
            if (questid <= 2) {
                if (r <= 700) {
                    rank = 0;
                } else if (r <= 880) {
                    rank = 1;
                } else if (r <= 980) {
                    rank = 2;
                } else {
                    rank = 3;
                }
            }

            if (questid > 2 && questid <= 5) {
                if (r <= 600) {
                    rank = 0;
                } else if (r <= 850) {
                    rank = 1;
                } else if (r <= 950) {
                    rank = 2;
                } else if (r <= 990) {
                    rank = 3;
                } else {
                    rank = 4;
                }
            }

            if (questid > 5 && questid <= 8) {
                if (r <= 500) {
                    rank = 2;
                } else if (r <= 780) {
                    rank = 3;
                } else if (r <= 900) {
                    rank = 4;
                } else if (r <= 960) {
                    rank = 5;
                } else if (r <= 990) {
                    rank = 6;
                } else {
                    rank = 7;
                }
            }

            if (questid > 8 && questid <= 11) {
                if (r <= 550) {
                    rank = 3;
                } else if (r <= 780) {
                    rank = 4;
                } else if (r <= 885) {
                    rank = 5;
                } else if (r <= 945) {
                    rank = 6;
                } else if (r <= 980) {
                    rank = 7;
                } else if (r <= 995) {
                    rank = 8;
                } else {
                    rank = 9;
                }
            }
            if (questid > 11) {
                if (r <= 550) {
                    rank = 4;
                } else if (r <= 780) {
                    rank = 5;
                } else if (r <= 885) {
                    rank = 6;
                } else if (r <= 945) {
                    rank = 7;
                } else if (r <= 980) {
                    rank = 8;
                } else if (r <= 995) {
                    rank = 9;
                } else {
                    rank = 10;
                }
            }
            // r is reused for the equipment type, 1..7 because the int Range excludes its upper
            // bound. This value is stored in itemTypeNum and in the item table's type column, and
            // 6 means accessory throughout the rest of the loop.
            r = UnityEngine.Random.Range(0, 7) + 1;
            switch (r) {
                case 1:
                    typeName = "helm";
                    break;
                case 2:
                    typeName = "armor";
                    break;
                case 3:
                    typeName = "shield";
                    break;
                case 4:
                    typeName = "shoes";
                    break;
                case 5:
                    typeName = "globe";
                    break;
                case 6:
                    typeName = "accesory";
                    break;
                case 7:
                    typeName = "weapon";
                    break;
                default:
                    typeName = "weapon";
                    break;
            }
            //アイテムの抽選
            //抽選したアイテムスクロール生成用にリストに突っ込む
            List<int> id_list = new List<int>();
            int ct = 0;
            // Accessories are drawn from the whole table regardless of the rolled rank, which sets
            // their skill strength further down. Every other type draws only from rows of the
            // rolled rank.
            if (r == 6) {
                sql = "select id from " + typeName;
            } else {
                sql = "select id from " + typeName + " where rank=" + rank;
            }
            DataTable table = sqlDB.ExecuteQuery(sql);
            foreach (DataRow dr in table.Rows) {
                id_list.Add((int)dr["id"]);
                ct++;
            }
            // With ct equal to 0 there is no item of this type and rank: the roll gives nothing and
            // one item fewer is won, so the lists keep one entry per item.
            if (ct == 0) {
                num--;
                i--;
                continue;
            }
            // pick is in 0..ct-1, so each matching id has the same chance.
            pick = UnityEngine.Random.Range(0, ct);
            try {
                sql = "select * from " + typeName + " where id=" + id_list[pick];
            } catch (Exception e) {
                Debug.Log(e);
            }
            // Items other than accessories keep skill id 0 and level 0, and these zeros are still
            // written to the lists and to the item row.
            int skilllv = 0;
            int skillid = 0;
            //選んだアイテムがアクセサリーの場合は特殊能力付与を行う
            if (r == 6) {
                // sklb scales the skill id by rank band: ranks 0-2 give 1, 3-4 give 2, 5-6 give 3,
                // 7-8 give 4 and 9-10 give 5.
                int sklb = 0;
                Debug.Log("rank:" + rank);
                switch (rank) {
                    case 0:
                        sklb = 1;
                        break;
                    case 1:
                        sklb = 1;
                        break;
                    case 2:
                        sklb = 1;
                        break;
                    case 3:
                        sklb = 2;
                        break;
                    case 4:
                        sklb = 2;
                        break;
                    case 5:
                        sklb = 3;
                        break;
                    case 6:
                        sklb = 3;
                        break;
                    case 7:
                        sklb = 4;
                        break;
                    case 8:
                        sklb = 4;
                        break;
                    case 9:
                        sklb = 5;
                        break;
                    case 10:
                        sklb = 5;
                        break;
                }
                ////アクセサリーランクに影響するスキル抽選
                int sk = UnityEngine.Random.Range(1, 13);
                //もし10以上だったら特殊ランク
                if (sk >= 10) {
                    sklb = 1;
                }
                // sk is 1..12. Values 10..12 map to the fixed ids 46, 47 and 48. Values 1..9 are
                // multiplied by sklb, so they reach at most 9 x 5 = 45 and never meet the fixed
                // ids. For example, sk = 7 at rank 4 gives sklb 2 and skill id 14.
                if (sk >= 10) {
                    switch (sk) {
                        case 10:
                            skillid = 46;
                            break;
                        case 11:
                            skillid = 47;
                            break;
                        case 12:
                            skillid = 48;
                            break;
                    }

                } else {
                    skillid = sk * sklb;
                }
                Debug.Log("skillid:" + skillid);
                //スキルLVの抽選
                int lvb = UnityEngine.Random.Range(0, 30000);
                // lvb is 0..29999 and the thresholds are cumulative. Level 20 covers 0..9 (10 in
                // 30000), while level 1 covers 15000..29999, which is half of all rolls. For
                // example, lvb = 5000 is below 5800 but not below 4800, so the level is 6.
                if (lvb < 10) {
                    skilllv = 20;
                } else if (lvb < 30) {
                    skilllv = 19;
                } else if (lvb < 70) {
                    skilllv = 18;
                } else if (lvb < 160) {
                    skilllv = 17;
                } else if (lvb < 300) {
                    skilllv = 16;
                } else if (lvb < 500) {
                    skilllv = 15;
                } else if (lvb < 750) {
                    skilllv = 14;
                } else if (lvb < 1050) {
                    skilllv = 13;
                } else if (lvb < 1500) {
                    skilllv = 12;
                } else if (lvb < 2000) {
                    skilllv = 11;
                } else if (lvb < 2600) {
                    skilllv = 10;
                } else if (lvb < 3300) {
                    skilllv = 9;
                } else if (lvb < 4000) {
                    skilllv = 8;
                } else if (lvb < 4800) {
                    skilllv = 7;
                } else if (lvb < 5800) {
                    skilllv = 6;
                } else if (lvb < 7400) {
                    skilllv = 5;
                } else if (lvb < 9200) {
                    skilllv = 4;
                } else if (lvb < 11200) {
                    skilllv = 3;
                } else if (lvb < 15000) {
                    skilllv = 2;
                } else {
                    skilllv = 1;
                }
            }

            //アイテムスクロール生成用にリストに設定値を突っ込む
            table = sqlDB.ExecuteQuery(sql);
            // The select by the picked id returns the chosen row, and one entry per list is
            // appended for it. The lookups below with index i rely on exactly one entry being
            // added per won item. Weapons store attack in itemNum and every other type stores
            // defence.
            foreach (DataRow dr in table.Rows) {
                itemid.Add((int)dr["id"]);
                string src = (string)dr["src"];
                // Strips the extension, so "sword01.png" becomes "sword01".
                src = src.Replace(".png", string.Empty);
                itemSrc.Add(src);
                itemName.Add((string)dr["name"]);
                if (typeName != "weapon") {
                    itemNum.Add((int)dr["defence"]);
                } else {
                    itemNum.Add((int)dr["attack"]);
                }
                itemRank.Add((int)dr["rank"]);
                itemType.Add(typeName);
                itemTypeNum.Add(r);
                itemSkillID.Add(skillid);
                itemSkillLV.Add(skilllv);
            }

            int item_id = 0;
            //アイテムDBから最新のアイテムIDを取得、アイテムセル追加用に1足す
            sql = "select max(id) as id from item";
            table = sqlDB.ExecuteQuery(sql);
            // max(id) plus one gives the id for the next inserted row. If reading it throws, for
            // example when the result cannot be cast, item_id falls back to 0 and the first insert
            // uses id 1.
            try {
                foreach (DataRow dr in table.Rows) {
                    item_id = (int)dr["id"];
                }
            } catch (Exception e) {
                Debug.Log(e);
                item_id = 0;
            }


            //アイテムスクロール生成分に基づいた数のアイテムをアイテムDBに追加
            //オートセルオンの場合は自動で売却を行う
            //取得したアイテムにかかるアチーブメントのIDをDBから取得し処理を行う
            string _msg = string.Empty;
            BigInteger sellMoney = 0;
            // With auto-sell on, an item is sold when its rank is below AutoSellRank, so
            // AutoSellRank 3 sells ranks 0..2. A sold item earns 250 + 50 x rank (400 for rank 3),
            // is not inserted, and gets "(Sale)" added to its display name. Accessories are
            // inserted like any kept item.
            if (General.AutoSellFlg == 1) {
                //セルランクが取得アイテムのランク以上の場合売却
                if (General.AutoSellRank - 1 >= itemRank[i]) {
                    //アクセサリー以外の場合売却
                    if (itemTypeNum[i] != 6) {
                        sellMoney = 250 + 50 * itemRank[i];
                        General.AddMoney(sellMoney);
                        _msg = "(Sale)";
                        itemName[i] = itemName[i] + _msg;
                    } else {
                        item_id++;
                        // A kept item is inserted at level 1, plus 0 and not equipped, with its
                        // type number, the picked id and the rolled skill id and level.
                        sql = "insert into item (id,type,typeid,lv,plus,skillid,skilllv,equip)";
                        sql = sql + " values(" + item_id + "," + itemTypeNum[i] + ",";
                        sql = sql + " " + itemid[i] + ",1,0," + itemSkillID[i] + "," + itemSkillLV[i] + ",0)";
                        sqlDB.ExecuteQuery(sql);
                    }
                } else {
                    item_id++;
                    sql = "insert into item (id,type,typeid,lv,plus,skillid,skilllv,equip)";
                    sql = sql + " values(" + item_id + "," + itemTypeNum[i] + ",";
                    sql = sql + " " + itemid[i] + ",1,0," + itemSkillID[i] + "," + itemSkillLV[i] + ",0)";
                    sqlDB.ExecuteQuery(sql);
                }
            } else {
                item_id++;
                sql = "insert into item (id,type,typeid,lv,plus,skillid,skilllv,equip)";
                sql = sql + " values(" + item_id + "," + itemTypeNum[i] + ",";
                sql = sql + " " + itemid[i] + ",1,0," + itemSkillID[i] + "," + itemSkillLV[i] + ",0)";
                sqlDB.ExecuteQuery(sql);
            }
            // The achievement lookup runs for every won item, sold or kept, and an id of 0 or less
            // triggers nothing.
            int achievementId = General.GetItemAchievement(itemTypeNum[i], itemid[i]);
            if (achievementId > 0) {
                General.achievement(achievementId);
            }
        }
        // num here already excludes the empty rolls, so max and the text count only the items
        // actually won.
        max = num;
        Text txt = GameObject.Find("Canvas/Panel/item").GetComponent<Text>();
        if (num <= 0) {
            txt.text = num + "I could not win the item...";

        } else {
            txt.text = "Earn " + num + " Items!";
        }

        
        ///<summary>
        ///アイテムリスト描画
        /// </summary>
        for (int i = 0; i < num; i++) {
            // Each copy is named by its index, so the name matches the position of its entry in
            // the static lists.
            var item = Instantiate(p);
            item.SetParent(transform, false);
            item.name = string.Empty + i;
        }
    }
}
