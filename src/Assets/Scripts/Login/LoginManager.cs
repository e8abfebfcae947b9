// 登陆控制
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class LoginManager : MonoBehaviour, DFICommand
{
    public static LoginManager Instance { get { return _instance; } }
    private static LoginManager _instance;
    /// <summary>
    /// These are the message names this object handles in Execute. The same array is registered in
    /// Awake and removed in OnDestroy, so any new name must be added both here and to the switch.
    /// </summary>
    string[] m_Events = new string[] { 
        "Socket_Event_OnConnect_Success",
        "Socket_Event_OnConnect_Fail",
        "MDM_GR_LOGON_SUB_GR_LOGON_ERROR",
        "MDM_GR_LOGON_SUB_GR_LOGON_SUCCESS",
        "WeChat_Login_ConnetctSerevr",
        "Common_Event_Check_VerSion",
        
        
    };

    /// <summary>
    /// UI-Loading面板
    /// </summary>
    public GameObject UI_LoadingPanel;

    public GameObject UI_BtnSwitchRegLogin;

    /// <summary>
    /// 微信登录
    /// </summary>
    public GameObject UI_BtnWechatLogin;

    //
    // 注册
    //

    public GameObject UI_RegPanel;

    public UIInput UI_iptRegUsername;
    public UIInput UI_iptRegPassword;
    public GameObject UI_BtnReg;
    public GameObject btn_UserAgreeMent;


    //
    // 登陆
    //

    public GameObject UI_LoginPanel;

    public UIInput UI_iptLoginUsername;
    public UIInput UI_iptLoginPassword;

    public GameObject UI_BtnLogin;
    public GameObject RegisterPanel;

    private string m_Username;

    public string Username
    {
        get { return m_Username; }
        set { m_Username = value; }
    }

    /// <summary>
    /// Index of the next address to try from the fallback list. It persists across fallback rounds
    /// and wraps to 0 in GetServerIP.
    /// </summary>
    private int m_TryCount;



    private string m_Password;

    public string Password
    {
        get { return m_Password; }
        set { m_Password = value; }
    }

    private bool showedRegPanel;

    private int accountType;

    #region U2D流程

    /// <summary>
    /// Registration happens in Awake, before Start runs CheckLogin, so the
    /// WeChat_Login_ConnetctSerevr message sent from CheckLogin can reach Execute. Each new
    /// instance overwrites _instance.
    /// </summary>
    void Awake()
    {
        MessageEvent.Instance.RegMultiCmd(this, m_Events);
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // The fields are prefilled from stored credentials, or empty strings when nothing was
        // saved.
        UI_iptLoginUsername.value = PlayerPrefs.GetString("username");
        UI_iptLoginPassword.value = PlayerPrefs.GetString("password");

        if (UI_BtnLogin != null)
        {
            UIEventListener.Get(UI_BtnLogin).onClick = OnBtnLoginClick;
        }

        if (UI_BtnSwitchRegLogin != null)
        {
            UIEventListener.Get(UI_BtnSwitchRegLogin).onClick = OnBtnSwitchRegLoginClick;
        }

        if (UI_BtnWechatLogin != null)
        {
            UIEventListener.Get(UI_BtnWechatLogin).onClick = OnWechatClick;
        }

        if (btn_UserAgreeMent != null)
        {
            UIEventListener.Get(btn_UserAgreeMent).onClick = (go) =>
            {
                GameObject userAgreePanel = Resources.Load("Prefabs/UI/Login/UserAgreePanel") as GameObject;
                userAgreePanel = NGUITools.AddChild(GameObject.Find("UI Root"), userAgreePanel);
            };
        }


        // 重置俱乐部变量
        ClubMainManager.m_KindID = 0;
        ClubMainManager.m_GameClub = null;
        CheckLogin();

        // Spawns a star effect one second after start and every 2.5 seconds after that, for as
        // long as this object lives.
        InvokeRepeating("AddStarAnim", 1, 2.5f);
    }

    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Events);
    }

    public void Execute(Message msg)
    {
        switch (msg.Name)
        {
            case "Socket_Event_OnConnect_Success":
                // Every connect or logon outcome cancels the pending ConnectOtherLoginServer
                // fallback scheduled by ConnectLoginServer. The backup address lookup therefore
                // only runs if no reply arrives within 10 seconds.
                if (IsInvoking("ConnectOtherLoginServer"))
                {
                    CancelInvoke("ConnectOtherLoginServer");
                }
                // A successful connection first triggers the version check. The login command
                // itself is sent later, from OnCheckUpdate, when Common_Event_Check_VerSion
                // arrives.
                SendUtilsPlatform.SendCheckUpdate();
                break;

            case "Socket_Event_OnConnect_Fail":
                if (IsInvoking("ConnectOtherLoginServer"))
                {
                    CancelInvoke("ConnectOtherLoginServer");
                }
                OnSocketConncet(false);
                break;

            case "MDM_GR_LOGON_SUB_GR_LOGON_ERROR":
                if (IsInvoking("ConnectOtherLoginServer"))
                {
                    CancelInvoke("ConnectOtherLoginServer");
                }
                // 111 and 110 are the local codes OnLogonResult switches on, for failure and
                // success.
                OnLogonResult(111, (string)msg.Body);
                break;

            case "MDM_GR_LOGON_SUB_GR_LOGON_SUCCESS":
                if (IsInvoking("ConnectOtherLoginServer"))
                {
                    CancelInvoke("ConnectOtherLoginServer");
                }
                OnLogonResult(110, string.Empty);
                break;

            case "WeChat_Login_ConnetctSerevr":
                ConnectLoginServer();
                break;

            case "Common_Event_Check_VerSion":
                OnCheckUpdate();
                break;

            default:
                break;
        }
    }

    #endregion

    #region 登陆业务

    /// <summary>
    /// 登录按钮点击回调
    /// </summary>
    /// <param name="go"></param>
    void OnBtnLoginClick(GameObject go)
    {
        if (string.IsNullOrEmpty(UI_iptLoginUsername.value))
        {
            UIManage.Instance.ShowAlert("错误", "请输入用户名", true, "确定");
            return;
        }

        // The username is stored before the password is checked, so an empty-password attempt
        // still updates m_Username.
        m_Username = UI_iptLoginUsername.value;

        if (string.IsNullOrEmpty(UI_iptLoginPassword.value))
        {
            UIManage.Instance.ShowAlert("错误", "请输入密码", true, "确定");
            return;
        }

        m_Password = UI_iptLoginPassword.value;


        // The loading panel is hidden by a connect failure, a logon error, or OnCheckUpdate when
        // no credentials are set.
        UI_LoadingPanel.SetActive(true);
        // This direct connect does not schedule the 10-second fallback that ConnectLoginServer
        // sets up.
        SocketManage.Instance.ConnectLoginServer();

    }


    void OnSocketConncet(bool success)
    {
        if (!success)
        {
            UIManage.Instance.ShowAlert("提示", "连接登陆服务器失败,请稍后再试或者联系客服", true, "确定");
            UI_LoadingPanel.SetActive(false);
            return;
        }
        SendUtilsPlatform.SendLoginCmd(m_Username, MD5Tool.Encrypt(m_Password).ToString());
    }
    #endregion






    //微信登录界面
    #region

    /// <summary>
    /// 微信登录
    /// </summary>
    /// <param name="go"></param>
    void OnWechatClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        Username = PlayerPrefs.GetString("username");
        Password = PlayerPrefs.GetString("password");
        // Stored credentials are used only once per Global.isExchangeAccount. The first click with
        // both values saved logs in with them and sets the flag. Later clicks go to WeChat login
        // while the flag stays set.
        if (!Global.isExchangeAccount && !string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password))
        {
            Debug.Log("---------通过已有账号登录登录");
            Global.isExchangeAccount = true;
            UI_LoadingPanel.SetActive(true);
            SocketManage.Instance.ConnectLoginServer();
        }
        else
        {
            Debug.Log("---------微信登录");
            Global.wechatLogin = true;
            Wechat.Login();
        }
    }


    /// <summary>
    /// 切换登陆方式回调
    /// </summary>
    /// <param name="button">Button.</param>
    void OnBtnSwitchRegLoginClick(GameObject button)
    {
        // The button label names the other mode, the one a click would switch to.
        showedRegPanel = !showedRegPanel;

        var buttonLabel = button.transform.FindChild("Label").gameObject.GetComponent<UILabel>();


        if (!showedRegPanel)
        {
            UI_LoginPanel.SetActive(true);
            UI_RegPanel.SetActive(false);
            buttonLabel.text = "注册账号";
        }
        else if (showedRegPanel)
        {
            UI_LoginPanel.SetActive(false);
            UI_RegPanel.SetActive(true);
            buttonLabel.text = "账号登陆";
        }
    }


    void CheckLogin()
    { 
        // A surviving LoadScene object is destroyed, the credentials are cleared and the connect
        // message is sent. OnCheckUpdate then finds no credentials and just hides the loading
        // panel.
        if(GameObject.Find("LoadScene") != null)
        {
            Debug.LogWarning("切换账号了");
            NGUITools.Destroy(GameObject.Find("LoadScene"));
            m_Username = string.Empty;
            m_Password = string.Empty;
            MessageEvent.Instance.SendMessage("WeChat_Login_ConnetctSerevr");



        }
        else
        {
            Debug.Log("第一次进入，自动登录");
            AutoLogin();

        }


    
    
    }

    /// <summary>
    /// 自动登陆
    /// </summary>
    void AutoLogin()
    {
        Username = PlayerPrefs.GetString("username");
        Password = PlayerPrefs.GetString("password");
        UI_iptLoginUsername.value = Username;
        UI_iptLoginPassword.value = Password;
        UI_LoadingPanel.SetActive(true);
        ConnectLoginServer();

    
    }
    /// <summary>
    /// 手动链接服务器
    /// </summary>
    void ConnectLoginServer()
    {

        SocketManage.Instance.ConnectLoginServer();
        // If no connect or logon message cancels it within 10 seconds, ConnectOtherLoginServer
        // looks up a backup address.
        Invoke("ConnectOtherLoginServer", 10);


  


    }

    void ConnectOtherLoginServer()
    {
        UIManage.Instance.ShowLoading(10);
        StartCoroutine(GetServerIP());
       


    }

    IEnumerator GetServerIP()
    {

        // The response text is DES-decrypted before use. The result is either one address or
        // several separated by '|'.
        WWW www = new WWW("http://lvs.game.example/357/login.txt");
        yield return www;

        Debug.Log(www.text);

        string dectyip =  galbeto.CryptoHelper.DecryptDes(www.text, "DES_KEY_PLACEHOLDER");

        Debug.Log("解密：" + dectyip);


        string ip = string.Empty;

        if (dectyip.Contains("|"))
        {
            Debug.Log("尝试oss第" + m_TryCount + "个ip");
            string[] ips = dectyip.Split('|');
            // Rotation example with three addresses: successive calls pick index 0, 1 and 2. The
            // first two schedule another attempt after 5 seconds; the third does not. A later
            // round restarts at index 0.
            if (m_TryCount >= ips.Length) m_TryCount = 0;
            ip = ips[m_TryCount++];
            
            if (m_TryCount < ips.Length)
            {
                Invoke("ConnectOtherLoginServer", 5);
            }
        }
        else
        { 
            ip = dectyip;
        }

        Global.LoginIP = ip;

        SocketManage.Instance.ConnectLoginServer();




    }


    #endregion




    /// <summary>
    /// 登陆结果
    /// </summary>
    /// <param name="result"></param>
    /// <param name="msg"></param>
    void OnLogonResult(int result, string msg)
    {

        switch (result)
        {
            case 111:

                Global.wechatLogin = false;


                UI_LoadingPanel.SetActive(false);
                UIManage.Instance.ShowAlert("错误", msg, true, "确定");
                SocketManage.Instance.CloseSoket(SocketCode.LoginSever);
                break;


            case 110:

                // Only a successful logon saves the entered credentials to PlayerPrefs, where
                // AutoLogin and OnWechatClick read them next time; it then loads the Main scene.
                PlayerPrefs.SetString("username", Username);
                PlayerPrefs.SetString("password", Password);
                DataManager.Instance.UserData.username = Username;
                DataManager.Instance.UserData.password = Password;
                Application.LoadLevel("Main");

                break;
        }
    }

    /// <summary>
    /// 检查版本号
    /// </summary>
    void OnCheckUpdate()
    {
        //Global.ServerContral 服务器的工控等级
        //Define.ClientContral 客户端的工控等级
        if (System.Convert.ToInt32(Global.ServerContral) < Define.ClientContral)
        {
        }
        else
        {
            // 由sever_contral控制微信登录显示
            if (Define.ChannelID == 1)
            {

                // WeChat login and the agreement button are shown, and the register panel hidden,
                // only when the server level is at least the client level and ChannelID is 1.
                UI_BtnWechatLogin.SetActive(true);
                RegisterPanel.SetActive(false);
                btn_UserAgreeMent.SetActive(true);
            }
        }
        // Credentials may be typed, stored, or handed over by registration. When present, the
        // login command is sent with the MD5 of the password; without them the loading panel is
        // simply closed.
        if (!string.IsNullOrEmpty(m_Username) && !string.IsNullOrEmpty(m_Password))
        {
            Debug.Log("--1--");
            SendUtilsPlatform.SendLoginCmd(m_Username, MD5Tool.Encrypt(m_Password).ToString());
        }
        else
        {
            Debug.Log("--2--");
            UI_LoadingPanel.SetActive(false);
        }
        // The location lookup is skipped only when the server level is below the client level on
        // channel 1.
        if (System.Convert.ToInt32(Global.ServerContral) < Define.ClientContral && Define.ChannelID == 1)
        {
            return;
        }
        else
        {
            GetUserLocation();
        }
    }
    /// <summary>
    /// 获取用户位置信息
    /// </summary>
    void GetUserLocation()
    {
        // getLocInfo is both stored in LocationHelp.GetUserLocation and passed directly. It only
        // copies the result into Global.UserLocationInfo.
        LocationHelp.GetUserLocation = getLocInfo;
        LocationHelp.Instance.GetLocation(getLocInfo);
    }

    private void getLocInfo(LocationInfo Info)
    {
        Global.UserLocationInfo = Info;
    }


    void AddStarAnim()
    {

        GameObject starAnim = Resources.Load("Prefabs/UI/Login/starAnim") as GameObject;
        // Each star is parented to the WeChat button and placed at a random x in -600..599 and y
        // in -111..110, since Random.Next excludes its upper bound.
        starAnim = NGUITools.AddChild(UI_BtnWechatLogin, starAnim);


        System.Random ran = new System.Random();

        int starX = ran.Next(-600, 600);

        int starY = ran.Next(-111, 111);

        starAnim.transform.localPosition = new Vector3(starX, starY, 0);
    
    }
 
}
