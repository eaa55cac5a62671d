/*
 * Builds the item list's sort combo box for the selected type, treating type 0 as 7. On a change
 * it stores the index in General.SortIndex and asks FadeManager to load the itemList scene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// アイテム一覧コンボボックス 
/// </summary>
public class TestComboBox : MonoBehaviour
{
	public ComboBox comboBox;
	public Sprite image;


	// Use this for initialization
	void Start ()
	{
			int type=General.SelectedItemType;
			if(type==0){
				type=7;
			}
			switch(type) {
			case 1:
				// The labels repeat those on the upgrade screen, so selections 1 to 6 map to the
				// same LoadItemList ordering cases; cases 7 and 8 there have no entry here.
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

			// A sort index of 0 means unset; it becomes 1, which sorts by level, highest first.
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
			SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel_nonAdd("itemList", 0f);
		}
}
