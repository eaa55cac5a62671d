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
        int test =0;

        // Read every frame; the page object must exist for the current PageCnt.
        GameObject party = GameObject.Find("Canvas/ScrollView/content/"+(int)Party.PageCnt+"/Heros");
        int party_counter = party.transform.childCount;

        if(party_counter==0){
            test =1;
        }

        Text to = GameObject.Find("Canvas/ScrollView/content/"+(int)Party.PageCnt+"/MSG").GetComponent<Text>();
        if (to.text == "During Quest starting") {
            test = 1;
        }

        // The main party (page 0) can never be sent on a quest.
        if (Party.PageCnt == 0)
        {
            test = 1;
        }

        //判定
        if (test == 0)
        {
            try
            {
                Button hp = GameObject.Find("PartyCndButton/condition").GetComponent<Button>();
               
                float y = hp.transform.position.x;
                float z = hp.transform.position.y;
                // Showing sets x to 0 and hiding sets x to 300, moving the button off screen
                // instead of disabling it.
                Vector3 position = new Vector3(0.0f, z);
                hp.transform.position = position;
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
                Button hp = GameObject.Find("PartyCndButton/condition").GetComponent<Button>();

                float y = hp.transform.position.x;
                float z = hp.transform.position.y;
                Vector3 position = new Vector3(300.0f, z);
                hp.transform.position = position;
            }
            catch (Exception)
            {
               
            }
        }

		
	}
    /// <summary>
    /// Send handler: it returns with no effect for the main party or for a party already found in
    /// Quest.
    /// </summary>
    public void condition()
    {
      int QuestId = QuestMenuBase.Quest;
      int PageCount = Party.PageCnt;
        

      if(PageCount==0){
      return;
      }
      SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_yes");
      SqliteDatabase sqliteDB = new SqliteDatabase("GameMaster.db");

      string sql7 = "select * from quest where goparty=" + PageCount;
      DataTable resultrecord7 = sqliteDB.ExecuteQuery(sql7);
      //もし、勇者がクエストに行っていたらでバレーションチェック
      int i = 0;
      foreach (DataRow record6 in resultrecord7.Rows)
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
