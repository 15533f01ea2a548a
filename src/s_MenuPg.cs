using UnityEngine;

/// <summary>
/// Copies the player index and the join state into the Animator every frame.
/// </summary>
public class s_MenuPg : MonoBehaviour {

	private Animator animator;

	public bool active;
	public int player;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		active = false;
	}
	
	// Update is called once per frame
	void Update () {
		animator.SetFloat("player", player);
		animator.SetBool("active", active);
	}
}
