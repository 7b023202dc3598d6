using UnityEngine;

/// <summary>
/// Plays the menu's click through the AudioSource on the same object.
/// </summary>
public class SoundPlayer : MonoBehaviour {
	public static SoundPlayer Instance;

	public AudioClip click;
	private AudioSource source;

	void Awake () {
		Instance = this;
		source = GetComponent<AudioSource>();
	}

	public void PlayClick () {
		source.PlayOneShot(click);
	}
}
