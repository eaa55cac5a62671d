using UnityEngine;

/// <summary>
/// Instance is the scene's T or, when none is there, a new object holding one, which is kept
/// across level loads.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour, new() {
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = (T)FindObjectOfType(typeof(T));
				if (instance == null) {
					GameObject obj = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(obj);
					instance = obj.AddComponent<T>();
				}
			}
			return instance;
		}
	}
}
