/*
 * AboutAnimatorEnd deactivates the parent object, hiding it and all its children.
 */
using UnityEngine;

public class AboutAnimatorController : MonoBehaviour
{

    public void AboutAnimatorEnd()
    {
        transform.parent.gameObject.SetActive(false);
    }
}
