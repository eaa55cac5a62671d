using UnityEngine;

/// <summary>
/// Plays the clip of the given name from Resources/Sound: background music when General.BGM is 1,
/// sound effects when General.SE is 1.
/// </summary>
public class AudioManager : SingletonMonoBehaviour<AudioManager> {
	private AudioSource bgmSource;
	private AudioSource seSource;

	public void PlayBGM (string name) {
		if (General.BGM == 1) {
			Play(ref bgmSource, name);
		}
	}

	public void PlaySE (string name) {
		if (General.SE == 1) {
			Play(ref seSource, name);
		}
	}

	private void Play (ref AudioSource source, string name) {
		if (source == null) {
			source = gameObject.AddComponent<AudioSource>();
		}
		source.clip = Resources.Load<AudioClip>("Sound/" + name);
		source.Play();
	}
}
