/*
 * Unity component that hands socket work to ELTEVIKFrame. The connect methods use its login and
 * game sockets with addresses from Global, while close and send pick a socket from SoketList by
 * code. Instance is null until Awake has run, and the last SocketManage to wake replaces it.
 */
using UnityEngine;

/// <summary>
/// socket 组件: 按 SocketCode 把连接和发送交给 ELTEVIKFrame 的 DFSocketManage
/// </summary>
public class SocketManage : MonoBehaviour
{
    private static SocketManage _instance;
    public static SocketManage Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

    /// <summary>连接登录服务器 Global.LoginIP:LoginPort</summary>
    public void ConnectLoginServer()
    {
        ELTEVIKFrame.LoginSocket.Connect(Global.LoginIP, Global.LoginPort);
    }

    /// <summary>连接游戏服务器 Global.GameRoomIP:GameRoomPort</summary>
    public void ConnectGameServer()
    {
        ELTEVIKFrame.GameSocket.Connect(Global.GameRoomIP, Global.GameRoomPort);
    }

    public void CloseSoket(int code)
    {
        ELTEVIKFrame.SoketList[code].CloseSoket();
    }

    public void SendCmd(int code, int wMainCmdID, int wSubCmdID, bool queue = true)
    {
        // The command IDs are narrowed to ushort, so in unchecked code a value outside 0 to 65535
        // wraps.
        ELTEVIKFrame.SoketList[code].SendCmd((ushort)wMainCmdID, (ushort)wSubCmdID, queue);
    }

    public void SendData(int code, int wMainCmdID, int wSubCmdID, byte[] data, bool queue = true)
    {
        ELTEVIKFrame.SoketList[code].SendData((ushort)wMainCmdID, (ushort)wSubCmdID, data, queue);
    }
}
