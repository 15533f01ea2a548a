/*
 * Each frame, places the camera five units ahead of the player.
 */
using UnityEngine;

public class s_FollowingCamera : MonoBehaviour {

	public Transform player;

	void Start () {

	}

	void Update () {
		transform.position = new Vector3 (player.position.x + 5.0f,0,-10.0f);         
	}
}
