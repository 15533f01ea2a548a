/*
 * Each frame, copies the player number from the Pg object's controller into the animator's player
 * parameter and tints the main camera background. Players 1 to 4 each get their own color, and any
 * other value gets white.
 */
using UnityEngine;

public class s_CenterBg : MonoBehaviour {

	private Animator animator;
	private s_PgController playerScript;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		playerScript = GameObject.Find("Pg").GetComponent<s_PgController>();
	}

	// Update is called once per frame
	void Update () {
		animator.SetFloat("player", playerScript.player);

		// Set camera color
		Color cameraColor;

		switch (playerScript.player) {
			case 1:
				cameraColor = new Color(0.75f, 0.88f, 1f);
				break;
			case 2:
				cameraColor = new Color(0.73f, 1f, 0.45f);
				break;
			case 3:
				cameraColor = new Color(1f, 0.6f, 0.6f);
				break;
			case 4:
				cameraColor = new Color(1f, 0.82f, 0.3f);
				break;
			default:
				cameraColor = new Color(1f, 1f, 1f);
				break;

		}

		// The camera is looked up by name on every frame.
		GameObject.Find("Main Camera").GetComponent<Camera>().backgroundColor = cameraColor;
	}
}
