using UnityEngine;

/// <summary>
/// Plays the clip of the given name from Resources/Sound: background music when General.BGM is 1,
/// sound effects when General.SE is 1.
/// </summary>
public class AudioManager : SingletonMonoBehaviour<AudioManager> {
	private AudioSource bgmSource;
	private AudioSource seSource;

	public void PlayBGM (string name) {
		if (General.BGM != 1) {
			return;
		}
		if (bgmSource == null) {
			bgmSource = gameObject.AddComponent<AudioSource>();
		}
		Play(bgmSource, name);
	}

	public void PlaySE (string name) {
		if (General.SE != 1) {
			return;
		}
		if (seSource == null) {
			seSource = gameObject.AddComponent<AudioSource>();
		}
		Play(seSource, name);
	}

	private void Play (AudioSource source, string name) {
		source.clip = Resources.Load<AudioClip>("Sound/" + name);
		source.Play();
	}
}
