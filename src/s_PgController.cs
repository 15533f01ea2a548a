using System;
using UnityEngine;

/// <summary>
/// One shared avatar for all players; player holds the current colour (1-4), and each colour maps
/// to physics layer colour+9 (blue 10 … yellow 13).
/// </summary>
public class s_PgController : MonoBehaviour
{
    public int player = 1;
    public float speed = 20f;
    public float jumpForce = 500f;
    public DateTime lastUpdate;
    public float acceleration = 0.1f;
    public int secondsForSpeedup = 10;
    public bool isGrounded = false;
    public GameObject endGameHandler;

    public AudioSource onChangeSound;
    public AudioSource onJumpSound;
    public AudioSource onDeadSound;

    public TextMesh inGameScoreLabel;

    //attiva banner dove si dice che il player con cui stai giocando è SOLO quello assegnato
    public GameObject uniqueAlarm;

    private bool[] dead;                                        // Indica se il player corrispondente e' morto             
    private Animator animator;                                  //riferimento all'animazione del personaggio
    private long[] score;                                      //punteggi dei vari player
    private long startTime;                                     //momento in cui inizia partita(serve a calcolare score)
    private long scoreAdjuster;                               //conversione ticks to seconds
    private int lastPlayer;                                   //ultimo player quando lo si gioca da solo
    public GameObject deadEye;

    private int nPlayer;                                       //numero di player

    // Use this for initialization

    //post: avvia/inizializza tutte le variabili utilizzate per il funzionamento del gioco
    void Start()
    {
        uniqueAlarm.SetActive(false);       //nascondi l'allarme che c'è solo un player in gioco

        animator = GetComponent<Animator> ();
        nPlayer = Settings.numPlayer;
        // Layer ignores set by a previous round persist in Physics2D, so all four are re-enabled
        // before the first ChangePlayer.
        resetCollision();
        Settings.setNotPlaying();
        // Called with the same value in and out, so this just makes the avatar pass through its
        // own colour's layer.
        ChangePlayer(player, player);

        // Sized nPlayer+1 so players index from 1; slot 0 is unused.
        dead = new bool[nPlayer+1];
        for(int i=1; i<(nPlayer+1); i++)
        {
            //all'inzio della partita nessun giocatore è morto
            dead[i] = false;
        }
        lastPlayer = 0;               
        // Fixed at 5: slot 0 holds the total elapsed score, slots 1-4 hold each player's share.
        score = new long[5];

        startTime = System.DateTime.Now.Ticks;
        scoreAdjuster = System.TimeSpan.TicksPerSecond;
        lastUpdate = System.DateTime.Now;

        jumpForce = 550;
    }

    void resetCollision()
    {
        Physics2D.IgnoreLayerCollision(8, 10, false);
        Physics2D.IgnoreLayerCollision(8, 11, false);
        Physics2D.IgnoreLayerCollision(8, 12, false);
        Physics2D.IgnoreLayerCollision(8, 13, false);
    }

	// Update is called once per frame
    //controlla in quel momento se c'e' un giocatore solo
    void Update ()
    {
        // Once one player is left, input comes from that player's pad only and every colour is
        // allowed, even ones whose owner has died.
        if (Settings.playerAlive == 1)
        {
            onePlayerController();
        }
        else
        {
            if (Input.GetButtonDown("Pad" + player.ToString() + "_ButtonA"))
            {
                // Colour 2 exists only with at least two players and cannot be picked after its
                // owner has died.
                if (nPlayer > 1 && !dead[2] && player != 2)
                {
                    onChangeSound.Play();
                    ChangePlayer(2, player);
                }
            }
            else if (Input.GetButtonDown("Pad" + player.ToString() + "_ButtonB"))
            {
                if (nPlayer > 2 && !dead[3] && player != 3)
                {
                    onChangeSound.Play();
                    ChangePlayer(3, player);
                }
            }
            else if (Input.GetButtonDown("Pad" + player.ToString() + "_ButtonX"))
            {
                if (!dead[1] && player != 1)
                {
                    onChangeSound.Play();
                    ChangePlayer(1, player);
                }
            }
            else if (Input.GetButtonDown("Pad" + player.ToString() + "_ButtonY"))
            {
                if (nPlayer > 3 && !dead[4] && player != 4)
                {
                    onChangeSound.Play();
                    ChangePlayer(4, player);
                }
            }
            else if (Input.GetButtonDown("Pad" + player.ToString() + "_ButtonJump") && isGrounded)
            {
                onJumpSound.Play();
                // The small lift clears the ground contact before the force is added.
                gameObject.transform.position += new Vector3 (0f, 0.1f, 0f);
                isGrounded = false;
                animator.SetBool("ground", isGrounded);
                rigidbody2D.AddForce(new Vector2(0, jumpForce));
            }
        }
        animator.SetFloat("player", player);
    }
    
