/*
 * Upper counterpart of GameStrat_D: leaves to y 5.5 on isStart and bounces to y 1.8 on isToStart,
 * then calls ButtonShow_Start when that move finishes.
 */
using UnityEngine;
using System.Collections;

public class GameStrat_U : MonoBehaviour {

    public Animator startUI_up;

    public Animator startUI_down;
    

    // Update is called once per frame
    void Update()
    {
        if (GlobalScript.isStart)
        {
            Hashtable hash = new Hashtable();
            hash.Add("position", new Vector3(0, 5.5f, 0));
            hash.Add("speed", 8);
            iTween.MoveTo(gameObject, hash);

        }

        if (GlobalScript.isToStart)
        {
            Hashtable hash = new Hashtable();
            hash.Add("easeType", "easeOutBounce");
            hash.Add("position", new Vector3(0, 1.8f, 0));
            hash.Add("speed", 8);
            hash.Add("oncomplete", "ButtonShow_Start");

            iTween.MoveTo(gameObject, hash);
        }
    }

    /// <summary>
    /// Because isChangeSpeed starts true and is cleared here, the isReturn bools are set on both
    /// start animators only the first time, until something sets isChangeSpeed again.
    /// </summary>
    public void ButtonShow_Start()
    {
        if (GlobalScript.isChangeSpeed)
        {
            startUI_up.SetBool("isReturn", true);
            startUI_down.SetBool("isReturn", true);
            GlobalScript.isChangeSpeed = false;

        }
    }
}
