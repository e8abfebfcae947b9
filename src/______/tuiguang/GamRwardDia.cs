/*
 * Shows the player's referral diamond total and a paged list of reward records. Start requests the
 * total from YaoQingMa.aspx, and its callback fills the label and then requests page 1 of
 * TuiJianjiangliLog.aspx with Jieduan "b". Each page response clears the grid and rebuilds it from
 * GameDiaItem prefabs, five records per page. The arrow buttons and the response handler share
 * curPage and AllPage.
 */
using LitJson;
using UnityEngine;
using System.Collections.Generic;

public class GamRwardDia : MonoBehaviour {

    public GameObject Grid;

    public UILabel lb_RewardDiaCount;

    /// <summary>
    /// 翻页
    /// </summary>
    public UILabel lb_Page;
    public GameObject btn_Left;
    public GameObject btn_Right;

    private string[] ID;
    private string[] UserID;
    private string[] AddTime;
    private string[] SpearID;

    private string[] jiangliuserid;
    private string[] jiangliSpreaderID;

    /// <summary>
    /// The arrow handlers change curPage before the request goes out, and the response handler
    /// reads it back to label the page. AllPage stays 1 until a non-empty page response arrives.
    /// </summary>
    private int curPage = 1;
    private int AllPage = 1;

    void Start () {
        string url = Define.Web_server + "/webservice/YaoQingMa.aspx";
        Dictionary<string, string> parameter = new Dictionary<string, string>();
        parameter.Add("type", "100");
        parameter.Add("userid", DataManager.Instance.UserData.userID.ToString());
        parameter.Add("FromToken",DataManager.Instance.UserData.token);
        HttpManage.Instance.Get(url, parameter, HttpFinish);

        if (btn_Left != null)
        {
            UIEventListener.Get(btn_Left).onClick = LeftOnClickEvent;
        }
        if (btn_Right != null)
        {
            UIEventListener.Get(btn_Right).onClick = RightOnClickEvent;
        }

    }

    void Update () {
	
	}
    private void HttpFinish(bool success, string content)
    {
        if (!success)
        {
            return;
        }
        JsonData data = JsonMapper.ToObject(content);
        // The total is read as a string from arrays. Once this response parses, page 1 is
        // requested whatever its code, but a transport failure stops here.
        if ((int)data["code"] == 0)
        {
            string count = (string)data["arrays"];
            lb_RewardDiaCount.text = count + "颗";
        }
        RequestUserDiaReward(1);
    }

    // 请求用户的钻石记录
    private void RequestUserDiaReward(int page)
    {
        string url = Define.Web_server + "/webservice/TuiJianjiangliLog.aspx";
        Dictionary<string, string> parameter = new Dictionary<string, string>();

        parameter.Add("page",page.ToString());
        parameter.Add("userid", DataManager.Instance.UserData.userID.ToString());
        parameter.Add("type", "2");
        parameter.Add("Jieduan", "b");
         parameter.Add("Token",DataManager.Instance.UserData.token);

        HttpManage.Instance.Get(url, parameter, DiaRewardFinish);
    }

    private void DiaRewardFinish(bool success, string content)
    {
        if (!success)
        {
            return;
        }

        // Old rows are removed before the response is parsed, so an error code or a zero count
        // leaves the grid empty.
        while (Grid.transform.childCount > 0)
        {
            NGUITools.Destroy(Grid.transform.GetChild(0));
        }
        Debug.Log("content:" + content);
        JsonData data = JsonMapper.ToObject(content);
        if ((int)data["code"] == 0)
        {
            int allcount = (int)data["allcount"];
            if (allcount == 0)
            {
                // With no records the handler returns after clearing, leaving the page label and
                // AllPage at their previous values.
                return;
            }
            ID = new string[allcount];
            UserID = new string[allcount];
            AddTime = new string[allcount];
            SpearID = new string[allcount];
            jiangliuserid = new string[allcount];
            jiangliSpreaderID = new string[allcount];

            // AllPage rounds allcount up to whole pages of five: 12 records give 12/5+1 = 3 pages,
            // and 10 give 2.
            if (allcount % 5 == 0)
            {
                AllPage = allcount / 5;
            }
            else
            {
                AllPage = allcount / 5 + 1;
            }

            int count = allcount % 5 == 0 ? 5 : allcount % 5;
            // Only the last page can be short. With 12 records, page 3 shows 12%5 = 2 rows and
            // pages 1 and 2 show 5. Rows are read from arrays at indexes 0 to count-1 on every
            // page, while the local arrays are sized for all records.
            if (curPage == AllPage)
            {
                count = allcount % 5 == 0 ? 5 : allcount % 5;
            }
            else
            {
                count = 5;
            }
            lb_Page.GetComponent<UILabel>().text = curPage.ToString() + " / " + AllPage.ToString();
            for (int i = 0; i < count; i++)
            {
                ID[i] = (string)data["arrays"][i]["id"];
                UserID[i] = (string)data["arrays"][i]["userid"];
                AddTime[i] = (string)data["arrays"][i]["addtime"];
                SpearID[i] = (string)data["arrays"][i]["SpreaderID"];
                jiangliuserid[i] = (string)data["arrays"][i]["jiangliuserid"];
                jiangliSpreaderID[i] = (string)data["arrays"][i]["jiangliSpreaderID"];

                GameObject g = Resources.Load("Prefabs/UI/InviteFriend/GameDiaItem") as GameObject;
                g = NGUITools.AddChild(Grid, g);
                // The row receives the record's userid, SpreaderID, jiangliuserid,
                // jiangliSpreaderID and addtime, in that order.
                g.GetComponent<GameRewardDiaItem>().SetInfo(UserID[i], SpearID[i], jiangliuserid[i],jiangliSpreaderID[i], AddTime[i]);

                Grid.GetComponent<UIGrid>().Reposition();
                Grid.GetComponent<UIGrid>().repositionNow = true;
            }
        }
        else
        {
            UIManage.Instance.ShowAlert(string.Empty, data["msg"].ToString(), true, "确定");
        }
    }

    /// <summary>
    /// The arrow handlers keep curPage within 1..AllPage and request the new page, and the response
    /// handler redraws the grid and the label.
    /// </summary>
    private void LeftOnClickEvent(GameObject btn)
    {
        if (curPage > 1)
        {
            curPage--;
            RequestUserDiaReward(curPage);
        }
    }

    private void RightOnClickEvent(GameObject btn)
    {
        if (curPage < AllPage)
        {
            curPage++;
            RequestUserDiaReward(curPage);
        }
    }

}
