// Small replacement for iTween, which no registry serves: MoveTo with "position", "speed" and
// "oncomplete". "easeType" would only shape the path and is ignored.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Hashtable args;

    /// <summary>
    /// Moves the object toward "position" at "speed" units a second of scaled time, then calls
    /// "oncomplete" by name on its scripts. A new move replaces the running one unless its
    /// arguments are the same.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        if (tween.args != null && tween.args.Count == args.Count && args.Keys.Cast<object>().All(k => Equals(args[k], tween.args[k])))
            return;
        tween.args = args;
    }

    void Update()
    {
        if (args == null) return;
        Vector3 to = (Vector3)args["position"];
        Vector3 way = to - transform.position;
        float step = Convert.ToSingle(args["speed"]) * Time.deltaTime;
        if (way.magnitude > step)
        {
            transform.position = transform.position + way * (step / way.magnitude);
            return;
        }
        transform.position = to;
        string complete = (string)args["oncomplete"];
        args = null;
        if (complete != null) gameObject.SendMessage(complete);
    }
}
