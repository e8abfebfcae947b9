/// <summary>
/// 游戏服务器(包房)请求
/// </summary>
class SendUtilsGame
{
    /// <summary>请求分享服务器ID (房号) 404/53</summary>
    public static void SendGetShareServerID()
    {
        // Sends only the command header, with no body.
        SocketManage.Instance.SendCmd(SocketCode.GameServer, CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_C_GET_SHARE_SERVERID);
    }

    /// <summary>回复是否同意解散房间 404/57</summary>
    public static void SendDismissionAsk(bool agree)
    {
        CmdBaofang.CMD_C_ApplyDissmissionReply reply = new CmdBaofang.CMD_C_ApplyDissmissionReply();
        reply.bAgree = agree;
        // The reply is serialized with ToArray and sent on the GameServer socket; this needs
        // SocketManage.Instance to be set.
        SocketManage.Instance.SendData(SocketCode.GameServer, CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_C_APPLY_DISMISSION_RESULT, reply.ToArray());
    }
}
