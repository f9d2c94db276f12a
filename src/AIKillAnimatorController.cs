/*
 * While GlobalScript.isAIKillPaly holds, Update sets the Animator's isAIKill bool;
 * AIKillAnimationEnd clears both together.
 */
using UnityEngine;

public class AIKillAnimatorController : MonoBehaviour
{
    void Update()
    {
        if (GlobalScript.isAIKillPaly)
            GetComponent<Animator>().SetBool("isAIKill", true);
    }

    public void AIKillAnimationEnd()
    {
        GlobalScript.isAIKillPaly = false;
        GetComponent<Animator>().SetBool("isAIKill", false);
    }
}
