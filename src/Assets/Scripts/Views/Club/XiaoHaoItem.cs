/*
 * A single row of one member's diamond use: SetInfo copies seven strings into the labels in
 * parameter order.
 */
using UnityEngine;

public class XiaoHaoItem : MonoBehaviour
{
    public UILabel lb_Name;
    public UILabel lb_UserID;
    public UILabel lb_Count;
    public UILabel lb_YesTodayCount;
    public UILabel lb_TodayCount;
    public UILabel lb_TodayWin;
    public UILabel lb_YesTodayWin;
	// Use this for initialization
	void Start ()
    { 

	}
	
	// Update is called once per frame
	void Update ()
	{
	}

    /// <summary>
    /// Used by XiaoHaoChnegYuanManager for list rows and for the single search-result row; name
    /// comes first, then ID.
    /// </summary>
    public void SetInfo(string name, string id, string count,string yestodaycount,string todaycount,string todaywin,string yestodaywin)
    {
        lb_Name.text = name;
        lb_UserID.text = id;
        lb_Count.text = count;
        lb_YesTodayCount.text = yestodaycount;
        lb_TodayCount.text = todaycount;
        lb_TodayWin.text = todaywin;
        lb_YesTodayWin.text = yestodaywin;
    }
}
