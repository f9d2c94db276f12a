/*
 * Moves the opponent for AI_type 2 in the same way as AI_1, with a faster base speed and a fourth
 * behaviour. AI_return 1 and 2 both retreat, so retreating is twice as likely as each other
 * choice, and 3 hides behind smoke until the Smoke component sets isSmokeEnd. OnTriggerEnter
 * handles event triggers for numberOfTimes 1, 2, and 3 or more, widening the speed ranges at each
 * level.
 */
using UnityEngine;
using System.Collections;

public class AI_2 : MonoBehaviour {
    
    /// <summary>
    /// Starting speed in units per second; GameBiganTrigger and the end of smoke both set it back
    /// to 4.
    /// </summary>
    private int speed = 4;

    private Animator AI_animator;

    private int AI_return;

    public GameObject smoke;
    // Use this for initialization
    void Start()
    {
        AI_animator = GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {
        // Knockback at 8 units per second while the player is down. AIReturn ends a retreat
        // after 0.3 seconds.
        if (GlobalScript.Player_isDown && GlobalScript.AI_type == 2 && !smoke.activeSelf)
        {
            transform.Translate(Vector2.left * Time.deltaTime * 8);
            StartCoroutine("AIReturn");
        }

        // Returns to advancing when the player is back, unless the opponent is hidden in smoke.
        if (GlobalScript.Player_isBack && !smoke.activeSelf && AI_return != 3)
        {
            AI_return = 0;
        }

        if (!GlobalScript.isGameOver && GlobalScript.isStart)
        {
            if (GlobalScript.AI_type == 2)
            {
                if (AI_return == 0)
                    transform.Translate(Vector2.right * Time.deltaTime * speed);
                else if (AI_return == 1 || AI_return == 2)
                {
                    transform.Translate(Vector2.left * Time.deltaTime * speed);
                    StartCoroutine("AIReturn");
                }
                else if (AI_return == 3 && smoke.GetComponent<Smoke>().isSmokeEnd)
                {
                    // Only reached once smoke has ended; before that, the hidden opponent does not
                    // move.
                    speed = 4;
                    AI_return = 0;
                    smoke.GetComponent<Smoke>().isSmokeEnd = false;
                }
            }
        }
    }

    /// <summary>
    /// Each retreat frame starts one; after 0.3 seconds, a retreat (1 or 2) becomes 0 again.
    /// </summary>
    IEnumerator AIReturn()
    {
        yield return new WaitForSeconds(0.3f);
        if (AI_return == 1 || AI_return == 2)
            AI_return = 0;
    }


    void OnTriggerEnter(Collider other)
    {
        if (GlobalScript.numberOfTimes == 1)
        {
            // Unlike AI_1, event triggers are taken whatever AI_type holds.
            if (other.CompareTag("AIEventTrigger"))
            {
                // Gives 0 to 2: advance at 6, or retreat at 4 to 6.
                AI_return = Random.Range(0, 3);

                if (AI_return == 0)
                {
                    speed = 6;

                }
                else if (AI_return == 1 || AI_return == 2)
                {
                    speed = Random.Range(4, 7);
                }
            }
        }

        else if (GlobalScript.numberOfTimes == 2 )
        {
            if (other.CompareTag("AIEventTrigger"))
            {
                // Gives 0 to 3: advance at 8, retreat at 4 to 10, or hide behind smoke.
                AI_return = Random.Range(0, 4);

                if (AI_return == 0)
                {
                    speed = 8;

                }
                else if (AI_return == 1 || AI_return == 2)
                {
                    speed = Random.Range(4, 11);
                }
                else if (AI_return == 3)
                {
                    smoke.SetActive(true);
                    GetComponent<SpriteRenderer>().enabled = false;
                    GetComponent<BoxCollider>().enabled = false;
                }
            }
        }

        else if(GlobalScript.numberOfTimes >= 3)
        {
            if (other.CompareTag("AIEventTrigger"))
            {
                // Same draw as level 2, but the advance is at 10 and the retreat at 2 to 10.
                AI_return = Random.Range(0, 4);

                if (AI_return == 0)
                {
                    speed = 10;

                }
                else if (AI_return == 1 || AI_return == 2)
                {
                    speed = Random.Range(2, 11);
                }
                else if (AI_return == 3)
                {
                    smoke.SetActive(true);
                    GetComponent<SpriteRenderer>().enabled = false;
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
            speed = 4;
        }


    }

}
