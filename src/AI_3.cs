/*
 * Moves the opponent for AI_type 3 and takes an event at every AIEventTrigger, with no
 * numberOfTimes check. Besides advancing (0), retreating (1 or 2) and smoke (3), it can laugh (4):
 * the opponent stops, knockback is skipped, and LaughEnd later clears the laugh and draws a new
 * behaviour.
 */
using UnityEngine;
using System.Collections;

public class AI_3 : MonoBehaviour {
    
    private int speed = 3;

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


        if (GlobalScript.Player_isDown && GlobalScript.AI_type == 3 && !smoke.activeSelf && AI_return != 4)
        {
            transform.Translate(Vector2.left * Time.deltaTime * 8);
            StartCoroutine("AIReturn");
        }

        // The reset also stops any laugh, so a player coming back cuts it short.
        if (GlobalScript.Player_isBack && !smoke.activeSelf && AI_return != 3)
        {
            AI_return = 0;
            AI_animator.SetBool("isLaugh", false);
        }

        if (!GlobalScript.isGameOver && GlobalScript.isStart)
        {
            if (GlobalScript.AI_type == 3)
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
                    // After smoke the speed becomes 4, while GameBiganTrigger sets 3.
                    speed = 4;
                    AI_return = 0;
                    smoke.GetComponent<Smoke>().isSmokeEnd = false;
                }
            }
        }
    }

    /// <summary>
    /// A retreat ends 0.3 seconds after it starts; smoke and laugh states are kept.
    /// </summary>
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
            // Gives 0 to 4: advance at 6, retreat at 3 to 10, smoke, or laugh.
            AI_return = Random.Range(0, 5);

            if (AI_return == 0)
            {
                speed = 6;

            }
            else if (AI_return == 1 || AI_return == 2)
            {
                speed = Random.Range(3, 11);
            }
            else if (AI_return == 3)
            {
                smoke.SetActive(true);
                GetComponent<SpriteRenderer>().enabled = false;
                GetComponent<BoxCollider>().enabled = false;
            }
            else if (AI_return == 4)
            {
                // No movement branch handles 4, so the opponent stands still while laughing.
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
            speed = 3;
        }


    }

    /// <summary>
    /// Draws 0 or 1, advancing or retreating at whatever speed was last set, since the laugh branch
    /// leaves speed unchanged.
    /// </summary>
    public void LaughEnd()
    {
        AI_animator.SetBool("isLaugh", false);
        AI_return = Random.Range(0, 2);
    }



}
