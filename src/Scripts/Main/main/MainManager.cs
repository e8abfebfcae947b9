/*
 * Drives the main lobby screen. Awake makes this the singleton and registers it for two message
 * names, and Start wires the button handlers, fills the player labels, loads or fetches the head
 * image and sends the startup requests. Server replies come back through Execute, which routes a
 * score return to the diamond label and a face-download-finished event to a head image reload. A
 * repeating timer keeps asking for user info, so the diamond label refreshes through that same
 * reply path. OnDestroy removes the same message list that Awake registered.
 */
using UnityEngine;
using System.Collections;

public class MainManager : MonoBehaviour,DFICommand
{
    public GameObject btnSetting;
    public GameObject btnHelp;
    public GameObject btnAddDia;
    public GameObject btnSys;
    public GameObject ui_ChooseGame;
    public GameObject HeadImg;
    public GameObject uiPlayerName;
    public GameObject uiPlayerID;
    public GameObject uiPlayerDiamond; 
    public AudioClip bgMusic;
    public GameObject DiaObject;

    public GameObject btnRealName;
    public GameObject btnVslog;
    public GameObject btnClub;
    public GameObject btnInvite;

    public GameObject btnShopping;
    
    /// <summary>
    /// Passed to both RegMultiCmd and RemoveMultiCmd; a name is handled only if Execute has a
    /// matching case for it.
    /// </summary>
    private string[] m_Messages = new string[]{"MDM_GP_BANK_SUB_GP_USER_SCORE_RETURN","Common_Event_DownLoadFace_Finish"}; 
    /// <summary>
    /// Only the first instance to wake sets this; a later instance still registers for messages but
    /// is not what Instance returns.
    /// </summary>
    private static MainManager _instance;
    public static MainManager Instance
    {
        get
        {
            return _instance;
        }
    }
    /// <summary>
    /// Path of the locally stored head image, built in Start from the user ID; for user 1001 it is
    /// persistentDataPath + "/head1001.jpg". InitUI and GetHeadByUrl read it, so it must be set
    /// before they run.
    /// </summary>
    public static string HeadPath = string.Empty;
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }
    // Use this for initialization
    void Start()
    {
        if (GotyeManager.Instance != null)
        {
            // If the API does not report 1 (online), logs in with the user ID; otherwise leaves
            // the current room and clears the cache.
            if (GotyeManager.Instance.api.IsOnLine()!=1)
            {
                GotyeManager.Instance.Login(DataManager.Instance.UserData.userID.ToString());
            }
            else
            {
                GotyeManager.Instance.LeaveRoom();
                GotyeManager.Instance.ClearCache();
            }
        }
        HeadPath = Application.persistentDataPath + "/head" + DataManager.Instance.UserData.userID.ToString() + ".jpg";
        //监听按钮点击事件
        if (HeadImg != null)
        {
            // Each handler is bound only when its object is assigned, so an unassigned button is
            // simply left inert.
            UIEventListener.Get(HeadImg).onClick = HeadImgonClick;
        }
        if (btnSetting != null)
        {
            UIEventListener.Get(btnSetting).onClick = OnBtnSettingClick;
        }
        if (btnHelp != null)
        {
            UIEventListener.Get(btnHelp).onClick = OnBtnHelpClick;
        }
        if (btnAddDia != null)
        {
            UIEventListener.Get(btnAddDia).onClick = OnGetDiaClick;
        }
        if (btnSys != null)
        {
            UIEventListener.Get(btnSys).onClick = OnShowSysMes;
        }
        if (btnRealName != null)
        {
            UIEventListener.Get(btnRealName).onClick = btnRealNameOnClick;
        }
        if (btnVslog != null)
        {
            UIEventListener.Get(btnVslog).onClick = OnVslogClick;
        }
        if (btnClub != null)
        {
            UIEventListener.Get(btnClub).onClick = btnClubOnClick;
        }
        if (btnInvite!=null)
        {
            UIEventListener.Get(btnInvite).onClick = btnInviteOnClick;
        }
        if (btnShopping!=null)
        {
            UIEventListener.Get(btnShopping).onClick = btnShoppingOnClick;
        }
        // Must come after HeadPath is set above, because InitUI checks and loads that file.
        InitUI();
        SendUtilsPlatform.SendUserOffline(DataManager.Instance.UserData.userID);
        DataManager.Instance.GameData.UseStatusExit = true;
        // First call after 3 seconds, then every 5 seconds for the life of this component, keeping
        // the diamond count current through OnUserBankInfo.
        InvokeRepeating("StartCheckDiaCount", 3f, 5f);
        SendUtilsPlatform.SendRequestUserInfo();
        SendUtilsPlatform.SendRequestVersionlist();
        SoundManager.Instance.PlayMusic(bgMusic);

        // When the server control value is below the client's and the channel is 1, the invite,
        // club, real-name and log buttons are hidden.
        if (Global.ServerContral < Define.ClientContral && Define.ChannelID == 1)
        {
            btnInvite.SetActive(false);
            btnClub.SetActive(false);
            btnRealName.SetActive(false);
            btnVslog.SetActive(false);
        }

        // One-shot flag: it is cleared right after the panel is shown, so the system message panel
        // opens automatically only once.
        if (Global.isShowSystemM)
        {
            OnShowSysMes(gameObject);
            Global.isShowSystemM = false;
        }

        // Resumes a stored payment, if any, once the lobby is set up.
        CheckIOSPayList();
    }

    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }

    /// <summary>
    /// Called by MessageEvent for the names in m_Messages; any other name is ignored.
    /// </summary>
    public void Execute(Message message)
    { 
        switch (message.Name)
        {
            case "MDM_GP_BANK_SUB_GP_USER_SCORE_RETURN":
                OnUserBankInfo((CMD_GP_UserScore)message.Body);
                break;
            case "Common_Event_DownLoadFace_Finish":
                // The body is the ID of the user whose face download finished.
                EventDownLoadFinish((uint)message.Body);
                break;
            default:
                break;
        }
    } 

    // 初始化显示
    void InitUI()
    {
        uiPlayerName.GetComponent<UILabel>().text = DataManager.Instance.UserData.dtp_user_accounts;
        uiPlayerID.GetComponent<UILabel>().text = "ID:" + DataManager.Instance.UserData.userID.ToString();
        uiPlayerDiamond.GetComponent<UILabel>().text = DataManager.Instance.UserData.Diamond.ToString();

        // Picks the head image source in order. A fresh login with a non-empty head URL downloads
        // from that URL and clears the flag so this happens once; otherwise an existing file at
        // HeadPath is loaded; otherwise a face download starts, and its completion arrives later
        // as Common_Event_DownLoadFace_Finish.
        if (Global.wechatLogin && Global.wechatHeadImgUrl != null && !Global.wechatHeadImgUrl.Equals(string.Empty))
        {
            Global.wechatLogin = false;
            UploadWeiXinHeadImg();
        }
        else if (System.IO.File.Exists(HeadPath))
        {
            StartCoroutine(DownLoadManager.Instance.WaitLoadByID(DataManager.Instance.UserData.userID, HeadImg));
        }
        else
        {
            StartDownLoadFace();
        }
    }

    /// <summary>
    /// 我的资料
    /// </summary>
    void HeadImgonClick(GameObject button)
    {
        // While the game chooser is visible the profile panel is not opened; an alert is shown
        // instead.
        if (ui_ChooseGame.activeSelf)
        {
            UIManage.Instance.ShowAlert(string.Empty, "请你选选择游戏进入", true, "确定", null);
            return;
        }
        SocketManage.Instance.ConnectLoginServer();
        SendUtilsPlatform.SendRequestUserInfo();
        SoundManager.Instance.PlayButtonSound();
        UIManage.Instance.ShowPrefabs("Prefabs/UI/Userinfo/UserPanel", null);
    }

    /// <summary>
    /// 设置按钮点击事件
    /// </summary>
    void OnBtnSettingClick(GameObject button)
    {
        SoundManager.Instance.PlayButtonSound();
        var obj = Resources.Load("Prefabs/UI/Setting/SettingPanel") as GameObject;
        obj = NGUITools.AddChild(GameObject.Find("UI Root"), obj);
    }

    /// <summary>
    /// 帮助按钮点击事件
    /// </summary>
    void OnBtnHelpClick(GameObject button)
    {
        SoundManager.Instance.PlayButtonSound();
        var obj = Resources.Load("Prefabs/UI/help/TeachUserPlayPanel") as GameObject;
        obj = NGUITools.AddChild(GameObject.Find("UI Root"), obj);
    }

    /// <summary>
    /// 实名认证点击事件
    /// </summary>
    void btnRealNameOnClick(GameObject btn)
    {
        SoundManager.Instance.PlayButtonSound();
        var obj = Resources.Load("Prefabs/UI/BodyID/CertificationPanel") as GameObject;
        obj = NGUITools.AddChild(GameObject.Find("UI Root"), obj);
    }

    /// <summary>
    /// vs日志点击事件
    /// </summary>
    void OnVslogClick(GameObject button)
    {
        SoundManager.Instance.PlayButtonSound();
        // Allows only one log manager: if a clone already exists, nothing new is created.
        if (GameObject.Find("VsLogManager(Clone)") != null)
        {
            return;
        }
        var obj = Resources.Load("Prefabs/UI/VsLog/VsLogManager") as GameObject;
        obj = NGUITools.AddChild(GameObject.Find("UI Root"), obj);
    }

    void OnGetDiaClick(GameObject button)
    {
        SoundManager.Instance.PlayButtonSound();
        UIManage.Instance.ShowPrefabs("Prefabs/UI/Shop/ShopPanel", null);
    }

    //系统消息按钮事件
    void OnShowSysMes(GameObject btn)
    {
        SoundManager.Instance.PlayButtonSound();
        // Works as a toggle: an open panel is destroyed, otherwise a new one is added under UI
        // Root.
        if (GameObject.Find("SystemMesagePanel(Clone)") != null)
        {
            NGUITools.Destroy(GameObject.Find("SystemMesagePanel(Clone)"));
            return;
        }
        var obj = Resources.Load("Prefabs/UI/Common/SystemMesagePanel") as GameObject;
        obj = NGUITools.AddChild(GameObject.Find("UI Root"), obj);
    }

    void btnClubOnClick(GameObject btn)
    {
        // Opens one club prefab when listGameClub has no entry for ClubMainManager.m_KindID,
        // otherwise the club list prefab.
        if (!DataManager.Instance.listGameClub.ContainsKey((int)ClubMainManager.m_KindID))
        {
            var obj = Resources.Load("Prefabs/Club/Panel1/MyClubView") as GameObject;
            obj = NGUITools.AddChild(GameObject.Find("UI Root"), obj);
        }
        else
        {
            var obj1 = Resources.Load("Prefabs/Club/MyClubListPanel") as GameObject;
            obj1 = NGUITools.AddChild(GameObject.Find("UI Root"), obj1);
        }

    }

    void btnInviteOnClick(GameObject btn)
    {
        var obj = Resources.Load("Prefabs/UI/Main/Recommend/RecommendPanel") as GameObject;
        obj = NGUITools.AddChild(GameObject.Find("UI Root"), obj);
    }

    void btnShoppingOnClick(GameObject btn)
    {
        UIManage.Instance.ShowPrefabs("Prefabs/UI/Shop/ShopPanel", null);
    }
    #region 头像下载与更新
    void StartDownLoadFace()
    {
        DownLoadManager.Instance.StartDownLoadFace(DataManager.Instance.UserData.FaceUrl, DataManager.Instance.UserData.userID);

    }

    void EventDownLoadFinish(uint userid)
    {
        // Downloads for other users also raise this event, so only the current player's ID reloads
        // the head image.
        if (userid == DataManager.Instance.UserData.userID)
        {
            StartCoroutine(DownLoadManager.Instance.WaitLoadByID(DataManager.Instance.UserData.userID, HeadImg));
        }
    }
    #endregion

    #region 微信登录
    public void UploadWeiXinHeadImg()
    {
        StartCoroutine(GetHeadByUrl(Global.wechatHeadImgUrl));
    }

    IEnumerator GetHeadByUrl(string url)
    {
        // Waits for the download to finish, writes the bytes over HeadPath, then loads the image
        // from that file into HeadImg.
        WWW www = new WWW(url);
        yield return www;

        byte[] tex = www.bytes;
        //保存 下载头像
        System.IO.File.WriteAllBytes(HeadPath, tex);
        StartCoroutine(DownLoadManager.Instance.WaitLoadByID(DataManager.Instance.UserData.userID, HeadImg));
    }
    #endregion
    /// <summary>
    /// Timer callback from InvokeRepeating; reconnects first so the info request has a login server
    /// connection.
    /// </summary>
    void StartCheckDiaCount()
    {
        SocketManage.Instance.ConnectLoginServer();
        SendUtilsPlatform.SendRequestUserInfo();
    }

    void OnUserBankInfo(CMD_GP_UserScore UserScore)
    {
        // The reply's lDiamond is cast to int and stored before the label is refreshed.
        DataManager.Instance.UserData.Diamond = (int)UserScore.lDiamond;
        uiPlayerDiamond.GetComponent<UILabel>().text = DataManager.Instance.UserData.Diamond.ToString();
    }

    void CheckIOSPayList()
    {
        // A missing key reads as 0, so nothing is resumed. A positive index selects the stored
        // JSON, e.g. 3 reads "PayMsg3", and that JSON is passed to StartPay.
        int index = PlayerPrefs.GetInt("EndStartIndex");
        if (index>0)
        {
            string key = "PayMsg" + index;
            string jsondata = PlayerPrefs.GetString(key);
            UnityIOSBridge.Instance.StartPay(jsondata);
        }
    }
}
