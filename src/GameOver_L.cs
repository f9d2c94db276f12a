/*
 * Slides the left game over panel in with a bounce while isGameOver holds, and out to x -10
 * otherwise, starting a new iTween move every frame.
 */
using UnityEngine;
using System.Collections;

public class GameOver_L : MonoBehaviour {

    public GameObject UI_GameOver;

    // Update is called once per frame
    void Update()
    {
        
            if (GlobalScript.isGameOver)
            {
                Hashtable hash = new Hashtable();
                hash.Add("easeType", "easeOutBounce");
                hash.Add("position", new Vector3(-3.2f, 0, 0));
                hash.Add("speed", 8);
                // When the panel arrives, ButtonShow activates UI_GameOver; leaving the game over
                // state hides it again.
                hash.Add("oncomplete", "ButtonShow");
                iTween.MoveTo(gameObject, hash);
            }
            else
            {
                Hashtable hash = new Hashtable();
                hash.Add("position", new Vector3(-10, 0, 0));
                hash.Add("speed", 8);
                iTween.MoveTo(gameObject, hash);
                UI_GameOver.SetActive(false);
            }
        
    }

    public void ButtonShow()
    {
         UI_GameOver.SetActive(true);
    }
}
