/*
 * Runs the player-join screen. Each frame it counts connected joysticks, shows a slot and a prompt
 * for each pad, and records each pad's confirm press in inputs, where the index is the player
 * number minus one. Once every connected pad has confirmed, it stores the count in Settings and
 * loads Tutorial. With no pads, a single keyboard player confirms through Pad1.
 */
using UnityEngine;

public class GameModeSelector : MonoBehaviour {

	/// <summary>
	/// Both arrays are read at indexes 0 to 3, so each needs at least four entries.
	/// </summary>
	public GameObject[] pgs;
	public GameObject[] buttons;

	private int lastNumberOfPad;
	private bool[] inputs;

	// Use this for initialization
	void Start () {

		lastNumberOfPad = 0;
		inputs = new bool[4];

		// Set keoboard player disable
		Settings.keyboardPlayer = false;
	}
	
	// Update is called once per frame
	void Update () {

		string[] pads = Input.GetJoystickNames();
		// Plugging in or removing a pad discards every confirmation, so all players must press
		// again.
		if (pads.Length != lastNumberOfPad) {
			inputs = new bool[4];
			lastNumberOfPad = pads.Length;
		}

		for (int i = 0; i < 4; i++) {
			pgs[i].GetComponent<s_MenuPg>().active = i < pads.Length;
			buttons[i].gameObject.SetActive(i < pads.Length && !inputs[i]);
		}

		// Player numbers start at 1 to match the Pad1 to Pad4 input names.
		for (int i = 1; i < pads.Length + 1; i++) {
			CheckPadInput(i);
		}

		if (pads.Length != 0) {
			Settings.keyboardPlayer = false;
			
			// Check if all player have choose the color
			bool ready = true;
			for (int i = 0; i < pads.Length; i++) {
				ready = ready && inputs[i];
			}

			if (ready) {
				Settings.NumPlayer = pads.Length;
				Application.LoadLevel("Tutorial");
			}
		} else {
			KeyboardPlayer();
		}
	}

	private void KeyboardPlayer() {
		Settings.keyboardPlayer = true;

		pgs[0].GetComponent<s_MenuPg>().active = true;
		buttons[0].gameObject.SetActive(true);

		CheckPadInput(1);

		if (inputs[0]) {
			Settings.NumPlayer = 1;
			Application.LoadLevel("Tutorial");
		}
	}

	void CheckPadInput(int player) {
		if (!inputs[player - 1]) {
			// Player 1 confirms with X, 2 with A, 3 with B and 4 with Y. The name is built from
			// the player number, so player 2 reads Pad2_ButtonA.
			switch (player) {
				case 1:
					if (Input.GetButtonDown("Pad" + player + "_ButtonX")) {
						inputs[player - 1] = true;
						buttons[player - 1].gameObject.SetActive(false);
					} else {
						buttons[player - 1].gameObject.SetActive(true);
					}
					break;
				case 2:
					if (Input.GetButtonDown("Pad" + player + "_ButtonA")) {
						inputs[player - 1] = true;
						buttons[player - 1].gameObject.SetActive(false);
					} else {
						buttons[player - 1].gameObject.SetActive(true);
					}
					break;
				case 3:
					if (Input.GetButtonDown("Pad" + player + "_ButtonB")) {
						inputs[player - 1] = true;
						buttons[player - 1].gameObject.SetActive(false);
					} else {
						buttons[player - 1].gameObject.SetActive(true);
					}
					break;
				case 4:
					if (Input.GetButtonDown("Pad" + player + "_ButtonY")) {
						inputs[player - 1] = true;
						buttons[player - 1].gameObject.SetActive(false);
					} else {
						buttons[player - 1].gameObject.SetActive(true);
					}
					break;
			}
		}
	}
}
