/*
 * Fills one won-item row from QuestGetItemContoller's static arrays, at the index given by this
 * object's name. The row shows a type tag with the name, then a stat line: attack for weapons,
 * skill name and level for accessories, defence otherwise. It also shows the item id and an icon
 * from the type's folder.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Data;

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
		string folder =null;
		string type = null;
		
		// Codes 1 to 7 pick the folder and tag. Any other code leaves both null, which gives an
		// empty tag and an empty folder segment in the icon path.
		switch(QuestGetItemContoller.itemTypeNum[i]){
		case 1:
			folder = "helm";
			type = "H";
			break;			
		case 2:
			folder = "armor";
			type = "Ar";
			break;
		case 3:
			folder = "shield";
			type = "S";
			break;
		case 4:
			folder = "shoes";
			type = "L";
			break;
		case 5:
			folder = "globe";
			type = "G";
			break;
		case 6:
			folder = "accesory";
			type = "Ac";
			break;
		case 7:
			folder = "weapon";
			type = "W";
			break;
		}
		
		string Name = "【" + type + "】" +  QuestGetItemContoller.itemName[i] + " Lv:1";
		ItemName.text = Name;
		
		string stat = string.Empty;
		if(QuestGetItemContoller.itemTypeNum[i] == 7){
			string atk = "Attack:";
			int num  = QuestGetItemContoller.itemNum[i];
			stat = atk + num.ToString();
		}else if(QuestGetItemContoller.itemTypeNum[i] == 6){
			
			//装飾品であるスキルは表示
			string skillQuery =  "select * from skill where id=" + QuestGetItemContoller.itemSkillID[i];
			SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db"); 
			DataTable skills = sqlDB.ExecuteQuery(skillQuery);
			
			string skillName = string.Empty;
			
			// When several skill rows match, the last name wins. With no match the skill name
			// stays empty.
			foreach (DataRow row in skills.Rows) { 
				skillName = (string)row["name"];
			}
			
			stat = "Skill:" + skillName + " Lv:" + QuestGetItemContoller.itemSkillLV[i];
		}else{
			stat = "Defence:" + QuestGetItemContoller.itemNum[i].ToString();
		}
		ItemNum.text = stat;
		
		id.text = "" + QuestGetItemContoller.itemid[i];
		
		string iconPath = "sprite/item/" + folder + "/" + QuestGetItemContoller.itemSrc[i];				
		uiIcon.sprite = Resources.Load<Sprite>(iconPath);	
		
	}
}
