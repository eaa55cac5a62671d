/*
 * Handles the buttons on an item row and on the sell dialog: equipping the row's item to the
 * selected hero, and selling one item or every ticked item after a confirmation. Equip reads the
 * row's "id" text, frees the item currently in the hero's slot, writes the new item into that slot
 * and fades back. ItemSell and sell_All both fill the static ItemControllerLimited.sellIds and
 * spawn a dialog named "sellDialog" under Canvas. sellOK deletes those ids, credits the money
 * stored in the dialog and reloads the list, while sellCancel only destroys the dialog. sellIds
 * and the dialog must therefore exist before sellOK runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using System.Data;
using System.Numerics;
public class ItemEquip : MonoBehaviour {
    /// <summary>
    /// Id of the single row item offered for sale, parsed from the row's "id" text by ItemSell.
    /// </summary>
    private int sellid;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Equip()
    {
        AudioManager.Instance.PlaySE("se_equip");
        string typename = string.Empty;
        // Maps the item type number to the Hero column that holds that slot, e.g. 7 → "weapon";
        // any value outside 1..7 leaves typename empty.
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
        // The button carrying this component sits inside the item row, so the row is the parent
        // and its "id" child text holds the item's database id.
        GameObject itemRow = base.gameObject.transform.parent.gameObject;
        Text idText = itemRow.transform.FindChild("id").GetComponent<Text>();
        int item_id = 0;
        // If the text is not a number, TryParse leaves item_id at 0.
        int.TryParse(idText.text, out item_id);
        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
        string sqlQuery = "select " + typename + " as e from hero where id=" + General.SelectedHero;
        DataTable dt = sqlDB.ExecuteQuery(sqlQuery);
        int equip_id = 0;
        // Only the last row is kept; if the hero row is missing, equip_id stays 0.
        foreach (DataRow row in dt.Rows)
        {
            equip_id = (int)row["e"];
        }
        // The item previously in the slot is marked unequipped before the new one takes the slot,
        // so no item is left flagged after it has been replaced.
        sqlQuery = "update item set equip=0 where id=" + equip_id;
        sqlDB.ExecuteQuery(sqlQuery);


        // Builds e.g. "update Hero set weapon=12 where id=3" for item 12 and hero 3.
        sqlQuery = "update Hero set ";
        sqlQuery += typename + "=" + item_id;
        sqlQuery += " where id=" + General.SelectedHero;
        sqlDB.ExecuteQuery(sqlQuery);
        // item.equip stores the id of the hero wearing the item, not just a 0/1 flag.
        sqlQuery = "update item set equip=" + General.SelectedHero + " where id=" + item_id;
        sqlDB.ExecuteQuery(sqlQuery);        
        // Both flags are set before ReturnLevel starts the fade, so the view being returned to can
        // read them.
        General.ReturnView = 1;
        General.StatusReturn = 1;
        FadeManager.Instance.ReturnLevel(0.2F);
    }

    /// <summary>
    /// Opens a confirmation dialog to sell the single item on this row; sellOK sells the items of
    /// ItemControllerLimited.sellIds.
    /// </summary>
    public void ItemSell()
    {
        // Reset first; int.Parse below throws if the row's id text is not numeric.
        sellid = 0;

        GameObject fab_dialog = Instantiate((GameObject)Resources.Load("Prefab/Dialog"));
        //and set it as child of our main canvas
        fab_dialog.transform.SetParent(GameObject.Find("Canvas").transform);
        //Make sure the prefab is on position and has the right size
        fab_dialog.GetComponent<RectTransform>().position = new Vector3(0, 0, 0);
        fab_dialog.GetComponent<RectTransform>().sizeDelta = new Vector3(0, 0, 0);
        fab_dialog.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

        GameObject itemRow = gameObject.transform.parent.gameObject;
        sellid = int.Parse(itemRow.transform.FindChild("id").GetComponent<Text>().text);

        // Clearing first makes sure a confirm sells only this row's item and nothing left over
        // from an earlier selection.
        ItemControllerLimited.sellIds.Clear();
        ItemControllerLimited.sellIds.Add(sellid);

        fab_dialog.transform.FindChild("Image").GetComponent<Image>().sprite = itemRow.transform.FindChild("icon").GetComponent<Image>().sprite;
        fab_dialog.transform.FindChild("sellName").GetComponent<Text>().text = itemRow.transform.FindChild("Text").GetComponent<Text>().text;
        // The row's sellMoney text is parsed as a BigInteger only to format it for the
        // confirmation message.
        fab_dialog.transform.FindChild("Text").GetComponent<Text>().text = General.StringFormat(new BigInteger("" + itemRow.transform.FindChild("sellMoney").GetComponent<Text>().text)) + "G\nで売却します。よろしいですか？";
        fab_dialog.transform.FindChild("itemID").GetComponent<Text>().text = itemRow.transform.FindChild("id").GetComponent<Text>().text;
        // sellOK reads the payout from this copy in the dialog, not from the row.
        fab_dialog.transform.FindChild("sellMoney").GetComponent<Text>().text = itemRow.transform.FindChild("sellMoney").GetComponent<Text>().text;
        // Both sellCancel and sellOK locate the dialog by the path "Canvas/sellDialog", so the
        // name must match.
        fab_dialog.name = "sellDialog";
    }

    public void sellCancel()
    {
        // Only the dialog is removed; sellIds stays filled until the next ItemSell or sell_All
        // clears it.
        Destroy(GameObject.Find("Canvas/sellDialog"));
    }

    /// <summary>
    /// Removes the items of ItemControllerLimited.sellIds, pays the dialog's sellMoney, saves, closes
    /// the dialog and reloads the list.
    /// </summary>
    public void sellOK()
    {
        // Finds the dialog created by ItemSell or sell_All; its sellMoney text is the single or
        // summed payout.
        GameObject dialog = GameObject.Find("Canvas/sellDialog");
        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
        foreach (int id in ItemControllerLimited.sellIds)
        {
            // Each id in the list is deleted one by one.
            sqlDB.ExecuteQuery("delete from item where id=?", id);
        }
        General.AddMoney(new BigInteger(dialog.transform.FindChild("sellMoney").GetComponent<Text>().text));
        // Prefs are saved before the scene reload, so the new money total persists.
        General.SavePrefs();
        Destroy(dialog);
        // Reloading the itemList scene rebuilds the rows without the deleted items.
        FadeManager.Instance.LoadLevel_nonAdd("itemList", 0f);
    }

    public void sell_All()
    {
        int toggledCount = 0;
        GameObject obj = null;
        List<BigInteger> pays = new List<BigInteger>();
        ItemControllerLimited.sellIds.Clear();
        // Rows are named by their index 0..Count-1 under Scroll Content, so the loop expects one
        // row for each entry of ItemControllerLimited.itemid.
        for (int i = 0; i < ItemControllerLimited.itemid.Count; i++)
        {
            obj = GameObject.Find("Canvas/Panel/Panel/Scroll Content/" + i);
            if (obj.transform.FindChild("ToggleSell").GetComponent<Toggle>().isOn)
            {
                toggledCount += 1;
            
                // Each ticked row adds its price to pays and its id to sellIds, so both lists stay
                // in the same order.
                pays.Add(new BigInteger(obj.transform.FindChild("sellMoney").GetComponent<Text>().text));
                ItemControllerLimited.sellIds.Add(int.Parse(obj.transform.FindChild("id").GetComponent<Text>().text));
            }

        }
        // When nothing is ticked, the separate sell_all_dialog scene is added instead of the
        // confirmation dialog.
        if (toggledCount == 0)
        {
            FadeManager.Instance.LoadAddLevel("sell_all_dialog", 0.2f);
        }
        else
        {
            // Sums the ticked prices, e.g. pays 100 and 250 give total 350.
            BigInteger total = new BigInteger("0");            
            for (int i = 0; i < pays.Count; i++)
            {
                total += pays[i];
            }

            GameObject fab_dialog = Instantiate((GameObject)Resources.Load("Prefab/Dialog"));
            //and set it as child of our main canvas
            fab_dialog.transform.SetParent(GameObject.Find("Canvas").transform);
            //Make sure the prefab is on position and has the right size
            fab_dialog.GetComponent<RectTransform>().position = new Vector3(0,0,0);
            fab_dialog.GetComponent<RectTransform>().sizeDelta = new Vector3(0, 0, 0);
            fab_dialog.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);            

            // Alpha 0 hides the icon, because a multi-item sale has no single item image.
            fab_dialog.transform.FindChild("Image").GetComponent<Image>().color = new Color(255,255,255,0);
            fab_dialog.transform.FindChild("sellName").GetComponent<Text>().text = "Select " + toggledCount + " Items";
            fab_dialog.transform.FindChild("Text").GetComponent<Text>().text = "It sold " + General.StringFormat(total) + "Gold.\nis it OK?";
            // Stored as plain digits so that sellOK can parse it back into a BigInteger.
            fab_dialog.transform.FindChild("sellMoney").GetComponent<Text>().text = "" + total;
            fab_dialog.name = "sellDialog";
        
        }
        
    }
}
