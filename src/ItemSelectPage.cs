using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System.Data;

/// <summary>
/// Fills the page combo box from the number of items of the selected type.
/// </summary>
public class ItemSelectPage : MonoBehaviour {

    public ComboBox comboBox;
    public Sprite image;
    public static int PageViewCount;
	// Use this for initialization
	void Start () {
        PageViewCount = 50;
        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
        if (General.SelectedItemType == 0)
        {
            General.SelectedItemType = 7;
        }
        string sqlQuery = "select count(id) as ct from item where type=" + General.SelectedItemType;
        DataTable dt = sqlDB.ExecuteQuery(sqlQuery);
        int allCount = 0;
        foreach (DataRow row in dt.Rows)
        {
            allCount = (int)row["ct"];
        }
        // Rounds up so a partial last page is counted; 101 items at 50 per page gives 3 pages.
        int pageMax = Mathf.CeilToInt(allCount / (float)PageViewCount);
        Debug.Log("page_max:" + pageMax);

        // Entry 0 is a "Pages" caption, so combo index n is page n.
        comboBox.AddItems("Pages");
        GameObject.Find("Canvas/Panel/PageCount").GetComponent<Text>().text = "/" + pageMax + "";
        for (int i = 0; i < pageMax; i++)
        {
            comboBox.AddItems("" + (i + 1));
        }
        // Page 0 means unset, and a page past the last (left from another type) falls back to
        // page 1 too. With no pages the caption stays selected.
        if (General.PageIndex == 0 || General.PageIndex > pageMax)
        {
            General.PageIndex = 1;
        }
        comboBox.SelectedIndex = Mathf.Min(General.PageIndex, pageMax);
        // Any change stores the page and reloads the item list scene.
        comboBox.OnSelectionChanged += (int index) =>
           {
               SortChange(comboBox.SelectedIndex);
           };
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    private void SortChange(int index)
    {
        General.PageIndex = index;
        FadeManager.Instance.LoadLevel_nonAdd("itemList", 0.0F);
    }
}
