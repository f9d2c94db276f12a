/*
 * Drives the player's click-triggered dive and return, and counts kills when the player's trigger
 * meets an object tagged AI. A click or Space starts an iTween drop, and each tween's oncomplete
 * callback chains the next stage through MoveEnd and then MoveEndToChangePlayer_IsClick, which
 * re-enables input. All game state is shared through static GlobalScript fields: Update turns the
 * player's height into Player_isBack and Player_isDown and rolls numberOfMonsters over every 10
 * into numberOfTimes, while OnTriggerEnter adds score, speeds up time and picks the next AI_type.
 */
using System.Collections;
using UnityEngine;

public class Player_Controller : MonoBehaviour
{
    /// <summary>
    /// Dive stage: 0 before the first click, 1 during the drop to y 1.6, 2 from the rebound to y
    /// 2.7 onward; it stays 2 after the return climb, as nothing resets it.
    /// </summary>
    private int player_moveStates;

    public GameObject kill_Ani;

    private void Awake()
    {
        player_moveStates = 0;
        GlobalScript.AI_type = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            // Q adds five at once; from 9 one press gives 14, which the rollover below turns into
            // 4 with numberOfTimes raised by one.
            GlobalScript.numberOfMonsters += 5;
        }

        if (GlobalScript.numberOfMonsters == 10)
        {
            GlobalScript.isJump = true;
            SaveController saveController = new SaveController();
            saveController.SaveGameMessage();
        }
        if (GlobalScript.numberOfMonsters > 10)
        {
            GlobalScript.numberOfTimes++;
            GlobalScript.numberOfMonsters = GlobalScript.numberOfMonsters - 10;
        }
        if (this.transform.position.y > 4)
        {
            GlobalScript.Player_isBack = false;
        }
        // In state 2 the player sits below 2.7 while rebounding from 1.6, so Player_isDown holds
        // until the second MoveEnd clears it.
        if (this.transform.position.y < 2.7f)
        {
            if (player_moveStates == 0 || player_moveStates == 2)
            {
                GlobalScript.Player_isDown = true;
            }
        }

        if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space))
        {
            // player_isClick is cleared here and set again only when the return climb ends, so
            // clicks during any stage of the dive are ignored.
            if (GlobalScript.player_isClick && !GlobalScript.isGameOver && GlobalScript.isStart)
            {
                GlobalScript.player_isClick = false;
                Hashtable ht = new Hashtable();
                ht.Add("easeType", "easeOutElastic");
                ht.Add("position", new Vector3(4, 1.6f, 0));
                ht.Add("speed", 16);
                // iTween calls MoveEnd by name when the tween finishes, so renaming the method
                // breaks the chain.
                ht.Add("oncomplete", "MoveEnd");
                iTween.MoveTo(this.gameObject, ht);
                player_moveStates = 1;
            }
        }
    }
    public void MoveEnd()
    {
        
        // Runs twice per dive: after the drop it starts the rebound to y 2.7 and enters state 2;
        // after the rebound it starts the slow linear climb to y 4.6.
        if (player_moveStates == 1)
        {
            Hashtable ht = new Hashtable();
            ht.Add("position", new Vector3(4, 2.7f, 0));
            ht.Add("speed", 8);
            ht.Add("oncomplete", "MoveEnd");
            iTween.MoveTo(this.gameObject, ht);
            player_moveStates = 2;
        }
        else if (player_moveStates == 2)
        {
            GlobalScript.Player_isDown = false;
            GlobalScript.Player_isBack = true;
            Hashtable ht = new Hashtable();
            ht.Add("easeType", "linear");
            ht.Add("position", new Vector3(4, 4.6f, 0));
            ht.Add("speed", 1);
            ht.Add("oncomplete", "MoveEndToChangePlayer_IsClick");
            iTween.MoveTo(this.gameObject, ht);
        }
    }
    public void MoveEndToChangePlayer_IsClick()
    {
        GlobalScript.player_isClick = true;
    }
    
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("AI"))
        {
            GlobalScript.isAudiokill = true;
            // Types 0 and 1 are both tallied as type 1; each branch adds ScoreRate to score and
            // bumps both kill counters of its type.
            if (GlobalScript.AI_type == 0 || GlobalScript.AI_type == 1)
            {
                GlobalScript.score = GlobalScript.score + 1 * GlobalScript.ScoreRate;
                GlobalScript.AI_1_killNumber++;
                GlobalScript._AI_1_killNumber++;
            }
            else if (GlobalScript.AI_type == 2)
            {
                GlobalScript.score = GlobalScript.score + 1 * GlobalScript.ScoreRate;
                GlobalScript.AI_2_killNumber++;
                GlobalScript._AI_2_killNumber++;
            }
            else if (GlobalScript.AI_type == 3)
            {
                GlobalScript.score = GlobalScript.score + 1 * GlobalScript.ScoreRate;
                GlobalScript.AI_3_killNumber++;
                GlobalScript._AI_3_killNumber++;
            }
            else if (GlobalScript.AI_type == 4)
            {
                GlobalScript.score = GlobalScript.score + 1 * GlobalScript.ScoreRate;
                GlobalScript.AI_4_killNumber++;
                GlobalScript._AI_4_killNumber++;
            }

            kill_Ani.transform.position = other.transform.position;
            kill_Ani.SetActive(true);
            other.transform.position = new Vector3(-8, -1.5f, 0);
            // At 1, Range(0, 101) yields 0 to 100, so 61 of 101 values give type 2 and 40 give
            // type 1; at 2 types 1 to 4 each get one chance in four; above 2 only types 2, 3 and 4
            // remain; at 0 AI_type is left unchanged.
            if (GlobalScript.numberOfTimes == 1)
            {
                int randNumber = Random.Range(0, 101);
                if (randNumber >= 40)
                {
                    GlobalScript.AI_type = 2;
                }
                else
                {
                    GlobalScript.AI_type = 1;
                }
            }
            else if (GlobalScript.numberOfTimes == 2)
            {
                int randNumber = Random.Range(1, 5);
                if (randNumber == 1)
                {
                    GlobalScript.AI_type = 2;
                }
                else if (randNumber == 2)
                {
                    GlobalScript.AI_type = 1;
                }
                else if (randNumber == 3)
                {
                    GlobalScript.AI_type = 3;
                }
                else if (randNumber == 4)
                {
                    GlobalScript.AI_type = 4;
                }
            }
            else if (GlobalScript.numberOfTimes > 2)
            {
                int randNumber = Random.Range(1, 4);
                if (randNumber == 1)
                {
                    GlobalScript.AI_type = 2;
                }
                else if (randNumber == 2)
                {
                    GlobalScript.AI_type = 4;
                }
                else if (randNumber == 3)
                {
                    GlobalScript.AI_type = 3;
                }
            }
            // Each kill adds 0.04 to the time scale, so ten kills add 0.4.
            Time.timeScale = Time.timeScale + 0.04f;
            GlobalScript.numberOfMonsters = GlobalScript.numberOfMonsters + 1;
            // Reaching exactly 10 here raises isAIKillPaly; Update then sees the same 10, sets
            // isJump and saves.
            if (GlobalScript.numberOfMonsters == 10)
            {
                GlobalScript.isAIKillPaly = true;
            }
            GlobalScript.textIsShow = true;
        }
    }
}
