/*
 * Connects the player to a private-room game server to create or join a room, and reacts to the
 * connection and login results. Create picks a random server of the given kind. Join decodes a
 * six-digit room number, finds the matching server and keeps the table and room for the later sit
 * request. ConnectGameServer picks a cached or station host, may stop at an update prompt, and
 * then opens the socket. Connect success sends the logon packet, and login finish sits when
 * m_CurrentEvnet marks a join. Fallbacks to the numeric IP and to an OSS list run through Invoke.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class GameGroupView : MonoBehaviour, DFICommand {
    public static GameGroupView _instance;
    [SerializeField]
    private GameObject m_goCreateGame;
    [SerializeField]
    private GameObject m_goJoinGame;
    [SerializeField]
    private GameObject m_goGamePlzza;

    /// <summary>
    /// Registered in Awake and removed in OnDestroy. Execute has a case for each name.
    /// </summary>
    private string[] m_Messages = new string[] {
        "Socket_Event_OnConnect_Success",
        "Socket_Event_OnConnect_Fail",
        "MDM_GR_LOGON_SUB_GR_LOGON_FINISH",
        "MDM_GR_LOGON_SUB_GR_LOGON_ERROR",
        "MDM_GR_USER_SUB_GR_SIT_FAILED",
        "MDM_GR_LOGON_SUB_GR_LOGON_SUCCESS",
        "MDM_GP_SERVER_LIST_SUB_GP_LIST_FINISH",
        "Game_Event_Create_Game",
        "Game_Event_Join_Game",
		"Game_Event_USER_OGGLINE_INFO_ACK"

    };
    /// <summary>
    /// Set to the join event name before a join so that OnLoginFinish knows to sit. It is cleared
    /// after each login finish and by OnCreateGame.
    /// </summary>
    private string m_CurrentEvnet = null;
    /// <summary>
    /// Table and room number decoded by OnJoinGame and used by the sit request.
    /// </summary>
    private int m_JoinTableID = 0;
    private uint m_RoomID = 0;
    bool IsConnecting = false;   

    tagGameServer GameServer;

    /// <summary>
    /// m_TryCount is the position in the OSS IP list across ConnectOSSServer calls. m_TryNum and
    /// m_TryIP hold the last server number and IP tried.
    /// </summary>
    int m_TryCount = 0;
    int m_TryNum = 0;
    string m_TryIP = string.Empty;

    string m_Updateurl=string.Empty;

	/// <summary>
	/// Maps round option names to round counts. m_RoundMultiMap and m_RoundFLSMap give other sets
	/// of names and counts.
	/// </summary>
	public  Dictionary<string ,byte> m_RoundMap = new Dictionary<string ,byte>() 
	{
		{"Round4", 4 },
		{"Round9", 9},
		{"Round6", 6 },
		{"Round12", 12 }
	};

	public   Dictionary<string ,byte> m_RoundMultiMap = new Dictionary<string ,byte>() 
	{
		{"Round3", 3},    //3局
		{"Round6", 6 }, //6局
		{"Round9", 9 }, //9局
	};
	//风流双  
	public   Dictionary<string ,byte> m_RoundFLSMap = new Dictionary<string ,byte>() 
	{
		{"Round4", 4 },    //4局  
		{"Round8", 8 }, //8局  
	};

    /// <summary>
    /// Maps the game index from the room number, 0 to 4, to a GameType whose int value is passed to
    /// GetServers as the kind. Its Count also bounds that index.
    /// </summary>
    public Dictionary<int, GameType> m_GameKindMap = new Dictionary<int, GameType>(){
		{0, GameType.FLS},
		{1, GameType.SDR3A},
		{2, GameType.SDR5A},
		{3, GameType.SDRSBG},
		{4, GameType.SDRSDZ},
	};
     

    public static GameGroupView Instance {
        get {
            return _instance;
        }
    }

    private void Awake() {
        _instance = this;
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }

    // Use this for initialization
    private void Start() {
        UIEventListener.Get(m_goCreateGame).onClick = CreateGameClick;
        UIEventListener.Get(m_goJoinGame).onClick = JoinGameClick;
    }

    // Update is called once per frame
    private void Update() {
    }

    private void OnDestroy() {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }

    #region Events
    public void Execute(Message message) {
        switch (message.Name) {
            case "Socket_Event_OnConnect_Success":
                int socketCode = (int)message.Body;
                // Only the game-server socket matters here. Pending IP and OSS fallbacks are
                // cancelled so they do not start another attempt after this result.
                if (socketCode == SocketCode.GameServer) {
                    if (this.IsInvoking("ConnectOSSServer")) {
                        this.CancelInvoke("ConnectOSSServer");
                    }
                    if (this.IsInvoking("ConnectByIP")) {
                        this.CancelInvoke("ConnectByIP");
                    }
                    OnConnect(true);
                }
                break;
            case "Socket_Event_OnConnect_Fail":
                int s_Code = (int)message.Body;
                if (s_Code == SocketCode.GameServer) {
                    if (this.IsInvoking("ConnectOSSServer")) {
                        this.CancelInvoke("ConnectOSSServer");
                    }
                    if (this.IsInvoking("ConnectByIP")) {
                        this.CancelInvoke("ConnectByIP");
                    }
                    OnConnect(false);
                }
                break;
            case "MDM_GR_LOGON_SUB_GR_LOGON_FINISH":
                if (this.IsInvoking("ConnectOSSServer")) {
                    this.CancelInvoke("ConnectOSSServer");
                }
                if (this.IsInvoking("ConnectByIP")) {
                    this.CancelInvoke("ConnectByIP");
                }
                OnLoginFinish();
                break;
            case "MDM_GR_USER_SUB_GR_SIT_FAILED":
                if (this.IsInvoking("ConnectOSSServer")) {
                    this.CancelInvoke("ConnectOSSServer");
                }
                if (this.IsInvoking("ConnectByIP")) {
                    this.CancelInvoke("ConnectByIP");
                }
                OnSitFailed((byte[])message.Body);
                break;
            case "MDM_GR_LOGON_SUB_GR_LOGON_SUCCESS":
                // Logon success needs no action, because the later logon-finish event does the
                // work.
                break;
            case "MDM_GR_LOGON_SUB_GR_LOGON_ERROR":
                if (this.IsInvoking("ConnectOSSServer")) {
                    this.CancelInvoke("ConnectOSSServer");
                }
                if (this.IsInvoking("ConnectByIP")) {
                    this.CancelInvoke("ConnectByIP");
                }
                OnLoginError((CMD_GR_LogonError)message.Body);
                break;
            case "Game_Event_Join_Game":
                // Marks this as a join so that the next login finish sends a sit request.
                m_CurrentEvnet = "Game_Event_Join_Game";
                OnJoinGame((string)message.Body);
                break;
            case "Game_Event_Create_Game":
                OnCreateGame((int)message.Body);
                break;
            case "Game_Event_USER_OGGLINE_INFO_ACK":
                CmdBaofang.CMD_GP_OfflineUser_Ack msg = new CmdBaofang.CMD_GP_OfflineUser_Ack();
                msg.Init((byte[])message.Body);
                // The offline user's share server ID is used as the room number to rejoin.
                if (msg.bOffline == true){//可以重连
                    string id = msg.dwShareServerID.ToString();
                    Debug.Log("可以重连 roomid = " + id);
                    OnJoinGame(id);
                }else{
                    Debug.Log("不可重连");
                }
                break;
            case "MDM_GP_SERVER_LIST_SUB_GP_LIST_FINISH":
                Debug.Log("c_join 列表完成 准备查询进入");
                // Once the server list is complete, a pending target room in Global.TarRoomid can
                // be joined.
                CheckJoinRoom();
                break;
        }
    }
    #endregion Events


    #region CallBack
    void CreateGameClick(GameObject go) {
        SoundManager.Instance.PlayButtonSound();
        GameObject prefab = Resources.Load("Prefabs/UI/Main/CreateRoomView") as GameObject;
        // The create-room view is instantiated under the UI Root object.
        prefab = NGUITools.AddChild(GameObject.Find("UI Root"), prefab);
    }
    void JoinGameClick(GameObject go) {
        SoundManager.Instance.PlayButtonSound();
        m_CurrentEvnet = "Game_Event_Join_Game";
        UIManage.Instance.ShowPanel("Prefabs/UI/Main/JoinGameRoom");
    }
    void GamePlzzaClick(GameObject go) {

    }
    #region SocketEvents

    void OnConnect(bool connected) {
        if (connected) {
            // Right after the socket connects, this sends the logon packet (201, 102) built by
            // RoomManager.LoginGameServerData.
            SocketManage.Instance.SendData(SocketCode.GameServer, 201, 102, RoomManager.Instance.LoginGameServerData(301), true);
        }
        else {
            UIManage.Instance.HideLoading();
            UIManage.Instance.ShowAlert("提示", "连接服务器失败，请检查网络或咨询客服", true, "确定", null);
        }
    }
    void OnLoginFinish() {
        GamePlayer player = RoomManager.Instance.GetPlayer(DataManager.Instance.UserData.userID);
        Debug.LogWarning("OnLoginFinish ---用户状态"+player.cbUserStatus);
        // Status 0 or 1 lets a pending join sit at the remembered table. Any other status is sent
        // again as a user-status message built from the player's own table and chair.
        switch (player.cbUserStatus) {
            case 0:
            case 1:
                switch (m_CurrentEvnet) {
                    case "Game_Event_Join_Game":
                        SendUtilsPlatform.SendSitRequest((ushort)m_JoinTableID, m_RoomID);
                        break;
                    default:
                        break;
                }
                break;
            default:
                MessageEvent.Instance.SendMessage("MDM_GR_USER_SUB_GR_USER_STATUS", new CMD_GR_UserStatus() { cbUserStatus = player.cbUserStatus, dwUserID = player.dwUserID, wChairID = player.wChairID, wTableID = player.wTableID });
                break;
        }

        // Clearing both here means a later login finish does not repeat the sit.
        m_JoinTableID = 0;
        m_CurrentEvnet = null;
    }
    void OnLoginError(CMD_GR_LogonError cmd) {
        UIManage.Instance.HideLoading();
        UIManage.Instance.ShowAlert("提示", Utility.GetPlatfromEncodingString(cmd.szErrorDescribe), true, "确定", null);
    }
    void OnSitFailed(byte[] data) {
        // The payload goes through PolishingStruct with CMD_GR_SitFailed.Size before Init reads
        // it.
        data = CmdStruct.PolishingStruct(data, CMD_GR_SitFailed.Size);
        CMD_GR_SitFailed cmd = new CMD_GR_SitFailed();
        cmd.Init(data);
        UIManage.Instance.HideLoading();
        UIManage.Instance.ShowAlert(string.Empty, Utility.GetPlatfromEncodingString(cmd.szFailedDescribe), true, "确定", null);
    }
    #endregion SocketEvents

    public void OnJoinGame(string room_number) {
        Debug.LogWarning("加入房间" + room_number);
        // Digits 0-1 are the server, 2-3 the table and 4-5 a game value taken modulo 8. For
        // example, 031219 gives server 3, table 12 and game 19 % 8 = 3. Fewer than six characters
        // or a non-digit throws inside the try and shows the wrong-number alert.
        char[] code = room_number.ToCharArray();
        int temp_game_id, game_id, server_id, table_id;
        try {
            temp_game_id = int.Parse(code[4].ToString() + code[5].ToString());
            server_id = int.Parse(code[0].ToString() + code[1].ToString());
            table_id = int.Parse(code[2].ToString() + code[3].ToString());
            game_id = temp_game_id % 8;
            Debug.Log("temp_game_id:" + temp_game_id + ",game_id:" + game_id);
        }
        catch (Exception) {
            UIManage.Instance.HideLoading();
            UIManage.Instance.ShowAlert(string.Empty, "加入房间失败， 错误的房间号", true, "确定", null);
            return;
        }
        if (table_id < 0 || table_id > 99) {
            UIManage.Instance.HideLoading();
            UIManage.Instance.ShowAlert(string.Empty, "加入房间失败，房间号校验失败", true, "确定", null);
            return;
        }

        m_JoinTableID = table_id;
        m_RoomID = uint.Parse(room_number);

        // m_GameKindMap has five entries, so game values 5 to 7 after the modulo are rejected, for
        // example 13 % 8 = 5.
        if (game_id >= m_GameKindMap.Count) {
            UIManage.Instance.HideLoading();
            UIManage.Instance.ShowAlert(string.Empty, "加入房间失败，无效的房间号", true, "确定", null);
            return;
        }
        Debug.Log("game_id=" + game_id + " server_id=" + server_id + " table_id=" + table_id);

        List<tagGameServer> list = RoomManager.Instance.GetServers(GameServerType.PrivateRoom, (int)m_GameKindMap[game_id]);
        if (list.Count == 0) {
            UIManage.Instance.HideLoading();
            UIManage.Instance.ShowAlert(string.Empty, "获取游戏列表失败，加入房间失败", true, "确定", null);
            return;
        }
        bool isFind = false;
        foreach (tagGameServer server in list) {
            // A server matches when its ID minus its kind times 100 equals the room's server
            // number. For example, kind 303 with ID 30303 gives 3.
            if (server.wServerID - server.wKindID * 100 == server_id) {
                if (game_id == 3) {
                    Global.CurGameType = GameType.SDRSBG;
                }
                if (game_id == 0) {
                    Global.CurGameType = GameType.FLS;
                }
                if (game_id == 1) {
                    Global.CurGameType = GameType.SDR3A;
                }
                if (game_id == 2) {
                    Global.CurGameType = GameType.SDR5A;
                }

				if (game_id == 4) {
					Global.CurGameType = GameType.SDRSDZ;
				}


				// Only the first matching server is tried.
				UIManage.Instance.ShowLoading (8);
                ConnectGameServer(server);
                isFind = true;
                break;
            }
        }
        if (!isFind) {
            UIManage.Instance.ShowAlert(string.Empty, "房间查找失败！", true, "确定", null);
        }
    }
    void OnCreateGame(int KindID) {
        List<tagGameServer> list = RoomManager.Instance.GetServers(GameServerType.PrivateRoom, KindID);
        m_CurrentEvnet = null;

        if (list.Count == 0) {
            UIManage.Instance.ShowAlert("提示", "未开启该类别房间", true, "确定", null);
            return;
        }
        // Picks one of the kind's private-room servers at random.
        int index = UnityEngine.Random.Range(0, list.Count);
        tagGameServer server = list[index];
        UIManage.Instance.ShowLoading(8);
        ConnectGameServer(server);
    }
    void SetConnecting() {
        IsConnecting = false;
    }
    void ConnectGameServer(tagGameServer tagserver) {
        // Setup runs only while IsConnecting is false, and SetConnecting resets it.
        if (!IsConnecting) {
            if (this.IsInvoking("ConnectByIP")) {
                this.CancelInvoke("ConnectByIP");
            }
            // Any current game-server socket is closed before the target host is chosen.
            SocketManage.Instance.CloseSoket(SocketCode.GameServer);
            // Global.TryIP is keyed by the last two digits of the server ID, for example 30303 %
            // 100 = 3. A cached entry is used instead of the station host.
            if (Global.TryIP.ContainsKey(tagserver.wServerID % 100)) {
                Debug.Log("有缓存");
                Global.GameRoomIP = Global.TryIP[tagserver.wServerID % 100];
                Global.GameRoomPort = tagserver.wServerPort;
            }
            else {
                Debug.Log("没有缓存");
                Global.GameRoomIP = Utility.GetGameServerHost(tagserver.wStationID);
                Global.GameRoomPort = tagserver.wServerPort;
                Debug.Log("GameRoomIP:" + Global.GameRoomIP + ",GameRoomPort:" + Global.GameRoomPort);
            }

            // Kept so that ConnectByIP and GetServerIP can use the server's address and ID.
            GameServer = tagserver;
            m_TryNum = 0;
            if (DataManager.Instance.listGameKind.ContainsKey(tagserver.wKindID)) {
                uint AllowConnect = DataManager.Instance.listGameKind[tagserver.wKindID].dwAllowConnect;
                string GameName = Utility.GetPlatfromEncodingString(DataManager.Instance.listGameKind[tagserver.wKindID].szKindName);
                m_Updateurl = DataManager.Instance.listGameKind[tagserver.wKindID].strUpdateUrl;

                Debug.LogWarning("name = " + GameName + ",verctr = " + AllowConnect + ",url = " + m_Updateurl);

                // AllowConnect 1 offers an optional update whose decline, NotUpdate, still
                // connects. A value of 2 offers only UpdateGame, so no connection is made from
                // here. Any other value, or an unknown kind, connects at once.
                if (AllowConnect == 1) {
                    UIManage.Instance.ShowMessageBox(string.Empty, GameName + "游戏有新的版本,是否立即更新？", UpdateGame, NotUpdate);
                    return;
                }
                if (AllowConnect == 2) {
                    UIManage.Instance.ShowMessageBox(string.Empty, GameName + "游戏需要更新,否则无法进入,是否立即更新？", UpdateGame, null);//必须更新回调为nULL
                    return;
                }
            }
            SocketManage.Instance.ConnectGameServer();
        }
    }

    //通过域名连接失败，尝试IP连接
    void ConnectByIP() {
        // Falls back from the host to the server's numeric address. It also schedules the OSS
        // lookup to run in 5 seconds unless a connect or login result cancels it.
        UIManage.Instance.ShowLoading(20);
        Debug.Log("域名连接失败，连接IP：" + Utility.Int2IP((int)GameServer.dwServerAddr).ToString());
        SocketManage.Instance.CloseSoket(SocketCode.GameServer);
        Global.GameRoomIP = Utility.Int2IP((int)GameServer.dwServerAddr).ToString();
        Global.GameRoomPort = GameServer.wServerPort;
        Invoke("ConnectOSSServer", 5);
        m_TryNum = GameServer.wServerID % 100;
        SocketManage.Instance.ConnectGameServer();
    }
    //通过IP连接失败，尝试OSS连接
    void ConnectOSSServer() {
        Debug.Log("ConnectOSSServer IP连接失败");
        StartCoroutine(GetServerIP());
    }
    IEnumerator GetServerIP() {
        // The last two digits of the server ID pick which OSS text file is fetched.
        int gameid = GameServer.wServerID % 100;
        var www = new WWW("http://oss.example/357/gameserver_" + gameid + ".txt");
        // Resumes after the WWW download completes.
        yield return www;

        Log.Debug("gameserver_" + gameid + ":" + www.text);
        // CryptoHelper DES-decrypts the downloaded text into one IP or a '|'-separated list.
        string dectyip = galbeto.CryptoHelper.DecryptDes(www.text, "YOUR_KEY");
        string ip = string.Empty;

        // With a list, each call takes the next entry and, while entries remain, schedules another
        // call in 5 seconds. After the last entry, m_TryCount returns to 0. With three entries,
        // the calls use indexes 0, 1 and 2.
        if (dectyip.Contains("|")) {
            Debug.Log("尝试oss第" + m_TryCount + "个ip");
            string[] ips = dectyip.Split('|');
            ip = ips[m_TryCount++];
            if (m_TryCount < ips.Length) {
                this.Invoke("ConnectOSSServer", 5);
            }
            else {
                m_TryCount = 0;
            }
        }
        else {
            ip = dectyip;
        }
        m_TryIP = ip;

        Global.GameRoomIP = ip;

        // Connects with the chosen IP and the port set earlier by ConnectByIP or
        // ConnectGameServer.
        SocketManage.Instance.ConnectGameServer();
    }
    #endregion CallBack

	public void CheckJoinRoom(){
        Debug.Log("c_join CheckJoinRoom");
        // A nonzero target room is joined once and then cleared.
        if (Global.TarRoomid != 0){
            Debug.Log("c_join CheckJoinRoom 启动进入");
            m_CurrentEvnet = "Game_Event_Join_Game";
            OnJoinGame(Global.TarRoomid.ToString());
            Global.TarRoomid = 0;
        }else{
            Debug.Log("c_join CheckJoinRoom 启动不进入");
        }
	}
    void UpdateGame(GameObject go) {
        // Starts downloading from the kind's update URL saved in ConnectGameServer.
        DownLoadManager.Instance.StartDownLoadInstPag(m_Updateurl);
        UIManage.Instance.HideMessageBox();
    }
    void NotUpdate(GameObject go) {
        // Declining the optional update continues with the host that was already chosen.
        SocketManage.Instance.ConnectGameServer();
        UIManage.Instance.HideMessageBox();
    }
}