    //serve nel caso in cui il player si "presuma che siano piu' di uno"
    void onePlayerController()
    {
        // lastPlayer stays 0 until one player remains; from then on it fixes the pad and the score
        // slot to that player.
        if (lastPlayer == 0)
        {
            //riconosci l'ultimo player che continua giocare
            lastPlayer = player;
            uniqueAlarm.SetActive(true);
        }

        if (Input.GetButtonDown("Pad" + lastPlayer.ToString() + "_ButtonA"))
        {
            if(player!= 2)
            {
                onChangeSound.Play();
                ChangePlayer(2, player);
            } 
                
        }
        else if (Input.GetButtonDown("Pad" + lastPlayer.ToString() + "_ButtonB"))
        {
            if (player != 3)
            {
                onChangeSound.Play();
                ChangePlayer(3, player);
            }
        }
        else if (Input.GetButtonDown("Pad" + lastPlayer.ToString() + "_ButtonX"))
        {
            if (player != 1)
            {
                onChangeSound.Play();
                ChangePlayer(1, player);
            }
        }
        else if (Input.GetButtonDown("Pad" + lastPlayer.ToString() + "_ButtonY"))
        {
            if (player != 4)
            {
                onChangeSound.Play();
                ChangePlayer(4, player);
            }
        }
        else if (Input.GetButtonDown("Pad" + lastPlayer.ToString() + "_ButtonJump") && isGrounded)
        {
            onJumpSound.Play();
            gameObject.transform.position += new Vector3(0f, 0.1f, 0f); //piccolo aggiustamento
            isGrounded = false;  //quando l'avatar salta da terra
            animator.SetBool("ground", isGrounded);
            rigidbody2D.AddForce(new Vector2(0, jumpForce));
        }

    }



    void ChangePlayer(int playerIn, int playerOut)
    {
        //riabilita particolare collisione con il player appena usato
        Physics2D.IgnoreLayerCollision(8, playerOut + 9, false);

        //disabilita particolare collisione con il player attuale
        Physics2D.IgnoreLayerCollision(8, playerIn + 9, true);

        player = playerIn;
    }

    void FixedUpdate ()
    {
        animator.SetFloat("vSpeed", rigidbody2D.velocity.y);
                          
        // Move the character  
        rigidbody2D.velocity = new Vector2 (speed, rigidbody2D.velocity.y);

        //updating speed
        if (lastUpdate.AddSeconds(secondsForSpeedup).Ticks < System.DateTime.Now.Ticks)
        {
            // The boost grows with eliminations: with 4 players and 2 alive, each step adds
            // (4-2+1)*0.1 = 0.3.
            speed += ((Settings.numPlayer - Settings.playerAlive + 1) * acceleration);
            lastUpdate = System.DateTime.Now;
        }
        updateScore();
    }
    
    void updateScore()
    {
        long actualScore = score[0];
        var factor = 0.2f;
        if(lastPlayer != 0)
            factor = 0.4f;
        // Whole seconds times speed times factor; e.g. 30 s at speed 20 with factor 0.2 gives 120.
        // The factor doubles to 0.4 once one player remains.
        score[0] = System.Convert.ToInt64((((System.DateTime.Now.Ticks - startTime) / scoreAdjuster) * speed * factor));
        // Only the increase since the last frame goes to the player in control, so each player
        // keeps the points earned while playing.
        if (lastPlayer == 0)
            score[player] += score[0] - actualScore;
        else
            score[lastPlayer] += score[0] - actualScore;
        inGameScoreLabel.text = score[0].ToString();
    }
    
