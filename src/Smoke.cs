/*
 * Ends a smoke effect by placing the AI at a random whole x from 0 to 4, showing it, and hiding
 * itself.
 */
using UnityEngine;

public class Smoke : MonoBehaviour
{
    public GameObject AI;
    public bool isSmokeEnd;

    public void SmokeEnd()
    {
        AI.transform.position = new Vector3(Random.Range(0, 5), -1.5f, 0);
        AI.GetComponent<SpriteRenderer>().enabled = true;
        AI.GetComponent<BoxCollider>().enabled = true;
        isSmokeEnd = true;
        this.gameObject.SetActive(false);
    }
}
