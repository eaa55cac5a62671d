// Starts the game from its first scene, Loading, on the stand-in Unity host: it builds the
// objects that scene holds (Canvas with its Text, an object holding Loading), runs frames until
// the level "title" is loaded, and prints the log, the last Canvas/Text text and the level.
// The data folder (the database and the prefs) is the first argument, by default ./data.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	public static int Main (string[] args) {
		Application.persistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "data");
		Host.Reset("Loading");
		GameObject canvas = new GameObject("Canvas");
		GameObject label = new GameObject("Text");
		label.transform.SetParent(canvas.transform, false);
		Text text = label.AddComponent<Text>();
		new GameObject("Loading").AddComponent<Loading>();

		for (int i = 0; i < 100 && Application.loadedLevelName != "title"; i++) {
			Host.Frame();
		}
		foreach (string line in Host.Log) {
			Console.WriteLine(line);
		}
		Console.WriteLine("Canvas/Text: " + text.text);
		Console.WriteLine("Level: " + Application.loadedLevelName);
		return Application.loadedLevelName == "title" ? 0 : 1;
	}
}
