/*
 * After half a second, doubles the assigned object's local scale over one second, then announces
 * the game-end panel and destroys this object.
 */
using UnityEngine;
using System.Collections;

public class HuangZhuanAnim : MonoBehaviour
{

    public GameObject AnimObject;
    System.Collections.ArrayList data = new System.Collections.ArrayList();
    // Use this for initialization
    void Start()
    {
        StartCoroutine(Anim());
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator Anim()
    {
        yield return new WaitForSeconds(0.5f);
        // When the tween ends, iTween calls HideAnim by name on this object and passes AnimObject.
        Hashtable args = iTween.Hash("scale", new Vector3(2, 2, 2), "islocal", true, "time", 1f, "oncomplete", "HideAnim", "oncompletetarget", this.gameObject, "oncompleteparams", AnimObject);
        iTween.ScaleTo(AnimObject, args);
    }

    void HideAnim(GameObject Anim)
    {
        MessageEvent.Instance.SendMessage("Game_Event_GameEnd_Show_Panel", null);
        // This runs only after the tween completes.
        NGUITools.Destroy(this.gameObject);
    }
}
