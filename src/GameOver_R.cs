/*
 * Right-hand counterpart of GameOver_L: moves to x 3.2 with a bounce on game over and back to x 10
 * otherwise, starting an iTween move each frame, with no completion callback.
 */
using UnityEngine;
using System.Collections;

public class GameOver_R : MonoBehaviour {

	// Update is called once per frame
	void Update () {

        if (GlobalScript.isGameOver)
        {
            Hashtable hash = new Hashtable();
            hash.Add("easeType", "easeOutBounce");
            hash.Add("position", new Vector3(3.2f, 0f, 0f));
            hash.Add("speed", 8);
            iTween.MoveTo(gameObject, hash);
        }
        else
        {
            Hashtable hash = new Hashtable();
            hash.Add("position", new Vector3(10f, 0f, 0f));
            hash.Add("speed", 8);
            iTween.MoveTo(gameObject, hash);
        }
	}
}
