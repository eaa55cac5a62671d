/*
 * Builds the scrolling quest list from the data QuestMenuBase loaded. For each quest it adds a
 * prefab copy named with the quest number and fills its number, title, time, rank and status
 * texts. Dispatched or completed quests also show their return time and the heroes of the party
 * that went, read from the party table by the quest's GoParty id.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Data;
using System.Numerics;

public class QuestScrollController : MonoBehaviour {

    ///<summary>
    ///クエストのスクロール表示を制御する
    ///</summary>
    [SerializeField]
    private RectTransform prefab;

    // Use this for initialization
    void Start() {
        // The loop starts at 1 to match quest numbers, so list entries are read at i-1 and each
        // element's name is the number that QuestMenu parses.
        for (int i = 1; i <= QuestMenuBase.QuestNum; i++) {
            var ele = Instantiate(prefab);
            ele.SetParent(transform, false);
            ele.name = string.Empty + i;
            //クエスト名のテキスト追加
            Text numText = ele.FindChild("QuestNum").GetComponent<Text>();
            numText.text = "Quest:" + i.ToString();
            Text titleText = ele.FindChild("QuestTitle").GetComponent<Text>();
            titleText.text = string.Empty + QuestMenuBase.nm[i - 1];
            //クエストの時間テキスト
            Text timeText = ele.FindChild("QuestTime").GetComponent<Text>();
            //クエスト進行中なら帰還予定テキスト
            if (QuestMenuBase.go[i - 1] >= 1) {
                timeText.text = "Return time:" + QuestMenuBase.rt[i - 1];
                Text returnText = ele.FindChild("RetuenDate").GetComponent<Text>();
                returnText.text = string.Empty + QuestMenuBase.rt[i - 1];
            } else {
                timeText.text = "Time required:" + QuestMenuBase.t[i - 1];
            }
            //クエストのランクテキスト
            Text rankText = ele.FindChild("QuestRANK").GetComponent<Text>();
            rankText.text = "QUEST RANK ☆" + QuestMenuBase.rank[i - 1];
            //クエスト進行中はパーティのキャラを表示させる


            if (QuestMenuBase.go[i - 1] > 0) {
                SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
                string sql = "select * from party where id=" + QuestMenuBase.goparty[i - 1];
                DataTable table = sqlDB.ExecuteQuery(sql);
                foreach (DataRow dr in table.Rows) {
                    int id = (int)dr["id"];
                    int p1 = 0, p2 = 0, p3 = 0, p4 = 0, p5 = 0;
                    // A NULL or missing column reads as null, so these checks skip the cast.
                    if (dr["p1"] != null) {
                        p1 = (int)dr["p1"];
                    }
                    if (dr["p2"] != null) {
                        p2 = (int)dr["p2"];
                    }
                    if (dr["p3"] != null) {
                        p3 = (int)dr["p3"];
                    }
                    if (dr["p4"] != null) {
                        p4 = (int)dr["p4"];
                    }
                    if (dr["p5"] != null) {
                        p5 = (int)dr["p5"];
                    }

                    // The first member is always placed; later members are placed only when their
                    // slot is non-zero.
                    HeroSet(p1, 1, ele);
                    if (p2 != 0) {
                        HeroSet(p2, 2, ele);
                    }
                    if (p3 != 0) {
                        HeroSet(p3, 3, ele);
                    }
                    if (p4 != 0) {
                        HeroSet(p4, 4, ele);
                    }
                    if (p5 != 0) {
                        HeroSet(p5, 5, ele);
                    }
                }
            }

            //クエスト進行中または報告が出来るなら説明テキスト
            if (QuestMenuBase.go[i - 1] == 1) {
                Text txt = ele.FindChild("QuestAction").GetComponent<Text>();
                txt.text = "During Quest execution";
            } else if (QuestMenuBase.go[i - 1] == 2) {
                Text txt = ele.FindChild("QuestAction").GetComponent<Text>();
                txt.text = "Quest completion!";
            } else {
                Text txt = ele.FindChild("QuestAction").GetComponent<Text>();
                txt.text = string.Empty;
            }
        }
    }

    void HeroSet(int id, int ct, RectTransform item) {
        // The mirrored scale is set on the loaded prefab asset before copying, so the copy starts
        // flipped horizontally at 1.2 size. The copy is named id minus one, so hero 3 becomes "2".
        // Assigning transform.parent keeps the copy's world position.
        GameObject t = (GameObject)Resources.Load("Prefab/QuestMoveHero");
        Vector3 pos = new Vector3(0,0);
        t.transform.localScale = new Vector3(-1.2f, 1.2f);
        GameObject g = Instantiate(t, pos, Quaternion.identity) as GameObject;
        g.name = string.Empty + (id-1);
        Transform HeroArray = item.transform.FindChild("HeroArray");
        g.transform.parent = HeroArray.transform;
    }

    void Update() {
    }
}
