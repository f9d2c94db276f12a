/*
 * Plays each sound requested through GlobalScript flags once, on this object's AudioSource.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

    public AudioClip kill;
    public AudioClip click;
    public AudioClip laugh;
    // Use this for initialization
    void Start() {
	
	}
	
	// Update is called once per frame
	void Update () {
  
        if (GlobalScript.isAudioLaugh)
        {
            GetComponent<AudioSource>().PlayOneShot(laugh);
            // Clearing the flag right after playing makes each request play once; PlayOneShot lets
            // all three sounds overlap in one frame.
            GlobalScript.isAudioLaugh = false;
        }

        if (GlobalScript.isAudioClick)
        {
            GetComponent<AudioSource>().PlayOneShot(click);
            GlobalScript.isAudioClick = false;
        }

        if (GlobalScript.isAudiokill)
        {
            GetComponent<AudioSource>().PlayOneShot(kill);
            GlobalScript.isAudiokill = false;
        }

    }
}
