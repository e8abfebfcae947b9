/*
 * Tracks the players and tables of the game room the client is logged into, built from server
 * messages that Awake subscribes to and Execute routes by name. Players live in m_RoomPlayers
 * keyed by user ID and are also placed in the chair slots of GameTable objects in m_RoomTables; a
 * table or chair ID of 65535 is treated as not seated. Status changes that concern the local user
 * or the local table are queued, then handed one per FixedUpdate to the game scene as
 * "Game_User_Status" messages. When the local user sits, readies or plays, its table and chair are
 * stored in GameData and the game scene is loaded. It also filters the server list by room type
 * and builds the room logon packet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;
using System.Linq;

public class RoomManager : MonoBehaviour, DFICommand
{
    /// <summary>
    /// Set by the most recent Awake; Instance returns null until a RoomManager has woken.
    /// </summary>
    private static RoomManager m_Instance;


    private UserData m_UserData;
    private GameData m_GameData;
    public int serverType;

    /// <summary>
    /// 缓存自由房的一个桌子信息
    /// </summary>
    public tagGameServer FreeRoomServer;
    /// <summary>
    /// Player entries here and table entries in m_RoomTables are guarded by separate locks; when
    /// both are needed the code takes m_RoomPlayersLocker first and m_RoomTablesLocker inside it,
    /// and new code should keep that order.
    /// </summary>
    private Dictionary<uint, GamePlayer> m_RoomPlayers = new Dictionary<uint, GamePlayer>();
    private readonly object m_RoomPlayersLocker = new object();
    private Dictionary<int, GameTable> m_RoomTables = new Dictionary<int, GameTable>();
    private readonly object m_RoomTablesLocker = new object();
    /// <summary>
    /// Statuses waiting to be forwarded to the game scene; filled by EnqueueUserStatusQueue and
    /// drained one entry per FixedUpdate.
    /// </summary>
    private Queue<CMD_GR_UserStatus> m_GameUserStatus = new Queue<CMD_GR_UserStatus>();
    private readonly object m_GameUserStatusLocker = new object();

    /// <summary>
    /// 需要处理的服务端消息
    /// </summary>
    string[] m_Messages = new string[]
    {
        "MDM_GR_USER_SUB_GR_USER_COME",
        "MDM_GR_LOGON_SUB_GR_LOGON_SUCCESS",
        "MDM_GR_USER_SUB_GR_USER_STATUS",
        "MDM_GR_STATUS_SUB_GR_TABLE_INFO",
        "MDM_GR_USER_SUB_GR_USER_SCORE",
    };
    #region
    /// <summary>
    /// 当游戏服务器人数发生变化时与它对应top游戏服务器人数也应作出变化
    /// </summary>
    private static Dictionary<string, int> kf;

    #endregion

    #region Property

    public static RoomManager Instance
    {
        get
        {
            return m_Instance;
        }
    }

    #endregion

    #region Unity

    private void Awake()
    {
        m_Instance = this;
        m_UserData = DataManager.Instance.UserData;
        m_GameData = DataManager.Instance.GameData;
        // Registers for every name in m_Messages; the same array is passed to RemoveMultiCmd in
        // OnDestroy, so a name added to it is both subscribed and unsubscribed.
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void FixedUpdate()
    {
        // Forwards at most one queued status per physics step, so a burst of N status changes
        // reaches the game scene over N fixed steps.
        QueueUserStatusHandler();
    }

    private void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }

    #endregion

    #region Message Handler

    public void Execute(Message message)
    {
        Debug.Log(message.ToString());
        // Each case casts message.Body to the type that message name carries; a body of another
        // type makes the cast throw.
        switch (message.Name)
        {
            case "MDM_GR_USER_SUB_GR_USER_COME":
                OnUserCome((GamePlayer)message.Body);
                break;
            case "MDM_GR_LOGON_SUB_GR_LOGON_SUCCESS":
                OnLogonSuccess();
                break;
            case "MDM_GR_USER_SUB_GR_USER_STATUS":
                OnUserStatus((CMD_GR_UserStatus)message.Body);
                break;
            case "MDM_GR_STATUS_SUB_GR_TABLE_INFO":
                OnTableInfo((CMD_GR_TableInfo)message.Body);
                break;
            case "MDM_GR_LOGON_SUB_GR_LOGON_FINISH":
                OnLogonFinish();
                break;
            case "MDM_GR_USER_SUB_GR_USER_SCORE":
                OnUserScore((byte[])message.Body);
                break;
        }
    }

    private void OnLogonFinish()
    {
        GamePlayer p = GetPlayer(DataManager.Instance.UserData.userID);
        if (p != null)
        {
            switch (p.cbUserStatus)
            {
                case (byte)CmdGlobal.US_NULL:
                case (byte)CmdGlobal.US_FREE:
                    break;
                case (byte)CmdGlobal.US_SIT:
                case (byte)CmdGlobal.US_PLAY:
                    // A user who is already sitting or playing when logon finishes goes straight
                    // to its table; chair and table are stored before the scene load so the game
                    // scene can read them.
                    m_GameData.meChairID = p.wChairID;
                    m_GameData.meTableID = p.wTableID;
                    if (Application.loadedLevelName != "Game" && Application.loadedLevelName != "SDZ")
                    {
                        Debug.LogWarning("跳转场景");
                        // SDRSDZ games use the SDZ scene; every other game type uses Game.
                        Application.LoadLevel(Global.CurGameType == GameType.SDRSDZ ? "SDZ" : "Game");
                    }
                    break;
                default:
                    break;
            }
        }
    }

    private void OnUserScore(byte[] data)
    {
        data = CmdStruct.PolishingStruct(data, CMD_GP_UserScore.Size);
        CMD_GR_UserScore user = new CMD_GR_UserScore();
        user.Init(data);

        // Only players already tracked get the new score; a score for a user not in m_RoomPlayers
        // is dropped.
        var p = GetPlayer(user.dwUserID);
        if (p != null)
        {
            p.lScore = user.UserScore.lScore;
        }
    }

    private void OnUserCome(GamePlayer player)
    {
        // The local user's status is recorded globally whether or not that user is seated.
        if (player.dwUserID == DataManager.Instance.UserData.userID)
        {
            Global.UserStatu = player.cbUserStatus;
        }
        //只添加自己和坐下玩家
        if (player.dwUserID == DataManager.Instance.UserData.userID || (player.wTableID != 65535 && player.wChairID != 65535))
        {
            Debug.LogWarning("用户进入 id = " + player.dwUserID + ",statu = " + player.cbUserStatus);
            AddPlayer(player);
            // A player who arrives sitting, ready or playing gets a status built from its own
            // fields and queued, so the game scene learns of it as it would from a status message;
            // free or null arrivals are only stored.
            if (player.cbUserStatus != (byte)CmdGlobal.US_NULL && player.cbUserStatus != (byte)CmdGlobal.US_FREE)
            {
                CMD_GR_UserStatus usr = new CMD_GR_UserStatus
                                           {
                                               cbUserStatus = player.cbUserStatus,
                                               dwUserID = player.dwUserID,
                                               wChairID = player.wChairID,
                                               wTableID = player.wTableID
                                           };
                EnqueueUserStatusQueue(usr);
            }

        }
    }

    private void OnLogonSuccess()
    {
        // A fresh logon starts with empty players, tables and status queue, so nothing from an
        // earlier room session carries over.
        lock (m_RoomPlayersLocker)
        {
            m_RoomPlayers.Clear();
        }
        lock (m_RoomTablesLocker)
        {
            m_RoomTables.Clear();
        }
        ClearUserStatusQueue();
    }

    private void OnTableInfo(CMD_GR_TableInfo tableInfo)
    {
        lock (m_RoomTablesLocker)
        {
            // Creates the missing tables from 0 to wTableCount-1 and keeps existing ones with
            // their seated players; e.g. wTableCount 3 with table 1 already present adds only
            // tables 0 and 2.
            for (int i = 0; i < tableInfo.wTableCount; i++)
            {
                if (!m_RoomTables.ContainsKey(i))
                {
                    GameTable table = new GameTable(i, GameLogic.GetTableChairCount());
                    m_RoomTables.Add(i, table);
                }
            }
        }
    }

    private void OnUserStatus(CMD_GR_UserStatus status)
    {
        if (status.dwUserID == DataManager.Instance.UserData.userID)
        {
            Global.UserStatu = status.cbUserStatus;
        }
        // The handler for the new status runs first and the status is queued afterwards; for
        // US_NULL the player is already removed, so EnqueueUserStatusQueue can only match it by
        // the local user ID or the status table.
        switch (status.cbUserStatus)
        {
            case (byte)CmdGlobal.US_NULL:
                UserStatusByNull(status);
                break;
            case (byte)CmdGlobal.US_FREE:
                UserStatusByFree(status);
                break;
            case (byte)CmdGlobal.US_PLAY:
                UserStatusByPlay(status);
                break;
            case (byte)CmdGlobal.US_READY:
                UserStatusByReady(status);
                break;
            case (byte)CmdGlobal.US_SIT:
                UserStatusBySit(status);
                break;
            case (byte)CmdGlobal.US_OFFLINE:
                UserStatusByOffline(status);
                break;
            default:
                break;
        }
        EnqueueUserStatusQueue(status);
    }

    private void UserStatusByNull(CMD_GR_UserStatus status)
    {
        RemovePlayer(status.dwUserID);
    }

    private void UserStatusByFree(CMD_GR_UserStatus status)
    {
        // Only vacates the chair; the player stays in m_RoomPlayers.
        LeaveFromTable(status.dwUserID);
    }

    private void UserStatusByPlay(CMD_GR_UserStatus status)
    {
        // For other players a play status changes nothing here; they are updated only through the
        // queued status in OnUserStatus.
        if (status.dwUserID == DataManager.Instance.UserData.userID)
        {
            //是自己才改变游戏状态
            m_GameData.meChairID = status.wChairID;
            m_GameData.meTableID = status.wTableID;
            if (Application.loadedLevelName != "Game" && Application.loadedLevelName != "SDZ")
            {
                Debug.LogWarning("跳转场景");
                Application.LoadLevel(Global.CurGameType == GameType.SDRSDZ ? "SDZ" : "Game");
            }
        }
    }

    private void UserStatusByReady(CMD_GR_UserStatus status)
    {
        if (status.dwUserID == DataManager.Instance.UserData.userID)
        {
            //是自己才切换界面
            m_GameData.meChairID = status.wChairID;
            m_GameData.meTableID = status.wTableID;
            if (Application.loadedLevelName != "Game" && Application.loadedLevelName != "SDZ")
            {
                Debug.LogWarning("跳转场景");
                Application.LoadLevel(Global.CurGameType == GameType.SDRSDZ ? "SDZ" : "Game");
            }
        }
    }

    private void UserStatusBySit(CMD_GR_UserStatus status)
    {
        // A known player is moved: its old chair is vacated using the table and chair still stored
        // on it, then it is placed at the new ones; unknown players are not added here.
        GamePlayer player = GetPlayer(status.dwUserID);
        if (player != null)
        {
            ChangePlayerTableChair(player, status.wTableID, status.wChairID);
        }
        if (status.dwUserID == DataManager.Instance.UserData.userID)
        {
            //是自己才修改游戏状态
            m_GameData.meChairID = status.wChairID;
            m_GameData.meTableID = status.wTableID;
            if (Application.loadedLevelName != "Game" && Application.loadedLevelName != "SDZ")
            {
                Debug.LogWarning("跳转场景");
                Application.LoadLevel(
                    Global.CurGameType == GameType.SDRSDZ ? "SDZ" : "Game");
            }
        }
    }

    private void UserStatusByOffline(CMD_GR_UserStatus status)
    {

    }

    /// <summary>
    /// Copies status, table and chair onto the stored player; it runs only for statuses that pass
    /// the filter in EnqueueUserStatusQueue, so players on other tables keep their old fields.
    /// </summary>
    private void ChangePlayerStatus(CMD_GR_UserStatus status)
    {
        lock (m_RoomPlayersLocker)
        {
            if (m_RoomPlayers.ContainsKey(status.dwUserID))
            {
                GamePlayer player = m_RoomPlayers[status.dwUserID];
                player.cbUserStatus = status.cbUserStatus;
                player.wChairID = status.wChairID;
                player.wTableID = status.wTableID;
            }
        }
    }

    /// <summary>
    /// LeaveFromTable must run before the player's fields change, since it reads the old table and
    /// chair from them; SitToTable needs the new table to be present in m_RoomTables.
    /// </summary>
    private void ChangePlayerTableChair(GamePlayer player, int tableID, int chairID)
    {
        LeaveFromTable(player.dwUserID);
        SitToTable(player, tableID, chairID);
    }

    #endregion

    #region Player Function

    /// <summary>
    /// Returns the stored GamePlayer object itself, so changes a caller makes to it show in the
    /// room state.
    /// </summary>
    public GamePlayer GetPlayer(uint userID)
    {
        lock (m_RoomPlayersLocker)
        {
            if (m_RoomPlayers.ContainsKey(userID))
            {
                return m_RoomPlayers[userID];
            }
            return null;
        }
    }

    private void AddPlayer(GamePlayer player)
    {
        Debug.LogWarning("添加玩家 player.statu = " + player.cbUserStatus + ",id=" + player.dwUserID);
        lock (m_RoomPlayersLocker)
        {
            // A repeat arrival for the same user replaces the stored object instead of throwing on
            // a duplicate key.
            if (m_RoomPlayers.ContainsKey(player.dwUserID))
            {
                m_RoomPlayers[player.dwUserID] = player;
            }
            else
            {
                m_RoomPlayers.Add(player.dwUserID, player);
            }

            //添加到桌子
            if (player.wChairID != 65535 && player.wTableID != 65535)
            {
                // Seated players go into their chair, creating the table with AddTable when table
                // info has not listed it; AddTable relies on the m_RoomTablesLocker taken here.
                lock (m_RoomTablesLocker)
                {
                    if (m_RoomTables.ContainsKey(player.wTableID))
                    {
                        GameTable table = m_RoomTables[player.wTableID];
                        table.SetPlayer(player.wChairID, player);
                    }
                    else
                    {
                        GameTable table = AddTable(player.wTableID);
                        table.SetPlayer(player.wChairID, player);
                    }
                }
            }


        }
    }

    private void RemovePlayer(uint userID)
    {
        int tableID = 65535;
        int chairID = 65535;
        lock (m_RoomPlayersLocker)
        {
            if (!m_RoomPlayers.ContainsKey(userID))
            {
                return;
            }
            //remove from table
            chairID = m_RoomPlayers[userID].wChairID;
            tableID = m_RoomPlayers[userID].wTableID;
            // The player's table must exist in m_RoomTables, since the indexer below throws for a
            // missing key.
            if (chairID != 65535 && tableID != 65535)
            {
                lock (m_RoomTablesLocker)
                {
                    GameTable t = m_RoomTables[tableID];
                    t.RemovePlayer(chairID);
                }
            }
            //remove from players
            m_RoomPlayers.Remove(userID);
        }
    }

    #endregion

    #region Table ChairFunction

    public GameTable GetTable(int tableID)
    {
        lock (m_RoomTablesLocker)
        {
            if (m_RoomTables.ContainsKey(tableID))
            {
                return m_RoomTables[tableID];
            }
            return null;
        }
    }

    /// <summary>
    /// Returns null when the table is unknown; for a known table the result comes from
    /// GameTable.GetPlayer.
    /// </summary>
    public GamePlayer GetTableChairPlayer(int tableID, int chairID)
    {
        lock (m_RoomTablesLocker)
        {
            if (m_RoomTables.ContainsKey(tableID))
            {
                return m_RoomTables[tableID].GetPlayer(chairID);
            }
            return null;
        }
    }

    /// <summary>
    /// The caller must already hold m_RoomTablesLocker and must have checked that tableID is
    /// absent, because Add throws on a duplicate key. SDRSDZ tables get 8 chairs and others 3,
    /// whereas OnTableInfo takes the count from GameLogic.
    /// </summary>
    private GameTable AddTable(int tableID)
    {
        GameTable t = new GameTable(tableID, (Global.CurGameType == GameType.SDRSDZ ? 8 : 3));
        m_RoomTables.Add(tableID, t);
        return t;
    }

    private void SitToTable(GamePlayer player, int tableID, int ChairID)
    {
        lock (m_RoomTablesLocker)
        {
            // Overwrites whatever the chair held; throws if tableID has no table.
            m_RoomTables[tableID].SetPlayer(ChairID, player);
        }
    }

    private void LeaveFromTable(uint userID)
    {
        int tableID = 65535;
        int chairID = 65535;
        lock (m_RoomPlayersLocker)
        {
            // GetPlayer takes m_RoomPlayersLocker again on this thread, which the reentrant C#
            // lock allows.
            GamePlayer p = GetPlayer(userID);
            if (p == null)
            {
                return;
            }
            chairID = p.wChairID;
            tableID = p.wTableID;
            if (tableID != 65535 && chairID != 65535)
            {
                lock (m_RoomTablesLocker)
                {
                    m_RoomTables[p.wTableID].RemovePlayer(p.wChairID);//玩家坐起
                    if (userID == DataManager.Instance.UserData.userID && chairID != 0)
                    {
                        if (p.cbUserStatus == (byte)CmdGlobal.US_FREE || p.cbUserStatus == (byte)CmdGlobal.US_NULL)
                        {
                            if (BaoFangManager.m_CurRound <= 1)
                            {

                            }
                        }
                    }
                }
            }
        }
    }

    #endregion

    #region User Status Queue

    private void ClearUserStatusQueue()
    {
        lock (m_GameUserStatusLocker)
        {
            m_GameUserStatus.Clear();
        }
    }

    private void EnqueueUserStatusQueue(CMD_GR_UserStatus status)
    {

        GamePlayer p = GetPlayer(status.dwUserID);

        // A status is kept when it is about the local user, names the local table, or concerns a
        // player whose stored table is the local one, which also catches a player leaving it; e.g.
        // with meTableID 4, a player stored at table 4 moving to table 7 is still queued.
        if (status.dwUserID == DataManager.Instance.UserData.userID || status.wTableID == m_GameData.meTableID ||
            (p != null && p.wTableID == m_GameData.meTableID))
        {
            lock (m_GameUserStatusLocker)
            {
                m_GameUserStatus.Enqueue(status);
                // ChangePlayerStatus runs inside the queue lock and takes m_RoomPlayersLocker, so
                // the lock order here is queue, then players.
                ChangePlayerStatus(status);
            }
        }
    }

    private CMD_GR_UserStatus DequeueUserStatusQueue()
    {
        lock (m_GameUserStatusLocker)
        {
            // Outside the Game and SDZ scenes nothing is dequeued, so statuses wait in the queue
            // until a game scene is loaded.
            if (Application.loadedLevelName != "Game" && Application.loadedLevelName != "SDZ")
            {
                return null;
            }
            if (m_GameUserStatus.Count > 0)
            {
                return m_GameUserStatus.Dequeue();
            }
            return null;
        }
    }

    private void QueueUserStatusHandler()
    {
        CMD_GR_UserStatus status = DequeueUserStatusQueue();
        if (status != null)
        {
            MessageEvent.Instance.SendMessage("Game_User_Status", status);
        }
    }

    #endregion

    #region enter room

    public List<tagGameServer> GetServers(GameServerType type, int kindID)
    {
        try
        {
            Dictionary<int, List<tagGameServer>> allRoomLists = DataManager.Instance.listGameServer;

            foreach (var VARIABLE in allRoomLists.Keys)
            {
            }
            // An unknown kindID makes this indexer throw; the catch below logs it and an empty
            // list is returned.
            var rooms = allRoomLists[kindID];
            List<tagGameServer> matchRooms = new List<tagGameServer>();
            foreach (var room in rooms)
            {
                // Gold, Tailor and Free select Normal servers at room levels 0, 1 and 2; Match,
                // MatchT and PrivateRoom match on server type alone, and any other type adds
                // nothing. e.g. Free keeps a room with cbRoomLev 2 and wServerType Normal.
                switch (type)
                {
                    case GameServerType.Gold:
                        {
                            if (room.cbRoomLev == 0 && room.wServerType == (int)GameServerType.Normal)
                            {
                                matchRooms.Add(room);
                            }
                            break;
                        }
                    case GameServerType.Match:
                        {
                            if (room.wServerType == (int)GameServerType.Match)
                            {
                                matchRooms.Add(room);
                            }
                            break;
                        }
                    case GameServerType.MatchT:
                        {
                            if (room.wServerType == (int)GameServerType.MatchT)
                            {
                                matchRooms.Add(room);
                            }
                            break;
                        }
                    case GameServerType.Tailor:
                        {
                            if (room.cbRoomLev == 1 && room.wServerType == (int)GameServerType.Normal)
                            {
                                matchRooms.Add(room);
                            }
                            break;
                        }
                    case GameServerType.Free:
                        {
                            if (room.cbRoomLev == 2 && room.wServerType == (int)GameServerType.Normal)
                            {
                                matchRooms.Add(room);
                            }
                            break;
                        }
                    case GameServerType.PrivateRoom:
                        {
                            if (room.wServerType == (int)GameServerType.PrivateRoom)
                            {
                                matchRooms.Add(room);
                            }
                            break;
                        }
                }
            }
            return matchRooms;
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.Message);
        }

        List<tagGameServer> _rooms = new List<tagGameServer>();
        return _rooms;
    }

    #endregion

    public bool CheckEnterCoin(long limitcoin)
    {
        return true;
    }

    public byte[] LoginGameServerData(int KindID)
    {
        // Builds the room logon request from the stored user data and serializes it with ToArray;
        // the password field holds the string form of MD5Tool.Encrypt applied to the stored
        // password.
        CMD_GR_LogonByUserID ServerLogin = new CMD_GR_LogonByUserID();
        ServerLogin.dwLabbyVersion = Convert.ToUInt32(Define.Version);
        ServerLogin.dwProcessVersion = 1;
        ServerLogin.dwDeviceType = (uint)DeviceType.Android;
        ServerLogin.szComputerID = Device.GetDeviceUniqueIdentifier();
        ServerLogin.dwUserID = DataManager.Instance.UserData.userID;
        ServerLogin.szPassWord = MD5Tool.Encrypt(DataManager.Instance.UserData.password).ToString();
        Log.Debug("DataManager.Instance.UserData.userID:" + (DataManager.Instance.UserData.userID).ToString());
        return ServerLogin.ToArray();
    }
    /// <summary>
    /// 判断是否是同桌玩家
    /// </summary>
    /// <returns></returns>
    public bool IsOnSameTable(string userid)
    {
        Debug.Log("发送语音的玩家id" + userid);
        GamePlayer mePlayerInfo = GetPlayer(DataManager.Instance.UserData.userID);
        // The ID string is parsed as int and then cast to uint; a non-numeric string makes
        // Convert.ToInt32 throw.
        GamePlayer playerInfo = GetPlayer((uint)Convert.ToInt32(userid));

        // If either player is missing from m_RoomPlayers, they count as not sharing a table.
        if (mePlayerInfo == null || playerInfo == null)
        {
            return false;
        }
        else
        {
            if (mePlayerInfo.wTableID == playerInfo.wTableID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

}
