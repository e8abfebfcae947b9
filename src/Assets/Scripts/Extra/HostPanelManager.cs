/*
 * Shows a paged list of host records from a web service, ten rows per page. Search resets to page
 * 1 and the arrow buttons step curPage within 1..allPage. Each of these paths calls StartSearch,
 * which clears the grid, builds the query from the optional ID and date range, and sends it.
 * HostHttpFinish clears the grid again, works out the page count from the server's total, and
 * creates one HostItem prefab per row.
 */
using System.Collections.Generic;
using HighlightingSystem;
using UnityEngine;
using DG.Tweening;
using LitJson;

public class HostPanelManager : MonoBehaviour
{
    public UIInput ipt_ID;
    public UIInput ipt_StartTime;
    public UIInput ipt_EndTime;
    public GameObject btn_Search;
    public GameObject Grid;
    public GameObject btn_Leftpage;
    public GameObject btn_Rightpage;
    public GameObject PageLabel;

    /// <summary>
    /// curPage is the page the arrows step from and the label shows. allPage is recomputed from
    /// each reply and caps forward paging.
    /// </summary>
    private int curPage = 1;
    private int allPage = 1;

    private void Start()
    {
        UIEventListener.Get(btn_Search).onClick = SearchOnClick;
        UIEventListener.Get(btn_Leftpage).onClick = btn_LeftOnClick;
        UIEventListener.Get(btn_Rightpage).onClick = btn_RightOnClick;

        string Year = System.DateTime.Now.Year.ToString();
        string Month = System.DateTime.Now.Month.ToString();
        string Day = System.DateTime.Now.Day.ToString();
        string Today = Year +"-" + Month + "-" + Day;
        string Yestoday = Year + "-" + Month + "-" + Day;
    }

    void SearchOnClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();

        // A new search always starts from the first page.
        curPage = 1;
        StartSearch(curPage);
    }

    /// <summary>
    /// Can be called from outside with any page number, and it does not change curPage itself.
    /// </summary>
    public void StartSearch(int page)
    {
        //销毁可能存在的面板
        while (Grid.transform.childCount > 0)
        {
            NGUITools.Destroy(Grid.transform.GetChild(0));
        }
        string url = Define.Web_server + "/webservice/mingxiaqunzhu.aspx";
        Dictionary<string, string> dir = new Dictionary<string, string>();
        dir.Add("page", page.ToString());
        dir.Add("type", "1");
        dir.Add("myid", DataManager.Instance.UserData.userID.ToString());
        // An empty ID field leaves out userid, so the results are not filtered by user.
        if (!string.IsNullOrEmpty(ipt_ID.value))
        {
            dir.Add("userid", ipt_ID.value);
        }
        // The date filter is sent only when both ends are filled in; if either end is empty, the
        // range is dropped entirely.
        if (!string.IsNullOrEmpty(ipt_StartTime.value) && !string.IsNullOrEmpty(ipt_EndTime.value))
        {
            // Equal start and end dates stop the request after the grid has already been cleared.
            if (ipt_StartTime.value == ipt_EndTime.value)
            {
                UIManage.Instance.ShowAlert(string.Empty, "开始日期和结束日期不能相同！请重新输入", true, "确定");
                return;
            }
            dir.Add("rbeg", ipt_StartTime.value);
            dir.Add("rend", ipt_EndTime.value);
        }
        dir.Add("token", DataManager.Instance.UserData.token);
        HttpManage.Instance.Get(url, dir, HostHttpFinish);
    }

    void HostHttpFinish(bool success, string content)
    {
        //销毁可能存在的面板
        while (Grid.transform.childCount > 0)
        {
            NGUITools.Destroy(Grid.transform.GetChild(0));
        }
        try
        {
            UIManage.Instance.HideLoading();
            JsonData data = JsonMapper.ToObject(content);
            if ((int)data["code"] == 0)
            {

                int count = (int)data["allcount"];
                // Zero results return with the grid empty, leaving the page label and allPage as
                // they were after the previous search.
                if (count == 0)
                {
                    return;
                }
                // Ceiling division by the page size of 10: 23 records give 3 pages and 20 records
                // give 2.
                allPage = count % 10 == 0 ? count / 10 : count / 10 + 1;
                PageLabel.GetComponent<UILabel>().text = curPage + "/" + allPage;
                int size = count % 10 == 0 ? 10 : count % 10;
                // Only the last page can be short. With 23 records, pages 1 and 2 show 10 rows and
                // page 3 shows 3; with 20 records the last page still shows 10.
                if (curPage == allPage)
                {
                    size = count % 10 == 0 ? 10 : count % 10;
                }
                else
                {
                    size = 10;
                }

                // Reads arrays from index 0 whatever the page number, so the rows are treated as
                // belonging to the requested page only.
                for (int i = 0; i < size; i++)
                {
                    string detileStr = (string)data["arrays"][i]["detail"];
                    string timeStr = (string)data["arrays"][i]["paydate"];
                    string payStr = (string)data["arrays"][i]["paymoney"];

                    GameObject goItem = UIManage.Instance.ShowPrefabs("Prefabs/UI/VIP/Hostitem", Grid);
                    goItem.GetComponent<HostItem>().SetInfo(detileStr, timeStr, payStr);
                }
                Grid.GetComponent<UIGrid>().Reposition();
                Grid.GetComponent<UIGrid>().repositionNow = true;
            }
            else
            {
                UIManage.Instance.ShowAlert(string.Empty, (string)data["msg"], true, "确定");
            }
        }
        catch (System.Exception)
        {
            // Any parse or cast failure is logged and swallowed, and rows added before the failure
            // stay in the grid.
            Debug.Log("查询失败");
        }
    }

    void btn_LeftOnClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        // On page 1 nothing happens and no request is sent.
        if (curPage > 1)
        {
            curPage--;
            StartSearch(curPage);
        }
    }

    void btn_RightOnClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        // Stops at allPage as computed from the last reply.
        if (curPage < allPage)
        {
            curPage++;
            StartSearch(curPage);
        }
    }
}
