/// <summary>
/// The combo box of the upgrade screen, which empties itself before it is filled again.
/// </summary>
public class ComboBox_Upgrade : ComboBox {

	public void ClearItems () {
		items.Clear();
	}
}
