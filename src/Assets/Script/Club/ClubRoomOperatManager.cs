/*
 * Handles club room entry. It listens for game-server logon completion and for a club join-room
 * event, and it prepares private room creation. A join event stores the room and table ids and
 * sets the shared room operation type to 4. When logon then finishes and the player is idle, that
 * type makes it send a sit-down request with the stored ids. CreateRoom instead sets type 3, picks
 * the requested private-room server and opens the create-room view.
 */
using UnityEngine;

public class ClubRoomOperatManager : MonoBehaviour, DFICommand
{

    /// <summary>
    /// Set in Awake, so Instance is null until this component has woken.
    /// </summary>
    private static ClubRoomOperatManager _instance;

    private string[] m_Messages = new string[]
    {  
        "MDM_GR_LOGON_SUB_GR_LOGON_FINISH",
        "Club_Event_Join_Room"
    };

    public static ClubRoomOperatManager Instance
    {
        get
        {
            return _instance;
        }
    }

    public static int m_KindID = 501;


    //Room op
    private int m_Type
    {
        // m_Type reads and writes RoomOperateManager.Instance.m_Type, so the operation type is
        // state shared with that manager.
        get { return RoomOperateManager.Instance.m_Type; }
        set { RoomOperateManager.Instance.m_Type = value; }
    }

    private ushort m_TableID;
    private uint m_RoomID;

    public tagGameServer m_GameServer;

    #region MonoBehaviour
    void Awake()
    {
        // Registration here pairs with removal in OnDestroy, so Execute receives only these two
        // message names, and only while the object lives.
        _instance = this;
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }

    #endregion

    #region DFICommand
    public void Execute(Message message)
    {
        Log.Debug("room op :" + message.ToString());
        switch (message.Name)
        {
            case "MDM_GR_LOGON_SUB_GR_LOGON_FINISH":
                OnLogonFinish();
                break;
            case "Club_Event_Join_Room":
                m_Type = 4;
                string roomid = (string)message.Body;
                m_RoomID = uint.Parse(roomid);
                // The table id is taken from the third and fourth characters of the room id:
                // "123456" gives 34. The room id must have at least four characters and be all
                // digits, or Parse throws.
                m_TableID = ushort.Parse(roomid[2].ToString() + roomid[3].ToString());
                RoomOperateManager.Instance.OnJoinRoom((string)message.Body);
                break;
            default:
                break;
        }
    }
    #endregion

    #region Net Event

    //登录完成
    private void OnLogonFinish()
    {
        UIManage.Instance.HideLoading();
        GamePlayer self = RoomManager.Instance.GetPlayer(DataManager.Instance.UserData.userID);
        if (self != null)
        {
            switch (self.cbUserStatus)
            {
                case 0:
                case 1:
                    // The sit request is sent only after a club join (type 4), and only when the
                    // player's status is 0 or 1.
                    if (m_Type == 4)
                    {
                        //发送加入
                        Debug.LogWarning("发送加入房间");
                        UIManage.Instance.ShowLoading(0);
                        CMD_GR_UserSitReq req = new CMD_GR_UserSitReq();
                        req.wTableID = m_TableID;
                        req.wChairID = 65535;
                        req.dwShareServerID = m_RoomID;
                        req.cbPassLen = 0;
                        req.szTablePass = System.Text.Encoding.GetEncoding(936).GetBytes("123456");
                        SocketManage.Instance.SendData(SocketCode.GameServer, 405, 2, req.ToArray(), true);
                    }
                    break;
                default:
                    break;
            }
        }
    }
    #endregion
    /// <summary>
    /// 创建房间
    /// </summary>
    public void CreateRoom(ushort kindid, ushort serverid)
    {
        Debug.LogWarning("创建房间");
        m_Type = 3;
        // m_KindID is static, so the kind chosen here stays visible to every user of the class and
        // also sets Global.CurGameType.
        m_KindID = kindid;

        Global.CurGameType = (GameType)m_KindID;
        // Only private-room servers of this kind are searched. With none found, the game list is
        // requested again and the loading indicator is hidden.
        System.Collections.Generic.List<tagGameServer> listServer = RoomOperateManager.Instance.GetServers(GameServerType.PrivateRoom, m_KindID);
        if (listServer.Count == 0)
        {
            UIManage.Instance.ShowAlert("提示", "未开启该类别房间", true, "确定", null);
            SendUtilsPlatform.SendRequestGamelist();
            UIManage.Instance.HideLoading();
            return;
        }
        else
        {
            tagGameServer server = new tagGameServer();
            bool bFind = false;
            foreach (tagGameServer server1 in listServer)
            {
                Debug.LogWarning("SeverID:" + server1.wServerID);
                // The first server whose wServerID equals serverid is used. If none matches, an
                // alert names the id and the game list is requested again.
                if (server1.wServerID == serverid)
                {
                    bFind = true;
                    server = server1;
                    break;
                }
            }
            if(!bFind)
            {
                UIManage.Instance.ShowAlert(string.Empty, serverid+"服务器不存在", true, "确定", null);
                SendUtilsPlatform.SendRequestGamelist();
                return;
            }
            m_GameServer = server;
        }

        // The create-room view opens only after m_GameServer holds the chosen server.
        UIManage.Instance.ShowPrefabs("Prefabs/UI/Main/CreateRoomView", "CreateRoomView", null);
    }
}
