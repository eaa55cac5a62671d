using System.Collections.Generic;

/// <summary>
/// The history of scenes left behind, kept by FadeManager; the last entry is the scene the player
/// came from.
/// </summary>
public class SceneChangeList {
	public static List<string> SceneChangeArray = new List<string>();
}
