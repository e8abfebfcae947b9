/*
 * A single row for one top-up record: setInfo and setAUserInfo each copy four strings into the
 * row's labels in parameter order.
 */
using UnityEngine;

/// <summary>
/// 管理群主充卡情况的item
/// </summary>
public class QunZhuPayItem : MonoBehaviour
{
    public UILabel lb_UsreID;
    public UILabel lb_DayCount;
    public UILabel lb_DaySum;
    public UILabel lb_Time;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Called by DayPayManager for each row after the prefab is added to the grid.
    /// </summary>
    public void setInfo(string id, string daycount, string sumcount, string time)
    {
        lb_UsreID.text = id;
        lb_DayCount.text = daycount;
        lb_DaySum.text = sumcount;
        lb_Time.text = time;
    }

    public void setAUserInfo(string id, string daycount, string sumcount, string time)
    {
        lb_UsreID.text = id;
        lb_DayCount.text = daycount;
        lb_DaySum.text = sumcount;
        lb_Time.text = time;
    }
}
