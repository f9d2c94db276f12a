/*
 * Moves the opponent for AI_type 4 with the same five behaviours as AI_3, but faster: base speed
 * 5, and an advance at 8 after an event. Each AIEventTrigger draws a new AI_return regardless of
 * numberOfTimes. Retreats end after 0.3 seconds, smoke keeps it hidden until isSmokeEnd, and a
 * laugh holds it still until LaughEnd.
 */
using UnityEngine;
using System.Collections;

public class AI_4 : MonoBehaviour {
    
    private int speed = 5;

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


        // Laughing (4) blocks knockback; smoke blocks it through activeSelf.
        if (GlobalScript.Player_isDown && GlobalScript.AI_type == 4 && !smoke.activeSelf && AI_return != 4)
        {
            transform.Translate(Vector2.left * Time.deltaTime * 8);
            StartCoroutine("AIReturn");
        }

        // Player_isBack clears both the behaviour and the laugh, except while the opponent is
        // hidden in smoke.
        if (GlobalScript.Player_isBack && !smoke.activeSelf && AI_return != 3)
        {
            AI_return = 0;
            AI_animator.SetBool("isLaugh", false);
        }

        if (!GlobalScript.isGameOver && GlobalScript.isStart)
        {
            if (GlobalScript.AI_type == 4)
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
                    // Smoke ends with speed 4, below the starting 5.
                    speed = 4;
                    AI_return = 0;
                    smoke.GetComponent<Smoke>().isSmokeEnd = false;
                }
            }
        }
    }

    IEnumerator AIReturn()
    {
        yield return new WaitForSeconds(0.3f);
        if (AI_return == 1 || AI_return == 2)
            AI_return = 0;
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("AIEventTrigger"))
        {
            // Gives 0 to 4: run at 8, retreat at 3 to 10, smoke, or laugh.
            AI_return = Random.Range(0, 5);

            if (AI_return == 0)
            {
                speed = 8;

            }
            else if (AI_return == 1 || AI_return == 2)
            {
                speed = Random.Range(3, 11);
            }
            else if (AI_return == 3)
            {
                smoke.SetActive(true);
                GetComponent<SpriteRenderer>().enabled = false;
                // Without sprite and collider, the hidden opponent is neither drawn nor triggered.
                GetComponent<BoxCollider>().enabled = false;
            }
            else if (AI_return == 4)
            {
                // No Update branch moves state 4, so the opponent waits for LaughEnd.
                AI_animator.SetBool("isLaugh", true);
            }
        }

        if (other.CompareTag("GamerOverTrigger"))
        {
            GlobalScript.isAudioLaugh = true;
            GlobalScript.isGameOver = true;
        }


        if (other.CompareTag("GameBiganTrigger"))
        {
            speed = 5;
        }


    }

    /// <summary>
    /// Unlike AI_3, this draws 0 to 2, so after a laugh a retreat is twice as likely as advancing;
    /// speed keeps its last value.
    /// </summary>
    public void LaughEnd()
    {
        AI_animator.SetBool("isLaugh", false);
        AI_return = Random.Range(0, 3);
    }



}
