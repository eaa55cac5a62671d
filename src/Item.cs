/*
 * Fills one pooled row of the item list from index count of the static parallel lists that
 * ItemControllerLimited.LoadItemList loads. UpdateItem builds the name, stat text, sell price and
 * icon path from General.SelectedItemType. It picks which buttons show from the current scene and
 * from whether the item is equipped. Update keeps the shared sell button's label in step with the
 * tagged sell toggles.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class Item : MonoBehaviour
{
    [SerializeField]
    Text ItemName;
    [SerializeField]
    Text ItemNum;
    [SerializeField]
    Text id;
	[SerializeField]
	Text equip;
	[SerializeField]
	Text rank;

	[SerializeField]
	Text sellMoney;
	[SerializeField]
	Text tcount;
	[SerializeField]
	Button btn;
	[SerializeField]
	Button btnSell;

    [SerializeField]
    Image uiBackground;
    [SerializeField]
    Image uiIcon;

	[SerializeField]
	Image EquipHero;

	[SerializeField]
	Toggle tglSell;
	// Use this for initialization
	void Start () {
	}
	public void Update(){
		// Counts every toggle in the scene that is on, not just this row's, so each Item instance
		// writes the same label.
		int toggled = 0;
		GameObject[] toggles = GameObject.FindGameObjectsWithTag ("ItemListSellToggle");
		foreach (GameObject toggle in toggles) {
			if(toggle.GetComponent<Toggle> ().isOn)toggled++;
		}
		if (toggled > 0) {
			GameObject.Find ("Canvas/Panel/btnSell_All/Text").GetComponent<Text> ().text = "Sell the selected item";
		} else {
			GameObject.Find ("Canvas/Panel/btnSell_All/Text").GetComponent<Text> ().text = "Wholesale Lots";
		}
	}
    public void UpdateItem(int count){
        // Type 6 rows are loaded with level 0, so the level suffix is left off.
        if (General.SelectedItemType == 6) {
            var s =""+ItemControllerLimited.itemName[count];
			ItemName.text = s;
		} else {
            var s = "" + ItemControllerLimited.itemName[count] + " Lv" + ItemControllerLimited.itemLv[count];
			ItemName.text = s;
		
		}

			rank.text = "★" + ItemControllerLimited.itemrank [count];
        string stat = ""; 
		// Types 1 to 3 show Def, 4 and 5 show Sch, 6 shows the skill and 7 shows Atk; the number
		// is the base stat plus plus, summed at load time.
		if (General.SelectedItemType == 7) {
			stat="Atk:"+ItemControllerLimited.itemNum[count].ToString ();
		}else 	if (General.SelectedItemType == 6) {
			stat="Skill:"+ItemControllerLimited.itemSkillName[count]+" Lv:"+ItemControllerLimited.itemSkillLv[count];
		}else 	if (General.SelectedItemType < 4) {
			stat="Def:"+ItemControllerLimited.itemNum[count].ToString ();
		} else {
			stat="Sch:"+ItemControllerLimited.itemNum[count].ToString ();
		}
        string fold=null;
        switch (General.SelectedItemType)
		{	
		case 1:
            fold="helm";
			break;
		case 2:
            fold="armor";
			break;
		case 3:
            fold="shield";
			break;
		case 4:
			fold="shoes";
			break;
		case 5:
			fold="globe";
			break;
		case 6:
            fold="accesory";
			break;
		case 7:
            fold="weapon";
			break;
		}
        id.text=""+ItemControllerLimited.itemid[count];

		equip.text = "";
		string scene=SceneChangeList.SceneChangeArray[SceneChangeList.SceneChangeArray.Count-1];
		// Rank adds 50 per star, so rank 3 gives 150, plus the General.roop term on 250, the level
		// and 1.2f; type 6 rows have rank and level 0.
		System.Numerics.BigInteger price = ItemControllerLimited.itemrank [count] * 50 + General.roop (new System.Numerics.BigInteger ("" + 250), ItemControllerLimited.itemLv [count], 1.2f);

		if (scene == "ETC" || scene == "ItemList") {
			btn.gameObject.SetActive (false);
			btnSell.gameObject.SetActive (true);
			stat=stat+"  Amount sold："+General.StringFormat(price);
			sellMoney.text=""+price;
		} else {
			btn.gameObject.SetActive (true);
			btnSell.gameObject.SetActive (false);
			tglSell.gameObject.SetActive(false);
		}

		if (General.ItemListViewType == 3) {
			btn.gameObject.SetActive (false);
			equip.text = "";
		}

		// itemequip and itemequipHero are parallel lists: a match at k gives the hero id whose
		// portrait loads, and the row loses its sell and action controls.
		for (int k = 0; k < ItemControllerLimited.itemequip.Count; k++) {
				if (ItemControllerLimited.itemid [count] == ItemControllerLimited.itemequip [k]) {
					tglSell.gameObject.SetActive(false);
					btn.gameObject.SetActive(false);
					btnSell.gameObject.SetActive(false);
					EquipHero.gameObject.SetActive(true);
					EquipHero.sprite = Resources.Load<Sprite> ("sprite/hero/single/" + ItemControllerLimited.itemequipHero [k]);
					equip.text="Equip";
					break;
				} else {
					EquipHero.gameObject.SetActive (false);
				}
			}


		tcount.text = ""+count;
        ItemNum.text=stat;
        // The .png suffix was removed at load time, so this is a Resources path.
        var src= "sprite/item/"+fold+"/"+ItemControllerLimited.itemSrc[count];
        uiIcon.sprite=Resources.Load<Sprite>(src);
	}




}
