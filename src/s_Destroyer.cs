using UnityEngine;

public class s_Destroyer : MonoBehaviour {

	public AudioSource onDead2Sound;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	/// <summary>
	/// A player entering the trigger dies with a sound. Anything else is destroyed.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){

		if (other.tag == "Player") {
			onDead2Sound.Play();

			s_PgController avatar = other.gameObject.GetComponent<s_PgController>();
			avatar.ManageDeath(avatar.player);
		} else {
			Destroy(other.gameObject);
		}
		
	}
}
