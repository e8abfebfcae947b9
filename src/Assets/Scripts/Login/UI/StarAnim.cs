/*
 * Pops the object in and out on a cycle: after time seconds, then every 5 seconds, StartAnim shows
 * it and tweens its local scale from zero to one in 0.3 s, and iTween's completion callback
 * ScaleAnimEnd shrinks it back to zero in 0.3 s.
 */
using UnityEngine;
using System.Collections;

public class StarAnim : MonoBehaviour {

	public float time;

	// Use this for initialization
	void Start () {
		InvokeRepeating("StartAnim",time,5f);
        gameObject.SetActive(false);
        iTween.ScaleTo(this.gameObject, new Vector3(0f, 0f, 0f), 0.1f);
	}

	private IEnumerator sssws() 
	{
		yield return new WaitForSeconds(time);
	}

	// Update is called once per frame
	void Update () {
		
	}

	void StartAnim() 
	{
		gameObject.SetActive (true);
		Hashtable itween = new Hashtable ();
		itween.Add ("isLocal",true);
		itween.Add ("time",0.3f);
		itween.Add ("scale", new Vector3(1,1,1));
		itween.Add("oncomplete", "ScaleAnimEnd");
		itween.Add ("oncompleteparams","end");
		itween.Add ("oncompletetarget",gameObject);
		iTween.ScaleTo (this.gameObject, itween);
	}

	void ScaleAnimEnd(string des) 
	{
        iTween.ScaleTo(this.gameObject, new Vector3(0f, 0f, 0f), 0.3f);
	}
}
