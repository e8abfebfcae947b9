/*
 * Keeps the game-server connection alive for this scene by listening for socket and protocol
 * messages, running three repeating timers and moving a ConnectStatu state machine. While Free,
 * two per-second counters run: one sends a heartbeat, the other starts a reconnect unless
 * game-server data keeps resetting it. A reconnect goes Connect, Login, then Sit, and each stage
 * has an 8-second timeout that calls Connect again. The 35-second overall timeout shows an exit
 * dialog. The scene message cancels every pending timeout and returns to Free, while exiting
 * closes the game socket, reconnects to the login server and loads Main.
 */
using UnityEngine;

public class GameSceneManager : MonoBehaviour, DFICommand
{
    #region 常量定义

    private const float m_AllOuttime = 35; //连接总时间
    private const float m_Outtime    = 8;  //每次连接超时时间
    private const float m_NetWorkTimer = 2; //检测链接断开定时器时间
    private const float m_AttackOutTime = 8; //发送心跳包超时时间

    #endregion

    #region 变量定义
    /// <summary>
    /// Set in Awake, so the most recently awoken instance is the one returned.
    /// </summary>
    private static GameSceneManager _instance;
    public static GameSceneManager Instance { get { return _instance; } }

    public GameObject GameMask;         //游戏连接Mask
    private ConnectStatu m_Statu = ConnectStatu.Free; //当前服务器连接状态

    private NetworkReachability m_CurrentNet;//当前网络状态

    private const int m_SendAttackSpeed  = 2; //发送心跳包频率
    /// <summary>
    /// Starts at 5, so the first heartbeat goes out on the sixth Free tick (5,4,3,2,1,0,-1), not
    /// every m_SendAttackSpeed ticks.
    /// </summary>
    private int m_SendAttackContral = 5;  //发送心跳包控制
    private const int m_CheckAtackSpeed = 8;//检查心跳包频率
    /// <summary>
    /// Counts down once per second while Free; starting from 8, nine silent seconds pass before a
    /// reconnect is started.
    /// </summary>
    private int m_CheckAttackContral = m_CheckAtackSpeed;//检查心跳包控制

    #endregion

    #region 监听事件接收
    private string[] m_Messages = new string[] {
        "Socket_Event_OnConnect_Success",//获得游戏服务器套接字连接成功
        "Socket_Event_OnConnect_Fail",//获得游戏服务器套接字连接失败
        "MDM_GR_LOGON_SUB_GR_LOGON_FINISH",//网络连接成功&用户登录完成  
        "MDM_GF_FRAME_SUB_GF_SCENE",       //游戏场景信息
        "MDM_GR_LOGON_SUB_GR_DETECT_SOCKET",              //请求-链接检测（心跳包）
        "Game_Event_Receive_Data",          //收到服务器返回协议
    };
    #endregion

    #region Mono 生命周期函数
    private void Awake()
    {
        _instance = this;
        // Execute is called for these names; OnDestroy must remove the same array.
        MessageEvent.Instance.RegMultiCmd(this,m_Messages);
    }
    private void Start()
    {
        m_CurrentNet = Application.internetReachability;//获取当前网络连接状态
        // Runs every 2 seconds, so a change in network reachability is seen within about 2
        // seconds.
        InvokeRepeating("CheckNetWorkTimer", 1.0f, m_NetWorkTimer);//开启连接状态检测定时器
        InvokeRepeating("CheckAttackTimer", 1.0f, 1.0f);
        InvokeRepeating("SendAttackTimer", 1.0f, 1.0f);
    }

    private void OnGUI()
    {
    }

