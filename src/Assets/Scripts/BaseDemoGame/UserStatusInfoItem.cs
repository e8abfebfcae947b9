using UnityEngine;

public class UserStatusInfoItem : MonoBehaviour {
	public UILabel lb_Time;
	public UILabel lb_Name;
	public UILabel lb_UserID;
	public UILabel lb_UserStatus;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Callers pass name before id; swapping them mislabels the row without any error.
	/// </summary>
	public void SetStatusInfo(string time,string name,string id,string statu)
	{
		lb_Time.text = time;
		lb_Name.text = name;
		lb_UserID.text = id;
		lb_UserStatus.text = statu;
	}
}
