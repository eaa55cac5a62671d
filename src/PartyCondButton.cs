/*
 * Every frame, moves the send-to-quest button for the page in Party.PageCnt to x 0 when that party
 * may go, or to x 300 when it is locked. The party is locked when its page has no heroes, when its
 * message shows the quest-in-progress text, or when it is the main party on page 0. condition()
 * opens the quest confirmation scene only when no quest row already names that party.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PartyCondButton : MonoBehaviour {


   // Use this for initialization
    
   void Start () {
         
   }
   
   // Update is called once per frame
   void Update () {

        //下の条件が一つでも当てはまったら
        //Button Lock
        int locked =0;

        GameObject party = GameObject.Find("Canvas/ScrollView/content/"+Party.PageCnt+"/Heros");
        int party_counter = party.transform.childCount;

        if(party_counter==0){
            locked =1;
        }

        Text msg = GameObject.Find("Canvas/ScrollView/content/"+Party.PageCnt+"/MSG").GetComponent<Text>();
        // Must match the text that Party and PartyFrameController write to MSG for parties already
        // on a quest.
        if (msg.text == "During Quest starting") {
            locked = 1;
        }

        if (Party.PageCnt == 0)
        {
            locked = 1;
        }

        //判定
        if (locked == 0)
        {
            // Find returns null when the button is missing. The call on it then throws, and the
            // exception is logged instead of stopping Update.
            try
            {
                Button button = GameObject.Find("PartyCndButton/condition").GetComponent<Button>();
               
                float y = button.transform.position.y;
                Vector3 position = new Vector3(0.0f, y);
                button.transform.position = position;
            }
            catch (Exception e)
            {
                Debug.Log("error :" + e);
            }
        }
        else
        {
            try
            {
                Button button = GameObject.Find("PartyCndButton/condition").GetComponent<Button>();

                float y = button.transform.position.y;
                Vector3 position = new Vector3(300.0f, y);
                button.transform.position = position;
            }
            catch (Exception)
            {
               
            }
        }

		
	}
    public void condition()
    {
      int PageCount = Party.PageCnt;
        

      if(PageCount==0){
      return;
      }
      SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
      SqliteDatabase sqliteDB = new SqliteDatabase("GameMaster.db");

      string sql = "select * from quest where goparty=" + PageCount;
      DataTable resultrecord = sqliteDB.ExecuteQuery(sql);
      //もし、勇者がクエストに行っていたらでバレーションチェック
      int i = 0;
      // Counts quest rows for this party. Any row means the party is already out, so the click is
      // ignored.
      foreach (DataRow record in resultrecord.Rows)
      {
      i = i + 1;
      }
      if (i >0)
      {
      return;
      }
      else
      {

      //クエストのネ頭決定の確認用
      SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("QuestConfirm", 0.1f);
      }
    }
}
