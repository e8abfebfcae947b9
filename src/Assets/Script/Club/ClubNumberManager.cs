/*
 * Shows one page of a club's member list and lets the user leave the club. Start binds the page
 * and exit buttons and requests page 1. Each request is an HTTP GET whose callback, HttpFinish,
 * rebuilds the Grid rows and the page label from the JSON reply. curPage and AllPage are shared by
 * the request, the callback and the paging handlers, which reuse the club id that StartReuqest
 * stores in ClubMemberManager.m_CurrentClubID. Leaving the club goes through a confirmation box
 * before ExitClub sends its request, and ExitClubHttpFinish closes the club panels when the reply
 * reports success.
 */
using UnityEngine;
using System.Collections.Generic;
using Regedit;
using LitJson;
using System.Security.Cryptography;

public class ClubNumberManager : MonoBehaviour {

    public GameObject btn_Before;
    public GameObject btn_After;
    public GameObject btn_ExitClub;
    public GameObject Grid;
    public UILabel lb_Page;
    /// <summary>
    /// curPage is 1-based. AllPage is recomputed from each reply's allcount, at ten members per
    /// page.
    /// </summary>
    private int curPage = 1;
    private int AllPage = 1;

	// Use this for initialization
	void Start () {
        UIEventListener.Get(btn_Before).onClick = BtnBeforeOnClick;
        UIEventListener.Get(btn_After).onClick = BtnAfterOnClick;
       
        // The exit button is optional, so its handler is bound only when one is assigned.
        if (btn_ExitClub != null)
        {
            UIEventListener.Get(btn_ExitClub).onClick = BtnExitClubOnClick;
        }
        StartReuqest(1, ClubMainManager.m_GameClub.dwClubID);
        // This label is a placeholder until the first reply arrives.
        lb_Page.text = "1 / 1";
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void StartReuqest(int Page,uint clubid)
    {
        // Without a club for the current kind id the user only gets an alert, and curPage and the
        // stored club id stay unchanged.
        if(!DataManager.Instance.listGameClub.ContainsKey((int)ClubMainManager.m_KindID))
        {
            UIManage.Instance.ShowAlert(string.Empty, "你还没有俱乐部", true, "确定", null);
            return;
        }

        Debug.LogWarning("ClubMainManager.m_GameClub.dwClubID:"+ClubMainManager.m_GameClub.dwClubID);
        // curPage is set before the reply arrives, so HttpFinish reads the page that was asked
        // for.
        curPage = Page;
        string url = Define.Web_server + "/webservice/mingxiaClubUserid.aspx";
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("page", Page.ToString());
        dict.Add("kindid",ClubMainManager.m_KindID.ToString());
        dict.Add("myid",DataManager.Instance.UserData.userID.ToString());
        dict.Add("clubid", clubid.ToString());
        dict.Add("type", "1");
        dict.Add("token", DataManager.Instance.UserData.token);
        HttpManage.Instance.Get(url, dict, HttpFinish);
        // The paging handlers read this id back, so later pages stay on the same club.
        ClubMemberManager.m_CurrentClubID = ClubMainManager.m_GameClub.dwClubID;
    }

    private void HttpFinish(bool success,string content)
    {
        if(!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "由于网络原因，成员查找失败，请稍候再试！www download fail," + content, true, "确定", null);
        }
        else
        {
            // Old rows are cleared before any owner or member row is added. The loop relies on
            // each destroy detaching child 0 from Grid at once, because a deferred destroy would
            // leave childCount unchanged.
            while(Grid.transform.childCount >0)
            {
                NGUITools.Destroy(Grid.transform.GetChild(0));
            }
            JsonData json = JsonMapper.ToObject(content);
            if((int)json["code"] == 0)
            {
                int allcount = (int)json["allcount"];
                int clubowner = (int)json["Clubowner"];
                string owneraccounts = (string)json["accounts"];
                // Ceiling division by ten: 23 members give 3 pages, and 20 give 2.
                if(allcount % 10 ==0)
                {
                    AllPage = allcount / 10;
                }
                else
                {
                    AllPage = allcount / 10 + 1;
                }
                int maxCount = allcount % 10 == 0 ? 10:allcount % 10;

                // Only the last page may be short. With 23 members, pages 1 and 2 show 10 rows and
                // page 3 shows 3.
                if (curPage == AllPage)
                {
                    maxCount = allcount % 10 == 0 ? 10 : allcount % 10;
                    
                }
                else
                {
                    maxCount = 10;
                }
                lb_Page.text = curPage.ToString() + " / " + AllPage.ToString();
                // The owner row is built from the reply's top-level fields with "1" as its third
                // argument, and it appears only at the top of page 1.
                if (curPage == 1)
                {
                    GameObject go2 = Resources.Load("Prefabs/Club/ClubNumberItem") as GameObject;
                    go2 = NGUITools.AddChild(Grid, go2);
                    go2.GetComponent<ClubNumberItem>().SetClubItemInfo(owneraccounts, clubowner.ToString(), "1");
                }
                // With no members AllPage is 0, so the next-page handler never advances and the
                // label is reset.
                if (allcount == 0)
                {
                    lb_Page.text = "1/1";
                    return;
                }
                else
                {
                    // Rows are read from arrays by position, so the reply must hold at least
                    // maxCount entries.
                    for(int i=0;i<maxCount;i++)
                    {
                        string userid = (string)json["arrays"][i]["userid"];
                        string accounts = (string)json["arrays"][i]["accounts"];
                        string qunzhuid = (string)json["arrays"][i]["Clubowner"];
                        string nulltity = (string)json["arrays"][i]["Nulltity"];
                        // Entries whose Nulltity is "0" are skipped and produce no row.
                        if (nulltity == "0")
                        {
                            continue;
                        }
                        GameObject go = Resources.Load("Prefabs/Club/ClubNumberItem") as GameObject;
                        go = NGUITools.AddChild(Grid, go);
                        go.GetComponent<ClubNumberItem>().SetClubItemInfo(accounts, userid, qunzhuid);
                    }
                    // Reposition lays out the new rows now, and repositionNow asks the grid to lay
                    // them out again on its next update.
                    Grid.GetComponent<UIGrid>().Reposition();
                    Grid.GetComponent<UIGrid>().repositionNow = true;
                }
            }
            else
            {
                // For a nonzero code the server's msg text is shown and no rows are built.
                UIManage.Instance.ShowAlert(string.Empty, json["msg"].ToString(), true, "确定", null);
            }
        }
    }

