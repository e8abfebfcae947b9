/*
 * Shows a paged list of members' diamond use, requested from TrustUserList.aspx with type 1, using
 * the same 10-per-page scheme as the top-up list. A search button opens ClubZhuXiOperate in mode
 * 4. SearchUserCallBack then replaces the grid with one XiaoHaoItem row. A static Instance, set in
 * Awake, exposes the latest panel to other components.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 管理会员消耗钻石情况（有权限的）
/// </summary>
public class XiaoHaoChnegYuanManager : MonoBehaviour
{
    public GameObject grid;
    public UILabel lb_Page;

    public GameObject btn_Before;
    public GameObject btn_After;

    public GameObject btn_SearchUser;

    private int curPage = 1;
    private int AllPage = 1;

    /// <summary>
    /// Set in Awake, so the most recently awakened panel is the one Instance returns.
    /// </summary>
    private static XiaoHaoChnegYuanManager _instance = null;

    public static XiaoHaoChnegYuanManager Instance
    {
        get { return _instance; }
    }
    void Awake()
    {
        _instance = this;
    }

	// Use this for initialization
	void Start ()
	{
	    if (btn_Before != null)
	    {
	        UIEventListener.Get(btn_Before).onClick = BtnBeforeOnClick;
	    }
        if (btn_After != null)
	    {
	        UIEventListener.Get(btn_After).onClick = BtnAfterOnClick;
	    }
	    if (btn_SearchUser != null)
	    {
	        UIEventListener.Get(btn_SearchUser).onClick = BtnSearchUserOnClick;
	    }
    
        RequestXiaoHaoList(1);
	}

	// Update is called once per frame
	void Update ()
	{
	}
	
    //消耗钻石请求
    public void RequestXiaoHaoList(int page)
    {
        // Public so other code can reload a page. It uses the same endpoint as the top-up list,
        // but with type "1".
        string url = Define.Web_server + "/webservice/TrustUserList.aspx";
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("myid", DataManager.Instance.UserData.userID.ToString());
        parameters.Add("type", "1");
        parameters.Add("game", ClubMainManager.m_KindID.ToString());
        parameters.Add("page", page.ToString());
        parameters.Add("token", DataManager.Instance.UserData.token);
        HttpManage.Instance.Get(url, parameters, XinRenHttpFinish);
    }

    private void XinRenHttpFinish(bool success, string content)
    {
        if (!success)
        {
            return;
        }
        // Runs before parsing, so an error code or an empty result leaves the grid empty. The loop
        // relies on each Destroy call taking the child out of the grid at once.
        while (grid.transform.childCount > 0)
        {
            NGUITools.Destroy(grid.transform.GetChild(0));
        }

        JsonData data = JsonMapper.ToObject(content);
        if ((int)data["code"] == 0)
        {
            int allcount = (int)data["allcount"];
            if (allcount == 0)
            {
                return;
            }
            // Rounds up; for example, allcount 40 gives 4 pages with 10 rows on the last page, and
            // allcount 41 gives 5 pages with 1 row on the last.
            if (allcount%10 == 0)
            {
                AllPage = allcount/10;
            }
            else
            {
                AllPage = allcount/10 + 1;
            }
            int num = (allcount%10 == 0 ? 10 : allcount%10);
            if (curPage == AllPage)
            {
                num = (allcount%10 == 0 ? 10 : allcount%10);
            }
            else
            {
                num = 10;
            }
            lb_Page.text = curPage + " / " + AllPage;
            // Reads data["arrays"] up to num, so the reply must hold that many entries for the
            // current page.
            for (int i = 0; i < num; i++)
            {
                string userid = (string)data["arrays"][i]["userid"];
                string accout = (string)data["arrays"][i]["accounts"];
                string cishu = (string)data["arrays"][i]["cishu"];
                string yestoday = (string)data["arrays"][i]["yesToday"];
                string today = (string)data["arrays"][i]["today"];
                string todaywin = (string)data["arrays"][i]["todaywin"];
                string yestodaywin = (string)data["arrays"][i]["yesTodaywin"];
                GameObject item = Resources.Load("Prefabs/Club/ZhuXiOperate/XiaoHaoItem") as GameObject;
                item = NGUITools.AddChild(grid, item);
                XiaoHaoItem script = item.GetComponent<XiaoHaoItem>();
                // accounts goes first because XiaoHaoItem.SetInfo takes the name before the ID.
                script.SetInfo(accout, userid, cishu, yestoday, today, todaywin, yestodaywin);
            }
            grid.GetComponent<UIGrid>().Reposition();
            grid.GetComponent<UIGrid>().repositionNow = true;
        }
        else
        {
            UIManage.Instance.ShowAlert(string.Empty, (string)data["msg"], true, "确定");
        }
    }

    private void BtnBeforeOnClick(GameObject btn)
    {
        if (curPage > 1)
        {
            curPage--;
            RequestXiaoHaoList(curPage );
        }
    }
    private void BtnAfterOnClick(GameObject btn)
    {
        // After stops at the AllPage from the last list reply.
        if (curPage < AllPage)
        {
            curPage ++;
            RequestXiaoHaoList( curPage);
        }
    }

    private void BtnSearchUserOnClick(GameObject btn)
    {
        // The search panel is added under the object named "UI Root" and set to mode 4.
        GameObject prefab = Resources.Load("Prefabs/Club/ZhuXiOperate/ClubZhuXiOperate") as GameObject;
        prefab = NGUITools.AddChild(GameObject.Find("UI Root"), prefab);
        ClubZhuXiOperate script = prefab.GetComponent<ClubZhuXiOperate>();
        script.SetType(4);
    }

    /// <summary>
    /// Replaces the grid with a single row. curPage, AllPage and the page label are left as they
    /// were, so Before and After go back to list pages. No Reposition call is made here.
    /// </summary>
    public void SearchUserCallBack(string userid, string account, string cishu, string yestodaycount, string todaycount, string todaywin, string yestodaywin)
    {
        while (grid.transform.childCount != 0)
        {
            NGUITools.Destroy(grid.transform.GetChild(0));
        }
        GameObject item = Resources.Load("Prefabs/Club/ZhuXiOperate/XiaoHaoItem") as GameObject;
        item = NGUITools.AddChild(grid, item);
        XiaoHaoItem script = item.GetComponent<XiaoHaoItem>();
        script.SetInfo(account, userid, cishu, yestodaycount, todaycount, todaywin, yestodaywin);
    }
}
