/*
 * Shows one page of a user list fetched from the web server. SearchUser sends the page number with
 * the player's ID and token. HttpFinish clears the grid, works out the page count from allcount at
 * ten users per page, and adds one UserItem per entry. The left and right buttons step curPage
 * within 1..AllPage and request that page again, so curPage must match the page last requested.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
public class HostUserManager : MonoBehaviour {
    public GameObject Grid;
    public GameObject btn_Left;
    public GameObject btn_Right;
    public GameObject Page;
    /// <summary>
    /// Paging state read by HttpFinish; AllPage changes only on a reply with code 0 and a nonzero
    /// allcount.
    /// </summary>
    private int curPage = 1;
    private int AllPage = 1;
	// Use this for initialization
	void Start () {
        if (btn_Left!=null)
        {
            UIEventListener.Get(btn_Left).onClick = LeftOnClickEvent;
        }
        if (btn_Right != null)
        {
            UIEventListener.Get(btn_Right).onClick = RightOnClickEvent;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SearchUser(int Page)
    {
        string url =Define.Web_server + "/webservice/mingxiaUserid.aspx";
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("page",Page.ToString());
        param.Add("game", "HP");
        param.Add("myid", DataManager.Instance.UserData.userID.ToString());
        param.Add("token",DataManager.Instance.UserData.token);
        HttpManage.Instance.Get(url, param, HttpFinish);
    }

    private void HttpFinish(bool success, string content)
    {
        if(!success)
        {
            UIManage.Instance.ShowAlert(string.Empty,"由于网络原因，成员查找失败，请稍候再试！www download fail," + content, true, "确定");
            return;
        }
        // The grid is emptied before the reply code is checked, so an error reply also leaves it
        // empty.
        while (Grid.transform.childCount > 0)
        {
            NGUITools.Destroy(Grid.transform.GetChild(0));
        }

        JsonData jd = JsonMapper.ToObject(content);
        if((int)jd["code"]==0)
        {
            int All = (int)jd["allcount"];
            // With no users the grid stays empty and the page label keeps its old text.
            if (All == 0)
            {
                return;
            }
            // Rounds up: allcount 23 gives 3 pages, and 30 also gives 3.
            if (All % (10) == 0)
            {
                AllPage = All / (10);
                
            }
            else
            {
                 AllPage = All / (10) + 1;
                
            }
            int num = All%10 == 0 ? 10 : All % 10;
            // Only the last page can be short: with 23 users page 3 lists 3 entries, and pages 1
            // and 2 list 10.
            if (curPage == AllPage)
            {
                num = All % 10 == 0 ? 10 : All % 10;
            }else
            {
                num = 10;
            }
            Page.GetComponent<UILabel>().text = curPage.ToString() + " / " + AllPage.ToString();
            for (int i = 0; i < num;i++ )
            {
                string userID = (string)jd["arrays"][i]["userid"];
                string name = (string)jd["arrays"][i]["accounts"];
                GameObject obj = Resources.Load("Prefabs/UI/VIP/UserItem") as GameObject;
                obj = NGUITools.AddChild(Grid, obj);
                obj.GetComponent<UserItem>().SetInfo(name, userID);
                // Reposition runs after each added item, and repositionNow asks the grid to lay
                // out again.
                Grid.GetComponent<UIGrid>().Reposition();
                Grid.GetComponent<UIGrid>().repositionNow = true;
            }
        
        }
        else
        {
            UIManage.Instance.ShowAlert(string.Empty, jd["msg"].ToString(), true, "确定");
        }
    }

    /// <summary>
    /// 上一页
    /// </summary>
    /// <param name="btn"></param>
    private void LeftOnClickEvent(GameObject btn)
    {
        if(curPage>1)
        {
            curPage--;
            SearchUser(curPage);
        }
    }

    /// <summary>
    /// 下一页
    /// </summary>
    /// <param name="btn"></param>
    private void RightOnClickEvent(GameObject btn)
    {
        if(curPage < AllPage)
        {
            curPage++;
            SearchUser(curPage);
        }
    }
}
