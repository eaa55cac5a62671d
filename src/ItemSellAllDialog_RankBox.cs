using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Selecting an entry calls SortChange, which does nothing yet.
/// </summary>
public class ItemSellAllDialog_RankBox : MonoBehaviour
{
    public ComboBox comboBox;
    public Sprite image;
    // Use this for initialization
    void Start()
    {
        comboBox.SelectedIndex = 0;
        comboBox.OnSelectionChanged += (int index) =>
           {
               SortChange(comboBox.SelectedIndex);
           };

    }

    // Update is called once per frame
    void Update()
    {

    }
    private void SortChange(int index)
    {

    }
}
