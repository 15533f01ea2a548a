/*
 * Loops the toLoop clip whenever the source stops, and fades the volume at 0.5 per second when
 * asked. Starting one fade cancels the other.
 */
using UnityEngine;

public class s_MusicPlayer : MonoBehaviour {

	public AudioClip toLoop;

	private AudioSource audio;

	private bool fadeIn;
	private bool fadeOut;

	// Use this for initialization
	void Start () {
		fadeIn = false;
		fadeOut = false;

		audio = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		if (!audio.isPlaying) {
			audio.clip = toLoop;
			audio.loop = true;
			audio.Play();
		}

		if (fadeIn) FadeIn();
		if (fadeOut) FadeOut();
	}

	void FadeOut() {
		// Fading out stops just below 0.1 rather than at silence; from a volume of 1 it takes
		// about 1.8 s.
		if (audio.volume > 0.1) {
			audio.volume -= 0.5f * Time.deltaTime;
		} else {
			fadeOut = false;
		}
	}

	void FadeIn() {
		if (audio.volume < 1f) {
			audio.volume += 0.5f * Time.deltaTime;
		} else {
			fadeIn = false;
		}
	}

	public void StartFadeOut() {
		fadeOut = true;
		fadeIn = false;
	}

	public void StartFadeIn() {
		fadeIn = true;
		fadeOut = false;
	}
}
