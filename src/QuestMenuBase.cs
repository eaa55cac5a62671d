/*
 * Loads the Quest table into static parallel lists when the scene starts. Every frame it refreshes
 * the on-screen clock and marks dispatched quests whose return time has passed as complete, both
 * in memory and in the database. A Go value of 1 means dispatched and 2 means complete, as the
 * list and entry scripts read it.
 */
using UnityEngine;
using System; //DateTimeを使うのに必要
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using UnityEngine.UI;

public class QuestMenuBase : MonoBehaviour {

    /// <summary>
    /// The chosen quest number, starting at 1; QuestMenu sets it on click.
    /// </summary>
    public static int Quest;
    public static int QuestNum;
    public static int QuestGo;
    /// <summary>
    /// Readers look up quest n at index n-1 of these lists, so the rows, read in the order the
    /// table returns them, must line up with ids starting at 1.
    /// </summary>
    public static List<int> id = new List<int>();
    public static List<string> nm = new List<string>();
    public static List<string> t = new List<string>();
    public static List<int> go = new List<int>();
    public static List<int> goparty = new List<int>();
    public static List<string> rt = new List<string>();
    public static List<int> rank = new List<int>();
    // Use this for initialization
    void Start() {
        //初期化　ヒーローリスト
        if (General.heros[0, 0] == null) { General.HeroLoad(); }
        QuestGo = 0;
        //音楽再生
        SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("bgm_quest");

        ///<summary>
        ///クエストDBを読み込み、クエスト状況描画並びにクリック時有効化処理を行う
        ///</summary>
        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
        string sql = "select * from Quest";
        DataTable table = sqlDB.ExecuteQuery(sql);
        int num = 0;
        id.Clear();
        nm.Clear();
        t.Clear();
        go.Clear();
        goparty.Clear();
        rt.Clear();
        rank.Clear();
        foreach (DataRow dr in table.Rows) {
            id.Add((int)dr["id"]);
            nm.Add((string)dr["Name"]);
            t.Add((string)dr["Time"]);
            go.Add((int)dr["Go"]);
            goparty.Add((int)dr["GoParty"]);
            rt.Add((string)dr["Return"]);
            rank.Add((int)dr["Rank"]);
            num++;
        }
        // The row count, which bounds the entries QuestScrollController creates.
        QuestNum = num;
    }
    void Update() {
        // A new coroutine starts every frame. Each one does its work at once and the one-second
        // wait only delays its end, so the clock and the return checks run every frame.
        StartCoroutine("nowTime");
    }

    IEnumerator nowTime() {
        Text clock = GameObject.Find("Canvas/Text").GetComponent<Text>();
        clock.text = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm");
        // A dispatched quest (1) whose return time has passed is finished (2).
        for (int i = 0; i < go.Count; i++) {
            // ParseExact throws if a Return value is not exactly in the yyyy/MM/dd HH:mm form.
            if (go[i] == 1 && DateTime.ParseExact(rt[i], "yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture) <= DateTime.Now) {
                go[i] = 2;
                new SqliteDatabase("GameMaster.db").ExecuteQuery("update Quest set Go=2 where id=?", id[i]);
            }
        }
        yield return new WaitForSeconds(1);
    }
}
