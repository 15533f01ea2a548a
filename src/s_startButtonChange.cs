using UnityEngine;

public class s_startButtonChange : MonoBehaviour {

	public Sprite arrowSprite;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Debug.Log("kp = " + Settings.keyboardPlayer);
		// Swaps in the arrow sprite when the keyboard plays and never swaps it back.
		if (Settings.keyboardPlayer) {
			GetComponent<SpriteRenderer>().sprite = arrowSprite;
		}
	}
}
