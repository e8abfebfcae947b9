/*
 * Every 5 seconds, starting after 1 second, shrinks the object to zero over one second and snaps
 * it back to full size when done. A rotation from a tilted angle plays at the same times.
 */
using UnityEngine;
using System.Collections;

public class JoinRoomStarAnim : MonoBehaviour
{
    void Start()
    {
        InvokeRepeating("StartAnim", 1, 5);
        InvokeRepeating("RorationAnim", 1, 5);

        // Sets full scale almost at once, so the first shrink starts from size 1.
        iTween.ScaleTo(gameObject, new Vector3(1f, 1f, 1f), 0.01f);
    }

    void Update()
    {

    }

    void StartAnim()
    {
        gameObject.SetActive(true);
        Hashtable hash = new Hashtable();
        hash.Add("isLocal", true);
        hash.Add("time", 1f);
        hash.Add("scale", new Vector3(0f, 0f, 0f));
        hash.Add("oncomplete", "ScaleAnimEnd");
        // The string is passed to ScaleAnimEnd, which does not read it.
        hash.Add("oncompleteparams", "end");
        hash.Add("oncompletetarget", gameObject);
        iTween.ScaleTo(gameObject, hash);
    }

    void RorationAnim()
    {
        iTween.RotateFrom(gameObject, new Vector3(1, 1, 60), 1);
    }

    void ScaleAnimEnd(string des)
    {
        iTween.ScaleTo(gameObject, new Vector3(1f, 1f, 1f), 0.01f);

    }
}
