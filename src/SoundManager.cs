using UnityEngine;

/// <summary>
/// Plays the sound effects. All sound is on or off as the title's volume button saved it, in every
/// scene and after a restart.
/// </summary>
[RequireComponent (typeof(AudioSource))]
public class SoundManager : MonoBehaviour {

	/// <summary>
	/// One clip for each soundName, in the same order.
	/// </summary>
	public AudioClip[] seClips;
	private AudioSource audioSource;

	void Awake () {
		audioSource = GetComponent<AudioSource> ();
		volumeOnOff (PlayerPrefs.GetString ("volumeOff", "false") == "false");
	}

	public void playSound (soundName name) {
		audioSource.PlayOneShot (seClips [(int)name]);
	}

	public void volumeOnOff (bool on) {
		AudioListener.volume = on ? 1f : 0f;
	}
}
