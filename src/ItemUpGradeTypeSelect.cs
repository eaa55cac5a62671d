/*
 * Fills the upgrade screen's sort combo box with labels that fit the selected item type. It stores
 * the choice in General.SortIndex and then asks ItemLevelupScrollContoroller to reload.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemUpGradeTypeSelect : MonoBehaviour {
	public ComboBox_Upgrade comboBox;
	public Sprite image;
	// Use this for initialization
	void Start () {
		ListName();
	}

	public void ListName(){
		// A type of 0 is read as 7 only locally; a type above 7 matches no case and leaves the box
		// empty.
		int type=General.SelectedItemType;
			if(type==0){
				type=7;
			}
			Debug.Log("sw:"+type);
			comboBox.ClearItems();
			switch(type) {
			case 1:
				// Index 0 is a caption; entries 1 to 6 line up with sort cases 1 to 6 in
				// ItemControllerLimited.LoadItemList, which order by level, then stat, then rank.
				comboBox.AddItems("Sorting","Lv High", "Lv Low", "Def High","Def Low","Rare High","Rare Low");
				break;
			case 2:
				comboBox.AddItems("Sorting","Lv High", "Lv Low", "Def High","Def Low","Rare High","Rare Low");
				break;
			case 3:
				comboBox.AddItems("Sorting","Lv High", "Lv Low", "Def High","Def Low","Rare High","Rare Low");
				break;
			case 4:
				comboBox.AddItems("Sorting","Lv High", "Lv Low", "Sch High","Sch Low","Rare High","Rare Low");
				break;
			case 5:
				comboBox.AddItems("Sorting","Lv High", "Lv Low", "Sch High","Sch Low","Rare High","Rare Low");
				break;
			case 6:
				comboBox.AddItems("Sorting","Lv High", "Lv Low", "SkillRank High","SkillRank Low","Rare High","Rare Low");
				break;
			case 7:
				comboBox.AddItems("Sorting","Lv High", "Lv Low", "Atk High","Atk Low","Rare High","Rare Low");
				break;
			}

			if (General.SortIndex == 0) {
				General.SortIndex=1;
			}
			comboBox.SelectedIndex=General.SortIndex;
			comboBox.OnSelectionChanged += (int index)=>{
				SortChange(comboBox.SelectedIndex);
			};
	}
	void SortChange(int index){
		General.SortIndex=index;

		ItemLevelupScrollContoroller.ReloadItemList();
	}
}
