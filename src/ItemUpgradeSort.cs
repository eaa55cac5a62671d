/*
 * Fills the sort combo box with labels for the selected item type and stores the chosen index in
 * General.SortIndex. Index 0 is the "Sorting" caption, and 1–6 match LoadItemList's sort cases
 * (level, stat, rarity, each high then low).
 */
using UnityEngine;
public class ItemUpgradeSort : MonoBehaviour {

    public ComboBox comboBox;
    public Sprite image;
	// Use this for initialization
	void Start () {

        // An unset type is treated as weapon here only; General is not changed.
        int type = General.SelectedItemType;
        if (type == 0)
        {
            type = 7;
        }
        switch (type)
        {
            case 1:
                comboBox.AddItems("Sorting", "Lv High", "Lv Low", "Def High", "Def Low", "Rare High", "Rare Low");
                break;
            case 2:
                comboBox.AddItems("Sorting", "Lv High", "Lv Low", "Def High", "Def Low", "Rare High", "Rare Low");
                break;
            case 3:
                comboBox.AddItems("Sorting", "Lv High", "Lv Low", "Def High", "Def Low", "Rare High", "Rare Low");
                break;
            case 4:
                comboBox.AddItems("Sorting", "Lv High", "Lv Low", "Sch High", "Sch Low", "Rare High", "Rare Low");
                break;
            case 5:
                comboBox.AddItems("Sorting", "Lv High", "Lv Low", "Sch High", "Sch Low", "Rare High", "Rare Low");
                break;
            case 6:
                comboBox.AddItems("Sorting", "Lv High", "Lv Low", "SkillRank High", "SkillRank Low", "Rare High", "Rare Low");
                break;
            case 7:
                comboBox.AddItems("Sorting", "Lv High", "Lv Low", "Atk High", "Atk Low", "Rare High", "Rare Low");
                break;
        }
        // Unset becomes 1, so the box shows "Lv High" rather than the caption, matching
        // LoadItemList's default.
        if (General.SortIndex == 0)
        {
            General.SortIndex = 1;
        }
        comboBox.SelectedIndex = General.SortIndex;
        comboBox.OnSelectionChanged += (int index) =>
           {
               SortChange(comboBox.SelectedIndex);
           };

	}
    /// <summary>
    /// Only stores the index; the list picks it up on its next LoadItemList.
    /// </summary>
    private void SortChange(int index)
    {

        General.SortIndex = index;
    }
}
