/*
 * Takes a user ID typed into ui_ID and, depending on m_Type, sends one of four HTTP GET requests
 * to web services under Define.Web_server: a player's diamond count (1), a club member search (2),
 * a name lookup followed by a removal request (3), or a player's pay log (4). Each request goes
 * through HttpManage.Instance.Get with its own callback. Each callback parses the reply with
 * LitJson, treats code 0 as success and otherwise shows msg in an alert. m_Type has to be set
 * through SetType or the inspector before OK is pressed, because any other value sends nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ClubZhuXiOperate : MonoBehaviour
{
    public GameObject btn_OK;
    public GameObject btn_Exit;
    public UIInput ui_ID;
    /// <summary>
    /// Selects the request that OK sends: 1 diamond count, 2 member search, 3 name lookup and then
    /// removal, 4 pay log.
    /// </summary>
    public int m_Type;
    // Use this for initialization
    void Start()
    {
        // The buttons are optional; an unassigned one simply gets no click handler.
        if (btn_OK != null)
        {
            UIEventListener.Get(btn_OK).onClick = BtnOKOnClick;
        }

        if (btn_Exit != null)
        {
            UIEventListener.Get(btn_Exit).onClick = BtnExitOnClick;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void BtnExitOnClick(GameObject btn)
    {
        UIManage.Instance.HidePrefabs(gameObject);
    }

    private void BtnOKOnClick(GameObject btn)
    {
        // An empty ID stops here, before any request is built.
        if (string.IsNullOrEmpty(ui_ID.value))
        {
            UIManage.Instance.ShowAlert(string.Empty, "用户ID不能为空", true, "确定", null);
            return;
        }
        // These are separate ifs, but only one can match because m_Type holds a single value.
        if (m_Type == 1)
        {
            StartSearchDiamond(ui_ID.value);
        }
        if (m_Type == 2)
        {
            StartSearchMember(ui_ID.value);
        }
        if (m_Type == 3)
        {
            // This uses the same Accounts.aspx as StartSearchDiamond but leaves out DiamondCardHP,
            // and NameHttpFinish reads the reply's msg as the player's name.
            string url = Define.Web_server + "/webservice/Accounts.aspx";
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("userid", ui_ID.value);
            HttpManage.Instance.Get(url, data, NameHttpFinish);
        }
        if (m_Type == 4)
        {
            StartFindPayLog(1, ui_ID.value);
        }
    }

    void StartSearchDiamond(string userid)
    {
        string url = Define.Web_server + "/webservice/Accounts.aspx";
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("userid", userid);
        data.Add("DiamondCardHP","1");
        HttpManage.Instance.Get(url, data, DiaCountHttpFinish);
    }

    /// <summary>
    /// On a network failure the alert includes the raw content and the panel stays open. Once a
    /// reply is parsed, the panel is destroyed after the alert whether code was 0 or not.
    /// </summary>
    void DiaCountHttpFinish(bool success, string content)
    {
        if (!success)
        {            
            UIManage.Instance.ShowAlert(string.Empty, "查询失败，请稍候再试！" + content, true, "确定", null);
            return;
        }
        JsonData node = LitJson.JsonMapper.ToObject(content);
        // The reply must be JSON with a numeric code field, because that field is cast straight to
        // int.
        if ((int)node["code"] == 0)
        {
            string diaCount = (string)node["msg"];
            UIManage.Instance.ShowAlert(string.Empty, "该玩家的钻石数量为：" + diaCount, true, "确定", null);
        }
        else
        {
            UIManage.Instance.ShowAlert(string.Empty, (string)node["msg"], true, "确定", null);
        }
        NGUITools.Destroy(gameObject);
    }

    /// <summary>
    /// Asks for page 1 of a type 1 search within the current club. ClubMainManager.m_GameClub is
    /// dereferenced here, so it must be set when this runs.
    /// </summary>
    void StartSearchMember(string userid)
    {
        string url = Define.Web_server + "/webservice/mingxiaClubUserid.aspx";
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("page", "1");
        data.Add("kindid", ClubMainManager.m_KindID.ToString());
        data.Add("myid", DataManager.Instance.UserData.userID.ToString());
        data.Add("type", "1");
        data.Add("userid", userid);
        data.Add("clubid", ClubMainManager.m_GameClub.dwClubID.ToString());
        data.Add("token", DataManager.Instance.UserData.token);
        HttpManage.Instance.Get(url, data, HttpFinish);
    }

    void HttpFinish(bool success, string content)
    {
        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "由于网络原因，成员查找失败，请稍候再试！www download fail," + content, true, "确定", null);
            return;
        }
        JsonData node = LitJson.JsonMapper.ToObject(content);

        if ((int)node["code"] == 0)
        {
            // Only the first entry of arrays is read, so a code 0 reply must hold at least one
            // member.
            string m_userid = (string)node["arrays"][0]["userid"];//用户ID
            string m_name = (string)node["arrays"][0]["accounts"];//昵称
            string m_qunzhu = (string)node["arrays"][0]["qunzhu"];//1:亲友圈群主 2：亲友圈管理员 3：一般成员
            string m_Nulltity = (string)node["arrays"][0]["Nulltity"];

            // The list grid is located by its path inside a cloned ClubNumberPanel. If that panel
            // is not open, the result is dropped silently and this panel stays open.
            GameObject conten = GameObject.Find("ClubNumberPanel(Clone)/ClubContent/Scroll View/Grid");
            if(conten==null)
            {
                return;
            }
            // The loop ends only when childCount reaches zero, so each Destroy call has to detach
            // the child from Grid at once.
            while (conten.transform.childCount != 0)
            {
                NGUITools.Destroy(conten.transform.GetChild(0));
            }
            // After the grid is emptied it holds exactly one new ClubNumberItem, the member that
            // was found.
            GameObject itemPrefab = Resources.Load("Prefabs/Club/ClubNumberItem") as GameObject;
            itemPrefab = NGUITools.AddChild(conten, itemPrefab);
            itemPrefab.GetComponent<ClubNumberItem>().SetClubItemInfo(m_name, m_userid, m_qunzhu);
            // The open operate panel is closed by looking it up by its clone name, not through
            // gameObject.
            if (GameObject.Find("ClubZhuXiOperate(Clone)") != null)
            {
                NGUITools.Destroy(GameObject.Find("ClubZhuXiOperate(Clone)"));
            }
        }
        else
        {
            UIManage.Instance.ShowAlert(string.Empty, (string)node["msg"], true, "确定", null);
        }
    }

    void NameHttpFinish(bool success, string content)
    {
        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "查询失败，请稍候再试！" + content, true, "确定", null);
            return;
        }
        JsonData node = LitJson.JsonMapper.ToObject(content);
        if ((int)node["code"] == 0)
        {
            string name = (string)node["msg"];
            // Removal goes ahead only through the confirm box's OK, which calls DeleteItem.
            UIManage.Instance.ShowMessageBox(string.Empty, "你确认要移除：" + name + "吗？", DeleteItem, null);
        }
        else
        {
            UIManage.Instance.ShowAlert(string.Empty, (string)node["msg"], true, "确定", null);
        }
    }

    /// <summary>
    /// ui_ID is read again at confirm time, so the removed ID is whatever the field holds at that
    /// moment.
    /// </summary>
    void DeleteItem(GameObject btn)
    {
        StartDeleteMember(ui_ID.value);
    }


    /// <summary>
    /// This posts to the same endpoint as the member search, with ShenHeAndTuichu set to 2 and no
    /// clubid or page.
    /// </summary>
    void StartDeleteMember(string userid)
    {
        string url = Define.Web_server + "/webservice/mingxiaClubUserid.aspx";
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("myid", DataManager.Instance.UserData.userID.ToString());
        data.Add("kindid", ClubMainManager.m_KindID.ToString());
        data.Add("ShenHeAndTuichu", "2");
        data.Add("userid", userid);
        data.Add("token", DataManager.Instance.UserData.token);
        HttpManage.Instance.Get(url, data, DeleteMemberHttpFinish);
    }


    /// <summary>
    /// On code 0 the member list is refreshed through ClubNumberManager.StartReuqest(1, current
    /// club ID). In every parsed case, msg is then alerted and both the message box and this panel
    /// are closed.
    /// </summary>
    void DeleteMemberHttpFinish(bool success, string content)
    {
        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "由于网络原因，移除玩家失败，请稍候再试！www download fail," + content, true, "确定", null);
            return;
        }
        JsonData node = LitJson.JsonMapper.ToObject(content);
        if ((int)node["code"] == 0)
        {
            GameObject gameball = GameObject.Find("ClubContent");
            if (gameball != null)
            {
                gameball.GetComponent<ClubNumberManager>().StartReuqest(1, ClubMemberManager.m_CurrentClubID);
            }
            NGUITools.Destroy(GameObject.Find("MessageBox(Clone)"));
            
        }
        // ToString is used here, so msg is shown even if it is not a JSON string.
        UIManage.Instance.ShowAlert(string.Empty, node["msg"].ToString(), true, "确定", null);
        NGUITools.Destroy(GameObject.Find("MessageBox(Clone)"));
        NGUITools.Destroy(gameObject);
    }
    /// <summary>
    /// page is passed through as text, and BtnOKOnClick always asks for page 1.
    /// </summary>
    void StartFindPayLog(int page, string userid)
    {
        string url = Define.Web_server + "/webservice/TrustUserList.aspx";
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("myid", DataManager.Instance.UserData.userID.ToString());
        data.Add("type", "1");
        data.Add("game", ClubMainManager.m_KindID.ToString());
        data.Add("page", page.ToString());
        data.Add("userid", userid);
        data.Add("token", DataManager.Instance.UserData.token);
        HttpManage.Instance.Get(url, data, AUserPayLogHttpFinish);
    }

    void AUserPayLogHttpFinish(bool success, string content)
    {
        Debug.LogWarning("AUserPayLogHttpFinish:" + content);
        // On failure this returns with no alert and leaves the panel open.
        if (!success)
        {
            return;
        }
        JsonData node = LitJson.JsonMapper.ToObject(content);
        if ((int)node["code"] == 0)
        {
            string m_userid = (string)node["arrays"][0]["userid"];//用户ID
            string m_name = (string)node["arrays"][0]["accounts"];//昵称
            string cishu = (string)node["arrays"][0]["cishu"];//承诺局数
            string Yestodayxiaohao = (string)node["arrays"][0]["yesToday"];
            string Todayxiaohao = (string)node["arrays"][0]["today"];
            string yestodaywin = (string)node["arrays"][0]["yesTodaywin"];
            string todaywin = (string)node["arrays"][0]["todaywin"];
            // The argument order has today's win before yesterday's win, unlike the order in which
            // the fields are read above.
            XiaoHaoChnegYuanManager.Instance.SearchUserCallBack(m_name, m_userid, cishu, Yestodayxiaohao, Todayxiaohao, todaywin, yestodaywin);
        }
        else
        {
            UIManage.Instance.ShowAlert(string.Empty, (string)node["msg"], true, "确定", null);
        }
        NGUITools.Destroy(gameObject);
    }
    public void SetType(int type)
    {
        m_Type = type;
    }
}
