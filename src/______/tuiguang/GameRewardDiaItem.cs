/*
 * Holds the five labels of one reward row; SetInfo copies the given strings into them unchanged.
 */
using LitJson;
using UnityEngine;

public class GameRewardDiaItem : MonoBehaviour {
    public UILabel lb_UserID;
    public UILabel lb_SpreaderID;
    public UILabel lb_UserIDDiaCount;
    public UILabel lb_SpreaderDiaCount;
    public UILabel lb_Time;

    void Start () {
	
	}
	
	void Update () {
	
	}

    /// <summary>
    /// GamRwardDia passes SpreaderID as tuijianID and the two jiangli fields as the counts.
    /// </summary>
    public void SetInfo(string userID,string tuijianID, string UserIDDiaCount, string SpreaderDiaCount,string time)
    {
        lb_UserID.text = userID;
        lb_SpreaderID.text = tuijianID;
        lb_UserIDDiaCount.text = UserIDDiaCount;
        lb_SpreaderDiaCount.text = SpreaderDiaCount;
        lb_Time.text = time;
    }

}
