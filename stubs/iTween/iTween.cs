// Stand-in for iTween (Bob Berkebile's tween library): nothing animates here, so a tween lands on its end
// value at once (position, scale, rotation) and its "oncomplete" message is sent to "oncompletetarget"
// (or the tweened object) with "oncompleteparams", as iTween sends it when the tween ends.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeOutBack, easeInBack, spring, punch }
    public enum LoopType { none, loop, pingPong }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    static void Finish(GameObject target, Hashtable args)
    {
        if (args == null || !args.ContainsKey("oncomplete")) return;
        GameObject to = args["oncompletetarget"] as GameObject ?? target;
        if (to != null) to.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
    }

    static bool Local(Hashtable args) { return args.ContainsKey("islocal") && (bool)args["islocal"]; }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        if (args["position"] is Vector3 p) { if (Local(args)) target.transform.localPosition = p; else target.transform.position = p; }
        else if (args["position"] is Transform t) target.transform.position = t.position;
        Finish(target, args);
    }
    public static void MoveTo(GameObject target, Vector3 position, float time) { target.transform.position = position; }
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        if (args["scale"] is Vector3 s) target.transform.localScale = s;
        Finish(target, args);
    }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { target.transform.localScale = scale; }
    public static void ScaleFrom(GameObject target, Vector3 scale, float time) { }
    public static void ScaleFrom(GameObject target, Hashtable args) { Finish(target, args); }
    public static void RotateTo(GameObject target, Hashtable args)
    {
        // Always sets local angles, unlike iTween, which rotates in world space unless "islocal"
        // is true; a Transform given as "rotation" is ignored here.
        if (args["rotation"] is Vector3 r) target.transform.localEulerAngles = r;
        Finish(target, args);
    }
    public static void RotateFrom(GameObject target, Hashtable args) { Finish(target, args); }
    public static void RotateFrom(GameObject target, Vector3 rotation, float time) { }
    /// <summary>
    /// Empty, since no tween is ever left running here.
    /// </summary>
    public static void Stop(GameObject target) { }
    public static void Stop() { }
}
