/*
 * Shows a paged list of card top-up records, requested from TrustUserList.aspx with type 4 for the
 * current game kind. Start loads page 1. QunZhuHttpFinish empties the grid, works out the page
 * count from allcount at 10 rows per page, and adds one QunZhuPayItem row per record. The Before
 * and After buttons move curPage within 1..AllPage and request that page again.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 管理群主充卡情况
/// </summary>
public class DayPayManager : MonoBehaviour
{
    public GameObject grid;
    public UILabel lb_Page;

    public GameObject btn_Before;
    public GameObject btn_After;

    private int curPage = 1;
    private int AllPage = 1;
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

        // Starts on page 1 to match the initial curPage.
        ReuestQunZhuList( 1);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    
    //请求群主充卡情况
    private void ReuestQunZhuList(int page)
    {
        string url = Define.Web_server + "/webservice/TrustUserList.aspx";
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("myid", DataManager.Instance.UserData.userID.ToString());
        parameters.Add("type", "4");
        parameters.Add("game", ClubMainManager.m_KindID.ToString());
        parameters.Add("page", page.ToString());
        parameters.Add("token", DataManager.Instance.UserData.token);
        HttpManage.Instance.Get(url, parameters, QunZhuHttpFinish);
    }

    private void QunZhuHttpFinish(bool success, string content)
    {
        if (!success)
        {
            // A failed request leaves the grid and page label as they were.
            return;
        }
        // Runs before the response is parsed, so an error code or an empty result leaves the grid
        // empty. The loop ends only if each Destroy call takes the child out of the grid at once.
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
                // Returns before AllPage or the page label are updated, so both keep their
                // previous values.
                return;
            }
            // Rounds up; for example, allcount 23 gives 3 pages and allcount 20 gives 2.
            if (allcount%10 == 0)
            {
                AllPage = allcount/10;
            }
            else
            {
                AllPage = allcount/10 + 1;
            }
            int num = (allcount%10 == 0 ? 10 : allcount%10);
            // Only the last page shows the remainder; otherwise 10 rows. With allcount 23, pages 1
            // and 2 show 10 rows and page 3 shows 3.
            if (curPage == AllPage)
            {
                num = (allcount%10 == 0 ? 10 : allcount%10);
            }
            else
            {
                num = 10;
            }
            lb_Page.text = curPage + " / " + AllPage;
            // Indexes data["arrays"] up to num, so the reply must hold that many entries for the
            // current page.
            for (int i = 0; i < num; i++)
            {
                string userid = (string)data["arrays"][i]["UserID"];
                string daycount = (string)data["arrays"][i]["daycount"];
                string dauysum = (string)data["arrays"][i]["daysum"];
                string time = (string)data["arrays"][i]["createtime"];

                GameObject item = Resources.Load("Prefabs/Club/ZhuXiOperate/QunZhuPayItem") as GameObject;
                item = NGUITools.AddChild(grid, item);
                QunZhuPayItem script = item.GetComponent<QunZhuPayItem>();
                script.setInfo(userid, daycount, dauysum, time);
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
        // Before stops at page 1; After stops at the AllPage from the last reply.
        if (curPage > 1)
        {
            curPage--;
            ReuestQunZhuList(curPage );
        }
    }
    private void BtnAfterOnClick(GameObject btn)
    {
        if (curPage < AllPage)
        {
            curPage ++;
            ReuestQunZhuList( curPage);
        }
    }
}
