/*
 * Loads the player's match records for one game kind, shows them as a list, then shows how many
 * matches were played yesterday and today. Start requests the records for m_Kind. HttpFinish
 * unpacks each record into parallel arrays indexed by record, and UpsetGrid turns every index into
 * a VsLogItem row. SearchVsLogCount then asks a second service for the daily counts, and this
 * request is sent even if unpacking fails.
 */
using System.Collections;
using System.Collections.Generic;
using HighlightingSystem;
using UnityEngine;
using DG.Tweening;
using LitJson;

public class HuaPaiVsLog : MonoBehaviour
{
    public GameObject grid;

    public GameObject btn_CallPlay;

    /// <summary>
    /// Parallel arrays, all sized to count: index i of each holds one field of record i. The
    /// suffixes 1, 2 and 3 mark the three players' account, score and ID.
    /// </summary>
    private string[] ServerID;
    private string[] RecordData;
    private string[] Account1;
    private string[] Score1;
    private string[] UserID1;
    private string[] url1;
    private string[] code1;
    private string[] Account2;
    private string[] Score2;
    private string[] UserID2;
    private string[] Account3;
    private string[] Score3;
    private string[] UserID3;
    public UILabel lb_VsLogCount;
    private int count;
    /// <summary>
    /// Game kind sent with both requests; it is 301 unless set in the inspector.
    /// </summary>
    public int m_Kind = 301;
    // Use this for initialization
    void Start()
    {
        string url = Define.Web_server + "/webservice/hpdzjlClub.aspx";
        Dictionary<string, string> dir = new Dictionary<string, string>();
        dir.Add("userid", DataManager.Instance.UserData.userID.ToString());
        dir.Add("game", m_Kind.ToString());
        HttpManage.Instance.Get(url, dir, HttpFinish);

        if (btn_CallPlay != null)
        {
            UIEventListener.Get(btn_CallPlay).onClick = CallPlayOnClickevent;
        }
    }

    void HttpFinish(bool sucess, string content)
    {
        Debug.Log(content);
        UIManage.Instance.HideLoading();
        // A failed request ends silently, and in that case the daily counts are not requested
        // either.
        if (sucess == false)
        {
            return;
        }
        JsonData data = JsonMapper.ToObject(content);
        // A non-zero code shows the server message and also skips the count request.
        if ((int)data["code"] != 0)
        {
            UIManage.Instance.ShowAlert(string.Empty, (string)data["msg"], true, "确定");
            return;
        }
        try
        {
            count = (int)data["count"];
            Debug.Log("count=" + count);
            ServerID = new string[count];
            RecordData = new string[count];
            url1 = new string[count];
            code1 = new string[count];
            Account1 = new string[count];
            Score1 = new string[count];
            UserID1 = new string[count];
            Account2 = new string[count];
            Score2 = new string[count];
            UserID2 = new string[count];
            Account3 = new string[count];
            Score3 = new string[count];
            UserID3 = new string[count];
            // Each record carries three players; the first uses the key Accounts while the other
            // two use Accounts1 and Accounts2.
            for (int i = 0; i < count; i++)
            {
                ServerID[i] = (string)data["arrays"][i]["TableID"];
                RecordData[i] = (string)data["arrays"][i]["RecordDate"];
                code1[i] = (string)data["arrays"][i]["RecordID"];
                url1[i] = (string)data["arrays"][i]["RecordUrl"];
                Account1[i] = (string)data["arrays"][i]["Accounts"];
                Score1[i] = (string)data["arrays"][i]["GameScore1"];
                UserID1[i] = (string)data["arrays"][i]["UserID1"];
                Account2[i] = (string)data["arrays"][i]["Accounts1"];
                Score2[i] = (string)data["arrays"][i]["GameScore2"];
                UserID2[i] = (string)data["arrays"][i]["UserID2"];
                Account3[i] = (string)data["arrays"][i]["Accounts2"];
                Score3[i] = (string)data["arrays"][i]["GameScore3"];
                UserID3[i] = (string)data["arrays"][i]["UserID3"];
            }
            Debug.Log("提取信息成功");
            UpsetGrid();
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
        }

        // Runs after the try block, so the counts load even when a record could not be read.
        SearchVsLogCount();
    }

