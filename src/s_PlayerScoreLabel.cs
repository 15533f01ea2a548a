/*
 * Shows one player's running score on this object's TextMesh, read every frame from the
 * s_PgController on the object tagged "Player"; slots above Settings.numPlayer show empty text,
 * and the optional stone stays hidden until its slot is in play.
 */
using UnityEngine;

public class s_PlayerScoreLabel : MonoBehaviour {
   
    public int player;
    private s_PgController pgController;
    public GameObject stone;

	// Use this for initialization
	void Start () {
        pgController = GameObject.FindGameObjectWithTag("Player").GetComponent<s_PgController>();
        if(stone !=null)
            stone.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        if (player <= Settings.numPlayer)
        {
            // The player number indexes the score array directly, because index 0 holds the shared
            // total.
            long thisPlayer = pgController.getScore()[player];
            GetComponent<TextMesh>().text = thisPlayer.ToString();
            if (stone != null)
                stone.SetActive(true);
        }
        else
        {
            GetComponent<TextMesh>().text = string.Empty;
        }
	}
}
