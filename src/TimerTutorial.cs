using UnityEngine;
using System.Collections;

public class TimerTutorial : MonoBehaviour {

	private bool _getKey;

	// Use this for initialization
	void Start ( ) {
		// Leaves for the game after 3 s, or on any key once 0.2 s have passed, so presses right
		// after loading are ignored.
		Invoke("GoToGame", 3.0f);
		StartCoroutine("GoToGameKey");
		_getKey = false;
	}

	// Update is called once per frame
	void Update () {
		if (_getKey) {
			if (Input.anyKeyDown) {
				Application.LoadLevel("MHE");
			}
		}
	}

	void GoToGame (){
		Application.LoadLevel("MHE");
	}

	IEnumerator GoToGameKey() {
		yield return new WaitForSeconds(0.2f);
		_getKey = true;
	}
}