    void UpsetGrid()
    {
        // With no grid assigned, the records are parsed but nothing is shown.
        if (grid != null)
        {
            for (int i = 0; i < count; i++)
            {
                GameObject logItem = Resources.Load("Prefabs/UI/VsLog/VsLogItem") as GameObject;
                logItem = NGUITools.AddChild(grid, logItem);
                VsLogPanelManager vs = logItem.GetComponent<VsLogPanelManager>();
                // Items take untyped lists. Room info is record index, date and table ID; each
                // player list is account, user ID and score, in that order.
                ArrayList roomInfo = new ArrayList();
                roomInfo.Add(i);
                roomInfo.Add(RecordData[i]);
                roomInfo.Add(ServerID[i]);
                ArrayList info1 = new ArrayList();
                info1.Add(Account1[i]);
                info1.Add(UserID1[i]);
                info1.Add(Score1[i]);
                ArrayList info2 = new ArrayList();
                info2.Add(Account2[i]);
                info2.Add(UserID2[i]);
                info2.Add(Score2[i]);
                ArrayList info3 = new ArrayList();
                info3.Add(Account3[i]);
                info3.Add(UserID3[i]);
                info3.Add(Score3[i]);
                vs.SetLogInfo(roomInfo, info1, info2, info3, code1[i], url1[i]);


                // Reposition runs once per added row, so the grid is laid out again after every
                // item.
                grid.GetComponent<UIGrid>().repositionNow = true;
                grid.GetComponent<UIGrid>().Reposition();
            }
        }
    }

    void SearchVsLogCount()
    {
        string todayAndYestoday = System.DateTime.Now.ToString("yyyy-MM-dd");
        string url = Define.Web_server + "/webservice/TodayDZJLHPClub.aspx";
        Dictionary<string, string> dir = new Dictionary<string, string>();
        dir.Add("userid", DataManager.Instance.UserData.userID.ToString());
        dir.Add("kindid", m_Kind.ToString());
        // Asks for both days with a flag, and the response holds one or two entries.
        dir.Add("todayAndYesToday", "1");
        dir.Add("FromToken", DataManager.Instance.UserData.token);
        HttpManage.Instance.Get(url, dir, HttpFinishVsLogCount);
    }

    void HttpFinishVsLogCount(bool success, string content)
    {
        if (success == false)
        {
            return;
        }
        JsonData data = JsonMapper.ToObject(content);
        if ((int)data["code"] == 0)
        {
            int count = (int)data["count"];
            // A single entry covers only one day: its d field tells which, and the other day shows
            // 0. For example, c = 5 with d = todayCount gives 0 for yesterday and 5 for today.
            if (count == 1)
            {
                string dataStr1 = (string)data["arrays"][0]["c"];
                string dataStr2 = (string)data["arrays"][0]["d"];
                if (dataStr2.Equals("todayCount"))
                {
                    lb_VsLogCount.text = "昨日对战：0 局     今日对战：" + dataStr1 + " 局";
                }
                if (dataStr2.Equals("yestodyCount"))
                {
                    lb_VsLogCount.text = "昨日对战：" + dataStr1 + " 局    今日对战：0 局";
                }
            }
            // With two entries, the first is taken as yesterday and the second as today.
            if (count == 2)
            {
                string[] dataStr = new string[2];
                dataStr[0] = (string)data["arrays"][0]["c"];
                dataStr[1] = (string)data["arrays"][1]["c"];
                lb_VsLogCount.text = "昨日对战：" + dataStr[0] + " 局    今日对战：" + dataStr[1] + " 局";
            }
        }
    }

    /// <summary>
    /// Opens the replay prefab under UI Root, with this panel staying open behind it.
    /// </summary>
    void CallPlayOnClickevent(GameObject btn)
    {
        GameObject roomView = Resources.Load("Prefabs/UI/VsLog/CallBackPlay") as GameObject;
        roomView = NGUITools.AddChild(GameObject.Find("UI Root"), roomView);
    }
}
