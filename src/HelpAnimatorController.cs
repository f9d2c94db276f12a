/*
 * HelpAnimatorEnd deactivates the parent object, hiding it and all its children.
 */
using UnityEngine;

public class HelpAnimatorController : MonoBehaviour
{

    public void HelpAnimatorEnd()
    {
        transform.parent.gameObject.SetActive(false);
    }
}
