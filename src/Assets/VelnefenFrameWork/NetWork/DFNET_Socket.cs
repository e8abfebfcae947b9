/*
 * Creates and owns the network pieces. Its constructor makes a message event, an HTTP manager, and
 * login and game socket managers, then publishes them through static properties and through
 * m_SocketList keyed by SocketCode. The host calls Update to pump both sockets, FixedUpdate to
 * pump queued messages and OnDestroy to close and release everything. Dispatch hands a decoded
 * command to the stored dispatcher.
 */
using UnityEngine;
using System.Collections.Generic;
using ELTEVIK.NET;

/// <summary>
/// Keys for m_SocketList and the codes given to each DFSocketManage.
/// </summary>
public class SocketCode
{
    public static int LoginSever = 1;
    public static int GameServer = 2;
}
public class ELTEVIKFrame
{
    public static Dictionary<int, DFSocketManage> m_SocketList = new Dictionary<int, DFSocketManage>();

    static ELTEVIKFrame m_Intance;

    private DFDispatch m_Dispatch;
    public static ELTEVIKFrame Instance
    {
        get
        {
            return m_Intance;
        }
    }

    static DFMessageEvent m_MessageEvent;
    public static DFMessageEvent MessageEvent
    {
        get
        {
            return m_MessageEvent;
        }
    }

    static DFSocketManage m_LoginSocket;
    public static DFSocketManage LoginSocket
    {
        get
        {
            return m_LoginSocket;
        }
    }

    static DFSocketManage m_GameSocket;
    public static DFSocketManage GameSocket
    {
        get
        {
            return m_GameSocket;
        }
    }

    static DFHttpManage m_HttpManager;
    public static DFHttpManage HttpManager
    {
        get
        {
            return m_HttpManager;
        }
    }

    public static Dictionary<int, DFSocketManage> SoketList
    {
        get
        {
            return m_SocketList;
        }
    }

    public ELTEVIKFrame(DFDispatch dispatch)
    {
        // The list is replaced on each construction, so a second instance does not hit duplicate
        // keys in Add, and the static accessors then point at the newest objects.
        m_SocketList = new Dictionary<int, DFSocketManage>();
        m_Intance = this;
        m_Dispatch = dispatch;
        m_MessageEvent = new DFMessageEvent();
        m_HttpManager = new DFHttpManage();
        m_LoginSocket = new DFSocketManage(SocketCode.LoginSever);
        m_GameSocket = new DFSocketManage(SocketCode.GameServer);

        m_SocketList.Add(SocketCode.LoginSever, LoginSocket);
        m_SocketList.Add(SocketCode.GameServer, GameSocket);

        if (m_Dispatch != null)
        {
            Debug.Log("ELTEVIK : reg dispatch success ");
        }
    }

    public void Update()
    {
        m_LoginSocket.Update();
        m_GameSocket.Update();
    }
    public void FixedUpdate()
    {
        m_MessageEvent.FixedUpdate();
    }

    public void OnDestroy()
    {
        // Sockets are closed before OnDestroy clears their fields, since CloseSoket does nothing
        // once the socket field is null.
        m_LoginSocket.CloseSoket();
        m_GameSocket.CloseSoket();
        m_MessageEvent.OnDestroy();
        m_LoginSocket.OnDestroy();
        m_GameSocket.OnDestroy();
    }
    public void Dispatch(CmdCommand cmdCommand, byte[] data, int code)
    {
        // Needs a non-null dispatcher; the constructor accepts null and only skips its log line.
        m_Dispatch.Dispatch(cmdCommand, data, code);
    }
}
