/*
 * Builds the upgrade list for owned items of the selected type. LoadItemList runs one paged,
 * sorted query and fills the static parallel lists, where index n in each list describes the n-th
 * result row, and it sets max to the row count. CreateListItem fills one prefab node from index n
 * of those lists, and Start and ReloadItemList create max nodes and call it for each. The lists
 * are static and shared, so LoadItemList must run before any CreateListItem call. Equip state
 * comes from the itemequip/itemequipHero pairs read from the Hero table.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using System.Data;
using System.Numerics;

public class ItemLevelupScrollContoroller : MonoBehaviour
{
    [SerializeField]
    private RectTransform prefab;
    /// <summary>
    /// Parallel lists: the same index across them refers to the same result row of LoadItemList.
    /// </summary>
    public static List<int> itemLv = new List<int>();
    public static List<int> itemPlus = new List<int>();
    public static List<string> itemSrc = new List<string>();
    public static List<string> itemName = new List<string>();
    public static List<int> itemNum = new List<int>();
    public static List<string> itemType = new List<string>();
    public static List<int> itemid = new List<int>();
    /// <summary>
    /// itemequip holds the item ids currently set in the Hero column for the selected type;
    /// itemequipHero holds the hero id at the same index.
    /// </summary>
    public static List<int> itemequip = new List<int>();
    public static List<int> itemequipHero = new List<int>();
    public static List<int> itemRank = new List<int>();
    public static List<string> itemDesc = new List<string>();
    /// <summary>
    /// Holds the number of rows loaded by LoadItemList; nodes are created for indices 0..max-1.
    /// </summary>
    [SerializeField, Range(1, 999)]
    // max = 全部で何個のアイテムが存在するか
    public static int max = 30;

    void Start()
    {
        // Start always opens this screen on weapons, overriding any earlier type selection.
        General.SelectedItemType = 7;
        LoadItemList();


        for (var i = 0; i < max; i++)
        {                   
            var nodePrefab = (GameObject)Resources.Load("Prefab/ItemLevelUpNode");
            var node = GameObject.Instantiate(nodePrefab);
            // worldPositionStays false keeps the prefab's layout values relative to the list
            // container.
            node.transform.SetParent(this.transform, false);
            CreateListItem(i, node);
                       
        }
    
    }
    void Update()
    {
    
    }
    /// <summary>
    /// id is an index into the static lists, not the database item id; the node is named with that
    /// index.
    /// </summary>
    public static void CreateListItem(int id, GameObject item)
    {             
        string typename = string.Empty;
        // typename is used only to pick the icon folder under sprite/item.
        switch (General.SelectedItemType)
        {
            case 1:
                typename = "helm";
                break;
            case 2:
                typename = "armor";
                break;
            case 3:
                typename = "shield";
                break;
            case 4:
                typename = "shoes";
                break;
            case 5:
                typename = "globe";
                break;
            case 6:
                typename = "accesory";
                break;
            case 7:
                typename = "weapon";
                break;
        }
        
        
        item.name = "" + id;
        item.gameObject.transform.FindChild("Text").GetComponent<Text>().text = itemName[id] + " Lv" + itemLv[id];
        
        string str_desc = string.Empty;
        // Weapons show attack plus the upgrade bonus, e.g. attack 30 with plus 5 gives
        // "Attack:35"; accessories show the skill text; every other type shows defence plus the
        // bonus.
        if (General.SelectedItemType == 7)
        {
            str_desc = "Attack:" + (itemNum[id]+ itemPlus[id]);
        }
        else if (General.SelectedItemType == 6)
        {
            str_desc = "Skill:" + itemDesc[id];
        }
        else
        {
            str_desc = "Defence:" + (itemNum[id]+ itemPlus[id]);
        }
        item.gameObject.transform.FindChild("TextDesc").GetComponent<Text>().text = str_desc;
        item.gameObject.transform.FindChild("TextRank").GetComponent<Text>().text = "★" + itemRank[id];
        // The same General.roop(500, level, 1.2f) value is shown formatted in LvlGold and as raw
        // text in TextGold.
        item.gameObject.transform.FindChild("LvlGold").GetComponent<Text>().text = "Gold:" + General.StringFormat(General.roop(500, itemLv[id], 1.2f));
        item.gameObject.transform.FindChild("TextGold").GetComponent<Text>().text = "" + General.roop(500, itemLv[id], 1.2f);
        // itemSrc already has ".png" stripped, because Resources paths omit the extension.
        var iconPath = "sprite/item/" + typename + "/" + itemSrc[id];
        var image = item.gameObject.transform.FindChild("Image").GetComponent<Image>();
        image.sprite = Resources.Load<Sprite>(iconPath);

        
        int equipHeroId = 0;
        int isEquip = 0;
        // Scans every equipped pair; if the item appears more than once, the last matching hero
        // wins.
        for (int i = 0; i < itemequip.Count; i++)
        {
            if (itemequip[i] == itemid[id])
            {
                isEquip = 1;
                equipHeroId = itemequipHero[i];
            }
        }
        if (isEquip == 1)
        {
            item.gameObject.transform.FindChild("EquipHero").GetComponent<Image>().sprite = Resources.Load<Sprite>("sprite/hero/single/" + equipHeroId);
            item.gameObject.transform.FindChild("textEquip").GetComponent<Text>().text = "Equip";
        }
        else
        {
            // Unequipped rows hide the hero image by setting its alpha to 0 and blank the label.
            item.gameObject.transform.FindChild("EquipHero").GetComponent<Image>().color = new Color(255,255,255,0);
            item.gameObject.transform.FindChild("textEquip").GetComponent<Text>().text = string.Empty;
        }
    }

    
    /// <summary>
    /// Destroys the current nodes under the fixed content path, then reloads the data and rebuilds
    /// one node per row.
    /// </summary>
    public static void ReloadItemList()
    {
        GameObject content = GameObject.Find("Canvas/View/content/LvUpContents/ItemUpGrade/Content");
        foreach (Transform oldNode in content.transform)
        {
            Destroy(oldNode.gameObject);
        }
        LoadItemList();
        for (var i = 0; i < max; i++)
        {
            var nodePrefab = (GameObject)Resources.Load("Prefab/ItemLevelUpNode");
            var node = GameObject.Instantiate(nodePrefab);
            node.transform.SetParent(content.transform, false);
            CreateListItem(i, node);
        }
        
    }
    public static void LoadItemList()
    {
        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
        // Pages hold 50 rows; the offset is (page − 1) × 50, e.g. page 3 skips 100 rows.
        int pageMaxView = 50;
        int pageIndex = General.PageIndex;
        int sortIndex = General.SortIndex;
        // Sort index 0 (unset) falls back to 1, level descending; indices 1–6 match the entries of
        // the ItemUpgradeSort combo box.
        if(sortIndex == 0)
        {
            sortIndex = 1;
        }
        string sqlOrder = string.Empty;        
        switch (sortIndex)
        {
            case 1:
                sqlOrder = " order by lv DESC";
                break;
            case 2:
                sqlOrder = " order by lv ASC";
                break;
            // Sorts 3 and 4 order by the combined stat: attack+plus for weapons, skill.id for
            // accessories, defence+plus for the rest.
            case 3:
                if (General.SelectedItemType == 7)
                {
                    sqlOrder = " order by plus+attack DESC";
                }
                else if(General.SelectedItemType==6)
                {
                    sqlOrder = " order by skill.id DESC";
                }
                else
                {
                    sqlOrder = " order by plus+defence DESC";
                }
                break;
            case 4:
                if (General.SelectedItemType == 7)
                {
                    sqlOrder = " order by plus+attack ASC";
                }
                else if (General.SelectedItemType == 6)
                {
                    sqlOrder = " order by skill.id ASC";
                }
                else
                {
                    sqlOrder = " order by plus+defence ASC";
                }
                break;
            case 5:
                sqlOrder = " order by rank DESC";
                break;
            case 6:
                sqlOrder = " order by rank ASC";
                break;
            case 7:
                sqlOrder = " order by item.id DESC";
                break;
            case 8:
                sqlOrder = " order by item.id ASC";
                break;
        }

        string sqlQuery = string.Empty;
        string typename = string.Empty;


        // An unset type is written back to General as weapon, so later screens see 7 too.
        if (General.SelectedItemType == 0)
        {
            General.SelectedItemType = 7;
        }
        switch (General.SelectedItemType)
        {
            case 1:
                typename = "helm";
                break;
            case 2:
                typename = "armor";
                break;
            case 3:
                typename = "shield";
                break;
            case 4:
                typename = "shoes";
                break;
            case 5:
                typename = "globe";
                break;
            case 6:
                typename = "accesory";
                break;
            case 7:
                typename = "weapon";
                break;
            default:
                typename = "weapon";
                break;

        }

        
        // The equip pairs are rebuilt from the Hero table on every load.
        itemequip.Clear();
        itemequipHero.Clear();

        // For weapons this becomes "select id,weapon as e from Hero where weapon>0", one row per
        // hero holding a weapon.
        sqlQuery = "select id," + typename + " as e from Hero where " + typename + ">0";
        DataTable dt2 = sqlDB.ExecuteQuery(sqlQuery);
        foreach (DataRow row in dt2.Rows)
        {
                itemequip.Add((int)row["e"]);
                itemequipHero.Add((int)row["id"]);
        }


        if (General.SelectedItemType > 0)
        {
            if (General.SelectedItemType == 7)
            {
                // Weapons also join wtype to get the weapon type name.
                sqlQuery = "SELECT item.id, item.type, item.typeid, item.lv, rank,item.plus, weapon.src, weapon.name, weapon.attack, weapon.wtype, wtype.typename ";
                sqlQuery += "FROM (item INNER JOIN weapon ON item.typeid = weapon.id) INNER JOIN wtype ON weapon.wtype = wtype.id ";
                // sqlOrder supplies the "order by" clause; the name sort appended after a comma
                // only breaks ties.
                sqlQuery += "WHERE item.type=" + General.SelectedItemType + sqlOrder + ",name desc limit " + pageMaxView + " offset " + (pageIndex - 1) * pageMaxView;
            }
            else
            {
                string tableName = null;
                switch (General.SelectedItemType)
                {
                    case 1:
                        tableName = "helm";
                        break;
                    case 2:
                        tableName = "armor";
                        break;
                    case 3:
                        tableName = "shield";
                        break;
                    case 4:
                        tableName = "shoes";
                        break;
                    case 5:
                        tableName = "globe";
                        break;
                    case 6:
                        tableName = "accesory";
                        break;
                    case 7:
                        tableName = "weapon";
                        break;
                }
                if (General.SelectedItemType == 6)
                {
                    // Accessories join the skill table; the alias sname keeps the skill name apart
                    // from the accessory name.
                    sqlQuery = "SELECT item.id, accesory.name, lv, defence, plus, src,typeid,rank,skilllv,skill.name as sname ";
                    sqlQuery += "FROM (accesory INNER JOIN item ON accesory.id = item.typeid) INNER JOIN skill ON item.skillid = skill.id ";
                    sqlQuery += "WHERE item.type=" + General.SelectedItemType + sqlOrder + ",accesory.name desc limit " + pageMaxView + " offset " + pageMaxView * (pageIndex - 1);
                }
                else
                {
                    // The other types use the stat table named after the type, joined to item on
                    // typeid.
                    sqlQuery = "SELECT item.id, name, lv, defence, plus, src,typeid,rank ";
                    sqlQuery += "FROM " + tableName + " INNER JOIN item ON " + tableName + ".id = item.typeid ";
                    sqlQuery += "WHERE type=" + General.SelectedItemType + sqlOrder + ",name desc limit " + pageMaxView + " offset " + pageMaxView * (pageIndex - 1);
                }
                Debug.Log("sq:" + sqlQuery);
            }
            // Only the item lists are cleared here; the equip lists were already refreshed above.
            itemid.Clear();
            itemLv.Clear();
            itemPlus.Clear();
            itemSrc.Clear();
            itemName.Clear();
            itemNum.Clear();
            itemType.Clear();
            itemRank.Clear();
            itemDesc.Clear();

            DataTable dt = sqlDB.ExecuteQuery(sqlQuery);
            int i = 0;
            foreach (DataRow row in dt.Rows)
            {
                itemLv.Add((int)row["lv"]);
                itemid.Add((int)row["id"]);
                itemPlus.Add((int)row["plus"]);
                string item_src = (string)row["src"];
                // Strips the extension so the name can be used as a Resources path.
                item_src = item_src.Replace(".png", "");
                itemSrc.Add(item_src);
                itemName.Add((string)row["name"]);
                itemRank.Add((int)row["rank"]);
                // Weapons fill itemNum and itemType, accessories fill only itemDesc, and other
                // types fill itemNum with an empty type, so list lengths differ by type, and
                // CreateListItem reads only the lists filled for that type.
                if (General.SelectedItemType == 7)
                {
                    itemNum.Add((int)row["attack"]);
                    itemType.Add((string)row["typename"]);
                }
                else if (General.SelectedItemType == 6)
                {
                    itemDesc.Add((string)row["sname"] +" Lv"+ (int)row["skilllv"]);
                }
                else
                {
                    itemNum.Add((int)row["defence"]);
                    itemType.Add(string.Empty);
                }

                i++;
            }
            // max becomes the row count of this page, at most 50.
            max = i;
        }
        else
        {
            max = 0;
        }
    }
}
