using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

[RequireComponent(typeof(InfiniteScroll))]
public class ItemControllerLimited : MonoBehaviour, IInfiniteScrollSetup
{
    public static List<int> itemLv = new List<int>();
    public static List<int> itemPlus = new List<int>();
    public static List<string> itemSrc = new List<string>();
    public static List<string> itemName = new List<string>();
    public static List<int> itemNum = new List<int>();
    public static List<string> itemType = new List<string>();
    public static List<int> itemid = new List<int>();
    public static List<int> itemequip = new List<int>();
	public static List<int> itemequipHero = new List<int>();
	public static List<int> itemrank = new List<int>();
    public static List<string> itemSkillName = new List<string>();
  public static List<int> itemSkillLv = new List<int>();
	public static List<int> sellIds = new List<int>();
    // The counts must be larger than (InfiniteScroll.maxItemSize * 2)
#if UNITY_EDITOR
    [Range(1, 999)]
#endif
    [SerializeField]
	public static int max = 30;


    void Start()
    {
		String scene=SceneChangeList.SceneChangeArray[SceneChangeList.SceneChangeArray.Count-1];
		if (scene == "ETC" || scene == "ItemList") {
		} else {
			GameObject.Find ("Canvas/Panel/btnSell_All").gameObject.SetActive(false);
		}

        LoadItemList();
    }
    /// <summary>
    /// アイテムリスト読み込み
    /// </summary>
    public static void LoadItemList(){
		//ソートタイプ

		int sortIndex=General.SortIndex;
		if (sortIndex == 0) {
			sortIndex = 1;
		}
		//ページ
		int PageIndex=General.PageIndex;
		if (PageIndex == 0) {
			PageIndex=1;
		}
		//表示数
		int PageViewCount=ItemSelectPage.PageViewCount;

		string sOrder="";

	switch (sortIndex) {
		case 1:
			sOrder=" order by lv DESC";
			break;
		case 2:
			sOrder=" order by lv ASC";
			break;
		case 3:
			if (General.SelectedItemType == 7) 
			{
			    sOrder=" order by plus+attack DESC";
			}else if (General.SelectedItemType == 6) 
			{
			    sOrder=" order by skill.id DESC";
			}else{
			    sOrder=" order by plus+defence DESC";
			}
			break;
		case 4:
			if (General.SelectedItemType == 7) 
			{
			sOrder=" order by plus+attack ASC";
			}else if (General.SelectedItemType == 6) 
			{
			sOrder=" order by skill.id ASC";
			}else{
			sOrder=" order by plus+defence ASC";
			}
			break;
		case 5:
			sOrder=" order by rank DESC";
			break;
		case 6:
			sOrder=" order by rank ASC";
			break;
		case 7:
			sOrder=" order by item.id DESC";
			break;
		case 8:
			sOrder=" order by item.id ASC";
			break;
		}
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		string sql="";
		string typename="";
		if(General.SelectedItemType==0){
			General.SelectedItemType=7;
		}
		switch (General.SelectedItemType)
		{	
			case 1:
				typename="helm";
				break;
			case 2:
				typename="armor";
				break;
			case 3:
				typename="shield";
				break;
			case 4:
				typename="shoes";
				break;
			case 5:
				typename="globe";
				break;
			case 6:
				 typename="accesory";
				break;
			case 7:
				 typename="weapon";
				break;
                default:
                    typename = "weapon";
                    break;
		}

		itemequip.Clear ();
		itemequipHero.Clear ();
		sql="select id, "+typename+" as e from Hero where "+typename+">0";

		DataTable datat = sqlDB.ExecuteQuery (sql);
		foreach (DataRow row in datat.Rows) {

			itemequip.Add((int)row["e"]);
			itemequipHero.Add((int)row["id"]);
		}

		if (General.SelectedItemType > 0) {

			if (General.SelectedItemType == 7) {

				sql = "SELECT item.id, item.type, item.typeid, item.lv, item.plus, weapon.src, weapon.name,rank, weapon.attack, weapon.wtype, wtype.typename ";
				sql += "FROM (item INNER JOIN weapon ON item.typeid = weapon.id) INNER JOIN wtype ON weapon.wtype = wtype.id ";
				sql += "WHERE item.type=" + General.SelectedItemType + sOrder+",name desc limit "+PageViewCount+" offset "+(PageIndex-1)*PageViewCount;
			Debug.Log("sql:"+sql);

			} else {
				typename=null;
				switch (General.SelectedItemType)
				{	
				case 1:
					typename="helm";
					break;
				case 2:
					typename="armor";
					break;
				case 3:
					typename="shield";
					break;
				case 4:
					typename="shoes";
					break;
				case 5:
					typename="globe";
					break;
				case 6:
					typename="accesory";
					break;
				case 7:
					typename="weapon";
					break;
				}

				if (General.SelectedItemType == 6) {
					sql="SELECT item.id, accesory.name,src, skill.name AS sname, item.skilllv FROM (item INNER JOIN accesory ON item.typeid = accesory.id) INNER JOIN skill ON item.skillid = skill.id WHERE (((item.type)=6))"+sOrder+",accesory.name desc limit "+PageViewCount+" offset "+(PageIndex-1)*PageViewCount;
				}else{
					sql = "SELECT item.id, name, lv, defence, plus, src,typeid,rank ";
					sql += "FROM " + typename + " INNER JOIN item ON " + typename + ".id = item.typeid ";
					sql += "WHERE type=" + General.SelectedItemType + sOrder+",name desc limit "+PageViewCount+" offset "+(PageIndex-1)*PageViewCount ;
				}
				Debug.Log("sq:"+sql);
			}
            itemid.Clear();
            itemLv.Clear();
            itemPlus.Clear();
            itemSrc.Clear();
            itemName.Clear ();
            itemNum.Clear();
            itemType.Clear();
			itemrank.Clear ();
			itemSkillLv.Clear();
			itemSkillName.Clear();
            DataTable dataTable = sqlDB.ExecuteQuery(sql);
            int i = 0;
		foreach (DataRow dr in dataTable.Rows) {
			
			if (General.SelectedItemType == 6) {
				itemName.Add ((string)dr ["name"]);
				itemSkillName.Add ((string)dr ["sname"]);
				itemSkillLv.Add ((int)dr ["skilllv"]);
				itemLv.Add (0);
				itemid.Add ((int)dr ["id"]);
				itemPlus.Add (0); 
				string s = (string)dr ["src"];
				s = s.Replace (".png", "");
				itemSrc.Add (s);
				itemrank.Add (0);
				itemNum.Add (0);
				itemType.Add ("");
			} else {

				itemLv.Add ((int)dr ["lv"]);
				itemid.Add ((int)dr ["id"]);
				itemPlus.Add ((int)dr ["plus"]); 
				string s = (string)dr ["src"];
				s = s.Replace (".png", "");
				itemSrc.Add (s);
				itemName.Add ((string)dr ["name"]);
				itemrank.Add ((int)dr ["rank"]);
				if (General.SelectedItemType == 7) {
					itemNum.Add ((int)dr ["attack"] + (int)dr ["plus"]);
					itemType.Add ((string)dr ["typename"]);
				} else {
					itemNum.Add ((int)dr ["defence"] + (int)dr ["plus"]);
					itemType.Add ("");
				}
			}
            i++;
        }
            max = i;
        }else{
            max=0;
        }
    }
    /// <summary>
    /// SetupItems直後にコールされる
    /// </summary>
    public void OnPostSetupItems()
    {
        InfiniteScroll iScroll = GetComponent<InfiniteScroll>();
        iScroll.onUpdateItem.AddListener(OnUpdateItem);
        this.GetComponentInParent<ScrollRect>().movementType = ScrollRect.MovementType.Unrestricted;

        // Recalculation of contents size for assuring
        var rt = GetComponent<RectTransform>();
        Vector2 size = rt.sizeDelta;
        size.y = iScroll.ItemScale * max;
        rt.sizeDelta = size;
    }

    public void OnUpdateItem(int itemCount,GameObject obj)
    {
        if (itemCount < 0 || itemCount >= max)
        {
            obj.SetActive(false);
            return;
        }
        obj.SetActive(true);
        Item item = obj.GetComponentInChildren<Item>();
        item.UpdateItem(itemCount);
    }
}
