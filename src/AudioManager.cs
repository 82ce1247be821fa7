using UnityEngine;

/// <summary>
/// Plays the songs and the effects through the AudioSource of the Social_Hub object, one clip per
/// Songs and per Effects value. Nothing plays while the stored volume is 0.
/// </summary>
public class AudioManager : MonoBehaviour {

	public AudioClip[] songs;
	public AudioClip[] effects;

	private static AudioManager myself;

	void Awake () {
		// a second hub from a later load of the LoadingScene is dropped, so the first stays
		if(!myself)
			myself = this;
	}

	public static void PlaySong(Songs s) {
		if(SecurePlayerPrefs.GetInt(Keys.volume) == 0)
			return;
		myself.audio.clip = myself.songs[(int) s];
		myself.audio.Play();
	}

	public static void StopSong() {
		myself.audio.Stop();
	}

	public static void PlayEffect(Effects e) {
		if(SecurePlayerPrefs.GetInt(Keys.volume) != 0)
			myself.audio.PlayOneShot(myself.effects[(int) e]);
	}

	public static float GetSongVolume() {
		return myself.audio.volume;
	}

	public static void SetSongVolume(float v) {
		myself.audio.volume = v;
	}
}
