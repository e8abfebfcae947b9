/*
 * Singleton behaviour for the game-selection screen that wires click handlers onto whichever icon
 * buttons are assigned. The landlord and XueLiu buttons ask the current Android activity whether
 * another app is installed and open a download page when it is not. The cow button switches the
 * main UI to the room group. Start also consumes two global flags set elsewhere: Global.isExitRoom
 * sends the view back to the room group once, and CheckJoinRoom hands a pending Global.TarRoomid
 * to GameGroupView, then clears it.
 */
using UnityEngine;
using System;

/// <summary>
/// 游戏展示管理器
/// </summary>
public class GameGroupManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so it is null until this component wakes, and the last instance to wake
    /// replaces any earlier one.
    /// </summary>
    public static GameGroupManager _instance;
    public GameObject iconBtnSDR;
    public GameObject iconBtnLandLord;
    public GameObject iconBtnXueLiu;

    [SerializeField]
    private GameObject iconBtnCow;

    public static GameGroupManager Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
    void Start()
    {
        // Each button is optional; an unassigned button simply gets no handler.
        if(iconBtnLandLord != null)
        {
            UIEventListener.Get(iconBtnLandLord).onClick = OnLandOnClick;
        }
        if (iconBtnXueLiu != null)
        {
            UIEventListener.Get(iconBtnXueLiu).onClick = OnXueLiuOnClick;
        }
        if (iconBtnCow != null)
        {
            UIEventListener.Get(iconBtnCow).onClick = OnGameButtonOnClick;
        }
        // The flag is cleared right after use, so only the first Start after leaving a room jumps
        // straight to the room group.
        if (Global.isExitRoom)
        {
            UIManage.Instance.ShowMainGroup(MainGroup.RoomGroup);
            Global.MainUIGroupState = Global.EnumMainUIGroupState.RoomGroup;
            Global.isExitRoom = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnLandOnClick(GameObject go)
    {
        // The order must match RunApp's contract: index 0 is the package name, then username, then
        // password.
        string[] args = { "com.cyneren.lordland", DataManager.Instance.UserData.username, DataManager.Instance.UserData.password };
        string url = "http://downloads.example/download/landlord.html";
        RunApp("SDR", args, url);
    }

    private void OnXueLiuOnClick(GameObject go)
    {
        string[] args = { "com.cyneren.xueliu", DataManager.Instance.UserData.username, DataManager.Instance.UserData.password };
        string url = "http://downloads.example/download/xl.html";
        RunApp("SDR", args, url);
    }

    private void OnGameButtonOnClick(GameObject go)
    {
        UIManage.Instance.ShowMainGroup(MainGroup.RoomGroup);
        Global.MainUIGroupState = Global.EnumMainUIGroupState.RoomGroup;

    }

    /// <param name="args">0:包名,1:username,2:password</param>
    private void RunApp(string game, string[] args, string url)
    {
        // Gets the running activity through Unity's UnityPlayer Java class, so this path only
        // works in an Android player.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject _currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // If either args or url is null, nothing is checked or opened.
        if (args != null && url != null)
        {
            // Calls a Java method named installedAPK on the activity, passing the whole args
            // array.
            bool isInstall = _currentActivity.Call<bool>("installedAPK", args);
            if (!isInstall)
            {
                // The download page opens only when the app is reported missing; when it is
                // installed, this method does nothing further.
                Application.OpenURL(url);
            }
        }
    }

    private void AppRun(string appURL, string url)
    {
    }


    /// <summary>
    /// Maps a game type to a registry key and a process name; any other type leaves both null.
    /// </summary>
    void WinRun(GameType type)
    {
        string installPath = null;
        string processesByName = null;
        // An exception from the registry lookup is swallowed. For XueLiu the process name is
        // assigned before the lookup, so it survives a failed lookup, while for the other two
        // cases both values stay null.
        try
        {
            switch (type)
            {
                case GameType.SDR3A:
                    installPath = Regedit.Regedit.getInstallPath("CYNEREN");
                    processesByName = "SDR";
                    break;
                case GameType.LordLand:
                    installPath = Regedit.Regedit.getInstallPath("SDR357LANDLORD");
                    processesByName = "LandLord";
                    break;
                case GameType.XueLiu:
                    processesByName = "XueLiu";
                    installPath = Regedit.Regedit.getInstallPath("SDR357XUELIU");
                    break;
                default:
                    break;
            }
        }
        catch (Exception)
        {
        }
        WinRun(installPath, processesByName);
    }

    void WinRun(string installPath, string processesByName)
    {
    }

    public void CheckJoinRoom()
    {
        // A non-zero id marks a pending join. Resetting it to 0 makes the join happen once; for
        // example, id 123456 is passed as "123456".
        if (Global.TarRoomid != 0)
        {
            GameGroupView.Instance.OnJoinGame(Global.TarRoomid.ToString());
            Global.TarRoomid = 0;
        }
    }

}
