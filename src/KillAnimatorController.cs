/*
 * AnimationEndEvent deactivates this component's own object, hiding it and its children.
 */
using UnityEngine;

public class KillAnimatorController : MonoBehaviour {

    public void AnimationEndEvent()
    {
        gameObject.SetActive(false);
    }
}
