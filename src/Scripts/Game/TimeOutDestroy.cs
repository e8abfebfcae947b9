/*
 * Destroys its GameObject through NGUITools once the Utility.Wait coroutine started in Start,
 * given Time, calls OutTime. The coroutine is stopped on that timeout, or in OnDestroy if the
 * object is destroyed earlier.
 */
using UnityEngine;

public class TimeOutDestroy : MonoBehaviour {

    private Coroutine cor;
    public float Time;
	// Use this for initialization
	void Start () {
        cor=StartCoroutine(Utility.Wait(Time, OutTime));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OutTime()
    {
        if (cor != null)
        {
            StopCoroutine(cor);
        }

        if (this.gameObject != null)
        {
            NGUITools.Destroy(this.gameObject);
        }
    }

    void OnDestroy()
    {
        if (cor != null)
        {
            StopCoroutine(cor);
        }
    }
}