    private void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this,m_Messages);
    }

    #endregion

    #region 处理监听事件 逻辑控制部分
    public void Execute(Message message)
    {
        switch (message.Name)
        {
            case "Socket_Event_OnConnect_Success":
                int suscc = (int)message.Body;
                // The body carries the socket id, and events from other sockets are ignored here.
                if (suscc == SocketCode.GameServer)//检测服务器id是否正确
                {
                    m_Statu = ConnectStatu.Login;
                    // If no logon-finish moves the state past Login within 8 seconds, LoginOutTime
                    // calls Connect again.
                    Invoke("LoginOutTime", m_Outtime);
                    SocketManage.Instance.SendData(SocketCode.GameServer, 201, 102, RoomOperateManager.LoginGameServerData(RoomOperateManager.m_KindID),true);
                }
                break;
            case "Socket_Event_OnConnect_Fail":
                int fail = (int)message.Body;
                if (fail == SocketCode.GameServer)
                {
                    m_Statu = ConnectStatu.NONE;
                    UIManage.Instance.ShowMessageBox(string.Empty, "连接失败，请重新进入游戏。", ExitGame, ExitGame);
                }
                break;

            case "MDM_GR_LOGON_SUB_GR_LOGON_FINISH":
                OnUserLogonFinish();
                break;
            case "MDM_GF_FRAME_SUB_GF_SCENE":
                // The scene message ends a reconnect, so every stage and overall timeout still
                // pending is cancelled.
                if (IsInvoking("NetWorkOutTime"))
                { CancelInvoke("NetWorkOutTime"); }//移除可能出现的网络断开
                if (IsInvoking("ConnectOutTime"))
                { CancelInvoke("ConnectOutTime"); }//移除可能出现的连接超时
                if (IsInvoking("LoginOutTime"))
                { CancelInvoke("LoginOutTime"); }//移除可能出现的登录超时
                if (IsInvoking("SitOutTime"))
                { CancelInvoke("SitOutTime"); }//移除可能出现的坐下超时
                if (IsInvoking("AllOutTime"))
                { CancelInvoke("AllOutTime"); }//移除可能出现的整体连接超时
                SetGameMask(false);
                // Resetting both counters gives the heartbeat a fresh interval after reconnecting.
                m_SendAttackContral = m_SendAttackSpeed;
                m_CheckAttackContral = m_CheckAtackSpeed;
                m_Statu = ConnectStatu.Free;
                break;
            case "Game_Event_Receive_Data":
                // Any game-server data counts as proof the link is alive and postpones both the
                // heartbeat send and the liveness check.
                int gameServerdata = (int)message.Body;
                if (gameServerdata == SocketCode.GameServer)
                {
                    m_SendAttackContral = m_SendAttackSpeed;//重置发送时间
                    m_CheckAttackContral = m_CheckAtackSpeed;//检测心跳包时间重置
                }
                break;
        }
    }

    /// <summary>
    /// 链接用户登录完成
    /// </summary>
    private void OnUserLogonFinish()
    {
        GamePlayer gp = RoomManager.Instance.GetPlayer(DataManager.Instance.UserData.userID);
        // A chair or table of ushort.MaxValue means the player is not seated, which is treated as
        // a failed connection.
        if (gp.wChairID != ushort.MaxValue && gp.wTableID != ushort.MaxValue)
        {
            m_Statu = ConnectStatu.Sit;
            Invoke("SitOutTime", m_Outtime); //添加指定时间延迟调用
            MessageEvent.Instance.SendMessage("Game_Event_Send_GetScene", null); //发送查询场景信息
        }
        else //连接时的问题
        {
            m_Statu = ConnectStatu.NONE;
            UIManage.Instance.ShowMessageBox(string.Empty, "断开连接！", ExitGame, ExitGame);
        }
    }


    #region 断开连接相关

    private void CheckNetWorkTimer()
    {
        if (m_Statu == ConnectStatu.Free)//空闲状态
        {
            // Only a change from the stored reachability to another reachable value triggers a
            // reconnect; going NotReachable alone does nothing here.
            if (Application.internetReachability != NetworkReachability.NotReachable &&
               m_CurrentNet != Application.internetReachability)
            {
                m_Statu = ConnectStatu.WaitConnect;
                SetGameMask(true);
                Invoke("NetWorkOutTime", m_Outtime);//添加指定时间延迟调用  
            }    
        }
        else
        if (m_Statu == ConnectStatu.WaitConnect)
        {
            // On the next tick after WaitConnect (2 seconds later), the new reachability is stored
            // and a reconnect starts.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                m_CurrentNet = Application.internetReachability;
                if (!IsInvoking("AllOutTime"))
                {
                    Invoke("AllOutTime", m_AllOuttime);
                }
                Connect();
            }
        }
    }
    private void NetWorkOutTime()
    {
        // If the network came back, or the state has already moved on, this timeout does nothing.
        if (m_Statu == ConnectStatu.WaitConnect && Application.internetReachability == NetworkReachability.NotReachable)
        {
            m_Statu = ConnectStatu.NONE;
            UIManage.Instance.ShowMessageBox(string.Empty, "网络连接断开，请检查网络后重新进入。", ExitGame, ExitGame);
        }
     }
    #endregion

    #region 发送心跳包相关
    private void SendAttackTimer()
    {
        // Heartbeats are paused during any reconnect stage.
        if (m_Statu != ConnectStatu.Free)
        {
            return;
        }

        m_SendAttackContral--;
        // After a reset to 2, a heartbeat is sent every third tick (2,1,0,-1).
        if (m_SendAttackContral < 0)//超过时间
        {
            if (m_Statu == ConnectStatu.Free)
            {
                SocketManage.Instance.SendCmd(SocketCode.GameServer, 201, 200, true);
            }
            m_SendAttackContral = m_SendAttackSpeed;//重置时间
        }
    }
    private void CheckAttackTimer()
    {
        if (m_Statu != ConnectStatu.Free)
        {
            return;
        }

        m_CheckAttackContral--;
        if (m_CheckAttackContral < 0)// 超过时间
        {
            m_Statu = ConnectStatu.NONE;
            // The overall deadline is scheduled once, so repeated retries share the same 35-second
            // limit.
            if (!IsInvoking("AllOutTime"))
            {
                Invoke("AllOutTime", m_AllOuttime);//添加指定时间延迟调用
            }
            Connect();
            m_CheckAttackContral = m_CheckAtackSpeed;
        }
    }

    #endregion

    #region 超时相关
    private void Connect()
    {
        // The state is set before scheduling, so ConnectOutTime can tell whether this attempt is
        // still pending.
        m_Statu = ConnectStatu.Connect;
        // Each call schedules a new 8-second timeout.
        Invoke("ConnectOutTime", m_Outtime);
        SetGameMask(true);
        SocketManage.Instance.ConnectGameServer();
    }

    private void ConnectOutTime()
    {
        // A stale timeout is ignored if the state has since advanced to Login, Sit or Free.
        if (m_Statu == ConnectStatu.Connect)
        {
            m_Statu = ConnectStatu.NONE;
            Connect();
        }
    }
    private void LoginOutTime()
    {
        if (m_Statu == ConnectStatu.Login)
        {
            m_Statu = ConnectStatu.NONE;
            Connect();
        }
    }
    private void SitOutTime()
    {
        if (m_Statu == ConnectStatu.Sit)
        {
            m_Statu = ConnectStatu.NONE;
            Connect();
        }
    }
    private void AllOutTime()
    {
        // Appends the state name at expiry, showing which stage the reconnect stalled in; both
        // buttons call ExitGame.
        UIManage.Instance.ShowMessageBox(string.Empty, "连接超时,请重新进入游戏!" + "状态码:"+m_Statu.ToString(),
            ExitGame, ExitGame);
    }


    #endregion

    #endregion

    #region 逻辑代码
    private void ExitGame(GameObject go)
    {
        // Without arguments this cancels every Invoke and InvokeRepeating on this behaviour,
        // including the three repeating timers, so none fires during the scene change.
        CancelInvoke();
        UIManage.Instance.HideMessageBox();
        SetGameMask(false);
        SocketManage.Instance.CloseSoket(SocketCode.GameServer);//关闭游戏服务器连接
        SocketManage.Instance.ConnectLoginServer();//连接登录服务器
        Application.LoadLevel("Main");
    }
    private void SetGameMask(bool v)
    {
        // A missing mask is allowed; only the visual overlay is skipped.
        if (GameMask != null)
        {
            GameMask.SetActive(v);
        }
    }
    #endregion

    
    

    
}
