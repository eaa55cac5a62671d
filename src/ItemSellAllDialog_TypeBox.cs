using UnityEngine;

/// <summary>
/// The selection handler is wired but SortChange has no effect.
/// </summary>
public class ItemSellAllDialog_TypeBox : MonoBehaviour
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
