using UnityEngine;
using UnityEngine.UI;

public class ItemUpGradePageSelect : MonoBehaviour {
	public ComboBox_Upgrade comboBox;
	public Sprite image;
	public static int PageViewCount;

	// Use this for initialization
	void Start () {
		Page();
	}
	/// <summary>
	/// ページ一覧をコンボボックスに表示
	/// </summary>
	public void Page(){
		//表示数初期化
		PageViewCount=50;
		//コンボボックス取得
		comboBox.ClearItems();

		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		// Type 0 counts as weapons (7) and is stored back.
		if(General.SelectedItemType==0){
			General.SelectedItemType=7;
		}
		string sql="select count(id) as ct from item where type="+General.SelectedItemType;

		DataTable dataTable = sqlDB.ExecuteQuery(sql);
		int ct=0;
		foreach (DataRow dr in dataTable.Rows) {
			ct=(int)dr["ct"];
		}

		// At 50 per page, 120 items give 3 pages. With no rows ct stays 0 and no page entries are
		// added.
		int page_max=Mathf.CeilToInt((float)ct / PageViewCount);
		Debug.Log("page_max:"+page_max);
		// The caption takes index 0, so the combo index equals the page number.
		comboBox.AddItems("Pages");

		gameObject.transform.parent.gameObject.transform.FindChild("PageCount").GetComponent<Text>().text="/"+page_max+"";
		for (int i=0;i<page_max;i++) {
			comboBox.AddItems(""+(i+1));
		}
		// Page 0 means unset, and a page past the last (left from another type) falls back to page
		// 1 too. With no pages the caption stays selected.
		if (General.PageIndex == 0 || General.PageIndex > page_max) {
			General.PageIndex=1;
		}
		comboBox.SelectedIndex=Mathf.Min(General.PageIndex, page_max);
		comboBox.OnSelectionChanged += (int index)=>{
			SortChange(comboBox.SelectedIndex);
		};
	}

	// Update is called once per frame
	void Update () {

	}
	void SortChange(int index){
		General.PageIndex=index;
		ItemLevelupScrollContoroller.ReloadItemList();

	}
}
