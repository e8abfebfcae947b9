/*
 * Drives the club lobby. Awake makes this the static Instance and subscribes to four message
 * names, which Execute routes to handlers, and OnDestroy unsubscribes. Start lists a button per
 * valid game kind and opens the type panel. SetClubPanel is the one place that switches among the
 * ClubPanel objects, and it keeps the back button, club list, bottom widgets, game title and a
 * repeating table request in line with the chosen panel. The selected game is held in the static
 * m_KindID, while club data is read from DataManager after the server replies.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Values match indices into ClubPanel, and OnBtnBackClick steps back by subtracting one, so the
/// order matters.
/// </summary>
public enum ClubPanelNum
{
    ChooseGame,
    ChooseType,
    ClubPlazza,
    FiendPlazza,
}
public class ClubMainManager : MonoBehaviour, DFICommand
{
    /// <summary>
    /// Static, so a kind chosen earlier is still set when the lobby is built again; Start reopens
    /// that game's club list when it is nonzero.
    /// </summary>
    public static ushort m_KindID = 333;

    static ClubMainManager _instance;

    public static ClubMainManager Instance
    {
        get { return _instance; }
    }

    public GameObject GameList;
    public GameObject TableList;
    public GameObject TopList;

    public GameObject[] ClubPanel;//0选择游戏,1选择类型,2俱乐部,3房卡
    public GameObject btn_ClubGame;
    public GameObject btn_FriendGame;
    public GameObject btn_Back;
    public GameObject btn_Reflsh;
    public GameObject btn_JoinClub;
    public GameObject ui_TopPanel;
    public GameObject ui_DiamondPanel;
    public GameObject ui_BottomBtnRule;
    public GameObject ui_BottomWarn;
    public GameObject ui_NoCLubLabel;
    public GameObject ui_GameName;

    public ClubPanelNum m_CurrentPanel;//当前面板


    /// <summary>
    /// Registered in Awake and removed in OnDestroy; Execute handles exactly these four names.
    /// </summary>
    private string[] m_Messages = new string[]{
        "MDM_GP_CLUB_SUB_GP_LIST_CLUB",
        "MDM_GP_CLUB_SUB_GP_SUB_GP_CLUB_BIND",
        "Club_Event_OnClick_Game_Button",
        "Club_Event_Choose_Game_Panel",
    };

    List<tagClubTable> m_TableList = new List<tagClubTable>();

    /// <summary>
    /// When set, Start reopens the club table view; OnClubList clears it when the server has no
    /// clubs for the current kind.
    /// </summary>
    public static tagGameClub m_GameClub;
    void Awake()
    {
        _instance = this;
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }

    void Start()
    {
        for (int i = 0; i < Global.ValidGamesKindID.Count; i++)
        {
            if (DataManager.Instance.listGameKind.ContainsKey(Global.ValidGamesKindID[i]))
            {
                string PrefabName = string.Empty;
                // Kind 333 gets its own button prefab; every other listed kind uses the shared
                // one.
                if (Global.ValidGamesKindID[i] == 333)
                    PrefabName = "WuJingGameButtonItem";
                else
                    PrefabName = "GameButtonItem";
                tagGameKind temp = DataManager.Instance.listGameKind[Global.ValidGamesKindID[i]];
                GameObject go = UIManage.Instance.ShowPrefabs("Prefabs/Club/Panel1/" + PrefabName, GameList);
                go.GetComponent<GameButtonItem>().SetInfo(Utility.GetPlatfromEncodingString(temp.szKindName), temp.wKindID);
            }
        }
        GameList.GetComponent<UIGrid>().Reposition();

        UIEventListener.Get(btn_Back).onClick = OnBtnBackClick;
        UIEventListener.Get(btn_JoinClub).onClick = OnReqJoinClub;



        DownLoadManager.Instance.StartDownLoadOption();
        // SetClubPanel turns the back button on for this panel, so it must run before btn_Back is
        // hidden here.
        if (Global.ServerContral < Define.ClientContral && Define.ChannelID == 1)
        {
            SetClubPanel(ClubPanelNum.ChooseType);
            btn_Back.SetActive(false);
            btn_ClubGame.SetActive(false);
            ui_TopPanel.SetActive(false);
        }
        else if (m_KindID != 0)
        {
            SetClubPanel(ClubPanelNum.ChooseType);
            Debug.LogWarning("退出 选择游戏:kindid = " + m_KindID);
            // The reply arrives as MDM_GP_CLUB_SUB_GP_LIST_CLUB and is handled by OnClubList,
            // which rebuilds the type panel.
            SendUtilsPlatform.SendReqClubList(m_KindID);
            //进入俱乐部
            if (m_GameClub != null)
            {
                GameObject go = UIManage.Instance.ShowPrefabs("Prefabs/Club/ClubTable/ClubTablePlzza", GameObject.Find("MainPanel"));
            }
        }
    }
    void OnGUI()
    {
    }
    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }

    public void Execute(Message message)
    {
        
        // Each Body is unboxed to an exact type, so senders must box a ushort for the game button,
        // a byte array for the bind reply and an int for the panel choice, or the cast throws.
        switch (message.Name)
        {
            case "Club_Event_OnClick_Game_Button":
                OnGameButtonClick((ushort)message.Body);
                break;
            case "MDM_GP_CLUB_SUB_GP_LIST_CLUB":
                OnClubList();
                break;
            case "MDM_GP_CLUB_SUB_GP_SUB_GP_CLUB_BIND":
                CMD_GP_ClubBind bind = new CMD_GP_ClubBind();
                bind.Init((byte[])message.Body);
                OnBindCLub(bind);
                break;
            case "Club_Event_Choose_Game_Panel":
                SetClubPanel((ClubPanelNum)((int)message.Body));
                break;
        }
    }


    void OnGameButtonClick(ushort kindid)
    {
        // Kinds 303 and 334 only show an alert; they change neither the kind nor the club list.
        if (kindid == 303 || kindid == 334)
        {
            UIManage.Instance.ShowAlert(string.Empty,"敬请期待！",true, "确定", null);
            return;
        }
        // OnClubList hides the loading indicator when the reply arrives.
        UIManage.Instance.ShowLoading();
        Debug.LogWarning("选择游戏:kindid = " + kindid);
        m_KindID = kindid;
        SendUtilsPlatform.SendReqClubList(kindid);
    }

    void OnClubList()
    {
        UIManage.Instance.HideLoading();
        // Both branches land on the type panel, whose list SetClubPanel rebuilds from DataManager;
        // the else branch also drops any remembered club.
        if (DataManager.Instance.listGameClub.ContainsKey((int)m_KindID))
        {
            SetClubPanel(ClubPanelNum.ChooseType);
        }
        else
        {
            m_GameClub = null;
            SetClubPanel(ClubPanelNum.ChooseType);
        }
    }

    void OnBindCLub(CMD_GP_ClubBind bind)
    {
        UIManage.Instance.ShowAlert(string.Empty, Utility.GetPlatfromEncodingString(bind.szFailedDescribe), true, "确定", null);
    }
    void OnBtnClubGameClick(GameObject go)
    {
        Debug.LogWarning("选择俱乐部场,请求桌子列表 m_KindID = " + m_KindID);
        SoundManager.Instance.PlayButtonSound();

        if (DataManager.Instance.listGameClub.ContainsKey((int)m_KindID))
        {
           
			
			bool  tempExsit =false;
			// A club counts as usable only when its dwStatus is 1, and one such club is enough to
			// open the table view.
			for (int i = 0; i < DataManager.Instance.listGameClub[(int)m_KindID].Count; i++)
			{
				tagGameClub clubtemp = DataManager.Instance.listGameClub[m_KindID][i];
				if (clubtemp.dwStatus == 1)
				{
					tempExsit = true;
					break;
				}
			}

			if (!tempExsit)
			{
				UIManage.Instance.ShowAlert(string.Empty, "对不起，你现在还没有可用的俱乐部！", true, "确定", null);
				return;
			}
			
			UIManage.Instance.ShowPrefabs("Prefabs/Club/ClubTable/ClubTableView", null);
        }
        else
        {
            // Only kinds 501, 312 and 602 get a game name in the prompt; for any other kind msg
            // stays empty.
            string msg = string.Empty;
            if (m_KindID == 501) msg = "血流";
            if (m_KindID == 312) msg = "晃晃";
            if (m_KindID == 602) msg = "卡五";
            UIManage.Instance.ShowMessageBox(string.Empty, "抱歉,你没有加入 " + msg + " 的任何俱乐部,是否立即申请加入俱乐部", OnReqJoinClub, null);
        }
    }
    void OnBtnFriendGameClick(GameObject go)
    {
        Debug.LogWarning("选择好友场");

    }

    void OnBtnBackClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        // ChooseGame is the first value, so there is nothing to go back to; otherwise ClubPlazza
        // steps back to ChooseType and ChooseType to ChooseGame.
        if (m_CurrentPanel == ClubPanelNum.ChooseGame) return;
        SetClubPanel(m_CurrentPanel - 1);
    }
    void OnReqJoinClub(GameObject go)
    {
        Debug.LogWarning("按下确定");
        // Also used as the message-box confirm callback, so it closes that box before opening the
        // join panel.
        UIManage.Instance.HideMessageBox();
        UIManage.Instance.ShowPrefabs("Prefabs/Club/Panel2/JoinClubPanel", null);
    }

    void SetClubPanel(ClubPanelNum paneltype)
    {
        m_CurrentPanel = paneltype;
        btn_Back.SetActive(paneltype != ClubPanelNum.ChooseGame);

        // Exactly one ClubPanel entry stays active, the one whose index equals the enum value, and
        // SetActive is called only when the state actually changes.
        for (int i = 0; i < ClubPanel.Length; i++)
        {
            bool active = i == (int)paneltype;//除了传入的面板，其他面板都要隐藏
            if (ClubPanel[i].activeSelf != active)
                ClubPanel[i].SetActive(active);
        }

        // The table request repeats every 7 seconds, first after 2, and only while the club plaza
        // is shown; the IsInvoking checks keep repeated calls from stacking schedules.
        if (paneltype == ClubPanelNum.ClubPlazza)
        {
            if (!IsInvoking("SendReqTableList"))
                this.InvokeRepeating("SendReqTableList", 2f, 7f);
        }
        else
        {
            if (IsInvoking("SendReqTableList"))
                this.CancelInvoke("SendReqTableList");
        }

        if (paneltype == ClubPanelNum.ChooseType)
        {
            // The old club items are removed before new ones are added, so the grid shows only the
            // current kind's clubs.
            while (TopList.transform.childCount > 0)
            {
                NGUITools.Destroy(TopList.transform.GetChild(0));
            }
            if (DataManager.Instance.listGameClub.ContainsKey((int)m_KindID))
            {
                ui_NoCLubLabel.SetActive(false);
                Debug.LogWarning("俱乐部Count = " + DataManager.Instance.listGameClub[(int)m_KindID].Count);
                for (int i = 0; i < DataManager.Instance.listGameClub[(int)m_KindID].Count; i++)
                {
                    GameObject obj = UIManage.Instance.ShowPrefabs("Prefabs/Club/Panel2/TopItem", TopList);
                    TopItem item = obj.GetComponent<TopItem>();
                    item.SetInfo(DataManager.Instance.listGameClub[(int)m_KindID][i]);
                }
                TopList.GetComponent<UIGrid>().Reposition();
            }
            else
            {
                ui_NoCLubLabel.SetActive(true);
            }
        }
        // Index 1 is the ChooseType panel, so the rule button and the QunZhu request run each time
        // that panel is opened.
        if (ClubPanel[1].activeSelf)
        {
            ui_BottomBtnRule.SetActive(true);
            RqClubQunZhu();

        }
        else
        {
            ui_BottomBtnRule.SetActive(false);
           
        }
 

        // Index 0 is the game-choice panel: it shows the bottom warning, and every other panel
        // shows the game title instead.
        if (ClubPanel[0].activeSelf)
        {
            ui_GameName.SetActive(false);
            ui_BottomWarn.SetActive(true);

        }
        else
        {
            ui_BottomWarn.SetActive(false);
            ui_GameName.SetActive(true);

            // Only kinds 301, 333 and 300 set the title; any other kind leaves the previous text
            // in place.
            if (m_KindID == 301)
            {
                ui_GameName.GetComponent <UILabel>().text = "三 精";
			
            }
			
			if ( m_KindID == 333)
			{
				 ui_GameName.GetComponent <UILabel>().text = "五 精";
			}

            if (m_KindID == 300)
            {
                ui_GameName.GetComponent<UILabel>().text = "上大人";

            }

        }
    }

    void ReqClubPaiHang()
    {

        string url = Define.Web_server + "/webservice/Clubpaihang.aspx";
        Dictionary<string, string> parames = new Dictionary<string, string>();

        // The request carries no parameters; the reply is handled by ClubPaiHangHttpFinish.
        HttpManage.Instance.Get(url, parames, ClubPaiHangHttpFinish);
    }
    void ClubPaiHangHttpFinish(bool success, string content)
    {
        if (!success)
        {

            return;
        }

        int Count = 0;

        // 解析jason
        JsonData jd = JsonMapper.ToObject(content);
        // Expects a JSON object whose code is an int, with count giving how many entries of arrays
        // to read; each entry's fields are read as strings.
        if ((int)jd["code"] == 0)
        {
            Count = (int)(jd["count"]);
            for (int i = 0; i < Count; i++)
            {
                string num = (string)jd["arrays"][i]["Paiming"];
                string userID = (string)jd["arrays"][i]["userid"];
                string nickName = (string)jd["arrays"][i]["accounts"];
                string iconUrl = (string)jd["arrays"][i]["c_pic"];

            }
        }
    }

    void SendReqTableList()
    {
    }


    void RqClubQunZhu()
    {

        string url = Define.Web_server + "/webservice/ClubcheckQunzhu.aspx";
        Dictionary<string, string> parames = new Dictionary<string, string>();
        // Asks the server about this user and the current kind, using the stored token.
        parames.Add("userid", DataManager.Instance.UserData.userID.ToString());
        parames.Add("kindid", m_KindID.ToString());       
		parames.Add("token",DataManager.Instance.UserData.token);

        HttpManage.Instance.Get(url, parames, ClubQunZhuHttpFinish);
    }
    void ClubQunZhuHttpFinish(bool success, string content)
    {
        Debug.LogWarning("content:" + content);
        if (!success)
        {
            return;
        }

        // 解析jason
        JsonData jd = JsonMapper.ToObject(content);
        if ((int)jd["code"] == 0)
        {
            // On code 0, arrays holds an int: 1 sets QunZhu to 1 and any other value sets 0. A
            // failed request or a nonzero code leaves QunZhu unchanged.
            int iUserType = (int)(jd["arrays"]);

            if (iUserType == 1)
            {
                DataManager.Instance.UserData.QunZhu = 1;
            }
            else
            {
                DataManager.Instance.UserData.QunZhu = 0;
            }
        }
    }
}
