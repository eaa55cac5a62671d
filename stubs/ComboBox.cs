// Stand-in for the uGUI combo box asset the game used: a list of labels and a selected index.
// Setting SelectedIndex fires OnSelectionChanged with the index, as a user's pick does.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ComboBox : MonoBehaviour {
	protected List<string> items = new List<string>();
	private int selectedIndex;

	public event Action<int> OnSelectionChanged;

	public void AddItems (params object[] list) {
		foreach (object item in list) {
			items.Add(item.ToString());
		}
	}

	public int SelectedIndex {
		get { return selectedIndex; }
		set {
			selectedIndex = value;
			if (OnSelectionChanged != null) OnSelectionChanged(value);
		}
	}
}
