// Stand-in for the dialog asset the game used (DialogManager): ShowSelectDialog builds a root
// object "Dialog" holding the message (Text "Message") and the buttons "Yes" and "No"; a button's
// onClick closes the dialog and answers the callback, true for Yes.
using System;
using UnityEngine;
using UnityEngine.UI;

public class DialogManager {
	private static readonly DialogManager instance = new DialogManager();
	private string yes = "Yes";
	private string no = "No";
	private string close = "Close";

	public static DialogManager Instance { get { return instance; } }

	public void SetLabel (string yes, string no, string close) {
		this.yes = yes;
		this.no = no;
		this.close = close;
	}

	public void ShowSelectDialog (string message, Action<bool> callback) {
		GameObject dialog = new GameObject("Dialog");
		Label(dialog, "Message", message);
		AddButton(dialog, "Yes", yes, () => callback(true));
		AddButton(dialog, "No", no, () => callback(false));
	}

	private static GameObject Label (GameObject parent, string name, string text) {
		GameObject label = new GameObject(name);
		label.transform.SetParent(parent.transform, false);
		label.AddComponent<Text>().text = text;
		return label;
	}

	private static void AddButton (GameObject dialog, string name, string text, Action answer) {
		Button button = Label(dialog, name, text).AddComponent<Button>();
		button.onClick.AddListener(() => {
			UnityEngine.Object.Destroy(dialog);
			answer();
		});
	}
}
