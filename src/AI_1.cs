/*
 * Moves the opponent for AI_type 0 and 1 from GlobalScript flags. Update advances it, knocks it
 * back or holds it hidden, and OnTriggerEnter picks the next behaviour at each AIEventTrigger,
 * with the choices set by numberOfTimes. AI_return carries that behaviour between them: 0
 * advances, 1 retreats, 2 waits hidden until the Smoke component sets isSmokeEnd.
 */
using UnityEngine;
using System.Collections;

public class AI_1 : MonoBehaviour {

    /// <summary>
    /// Units per second, as each move multiplies it by Time.deltaTime.
    /// </summary>
    private int speed = 2;

    private Animator AI_animator;

    private int AI_return;
     
    public GameObject smoke;

    public GameObject jump;
	// Use this for initialization
	void Start () {
        AI_animator = GetComponent<Animator>();
	
	}
	
	// Update is called once per frame
	void Update () {
        // Knockback at 6 units per second while the player is down. A new AIReturn starts every
        // frame this holds, and each one ends a retreat after 0.3 seconds.
        if (GlobalScript.Player_isDown && GlobalScript.AI_type == 1 && !smoke.activeSelf)
        {
            transform.Translate(Vector2.left * Time.deltaTime * 6);
            StartCoroutine("AIReturn");
        }

        // The smoke state is kept until its end is handled, so a hidden opponent is not restarted
        // early.
        if (GlobalScript.Player_isBack && !smoke.activeSelf && AI_return != 2)
        {
            AI_return = 0;
        }
          
        if (!GlobalScript.isGameOver && GlobalScript.isStart)
        {
            if (GlobalScript.AI_type == 0)
            {
                transform.Translate(Vector2.right * Time.deltaTime * speed);
            }

            if (GlobalScript.AI_type == 1)
            {
                if(AI_return == 0)
                    transform.Translate(Vector2.right * Time.deltaTime * speed);
                else if(AI_return == 1)
                {
                    transform.Translate(Vector2.left * Time.deltaTime * speed);
                    StartCoroutine("AIReturn");
                }
                else if (AI_return == 2 && smoke.GetComponent<Smoke>().isSmokeEnd)
                {
                    // Until isSmokeEnd is set, the hidden opponent stands still; then speed and
                    // behaviour reset and the flag is cleared for the next smoke.
                    speed = 2;
                    AI_return = 0;
                    smoke.GetComponent<Smoke>().isSmokeEnd = false;
                }
            }
                
        }
    }

    /// <summary>
    /// One is started every frame of a retreat; the first to finish after 0.3 seconds sets
    /// AI_return back to 0, while a smoke state of 2 is kept.
    /// </summary>
    IEnumerator AIReturn()
    {
        yield return new WaitForSeconds(0.3f);
        if (AI_return == 1)
            AI_return = 0;  
    }


    void OnTriggerEnter(Collider other)
    {
        if (GlobalScript.numberOfTimes == 1)
        {
            if (other.CompareTag("AIEventTrigger") && GlobalScript.AI_type == 1)
            {
                // Int Random.Range excludes its maximum, so this gives 0 or 1: 0 advances at 4, 1
                // retreats at 2 to 4.
                AI_return = Random.Range(0, 2);

                if (AI_return == 0)
                {
                   speed = 4;

                }
                else if (AI_return == 1)
                {
                    speed = Random.Range(2, 5);
                }
            }
        }

        else if (GlobalScript.numberOfTimes == 2)
        {
            if (other.CompareTag("AIEventTrigger") && GlobalScript.AI_type == 1)
            {
                // Each has a one in three chance: advance at 6, retreat at 2 to 8, or hide behind
                // smoke.
                AI_return = Random.Range(0, 3);

                if (AI_return == 0)
                {
                    speed = 6;

                }
                else if (AI_return == 1)
                {
                    speed = Random.Range(2, 9);
                }
                else if (AI_return == 2)
                {
                    smoke.SetActive(true);
                    GetComponent<SpriteRenderer>().enabled = false;
                    // With sprite and collider off, the opponent neither shows nor fires triggers.
                    GetComponent<BoxCollider>().enabled = false;
                }
            }
        }

        if (other.CompareTag("GamerOverTrigger"))
        {
            GlobalScript.isAudioLaugh = true;
            GlobalScript.isGameOver = true;
        }


        if (other.CompareTag("GameBiganTrigger"))
        {
            speed = 2;

            // Only an AI_type 0 opponent pauses the game with timeScale 0 and shows jump; without
            // isJump, player_isClick is set instead.
            if (GlobalScript.isJump && GlobalScript.AI_type == 0)
            {
                Time.timeScale = 0;
                jump.SetActive(true);
            }
                
            else if(!GlobalScript.isJump)
                GlobalScript.player_isClick = true;
        }

    }

}
