/*
 * Prepares the item list scene: it raises the static ItemListStatus, shows the selected hero and
 * item type in debug labels, and, depending on General.ItemListViewType, moves the page control or
 * the return button to y = 500. On Android the back key returns to the scene recorded last in
 * SceneChangeList.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class ItemList : MonoBehaviour {
    public static int ItemListStatus = 0;
	// Use this for initialization
	void Start () {
        ItemListStatus=1;
        Text textDebug = GameObject.Find("Canvas/Debug").GetComponent<Text>();
        textDebug.text = "HeroID：" + General.SelectedHero;
        Text textDebug1 = GameObject.Find("Canvas/Debug1").GetComponent<Text>();
        textDebug1.text = "Item Type：" + General.SelectedItemType;
        // View types 1 and 2 move the page selector, 3 moves the return button, and any other
        // value leaves the layout as it is.
        switch (General.ItemListViewType)
        {
            case 1:
                RectTransform rect = GameObject.Find("Canvas/Panel/page").GetComponent<RectTransform>();
                float x = rect.transform.position.x;
                float y = 500f;
                Vector3 pos = new Vector3(x,y);
                rect.transform.position = pos;
                break;
            case 2:
                rect = GameObject.Find("Canvas/Panel/page").GetComponent<RectTransform>();
                x = rect.transform.position.x;
                y = 500f;
                pos = new Vector3(x, y);
                rect.transform.position = pos;
                break;
            case 3:                
                rect = GameObject.Find("Canvas/btnReturn").GetComponent<RectTransform>();
                x = rect.transform.position.x;
                y = 500f;
                pos = new Vector3(x, y);
                rect.transform.position = pos;
                break;
        }
	}
	
	// Update is called once per frame
	void Update () {
        // The Android back button arrives as KeyCode.Escape; only "ETC" and "hero" are handled as
        // previous scenes.
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {   
            if(SceneChangeList.SceneChangeArray[SceneChangeList.SceneChangeArray.Count-1]=="ETC")
            {
                FadeManager.Instance.LoadLevel("ETC", 0.2F);
            }
            if (SceneChangeList.SceneChangeArray[SceneChangeList.SceneChangeArray.Count-1]=="hero")
            {
                // The same return flags that Equip sets before leaving for the hero view.
                General.ReturnView = 1;
                General.StatusReturn = 1;
                FadeManager.Instance.LoadLevel("hero", 0.2F);
            }
        }
    }
}
