using UnityEngine;

public class OutCardTiggerView : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
	}
	// Update is called once per frame
	void Update () 
    {
	}
    /// <summary>
    /// Unity only calls this when one collider is a trigger and one side has a Rigidbody.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
    }
}
