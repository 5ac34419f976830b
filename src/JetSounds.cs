using UnityEngine;

/// <summary>
/// Engine sounds on the main camera's AudioSource. HeliController calls each method every frame or
/// several times, so each plays its clip on its first call only.
/// </summary>
public class JetSounds : MonoBehaviour {

	public AudioClip takeOffSound;
	public AudioClip flightSound;
	private bool takeOffPlayed;
	private bool flightPlayed;

	public void BeforeTakeOff () {

		if(!takeOffPlayed) {
			takeOffPlayed = true;
			PlaySound(takeOffSound);
		}

	}

	public void AfterTakeOff () {

		if(!flightPlayed) {
			flightPlayed = true;
			PlaySound(flightSound);
		}

	}

	void PlaySound (AudioClip sound) {

		GetComponent<AudioSource>().clip = sound;
		GetComponent<AudioSource>().Play();

	}
}