    void OnCollisionEnter2D (Collision2D collision)
    {
        // The angle between the contact normal and +x exceeds 150 degrees only for a head-on hit
        // with the front of a tile, not for landing on its top.
        var angle = Vector2.Angle(new Vector2(collision.contacts[0].normal.x, collision.contacts[0].normal.y), new Vector2(1, 0));

        // Before the last-player stage, the death belongs to the current colour; after it, to the
        // last player.
        int whosPlay = 0;
        if (lastPlayer == 0){
            whosPlay = player;
        } else{
            whosPlay = lastPlayer;
        }

        // A wrong-coloured frontal hit kills. Any other contact counts as ground.
        if (angle > 150 && !dead[whosPlay] && !IsSameColor(player, collision.gameObject.tag)) {
            onDeadSound.Play();
            //disabilita collisione con cubo che ha colpito player
            collision.gameObject.collider2D.enabled = false;
            // Other colliders with the same tag within 1 unit in x are switched off too, so the
            // avatar is not stopped again by the same obstacle.
            destroyAllPillar(collision.gameObject.tag, collision.gameObject.transform.position);
            ManageDeath(player);
        } else { 
            if (IsSameColor(player, collision.gameObject.tag))
                Physics2D.IgnoreCollision(collider2D, collision.collider, true);
            isGrounded = true;
        }

        animator.SetBool("ground", isGrounded);
    }

    // Controlla che il player e il piano con cui impatta sono uguali
    bool IsSameColor(int p, string tile)
    {
        // Unknown tags give 0, which never equals a player from 1 to 4, so untagged objects never
        // match.
        int tileInt = 0;

        switch (tile)
        {
            case "blue":
                tileInt = 1;
                break;
            case "green":
                tileInt = 2;
                break;
            case "red":
                tileInt = 3;
                break;
            case "yellow":
                tileInt = 4;
                break;
        }

        return p == tileInt;
    }

    public void destroyAllPillar(string tagToSearch, Vector3 posToSearch)
    {
        GameObject[] pillars = GameObject.FindGameObjectsWithTag (tagToSearch);

        for (int i = 0;i<pillars.Length;i++) {
            //pilastri dello stesso colore, per evitare che pilastri che stanno in altri punti siano eliminati
            if (Math.Abs(pillars[i].transform.position.x - posToSearch.x) < 1)
            {
				pillars[i].gameObject.collider2D.enabled = false;
			}
        }
    }

    /// <summary>
    /// The array itself is returned, so callers see live values.
    /// </summary>
    public long[] getScore ()
    {
        return score;
    }

    public void ManageDeath (int deadPlayer)
    {
        if (lastPlayer == 0)
            dead [deadPlayer] = true;  // Imposta come morto il player che e' caduto nella lava
        else
            dead [lastPlayer] = true;
        
        // Receives the colour that was hit, not lastPlayer, so in the last-player stage the flag
        // set can differ from the dead[] entry.
        setDeadSetting (deadPlayer);// assegna il boolean corrispondente a true
        
        Settings.playerAlive--;  // Sottrae il numero di giocatori che sono ancora in vita
        animator.SetTrigger ("dead");
        
        // Picks the lowest-numbered living player, not the next one in turn.
        int alivePlayer = NextPlayerAlive();
        GameObject deadEyeRed = Instantiate(deadEye, transform.position + new Vector3(0.3f, 0, 0), Quaternion.identity) as GameObject;
        deadEyeRed.GetComponent<s_DeadEye>().setDeadPlayer(deadPlayer);

        if (alivePlayer == 0) {
            GameOver();
        } else {
            ChangePlayer(alivePlayer, player);
            Vector3 pos = gameObject.transform.position;
            // Puts the avatar back at y=0 so the next colour does not start inside the obstacle.
            transform.position = new Vector3 (pos.x, 0, pos.z);
        }
    }

    int NextPlayerAlive()
    {
        for(int i = 1; i < (nPlayer+1); i++)
        {
            if(!dead[i])
            {
            return i;  
            }
        }
        // 0 means no player is alive, and ManageDeath then ends the game.
        return 0;  // Tutti i player sono morti, la partita finisce
    }
    
    void GameOver () //trigger end game
    {
        // updateScore runs once more after deactivation so the final score is recorded before the
        // end screen loads.
        Destroy(gameObject.rigidbody2D); //destroy gravity
        gameObject.SetActive(false);
        updateScore();
        endGameHandler.GetComponent<s_EndGameHandler> ().LoadEndGame ();
    }

    void setDeadSetting (int p)
    {
        if (p == 1)
            Settings.pOneDead = true;
        if (p == 2)
            Settings.pTwoDead = true;
        if (p == 3)
            Settings.pThreeDead = true;
        if (p == 4)
            Settings.pFourDead = true;
    }

}
