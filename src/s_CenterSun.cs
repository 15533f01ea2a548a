using UnityEngine;

/// <summary>
/// Drives the animator's player parameter from the "Pg" object every frame.
/// </summary>
public class s_CenterSun : MonoBehaviour {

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
	}
}
