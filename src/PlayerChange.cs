/*
 * Shows the player object matching GlobalScript.playerType, writes its mode name and resets
 * ScoreRate, then sets isPlayerChoose so the switch runs once per selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerChange : MonoBehaviour {

    public GameObject playerEasy;

    public GameObject playerHard;

    public GameObject playerBT;

    public Text model;

	
	// Update is called once per frame
	void Update () {
        // A playerType outside these three cases changes nothing and leaves isPlayerChoose false,
        // so the check repeats every frame.
        if (!GlobalScript.isPlayerChoose){
			switch (GlobalScript.playerType)
			{
				case PlayerType.easy:
				
					playerEasy.SetActive(true);
					playerHard.SetActive(false);
					playerBT.SetActive(false);
					
					GlobalScript.isPlayerChoose = true;
					model.text = "EASY"; 
					GlobalScript.ScoreRate = 1;
					break;

				case PlayerType.hard:
					
					playerEasy.SetActive(false);
					playerHard.SetActive(true);
					playerBT.SetActive(false);

					GlobalScript.isPlayerChoose = true;
					
					model.text = "HARD"; 
					GlobalScript.ScoreRate = 1;
					break;

				case PlayerType.BT :
					playerEasy.SetActive(false);
					playerHard.SetActive(false);
					playerBT.SetActive(true);

					GlobalScript.isPlayerChoose = true;
					model.text = "BT"; 
					GlobalScript.ScoreRate = 1;
					break;
			}
        }
	}
}
