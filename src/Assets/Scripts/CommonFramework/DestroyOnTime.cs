/*
 * Counts time down once a second, with the first tick straight away, so time 3 destroys the object
 * after 2 seconds.
 */
using UnityEngine;

public class DestroyOnTime : MonoBehaviour {
	public float time;
	// Use this for initialization
	void Start () {
		InvokeRepeating("UpdateTime",0,1.0f);
	}
	
	void UpdateTime()
	{
		time--;
		if(time<=0)
		{
			DestroySelf();
		}
	}
	
	void DestroySelf()
	{
		NGUITools.Destroy(gameObject);
	}
}
