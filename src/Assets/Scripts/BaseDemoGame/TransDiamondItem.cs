using UnityEngine;
using LitJson;

public class TransDiamondItem : MonoBehaviour {
	public UILabel lb_Name;
	public UILabel lb_ID;
	public UILabel lb_Count;
	public UILabel lb_Time;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Parameters come in the order time, id, count, account, and callers pass them by position.
	/// </summary>
	public void SetDiamondLog(string time,string id,string count,string account)
	{
		lb_Name.text = account;
		lb_Count.text = count;
		lb_ID.text = id;
		lb_Time.text = time;
	
	}
}
