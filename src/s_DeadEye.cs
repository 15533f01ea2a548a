using UnityEngine;

public class s_DeadEye : MonoBehaviour {

	
	private Animator animator;
	public int deadP;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		
	}

	/// <summary>
	/// The Animator is fetched here, so this works even if called before Start.
	/// </summary>
	public void setDeadPlayer(int p){
		animator = GetComponent<Animator>();
		deadP = p;
		animator.SetInteger("deadPlayer", deadP);
	}

}
