/*
 * Starts the app. Start applies device and frame settings and creates the dispatcher and frame
 * object. Only if an object named Manager exists does it run InitManager, which adds the shared
 * manager components to this persistent object. After one end-of-frame wait, it registers its
 * messages and sends Init_End to itself, which activates the login manager. A version-control
 * message then stores server settings and opens a forced-update panel, a prompt panel or the
 * normal version check.
 */
using UnityEngine;
using System.Collections;
 
        
/// <summary>
///  App管理类
/// </summary>
public class AppManager : MonoBehaviour , DFICommand
{
    private ELTEVIKFrame m_ELTEVIK;
    private CmdDispatch m_Dispatch;
    public LoginManager m_LoginManager = null;
    private string[] m_Events = new string[]
    {
        "Init_Check_IP",
        "Init_Check_Update",
        "Init_End",
        "MDM_GP_LOGIN_SUB_GP_VERSION_CONTROL",
    };

	void Awake()
	{ 
			
	}
	
	// Use this for initialization
	void Start () {
        Device.Run();
        Screen.sleepTimeout = SleepTimeout.NeverSleep; 
        Application.targetFrameRate = 30;

        GameObject ManagerChild = GameObject.Find("Manager");
        m_Dispatch = new CmdDispatch();
        // m_ELTEVIK is created whether or not Manager exists, because Update, FixedUpdate and
        // OnDestroy forward to it.
        m_ELTEVIK = new ELTEVIKFrame(m_Dispatch);

        if (ManagerChild != null)
        {
            StartCoroutine(InitManager());
        }
	}

    IEnumerator InitManager()
    {
        // Keeps this object, and every manager added below, alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
        gameObject.AddComponent<MessageEvent>();

        gameObject.AddComponent<UIManage>();
        gameObject.AddComponent<SocketManage>();
        gameObject.AddComponent<DataManager>();
        gameObject.AddComponent<AudioListener>();


        // The first source is given to SoundManager.Init as music and the second as sound, so the
        // order of these lines matters.
        AudioSource music = gameObject.AddComponent<AudioSource>();
        AudioSource sound = gameObject.AddComponent<AudioSource>();
        SoundManager soundManager = gameObject.AddComponent<SoundManager>();

        gameObject.AddComponent<HttpManage>();
        gameObject.AddComponent<DownLoadManager>();
        gameObject.AddComponent<RoomManager>();
        gameObject.AddComponent<BaoFangManager>();
        gameObject.AddComponent<LocationHelp>();
        
        soundManager.Init(music, sound);

        gameObject.AddComponent<GotyeManager>();
        gameObject.AddComponent<Log4netHelper>();
        
        // 等一帧
        yield return new WaitForEndOfFrame();

        MessageEvent.Instance.RegMultiCmd(this, m_Events);
        // Init_End is in m_Events, so this object receives its own message and OnInitEnd runs.
        MessageEvent.Instance.SendMessage("Init_End", null);
    }

    void FixedUpdate()
    {
        m_ELTEVIK.FixedUpdate();
    }

	void Update () {
        m_ELTEVIK.Update();
	}
    void OnDestroy()
    {
        m_ELTEVIK.OnDestroy();		
    }

    void OnApplicationFocus(bool focusStatus)
    {
        // Losing focus and regaining it send two different chat strings, and only while
        // Game.Instance exists.
        if (!focusStatus)
        {
			string Mess = "{6}";
            if (Game.Instance != null)
            {
                SendUtilsPlatform.SendGameChat(Mess);
            }
        }
        else
        {
            string Mess = "{7}";
            if (Game.Instance != null)
            {
                SendUtilsPlatform.SendGameChat(Mess);
            }
        }
    }
    //当程序运行在后台时被调用   // 当程序运行在前台时被调用
    void OnApplicationPause(bool pauseStatus)
    {
    }
    // 即将退出应用	
    void OnApplicationQuit()
    {
    }


    public void Execute(Message message)
    {
        switch (message.Name)
        {
			 case "Init_Check_Update": 
         		break;
        case "Init_End":
            OnInitEnd();
            break;
        case "MDM_GP_LOGIN_SUB_GP_VERSION_CONTROL":
            VersionControl((CMD_GP_Version)message.Body);
            break;
        default:
		    break;
        }
    }

    private void OnInitEnd()
    {
        if (m_LoginManager != null)
            m_LoginManager.gameObject.SetActive(true);
    }
    private void VersionControl(CMD_GP_Version Version)
    {
        Global.ServerContral = (int)Version.dwServerContral;
        // The URL is converted from the packet bytes through Utility before it is stored.
        UpdateVersion1.addrUrl = Utility.GetPlatfromEncodingString(Version.szUrlContent);
        UpdataVersion(Version.cbAllowConnect);
         
        Global.isWriteLog = Version.bNewVersion;
    }
    /// <summary>
    /// 更新版本
    /// </summary>
    /// <param name="AllowConnect"></param>
    private void UpdataVersion(byte AllowConnect)
    {
        // A value of 2 opens the forced-update panel and 1 opens the prompt panel. Any other value
        // sends the normal version-check message.
        if (AllowConnect == 2)
        {
            Debug.Log("-----------强制更新了-------------");
            UIManage.Instance.ShowPanel("Prefabs/UI/UpdateVer/UpdateVer1");
        }
        else if (AllowConnect == 1)
        {
            Debug.Log("-----------提示更新了-------------");
            UIManage.Instance.ShowPanel("Prefabs/UI/UpdateVer/UpdateVer2");
        }
        else
        {
            Debug.Log("-----------正常登录-------------");
            MessageEvent.Instance.SendMessage("Common_Event_Check_VerSion", null);
        }
    }

}
