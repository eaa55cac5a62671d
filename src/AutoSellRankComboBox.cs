/*
 * Shows auto-sell rank choices in a combo box, preselects the stored General.AutoSellRank, and
 * writes each new selection back to General and PlayerPrefs.
 */
using UnityEngine;

public class AutoSellRankComboBox : MonoBehaviour
{
    public ComboBox comboBox;
    public Sprite image;
    void Start()
    {
        comboBox.AddItems("並べ替え", "0",
            "1以下", "2以下", "3以下",
            "4以下", "5以下", "6以下",
            "7以下", "8以下", "9以下",
            "すべて");
        // The saved value is the combo index itself, so nonzero values map straight back; a stored
        // 0 preselects index 1.
        if (General.AutoSellRank == 0)
        {
            comboBox.SelectedIndex = 1;
        }
        else
        {
            comboBox.SelectedIndex = General.AutoSellRank;
        }
        comboBox.OnSelectionChanged += (index) =>
        {
            SortChange(comboBox.SelectedIndex);
        };
    }
    private void Update()
    {

    }
    private void SortChange(int index)
    {
        Debug.Log(comboBox.SelectedIndex);
        General.AutoSellRank = comboBox.SelectedIndex;
        PlayerPrefs.SetInt("AutoSellRank",comboBox.SelectedIndex);
        // Writes PlayerPrefs to disk now instead of at application quit.
        PlayerPrefs.Save();
    }
}
