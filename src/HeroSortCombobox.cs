/*
 * Reorders the hero cards under HeroCanvas/Scroll/content when the sort combo box changes. Start
 * fills the box and subscribes. SortChange copies the children into a list, sorts it by a number
 * or text read from each card, and writes the order back through sibling indices.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class HeroSortCombobox : MonoBehaviour {
	public ComboBox comboBox;
	public Sprite image;
	// Use this for initialization
	void Start () {
		// Index 0 is a caption, so options 1 to 6 match the cases in SortChange.
		comboBox.AddItems("Sorting","New Hero", "Atk High", "Def High", "Sch High","Guild","Lv High");
		comboBox.SelectedIndex=1;
		comboBox.OnSelectionChanged += (int index)=>{
			SortChange(comboBox.SelectedIndex);
		};
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void SortChange(int index){
		GameObject content = GameObject.Find ("HeroCanvas/Scroll/content");

		List<GameObject> heroes = new List<GameObject> ();
		foreach (Transform child in content.transform)
		{
			heroes.Add(child.gameObject);
		}

		switch(comboBox.SelectedIndex) {
		case 1:
			// Sorts ascending by the digits in the object name; the stat cases below swap h1 and
			// h2 to sort descending.
			heroes.Sort((h1, h2) => GetInt(h1.name) - GetInt(h2.name));
			break;
		case 2:
			heroes.Sort((h1, h2) => GetInt(h2.transform.FindChild("StatusPanel/Atk").GetComponent<Text>().text) - GetInt(h1.transform.FindChild("StatusPanel/Atk").GetComponent<Text>().text));
			break;
		case 3:
			heroes.Sort((h1, h2) => GetInt(h2.transform.FindChild("StatusPanel/def").GetComponent<Text>().text) - GetInt(h1.transform.FindChild("StatusPanel/def").GetComponent<Text>().text));
			break;
		case 4:
			heroes.Sort((h1, h2) => GetInt(h2.transform.FindChild("StatusPanel/sch").GetComponent<Text>().text) - GetInt(h1.transform.FindChild("StatusPanel/sch").GetComponent<Text>().text));
			break;
		case 5:
			heroes.Sort((h1, h2) => String.Compare(h2.transform.FindChild("GuildNamePanel/GuildName").GetComponent<Text>().text,h1.transform.FindChild("GuildNamePanel/GuildName").GetComponent<Text>().text));
			break;
		case 6:
			heroes.Sort((h1, h2) => GetInt(h2.transform.FindChild("Lv").GetComponent<Text>().text) - GetInt(h1.transform.FindChild("Lv").GetComponent<Text>().text));
			break;
		}
		
		// Setting each index in turn from 0 makes the hierarchy match the list; for the caption no
		// case runs, so the order is rewritten unchanged.
		for (int i = 0; i < heroes.Count; i++) {
			heroes[i].transform.SetSiblingIndex(i);
		}
	}

	/// <summary>
	/// Drops every non-digit and parses the rest, so "Lv 12" gives 12 and "-5" gives 5; text with
	/// no digits makes int.Parse throw.
	/// </summary>
	int GetInt(string s){
		int i = 0;
		Regex re = new Regex("[^0-9]");
		i = int.Parse(re.Replace (s, String.Empty));
		return i;
	}
}
