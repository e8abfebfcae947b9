/*
 * Animates a loading bar and removes the Mask(Clone) object once Utility.Wait(10) calls OutTime.
 */
using UnityEngine;

public class LoadingPanelManager : MonoBehaviour
{
    public GameObject bar;
    UIWidget barwid;

	void Start ()
	{
	    barwid=bar.GetComponent<UIWidget>();
        StartCoroutine(Utility.Wait(10,this.OutTime));
	}
	

	void Update ()
	{
	    // Width grows by 2 each frame; from 300 it steps to 302 and then stops.
	    if (barwid.width <= 300)
	    {
            barwid.width += 2;
	    }
	}

    void OutTime()
    {
        NGUITools.Destroy(GameObject.Find("Mask(Clone)"));
    }
}
