/*
 * Creates one page per party slot, Party.PartyMax in all, from a prefab, and names each page by
 * its index, which is the id used to find pages and party rows. Each page gets its stored name or
 * a default, a main or quest style label, and a status message. The message appears when it is the
 * main party opened from the quest scene, or a party listed in QuestMenuBase.goparty. Update keeps
 * the main page's message in step with whether it holds any heroes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;
using System.Linq;

public class PartyFrameController : MonoBehaviour {


[SerializeField]
private RectTransform prefab = null;

public static string PartyName;

	GameObject mainHeros;

	void Start () {



		for (int i = 0; i < Party.PartyMax; i++) {

			SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
			string sql = "select * from Party where id="+i;
			DataTable resultrecord = sqlDB.ExecuteQuery(sql);
			PartyName = null;
			foreach(DataRow record in resultrecord.Rows){
				PartyName =	(string)record["name"];

			}




			RectTransform page = Instantiate(prefab);
			page.SetParent(transform,false);
			page.name = "" + i;//ページの数だけオブジェクトを作る


			// An empty string is added when the list is empty, so the last-entry lookup below
			// never indexes an empty list.
			if(SceneChangeList.SceneChangeArray.Count ==  0)
			{
				SceneChangeList.SceneChangeArray.Add(string.Empty);
			}


			if (i == 0)
			{
				mainHeros = page.gameObject.transform.FindChild("Heros").gameObject;
				if(SceneChangeList.SceneChangeArray[SceneChangeList.SceneChangeArray.Count-1]=="quest")
				{
				Text msg = page.transform.FindChild("MSG").GetComponent<Text>();
				msg.text = "Main party can not Quest";

				}
			}
			else
			{
			
				for(int j=0;j<QuestMenuBase.goparty.Count;j++)
				{
					if(QuestMenuBase.goparty[j]==i)
					{
						
						Text msg = page.transform.FindChild("MSG").GetComponent<Text>();
						msg.text = "During Quest starting";
					}
				}
			

			}


			Text nameText = page.transform.FindChild("PartyName").GetComponent<Text>();
				if(PartyName!=null){
					nameText.text = PartyName;
				}else{
					if(i == 0){
						nameText.text = "Main Party";
					}
					else
					{
						// Default names count from 1, so page 3 is shown as "Party:4".
						nameText.text = "Party:"+(i+1).ToString();
					}
				}
				
				if(i==0){
                    page.transform.FindChild("PartyStyle").GetComponent<Text>().text = "<Main Party>";
				}
			else{
                page.transform.FindChild("PartyStyle").GetComponent<Text>().text = "<Quest Party>";
			}


            

		}

	}
	void Update(){
   
    
        // The main page's Heros child count decides the notice: with no heroes, a message asks for
        // at least one hero; otherwise the message is cleared.
        int  party_counter = mainHeros.transform.childCount;

        if(party_counter==0){
            
            mainHeros.transform.parent.gameObject.transform.FindChild("MSG").GetComponent<Text>().text = "メインパーティに勇者がいません。\nパーティの勇者を一人以上入れてから\n冒険をはじめます。";
        }
        else{
            mainHeros.transform.parent.gameObject.transform.FindChild("MSG").GetComponent<Text>().text ="";
        }
        
	}


}
