/*
 * Creates and joins private rooms from the lobby. It wires the lobby buttons and receives socket
 * and room events through MessageEvent as a DFICommand. It then picks a game server from
 * DataManager.listGameServer, connects, logs on, sits down and loads the game scene. Creating a
 * room picks a random private-room server for a kind ID. Joining decodes a six-digit room number
 * into a server suffix, a table ID and a game type. A connection first tries a cached or
 * host-built address, then the server's own IP after 5 s, then addresses from a downloaded list
 * after another 5 s. When a fallback address succeeds it is cached in Global.TryIP.
 */
using System.Collections;
using System.Collections.Generic;
using static CmdBaofang;
using galbeto;
using LitJson;
using UnityEngine;
using System;

/// <summary>
/// 房间 操作管理器，主要用于 创建房间，加入房间
/// </summary>
public class RoomOperateManager : MonoBehaviour , DFICommand
{

    /// <summary>
    /// Set in Awake, so it points to the latest instance and is null before any Awake runs.
    /// </summary>
    private static RoomOperateManager _instance;
    public static RoomOperateManager Instance
    {
        get
        {
            return _instance;
        }
    }

    public GameObject btn_CreateRoom;
    public GameObject btn_Join;
    private GameObject m_JoinGamePanel;
    public GameObject btn_MyClub;
    /// <summary>
    /// Keys are a room number's game type modulo 8, and values are kind IDs. For example, game type
    /// 10 gives 10 % 8 = 2, which maps to 333.
    /// </summary>
    private Dictionary<int, int> GameTypeIDMap = new Dictionary<int, int>
    {   {0,300},
        {1,301},
        {2,333},
        {3,303},
        {4,334}
    };
    /// <summary>
    /// Each entry maps a round option name to its round count as a byte; for example "Round9" gives
    /// 9.
    /// </summary>
    public Dictionary<string, byte> m_RoundMap = new Dictionary<string, byte>()
    {
        {"Round4",4},
        {"Round9",9},
        {"Round6",6},
        {"Round12",12},
    };

    public Dictionary<string, byte> m_RoundMultiMap = new Dictionary<string, byte>()
    {
        {"Round3",3},
        {"Round6",6},
        {"Round9",9}
    };
    public Dictionary<string, byte> m_RoundFLSMap = new Dictionary<string, byte>()
    {
        {"Round4",4},
        {"Round8",8}
    };

    
    /// <summary>
    /// 0-创建，1-加入
    /// </summary>
    public int m_Type = -1;

    /// <summary>
    /// The last room number joined. The sit request converts it to a uint for dwShareServerID.
    /// </summary>
    private string m_roomid = "0";

    /// <summary>
    /// The table number taken from the third and fourth digits of the room number.
    /// </summary>
    private int m_TableID = 0;
    /// <summary>
    /// While true, further ConnectGameServer calls are refused. SetConnecting clears it 5 s after a
    /// call gets through.
    /// </summary>
    private bool IsConnecting = false;
    //连接的一个游戏服务器
    private tagGameServer m_GameServer;

    /// <summary>
    /// m_TryCount is the position in the downloaded IP list across retries. m_TryNum is the server
    /// suffix whose address is cached on success, with 0 meaning nothing is cached. m_TryIP is the
    /// fallback address being tried.
    /// </summary>
    private int m_TryCount = 0;
    private int m_TryNum = 0;
    private string m_TryIP = string.Empty;

    /// <summary>
    /// Shared across instances. Create, join and reconnect replace it, and logon and scene choice
    /// read it.
    /// </summary>
    public static int m_KindID = 501;

    #region mono事件

    private void Awake()
    {
        _instance = this;
        // Registered here and removed in OnDestroy with the same m_Messages list, so the two calls
        // stay paired.
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }

    private void Start()
    {
        if (btn_MyClub != null)
        {
            UIEventListener.Get(btn_MyClub).onClick = MyClubView;
        }

        if (btn_CreateRoom != null)
        {
            UIEventListener.Get(btn_CreateRoom).onClick = RoomCreateOnClick;
        }

        if (btn_Join != null)
        {
            UIEventListener.Get(btn_Join).onClick = JoinOnClick;
        }
        // The club button is hidden when Global.ServerContral is below Define.ClientContral on
        // channel 1.
        if (Global.ServerContral < Define.ClientContral&& Define.ChannelID==1)
        {
            btn_MyClub.SetActive(false);
        }
        // Runs after the handlers are wired, so a pending room ID from Global.TarRoomid is joined
        // on startup.
        CheckJoinRoom();
    }

