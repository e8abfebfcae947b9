/*
 * Fills one match record row with its room and time, then adds one sdzItem per user id under grid.
 * Score and FaceUrl must be at least as long as UserID.
 */
using UnityEngine;

public class sdzVsLogItem : MonoBehaviour {

	public GameObject grid;

	public UILabel lb_RoomID;
	public UILabel lb_Time;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetSdzVsLogItem(string roomid,string time,string[] UserID,string[] Score,string[] FaceUrl)

	{
		lb_RoomID.text = roomid;
		lb_Time.text = time;

		for (int i =0;i<UserID.Length;i++){
			GameObject item = Resources.Load("Prefabs/UI/VsLog/sdzItem") as GameObject;
			item = NGUITools.AddChild(grid, item);
			item.GetComponent<sdzItem>().SetSdzItem(UserID[i],Score[i],FaceUrl[i]);
		}

		grid.GetComponent<UIGrid>().repositionNow = true;
		grid.GetComponent<UIGrid>().Reposition();

	}

}
