/*
 * Moves the lower start panel off screen to y -5.5 once isStart holds, and bounces it to y -1.8
 * while isToStart holds.
 */
using UnityEngine;
using System.Collections;

public class GameStrat_D : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        if (GlobalScript.isStart)
        {
            Hashtable hash = new Hashtable();
            hash.Add("position", new Vector3(0, -5.5f, 0));
            hash.Add("speed", 8);
            iTween.MoveTo(gameObject, hash);
        }

        // The checks are separate, so both moves are requested in any frame where both flags hold.
        if (GlobalScript.isToStart)
        {
            Hashtable hash = new Hashtable();
            hash.Add("easeType", "easeOutBounce");
            hash.Add("position", new Vector3(0, -1.8f, 0));
            hash.Add("speed", 8);
            iTween.MoveTo(gameObject, hash);
        }

    }

   
}