    void BtnExitClubOnClick(GameObject btn)
    {
        // ExitClub runs only when the user confirms this box.
        UIManage.Instance.ShowMessageBox(string.Empty, "你确定要退出俱乐部吗？", ExitClub, null);
    }

    void ExitClub(GameObject btn)
    {
        string url = Define.Web_server + "/webservice/ClubJoinClubinfo.aspx";
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("userid", DataManager.Instance.UserData.userID.ToString());
        dict.Add("qunzhuID", ClubMainManager.m_GameClub.dwOwnerID.ToString());
        dict.Add("type", "2");
        dict.Add("kindid", ClubMainManager.m_KindID.ToString());
        dict.Add("token", DataManager.Instance.UserData.token);
        HttpManage.Instance.Get(url, dict, ExitClubHttpFinish);
    }

    void ExitClubHttpFinish(bool success,string content)
    {
        Debug.LogWarning("content:"+content);
        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "由于网络原因，退出俱乐部失败，请稍候再试！www download fail," + content, true, "确定", null);
            return;
        }
        JsonData json = JsonMapper.ToObject(content);
        // The closing steps run only for code 0, while the alert below shows msg whatever the
        // code.
        if((int)json["code"] == 0)
        {


            List<int> list = new List<int>(DataManager.Instance.listGameClub.Keys);
            for (int i = 0; i < list.Count; i++ )
            {
                Debug.LogWarning("key:" + list[i]);
            }
            // The club list is requested again and both panels are destroyed only when the club
            // map still holds the kind id.
            if(DataManager.Instance.listGameClub.ContainsKey((int)ClubMainManager.m_KindID))
            {
                SendUtilsPlatform.SendReqClubList(ClubMainManager.m_KindID);
                if (GameObject.Find("ClubNumberPanel(Clone)") != null)
                {
                    NGUITools.Destroy(GameObject.Find("ClubNumberPanel(Clone)"));
                }
                if (GameObject.Find("MyClubListPanel(Clone)") != null)
                {
                    NGUITools.Destroy(GameObject.Find("MyClubListPanel(Clone)"));
                }
            }
        }
        UIManage.Instance.ShowAlert(string.Empty, (string)json["msg"],true, "确定", null);
        // Closes the confirmation box opened by BtnExitClubOnClick.
        NGUITools.Destroy(GameObject.Find("MessageBox(Clone)"));
    }

    void BtnBeforeOnClick(GameObject btn)
    {
        // A request for the previous page is ignored while on page 1.
        if(curPage> 1)
        {
            curPage--;
            StartReuqest(curPage, ClubMemberManager.m_CurrentClubID);
        }
    }

    void BtnAfterOnClick(GameObject btn)
    {
        // A request for the next page is ignored on the last page, and always when AllPage is 0.
        if(curPage < AllPage)
        {
            curPage++;
            StartReuqest(curPage,ClubMemberManager.m_CurrentClubID);
        }
    }
}
