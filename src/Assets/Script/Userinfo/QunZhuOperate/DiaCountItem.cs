/*
 * Looks up another player by the ID typed into sUserID. One button asks Accounts.aspx for that
 * player's diamond count, the other asks TodayDZJLHP.aspx for their room-opening count, and both
 * replies are shown in an alert. Each click checks for an empty ID before sending.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
public class DiaCountItem : MonoBehaviour {
    public UIInput sUserID;
    public GameObject btn_Search;
    public GameObject btn_RoundSearch;
	// Use this for initialization
	void Start () {
        if (btn_Search != null)
        {
            UIEventListener.Get(btn_Search).onClick = SearchEvent;
        }
        if (btn_RoundSearch != null)
        {
            UIEventListener.Get(btn_RoundSearch).onClick = RoundSearchOnClickEvent;
        }
    }

    // Update is called once per frame
    void Update () {
	
	}

    private void SearchEvent(GameObject btn)
    {
        SoundManager.Instance.PlayButtonSound();
        if (sUserID.value == string.Empty||sUserID.value==null)
        {
            UIManage.Instance.ShowAlert(string.Empty,"用户ID不能为空！",true,"确定");
            return;
        }
        string UserID = sUserID.value;
        Debug.Log("需要查找的用户ID："+UserID);
        RequestUserDisCount(UserID);

    }
    /// <summary>
    /// Takes the ID as typed, without turning it into a number.
    /// </summary>
    private void RequestUserDisCount(string uID)
    {
        string url = Define.Web_server + "/webservice/Accounts.aspx";
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("userid",uID);
        // The request carries only the queried ID and DiamondHP=1.
        param.Add("DiamondHP", "1");
        HttpManage.Instance.Get(url, param, DiaCountHttpFinish);
    }

    private void DiaCountHttpFinish(bool success, string content)
    {
        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty,"查询失败，请稍候再试！",true,"确定");
            return;
        }
        JsonData jd = JsonMapper.ToObject(content);
        // On code 0 the count arrives as a string in msg; any other code shows msg as the error
        // text.
        if ((int)jd["code"] == 0)
        {
            string Diamond = (string)jd["msg"];
            UIManage.Instance.ShowAlert(string.Empty, "该玩家的钻石数量为："+Diamond, true, "确定");
        }
        else
        {
            UIManage.Instance.ShowAlert(string.Empty, (string)jd["msg"],true, "确定"); 
        }
    }

    private void RoundSearchOnClickEvent(GameObject btn)
    {
        SoundManager.Instance.PlayButtonSound();
        if (sUserID.value == string.Empty || sUserID.value == null)
        {
            UIManage.Instance.ShowAlert(string.Empty, "用户ID不能为空！", true, "确定");
            return;
        }
        string UserID = sUserID.value;
        Debug.Log("需要查找的用户ID：" + UserID);

        string url = Define.Web_server + "/webservice/TodayDZJLHP.aspx";
        Dictionary<string, string> param = new Dictionary<string, string>();
        // Here userid is the logged-in player and chaUserid is the player being queried, with the
        // caller's token in FromToken.
        param.Add("userid", DataManager.Instance.UserData.userID.ToString());
        param.Add("type", "xueliu");
        param.Add("chaUserid", sUserID.value);
        param.Add("FromToken", DataManager.Instance.UserData.token);
        HttpManage.Instance.Get(url,param,KaifangHttpFinish);
    }

    private void KaifangHttpFinish(bool success, string content)
    {
        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "由于网络原因，查找失败，请稍候再试！ www doanload fail " + content, true, "确定");
            return;
        }
        JsonData jd = JsonMapper.ToObject(content);
        // Codes 0 and -2 both count as a result, and arrays is read as a single integer rather
        // than a list.
        if ((int)jd["code"] == 0|| (int)jd["code"] == -2)
        {
            UIManage.Instance.ShowAlert(string.Empty, "该玩家的开房次数为：" + (int)jd["arrays"], true, "确定");
        }else
        {
            UIManage.Instance.ShowAlert(string.Empty, jd["msg"].ToString(), true, "确定");
        }
    }
}
