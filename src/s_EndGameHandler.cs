/*
 * Runs the end-of-game sequence. LoadEndGame starts a music fade-out; 1.5 s later it shows the end
 * screen, the total score and one label per player in Settings.numPlayer, plays a sound and fades
 * the music back in. Credits follow 3 s later, and the Home scene 6 s after that. Once 0.2 s have
 * passed on each screen, any key jumps straight to the next step.
 */
using UnityEngine;

public class s_EndGameHandler : MonoBehaviour {

	public GameObject credits;
	public GameObject endGame;
	public AudioSource endGameSound;
	public GameObject musicHandler;
	public GameObject inGameScoreLabel;
	public GameObject totalScoreLabel;
	public GameObject[] playerScoreLabel;

	private bool _getKeyCredits;
	private bool _getKeyGameOver;
	private s_MusicPlayer musicScript;

	// Use this for initialization
	void Start () {
		_getKeyCredits = false;
		_getKeyGameOver = false;

		credits.SetActive(false);
		endGame.SetActive(false);
		totalScoreLabel.SetActive(false);
		// playerScoreLabel must hold at least four entries, since all four are hidden here.
		for (int i = 0; i < 4; i++) {
			playerScoreLabel[i].SetActive(false);
		}

		musicScript = musicHandler.GetComponent<s_MusicPlayer>();
	}
	
	// Update is called once per frame
	void Update () {
		if (_getKeyCredits) {
			if (Input.anyKeyDown) {
				RestartGame();
			}
		}
		if (_getKeyGameOver) {
			if (Input.anyKeyDown) {
				// The flag is cleared first so that later key presses do not load the credits
				// again.
				_getKeyGameOver = false;
				LoadCredits();
			}
		}
	}

	public void LoadEndGame() {
		// start music fading out
		musicScript.StartFadeOut();

		// wait for the music to fading out
		Invoke("LoadEndGame2", 1.5f);
	}

	// Called to score label text animation
	void LoadEndGame2() {
		inGameScoreLabel.SetActive(false);
		endGame.SetActive(true);
		totalScoreLabel.SetActive(true);
		for (int i = 0; i < Settings.numPlayer;  i++) {
			playerScoreLabel[i].SetActive(true);
		}

		endGameSound.Play();

		// start music fading in
		musicScript.StartFadeIn();

		Invoke("LoadCredits", 3.0f);
		Invoke("LoadCreditsKey", 0.2f);
	}

	void LoadCredits () {
		totalScoreLabel.SetActive(false);
		for (int i = 0; i < 4;  i++) {
			playerScoreLabel[i].SetActive(false);
		}

		credits.SetActive(true);
		Invoke("RestartGame", 6.0f);
		Invoke("RestartGameKey", 0.2f);
	}

	void LoadCreditsKey () {
		_getKeyGameOver = true;	
	}

	void RestartGameKey () {
		_getKeyCredits = true;	
	}

	void RestartGame () {
		Application.LoadLevel("Home");
	}
}