    private void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }

    #endregion

    #region onclick事件

    /// <summary>
    /// 查看俱乐部
    /// </summary>
    /// <param name="btn"></param>
    private void MyClubView(GameObject btn)
    {
        SoundManager.Instance.PlayButtonSound();
        UIManage.Instance.ShowPrefabs("Prefabs/Club/ClubTable/ClubTableView", "CreateRoomView");
    }


    /// <summary>
    /// 创建房间点击回调事件
    /// </summary>
    /// <param name="go"></param>
    private void RoomCreateOnClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        UIManage.Instance.ShowPrefabs("Prefabs/UI/Main/CreateRoomView", "CreateRoomView");
        m_Type = 0;
        // Clearing the club means later steps see no club selected.
        ClubMainManager.m_GameClub = null;
    }

    /// <summary>
    /// 加入点击回调事件
    /// </summary>
    /// <param name="go"></param>
    private void JoinOnClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        m_Type = 1;
        ClubMainManager.m_GameClub = null;

        // Kept so that OnJoinRoom can hide the join panel once a matching server is found.
        m_JoinGamePanel = UIManage.Instance.ShowPrefabs("Prefabs/UI/Main/JoinGameRoom", "JoinGameRoom");
    }

    #endregion

    #region 事件处理

    private string[] m_Messages =
    {    NotiConst.Socket_Event_OnConnect_Success,
         NotiConst.Socket_Event_OnConnect_Fail,
        
         NotiConst.BaoFang_Room_Event_CreateRoom,
         NotiConst.BaoFang_Room_Event_JoinRoom,
        
         NotiConst.MDM_GR_LOGON_SUB_GR_LOGON_SUCCESS,
         NotiConst.MDM_GR_LOGON_SUB_GR_LOGON_FINISH,
         NotiConst.MDM_GR_LOGON_SUB_GR_LOGON_ERROR,
         NotiConst.MDM_GR_STATUS_SUB_GR_TABLE_INFO,
         NotiConst.MDM_GR_USER_SUB_GR_USER_SCORE,
         NotiConst.MDM_GR_USER_SUB_GR_SIT_FAILED,
         NotiConst.MDM_GR_USER_SUB_GP_USER_OGGLINE_INFO_ACK,
         NotiConst.MDM_GR_USER_SUB_GR_USER_STATUS,
         NotiConst.Game_Event_USER_OGGLINE_INFO_ACK,
         NotiConst.MDM_GP_BANK_SUB_GP_USER_SCORE_RETURN,
    };

    public void Execute(Message message)
    {
        Log.Debug("room op :"+message.ToString());
        switch (message.Name)
        {
            case NotiConst.Socket_Event_OnConnect_Success:
                // Body carries the socket code, and only game server connections are handled. Both
                // fallback timers are cancelled so that a connected socket is not replaced.
                if ((int)message.Body == SocketCode.GameServer)
                {
                    if (IsInvoking("ConnectByIP")) CancelInvoke("ConnectByIP");
                    if (IsInvoking("ConnectOSSServer")) CancelInvoke("ConnectOSSServer");
                    // A nonzero m_TryNum means a fallback address connected. It is stored under
                    // that server suffix so that ConnectGameServer uses it first next time.
                    if (m_TryNum != 0)
                    {
                            if (Global.TryIP.ContainsKey(m_TryNum))
                            {
                                Global.TryIP[m_TryNum] = m_TryIP;
                            }
                            else
                            {
                                Global.TryIP.Add(m_TryNum, m_TryIP);
                            }
                    }
                    OnConnect();
                }
                break;
            case NotiConst.Socket_Event_OnConnect_Fail:
                UIManage.Instance.HideLoading();
                if ((int)message.Body == SocketCode.GameServer)
                {
                    UIManage.Instance.ShowAlert(string.Empty, "连接失败", true, "确定", null);
                }
                break;

            case NotiConst.MDM_GR_LOGON_SUB_GR_LOGON_SUCCESS:
                Debug.LogWarning("---------MDM_GR_LOGON_SUB_GR_LOGON_SUCCESS");
                break;
            case NotiConst.MDM_GR_USER_SUB_GR_USER_STATUS:
                OnUserStatus((CMD_GR_UserStatus)message.Body);
                break;
            case NotiConst.MDM_GR_LOGON_SUB_GR_LOGON_FINISH:
                OnLogonFinish();
                break;

            case NotiConst.MDM_GR_USER_SUB_GR_SIT_FAILED:
                Log.Debug("坐下失败");
                // Body holds the failure text as bytes in the platform encoding.
                UIManage.Instance.ShowAlert(string.Empty, Utility.GetPlatfromEncodingString((byte[])message.Body), true, "确定", null);
                break;

            case NotiConst.BaoFang_Room_Event_CreateRoom:
                OnCreateRoom((int)message.Body);
                break;

            case NotiConst.BaoFang_Room_Event_JoinRoom:
                OnJoinRoom((string)message.Body);
                break;

            case NotiConst.MDM_GR_LOGON_SUB_GR_LOGON_ERROR:
                OnLoginFail((string)message.Body);
                break;

            case NotiConst.Game_Event_USER_OGGLINE_INFO_ACK:
                // The offline-user reply arrives as raw bytes and is decoded into the struct
                // before use.
                CMD_GP_OfflineUser_Ack offlineuser = new CMD_GP_OfflineUser_Ack();
                offlineuser.Init((byte[])message.Body);
                OnConnectGame(offlineuser);

                break;

            default:
                break;
        }
    }

    #endregion
    #region ---------点击加入房间反馈
    private void OnCreateRoom(int kindid)
    {
        UIManage.Instance.ShowLoading(0);
        m_KindID = kindid;
        Global.CurGameType = (GameType)m_KindID;
        Debug.LogWarning("----m_KindID:" + m_KindID);
        // No private-room server for this kind gives an alert and leaves the kind ID changed.
        List<tagGameServer> server = GetServers(GameServerType.PrivateRoom, m_KindID);
        if (server.Count == 0)
        {
            UIManage.Instance.ShowAlert("提示", "未开启该类别房间", true, "确定", null);
            UIManage.Instance.HideLoading();
            return;
        }
        // The upper bound is exclusive for ints, so t is always a valid index.
        int t = UnityEngine.Random.Range(0, server.Count);
        tagGameServer m_gameserver = server[t];
        ConnectGameServer(m_gameserver);
    }

    /// <summary>
    /// Example: "021310" gives server suffix 2, table 13 and game type 10. 10 % 8 = 2 maps to kind
    /// 333, so a kind 333 server with wServerID 33302 matches, because 33302 - 333 * 100 = 2.
    /// </summary>
    public void OnJoinRoom(string room_number)
    {
        char[] ss = room_number.ToCharArray();
        m_roomid = room_number;

        try
        {
            // A number shorter than six characters, or one with non-digits, throws here and is
            // reported by the catch below.
            int KindID = int.Parse(room_number[0].ToString() + room_number[1].ToString());
            int tableID = int.Parse(room_number[2].ToString() + room_number[3].ToString());
            int gametype = int.Parse(room_number[4].ToString() + room_number[5].ToString());
            int id = gametype % 8;

            // When id is not in the map, m_KindID keeps its previous value and no kind check is
            // made.
            if (GameTypeIDMap.ContainsKey(id))
            {
                Global.CurGameType =(GameType) GameTypeIDMap[id];
                m_KindID = GameTypeIDMap[id];
                Debug.LogWarning("-----------ClubMainManager.m_KindID:" + ClubMainManager.m_KindID + ",m_KindID:" + m_KindID);
                // The decoded kind must equal the one chosen in ClubMainManager. Only 301, 333 and
                // 300 get an explanatory alert; other mismatches return silently.
                if (ClubMainManager.m_KindID != m_KindID)
                {
                    if (m_KindID == 301)
                    {
                        UIManage.Instance.ShowAlert(string.Empty, "请选择三精游戏进入", true, "确定", null);
                    }
                    if (m_KindID == 333)
                    {
                        UIManage.Instance.ShowAlert(string.Empty, "请选择五精游戏进入", true, "确定", null);
                    }
                    if (m_KindID == 300)
                    {
                        UIManage.Instance.ShowAlert(string.Empty, "请选择上大人游戏进入", true, "确定", null);
                    }
                    return;
                }
            }

            List<tagGameServer> server = GetServers(GameServerType.PrivateRoom, m_KindID);
            if (server.Count <= 0)
            {
                UIManage.Instance.ShowAlert("提示", "房间暂未开启", true, "确定", null);
                return;
            }
            bool isFind = false;
            foreach (tagGameServer item in server)
            {
                // Subtracting wKindID * 100 from wServerID leaves the server suffix that the first
                // two room digits encode.
                if (item.wServerID - item.wKindID * 100 == KindID)
                {
                    isFind = true;
                    m_TableID = tableID;
                    UIManage.Instance.HidePrefabs(m_JoinGamePanel);
                    ConnectGameServer(item);
                    break;
                }
            }

            if (!isFind)
            {
                UIManage.Instance.ShowAlert("提示", "没有可用的服务器,请确认房间号是否正确", true, "确定", null);
                // With no match, this reconnects to the login server and requests the game list
                // again.
                SocketManage.Instance.ConnectLoginServer();
                SendUtilsPlatform.SendRequestGamelist();
                return;
            }
        }
        catch (Exception)
        {
            UIManage.Instance.ShowAlert("提示", "请输入正确的6位房间号。", true, "确定", null);
        }
    }

    #endregion
    /// <summary>
    /// 连接游戏服务器成功
    /// </summary>
    private void OnConnect()
    {
        // Sends main command 201, sub command 102, with the logon packet for the current m_KindID.
        SocketManage.Instance.SendData(SocketCode.GameServer, 201, 102,
            LoginGameServerData(m_KindID), true);
    }

    /// <summary>
    /// 登录游戏服务器成功
    /// </summary>
    private void OnLogonFinish()
    {
        UIManage.Instance.HideLoading();
        // If the player is not yet in RoomManager, nothing follows beyond hiding the loading view.
        GamePlayer player = RoomManager.Instance.GetPlayer(DataManager.Instance.UserData.userID);
        if (player != null)//自己已坐下就直接跳转
        {
            Debug.LogWarning("-----------player.cbUserStatus:" + player.cbUserStatus + ",type:" + m_Type);
            switch (player.cbUserStatus)
            {
                case 0:
                case 1:
                    // Statuses 0 and 1 send a sit request only when joining. The chair is
                    // ushort.MaxValue, the table comes from the room number, and the password
                    // bytes use code page 936.
                    if (m_Type == 1)
                    {
                        UIManage.Instance.ShowLoading(0);
                        CMD_GR_UserSitReq room = new CMD_GR_UserSitReq();
                        room.wTableID = (ushort)m_TableID;
                        room.wChairID = ushort.MaxValue;
                        room.dwShareServerID = (uint)Convert.ToInt32(m_roomid);
                        room.cbPassLen = 0;
                        room.szTablePass = System.Text.Encoding.GetEncoding(936).GetBytes("123456");
                        SocketManage.Instance.SendData(SocketCode.GameServer, 202, 101, room.ToArray(), true);
                    }
                    break;
                case 2:
                    // Status 2 goes through the same path as a live status message, so the game
                    // loads once.
                    OnUserStatus(new CMD_GR_UserStatus { dwUserID = player.dwUserID, wTableID = player.wTableID, wChairID = player.wChairID, cbUserStatus = 2 });
                    break;
                // Status 5 loads the game directly from the player's saved chair and table.
                case 5:
                    UIManage.Instance.HideLoading();
                    DataManager.Instance.GameData.meChairID = player.wChairID;
                    DataManager.Instance.GameData.meTableID = player.wTableID;
                    LoadGamePanel();
                    break;
                default:
                    break;
            }
        }
    }

    private void OnUserStatus(CMD_GR_UserStatus status)
    {
        Debug.LogWarning("roomopmgr 用户状态:" + status.dwUserID + "");
        // Only the local user's status 2 leads anywhere; every other status update is ignored
        // here.
        if (status.dwUserID == DataManager.Instance.UserData.userID)
        {//自己
            //盘坐
            if (status.cbUserStatus == 2)
            {
                Debug.LogWarning("roomopmgr 用户状态 自己状态 statu=" + status.cbUserStatus + "");
                UIManage.Instance.HideLoading();
                DataManager.Instance.GameData.meChairID = status.wChairID;
                DataManager.Instance.GameData.meTableID = status.wTableID;
                LoadGamePanel();
            }
        }
    }
    private void LoadGamePanel()
    {
        Debug.LogWarning("--------------m_KindID:" + m_KindID);
        // Kind 334 loads the "SDZ" scene and every other kind loads "Game". No scene loads if
        // either one is already active.
        if (m_KindID != 334)
        {
            if (Application.loadedLevelName != "Game" && Application.loadedLevelName != "SDZ")
            {
                Debug.LogWarning("跳转场景");
                Application.LoadLevel("Game");
            }
        }
        else
        {
            if (Application.loadedLevelName != "Game" && Application.loadedLevelName != "SDZ")
            {
                Debug.LogWarning("跳转场景");
                Application.LoadLevel("SDZ");
            }
        }

    }
    private void OnLoginFail(string msg)
    {
        UIManage.Instance.ShowAlert(string.Empty, "登录房间失败：" + msg, true, "确定", null);
        // The game socket is closed so that a later attempt starts from a fresh connection.
        SocketManage.Instance.CloseSoket(SocketCode.GameServer);
    }


    void OnConnectGame(CMD_GP_OfflineUser_Ack offlineuser)
    {
        Debug.LogWarning("---------------offlineuser.bOffline:" + offlineuser.bOffline);
        if (!offlineuser.bOffline)
        {
            return;
        }

        Debug.LogWarning("可以断线重连ServerID:" + offlineuser.dwShareServerID);
        //dwShareServerID拆分ID KindID,roomID,GameType
        string ServerID = offlineuser.dwShareServerID.ToString();
        int KindID = int.Parse(ServerID[0].ToString() + ServerID[1].ToString());
        Debug.Log("断线重连进来服务器前2位:" + KindID);
        int gametype = int.Parse(ServerID[4].ToString() + ServerID[5].ToString());
        if (GameTypeIDMap.ContainsKey(gametype % 8))
        {
            m_KindID = GameTypeIDMap[gametype % 8];
            Global.CurGameType = (GameType)m_KindID;
            Debug.LogWarning("--断线重连进来m_KindID:" + m_KindID);
        }

        SoundManager.Instance.PlayButtonSound();
        // Kept in step with m_KindID so that a later join passes the kind check in OnJoinRoom.
        ClubMainManager.m_KindID = (ushort)m_KindID;
        List<tagGameServer> server = GetServers(GameServerType.PrivateRoom, m_KindID);
        tagGameServer m_gameserver = null;
        if (server.Count == 0)
        {
            UIManage.Instance.ShowAlert("提示", "未开启该类别房间", true, "确定", null);
            UIManage.Instance.HideLoading();
            return;
        }

        // Unlike OnJoinRoom, this loop does not break, so the last matching server wins.
        foreach (tagGameServer item in server)
        {
            if (item.wServerID - item.wKindID * 100 == KindID)
            {
                m_gameserver = item;
                Debug.Log("有可用的服务器：" + m_gameserver.wServerID);
            }
        }

        // With no matching server it returns silently, with loading still shown if it was.
        if (m_gameserver == null)
        {
            return;
        }
        ConnectGameServer(m_gameserver);
    }



    #region 连接游戏服务器

    public void CheckJoinRoom()
    {
        // A nonzero target room is joined as a join (m_Type 1) and reset to 0 afterwards, so it is
        // handled once.
        if (Global.TarRoomid != 0)
        {
            m_Type = 1;
            OnJoinRoom(Global.TarRoomid.ToString());
            Global.TarRoomid = 0;
        }
    }


    /// <summary>
    /// Only one call is accepted per 5 s. It closes any game socket and sets Global's address,
    /// station and port. It then either asks for an update or starts the connection with a 5 s
    /// fallback timer.
    /// </summary>
    public void ConnectGameServer(tagGameServer tagserver)
    {
        if (!IsConnecting)
        {
            

            IsConnecting = true;
            Invoke("SetConnecting", 5);
            if (IsInvoking("ConnectByIP")) CancelInvoke("ConnectByIP");
            UIManage.Instance.ShowLoading(10);
            SocketManage.Instance.CloseSoket(SocketCode.GameServer);

            //OSS缓存取值
            if (Global.TryIP.ContainsKey(tagserver.wServerID % 100))
            {
                Debug.Log("有缓存");
                Global.GameRoomIP = Global.TryIP[tagserver.wServerID % 100];
                Global.StationID = tagserver.wStationID;
                Global.GameRoomPort = tagserver.wServerPort;
            }
            else
            {
                Debug.Log("没有缓存");
                // With no cached address, the host name is built from a prefix, the station ID and
                // a suffix.
                Global.GameRoomIP = Define.GAME_SERVER_HOST + tagserver.wStationID + Define.GAME_SERVER_HOST_TOOL;
                Global.StationID = tagserver.wStationID;
                Global.GameRoomPort = tagserver.wServerPort;
            }
          
            m_GameServer = tagserver;
            m_TryNum = 0;

            // dwAllowConnect 1 offers an optional update, and 2 requires one. Both return before
            // the fallback timer is scheduled.
            if (DataManager.Instance.listGameKind.ContainsKey(tagserver.wKindID))
            {
                
                uint dwAllowConnect = DataManager.Instance.listGameKind[tagserver.wKindID].dwAllowConnect;
                string name = Utility.GetPlatfromEncodingString(DataManager.Instance.listGameKind[tagserver.wKindID].szKindName);
                m_Updateurl = DataManager.Instance.listGameKind[tagserver.wKindID].strUpdateUrl;
                Debug.LogWarning("name = " + name + ",verctr = " + dwAllowConnect + ",url = " + m_Updateurl);
                if (dwAllowConnect == 1)
                {
                    UIManage.Instance.ShowMessageBox(string.Empty, name + "游戏有新的版本,是否立即更新？", UpdateGame, NotUpdate);
                    return;
                }
                else if (dwAllowConnect == 2)
                {
                    UIManage.Instance.ShowMessageBox(string.Empty, name + "游戏需要更新,否则无法进入,是否立即更新？", UpdateGame, null);
                    return;
                }
            }

            // The fallback is scheduled before connecting, and a successful connect cancels it.
            Invoke("ConnectByIP", 5);
            SocketManage.Instance.ConnectGameServer();
        }
        else
        {
            Debug.Log("请求太快，请稍等");
        }
    }

    void SetConnecting()
    {
        IsConnecting = false;
    }
    #endregion
    #region 方法

    /// <summary>
    /// The m_Type parameter hides the field of the same name. An unknown kindID throws in the
    /// lookup and is caught, giving an empty list.
    /// </summary>
    public List<tagGameServer> GetServers(GameServerType m_Type, int kindID)
    {

        try
        {
            Dictionary<int, List<tagGameServer>> SserverList = DataManager.Instance.listGameServer;
            List<tagGameServer> server = SserverList[kindID];
            List<tagGameServer> m_gameServers = new List<tagGameServer>();
            foreach (var item in server)
            {
                // Gold, Tailor and Free need wServerType 2 with cbRoomLev 0, 1 or 2. Match needs
                // type 4, MatchT type 16 and PrivateRoom type 64.
                switch (m_Type)
                {
                    case GameServerType.Gold://金币场
                        if (item.cbRoomLev == 0 && item.wServerType == 2)
                        {
                            m_gameServers.Add(item);
                        }
                        break;
                    case GameServerType.Match:
                        if (item.wServerType == 4)
                        {
                            m_gameServers.Add(item);
                        }
                        break;
                    case GameServerType.MatchT:
                        if (item.wServerType == 16)
                        {
                            m_gameServers.Add(item);
                        }
                        break;
                    case GameServerType.Tailor://财富场
                        if (item.cbRoomLev == 1 && item.wServerType == 2)
                        {
                            m_gameServers.Add(item);
                        }
                        break;
                    case GameServerType.Free://免费场
                        if (item.cbRoomLev == 2 && item.wServerType == 2)
                        {
                            m_gameServers.Add(item);
                        }
                        break;

                    case GameServerType.PrivateRoom://房卡游戏
                        if (item.wServerType == 64)
                        {
                            m_gameServers.Add(item);
                        }
                        break;

                    default:
                        break;
                }
            }

            return m_gameServers;
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
        List<tagGameServer> list = new List<tagGameServer>();
        return list;
    }

    /// <summary>
    /// Throws if listGameKind has no entry for KindID. The password field carries an MD5 of the
    /// stored password, and the device type is always Android.
    /// </summary>
    public static byte[] LoginGameServerData(int KindID)
    {
        Debug.LogWarning("LoginGameServerData KindID = " + KindID);

        CMD_GR_LogonByUserID room = new CMD_GR_LogonByUserID();
        room.dwLabbyVersion = Convert.ToUInt32(Define.Version);
        room.dwProcessVersion = DataManager.Instance.listGameKind[KindID].dwMaxVersion;
        room.dwDeviceType = DFDeviceType.Android;
        room.szComputerID = Device.GetDeviceUniqueIdentifier();
        room.dwUserID = DataManager.Instance.UserData.userID;
        room.szPassWord = MD5Tool.Encrypt(DataManager.Instance.UserData.password).ToString();
        room.cbChannelID = (byte)Define.ChannelID;
       
        Log.Debug("DataManager.Instance.UserData.userID:" + DataManager.Instance.UserData.userID);
        return room.ToArray();
    }


    /// <summary>
    /// Second attempt: it connects to the server's own address, converted by Utility.Int2IP. It
    /// records m_TryIP and m_TryNum so a success is cached, and schedules the list-based attempt 5
    /// s later.
    /// </summary>
    void ConnectByIP()
    {
        UIManage.Instance.ShowLoading(20);
        SocketManage.Instance.CloseSoket(SocketCode.GameServer);
        Global.GameRoomIP = Utility.Int2IP((int)m_GameServer.dwServerAddr).ToString();
        m_TryIP = Global.GameRoomIP;
        Invoke("ConnectOSSServer", 5);
        m_TryNum = m_GameServer.wServerID % 100;
        SocketManage.Instance.ConnectGameServer();
    }

    /// <summary>
    /// oss2 ip直连尝试
    /// </summary>
    void ConnectOSSServer()
    {
        StartCoroutine(GetServerIP());
    }

    /// <summary>
    /// Downloads a text file named by the server suffix and decrypts it with
    /// CryptoHelper.DecryptDes. A '|'-separated list is tried one address per call. Example with
    /// three addresses: entries 0 and 1 each schedule another try 5 s later, entry 2 stops, and the
    /// next call starts at 0 again.
    /// </summary>
    IEnumerator GetServerIP()
    {
        int num = m_GameServer.wServerID % 100;
        WWW www = new WWW("http://gameserver-list.example/xueliu/gameserver_" + num + ".txt");
   
        yield return www;
        string dectyip = CryptoHelper.DecryptDes(www.text,"CHANGEME");

        string ip = string.Empty;
        if (dectyip.Contains("|"))
        {
            var ips = dectyip.Split('|');
            if (m_TryCount >= ips.Length) m_TryCount = 0;
            ip = ips[m_TryCount++];
            if(m_TryCount<ips.Length)
            {
                Invoke("ConnectOSSServer", 5);
            }
        }
        else
        {
            ip = dectyip;
        }
        m_TryIP = ip;
        Global.GameRoomIP = ip;
        SocketManage.Instance.ConnectGameServer();
    }


    /// <summary>
    /// Filled from listGameKind in ConnectGameServer and read by UpdateGame.
    /// </summary>
    private string m_Updateurl = string.Empty;
    void UpdateGame(GameObject go)
    {
        DownLoadManager.Instance.StartDownLoadInstPag(m_Updateurl);
        UIManage.Instance.HideMessageBox();
    }

    void NotUpdate(GameObject go)
    {
        // Skipping the update connects directly, with no fallback timer scheduled.
        SocketManage.Instance.ConnectGameServer();
        UIManage.Instance.HideMessageBox();
    }
    #endregion
}
