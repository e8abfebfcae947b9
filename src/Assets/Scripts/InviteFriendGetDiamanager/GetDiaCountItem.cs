/*
 * Fills one row of a diamond-reward list: SetInfo copies five caller-supplied strings into the
 * row's labels with no parsing or formatting.
 */
using UnityEngine;

public class GetDiaCountItem : MonoBehaviour {

    public UILabel lb_TuiJianID;
    public UILabel lb_UserID;

    public UILabel lb_SpreaderDiaCount;
    public UILabel lb_UserIDDiaCount;

    public UILabel lb_time;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// The third argument goes to lb_UserIDDiaCount and the fourth to lb_SpreaderDiaCount, so the
    /// argument order does not follow the order in which the labels are declared.
    /// </summary>
    public void SetInfo(string userID,string tuijianID,string jiangliuserID,string jianglispreaderID,string time)
    { 
        
        lb_UserID.text = userID;
        lb_TuiJianID.text = tuijianID;
        lb_SpreaderDiaCount.text = jianglispreaderID;
        lb_UserIDDiaCount.text = jiangliuserID;
        lb_time.text = time;

    }



}
