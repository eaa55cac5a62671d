using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Data;

/// <summary>
/// Fills one reward row; the object's name indexes QuestGetItemContoller's arrays.
/// </summary>
public class QuestGetItem : MonoBehaviour {

	[SerializeField]
	private Text ItemName;
	[SerializeField]
	private Text ItemNum;
	[SerializeField]
	private Text id;
	[SerializeField]
	private Image uiIcon;     //　UIのImageコンポーネント

	// Use this for initialization
	void Start () {
		
		int i = int.Parse(transform.name);
		string queryImgSrc =null;
		string type = null;
		
		// Item type 1 to 7 selects both the icon folder and the label tag; any other value leaves
		// both null.
		switch(QuestGetItemContoller.itemTypeNum[i]){
		case 1:
			queryImgSrc = "helm";
			type = "H";
			break;			
		case 2:
			queryImgSrc = "armor";
			type = "Ar";
			break;
		case 3:
			queryImgSrc = "shield";
			type = "S";
			break;
		case 4:
			queryImgSrc = "shoes";
			type = "L";
			break;
		case 5:
			queryImgSrc = "globe";
			type = "G";
			break;
		case 6:
			queryImgSrc = "accesory";
			type = "Ac";
			break;
		case 7:
			queryImgSrc = "weapon";
			type = "W";
			break;
		}
		
		GameObject button = GameObject.Find("Canvas/Panel/Panel/Scroll Content/Item/Button");
		
		
		string Name = "【" + type + "】" +  QuestGetItemContoller.itemName[i] + " Lv:1";
		ItemName.text = Name;
		
		string Num = string.Empty;
		if(QuestGetItemContoller.itemTypeNum[i] == 7){
			string atk = "Attack:";
			int num  = QuestGetItemContoller.itemNum[i];
			Num = atk + num.ToString();
		}else if(QuestGetItemContoller.itemTypeNum[i] == 6){
			
			//装飾品であるスキルは表示
			string Squery =  "select * from skill where id=" + QuestGetItemContoller.itemSkillID[i];
			SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db"); 
			DataTable slist = sqlDB.ExecuteQuery(Squery);
			
			string skillName = string.Empty;
			
			// If several skill rows match, only the last row's name is used.
			foreach (DataRow row in slist.Rows) { 
				skillName = (string)row["name"];
			}
			
			Num = "Skill:" + skillName + " Lv:" + QuestGetItemContoller.itemSkillLV[i];
		}else{
			Num = "Defence:" + QuestGetItemContoller.itemNum[i].ToString();
		}
		ItemNum.text = Num;
		
		id.text = "" + QuestGetItemContoller.itemid[i];
		
		string query = "sprite/item/" + queryImgSrc + "/" + QuestGetItemContoller.itemSrc[i];				
		uiIcon.sprite = Resources.Load<Sprite>(query);	
		
	}
}
