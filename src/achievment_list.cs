/*
 * Builds the achievement medal grid at scene start with one medal instance per row of the
 * achievement table, placed under Canvas/List and named by row index, and shows the earned count
 * in Canvas/TextNum.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Data;
using System.Collections.Generic;

using UnityEngine.UI;

public class achievment_list : MonoBehaviour {
		/// <summary>
		/// Each entry lines up with the medal of the same index, and unearned rows hold ??? instead
		/// of their description.
		/// </summary>
		public static List<string> descList;

	// Use this for initialization
	void Start () {
		//有効な実績数
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		string query = "select * from achievement";
		
		int i=0;
		int num=0;
		descList=new List<string>();
		
		GameObject parent = GameObject.Find("Canvas/List");


		
		
		DataTable dt = sqlDB.ExecuteQuery(query);
		
		foreach (DataRow row in dt.Rows)
		{
			string filename=(string)row["sprite"];

			GameObject templateGameObject = (GameObject)Resources.Load("Prefab/medal");
			Sprite medalSprite = Resources.Load<Sprite>("sprite/item/medal/"+filename);
			// The loaded prefab is changed before each Instantiate, so each copy gets its own
			// row's sprite and a black tint when get is 0 or white otherwise.
			templateGameObject.GetComponent<Image>().sprite=medalSprite;
			Debug.Log("id:"+i+" get:"+(int)row["get"]);
			if((int)row["get"]==0){
				Image img=templateGameObject.GetComponent<Image>();
				img.color =new Color(0,0,0);
				descList.Add("???");
			}else{
				descList.Add((string)row["desc"]);
				Image img=templateGameObject.GetComponent<Image>();
				img.color =new Color(1,1,1);
				num++;
			}
			
			GameObject medal = Instantiate(templateGameObject);
			medal.name = string.Empty + i;
			
			i++;
			
			medal.transform.SetParent(parent.transform, false);
			
			GameObject.Find("Canvas/TextNum").GetComponent<Text>().text=string.Empty+num+"/48";
			
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
