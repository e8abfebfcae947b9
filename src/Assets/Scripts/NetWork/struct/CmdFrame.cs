/*
 * Holds the command IDs of the game-server frame protocol and the static handlers that CmdDispatch
 * calls for the kernel, frame, present, prop and game main commands. Each handler switches on the
 * sub-command ID and then logs, replies through SocketManage, or republishes the raw payload on
 * MessageEvent under a string key for UI listeners to parse. Game-play packets go through one of
 * two sub-ID tables, chosen by the current game type, but both publish shared events under the
 * same names. System messages are decoded and displayed here, after being padded to a fixed size.
 */
using ELTEVIK.NET;
using UnityEngine;

/// <summary>
/// 游戏服务器框架命令集
/// </summary>
class CmdFrame
{
    //--------------------------------------------------
    //命令码 MDM
    //--------------------------------------------------
    public const int MDM_GF_GAME = 400;
    /// <summary>
    /// The MDM_ main IDs form one block from 400 to 404; the sub-command IDs below are unique only
    /// within their own main ID.
    /// </summary>
    public const int MDM_GF_FRAME = 401;
    public const int MDM_GF_PRESENT = 402;
    public const int MDM_GF_BANK = 403;
    /// <summary>
    /// CmdDispatch compares main IDs through NetTool.MAIN, not through these constants.
    /// </summary>
    public const int MDM_GF_INVITE = 404; 

    //--------------------------------------------------
    //规则命令
    //--------------------------------------------------
    public const int MDM_GP_PROP = 130;

    //--------------------------------------------------
    //MDM_GP_PROP -- 百宝讲系列子命令
    //--------------------------------------------------
    //道具列表
    public const int SUB_GP_PROP_LIST = 1;
    //购买道具
    public const int SUB_GP_BUY_PROP = 2;
    //宝箱道具
    public const int SUB_GP_USER_PROP_BOX = 3;



    //--------------------------------------------------
    //子命令
    //--------------------------------------------------
    //桌子信息
    public const int SUB_GF_INFO = 1;
    //用户同意
    public const int SUB_GF_USER_READY = 2;
    //旁观控制
    public const int SUB_GF_LOOKON_CONTROL = 3;
    //踢出用户
    public const int SUB_GF_KICK_TABLE_USER = 4;
    //房卡模式踢出用户
    public const int SUB_GF_HOST_READY_TO_START = 5;
    public const int SUB_GF_HOST_START_GAME = 6;
    //取消准备
    public const int SUB_GF_USER_CANCEL_READY = 7;
    //游戏信息
    public const int SUB_GF_OPTION = 100;
    //场景信息
    public const int SUB_GF_SCENE = 101;
    //聊天信息
    public const int SUB_GF_USER_CHAT = 200;
    //系统消息
    public const int SUB_GF_MESSAGE = 300;
    //比赛安排
    public const int SUB_GF_MATCH_ARRANGE = 400;
    //存储乐豆
    public const int SUB_GF_BANK_STORAGE = 450;
    //提取乐豆
    public const int SUB_GF_BANK_GET = 451;
    //查询赠送乐豆
    public const int SUB_GF_BANK_PRESENT_QUERY = 452;
    //赠送乐豆
    public const int SUB_GF_BANK_PRESENT = 453;
    //道具属性
    public const int SUB_GF_FLOWER_ATTRIBUTE = 501;
    //获取鲜花
    public const int SUB_GF_FLOWER = 1;
    //兑换魅力
    public const int SUB_GF_EXCHANGE_CHARM = 502;
    //获得道具
    public const int SUB_GF_PROPERTY = 550;
    //获得道具返回
    public const int SUB_GF_PROPERTY_RESULT = 551;
    //返回剩余道具信息
    public const int SUB_GF_RESIDUAL_PROPERTY = 552;
    //道具属性
    public const int SUB_GF_PROP_ATTRIBUTE = 553;

    //增送喇叭
    public const int SUB_GF_PROP_BUGLE = 2;
    //最大聊天长度
    public const int BUGLE_MAX_CHAR = 120;
    //购买道具
    public const int SUB_GF_BUY_PROP = 3;
    //购买道具结果
    public const int SUB_GF_BUY_PROP_RESULT = 4;

    //--------------------------------------------------
    //游戏状态
    //--------------------------------------------------
    public const int GS_FREE = 0x00; //空闲状态
    /// <summary>
    /// GS_PLAYING has the same value as SUB_GF_OPTION; one is a table status and the other a
    /// sub-command ID, so the shared value means nothing.
    /// </summary>
    public const int GS_PLAYING = 100; //游戏状态

    //--------------------------------------------------
    //消息类型
    //--------------------------------------------------
    //信息消息
    public const int SMT_INFO = 0x0001;
    //弹出消息
    public const int SMT_EJECT = 0x0002;
    //全局消息
    public const int SMT_GLOBAL = 0x0004;
    //关闭房间
    public const int SMT_CLOSE_GAME = 0x1000;
    //比赛信息
    public const int SMT_MATCH_INFO = 0x0010;

    //--------------------------------------------------
    //命令码 MDM GR框架
    //--------------------------------------------------
    public const int MDM_KN_COMMAND = 0x00;                  //// 内核命令码
    /// <summary>
    /// The handler below matches these sub IDs by the literal values 0x0001 to 0x0003 rather than
    /// by these names, so editing a constant here does not change what it handles.
    /// </summary>
    public const int SUB_KN_DETECT_SOCKET = 0x0001;                  //// 网络检测
    public const int SUB_KN_SHUT_DOWN_SOCKET = 0x0002;               //// 中断网络
    public const int SUB_KN_SEND_SERVER_TOKEN = 0x0003;             //发送服务器令牌



    /// <summary>
    /// Handles kernel commands under main ID 0; sub IDs with no case fall out of the switch and are
    /// ignored.
    /// </summary>
    public static void MDM_KN_COMMAND_Handler(CmdCommand cmd, byte[] data)
    {
        
        switch (cmd.wSubCmdID)
        {
            case 0x0001:        //网络检测
                // A detect probe is answered on both the game-server socket and the login-server
                // socket with main 0, sub 0x0001. The handler receives only the header and
                // payload, so it cannot tell which connection the probe arrived on.
                SocketManage.Instance.SendCmd(SocketCode.GameServer, 0, 0x0001, true);
                SocketManage.Instance.SendCmd(SocketCode.LoginSever, 0, 0x0001, true);
                break;

            case 0x0002:        //中断网络
                // Shutdown and token commands are only logged; no socket state changes here.
                Log.Debug("*************中断网络************");
                 break;

            case 0x0003:        //发送令牌                
                Log.Debug("*************发送令牌************");
                break;
        }
    }

    //--------------------------------------------------
    //MDM_GF_FRAME 框架信息
    //--------------------------------------------------
    /// <summary>
    /// 游戏服务器框架命令处理
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="data"></param>
    public static void MDM_GF_FRAME_Handler(CmdCommand cmd, byte[] data)
    {
        // Dispatches frame sub-commands; sub IDs not listed are ignored without logging.
        switch (cmd.wSubCmdID)
        {
            case SUB_GF_OPTION:
                Log.Debug("SUB_GF_OPTION---游戏配置");
                // The raw payload is forwarded unparsed, so whoever subscribes to this key does
                // its own decoding.
                MessageEvent.Instance.SendMessage(CmdNotiConst.MDM_GF_FRAME_SUB_GF_OPTION, data);
                break;

            case SUB_GF_SCENE:
                Log.Debug("SUB_GF_SCENE---场景信息");
                MessageEvent.Instance.SendMessage(CmdNotiConst.MDM_GF_FRAME_SUB_GF_SCENE, data);
                break;

            case SUB_GF_MESSAGE:
                Log.Debug("SUB_GF_MESSAGE---系统消息");
                // System messages are decoded and shown here directly instead of being
                // republished.
                On_SUB_GF_MESSAGE(data);
                break;

            case SUB_GF_LOOKON_CONTROL:
                Log.Debug("SUB_GF_LOOKON_CONTROL---旁观控制");
                break;

            case SUB_GF_USER_CHAT:
                // Chat is parsed here and published as the struct object, not as bytes, so
                // listeners of Get_User_Chat_Message receive a CMD_GR_UserChat.
                CMD_GR_UserChat chat = new CMD_GR_UserChat();
                // Unlike system messages, chat bytes are not padded before Init, so the payload is
                // read exactly as received.
                chat.Init(data);

                // szChatMessage is a byte buffer and is converted to a string before it is logged.
                Debug.Log("游戏中,用户聊天：" + Utility.GetPlatfromEncodingString(chat.szChatMessage));
                MessageEvent.Instance.SendMessage("Get_User_Chat_Message",chat);
                break;

            case SUB_GF_MATCH_ARRANGE:
                    Log.Debug("SUB_GF_MATCH_ARRANGE---比赛安排");
                    break;
            // A user-ready notice is only logged; nothing is published for it.
            case SUB_GF_USER_READY:
                Log.Debug("SUB_GF_USER_READY---用户同意");
                break;
            case SUB_GF_HOST_READY_TO_START:
                Log.Debug("SUB_GF_HOST_READY_TO_START---准备开始");
                // This key is a string literal rather than a CmdNotiConst member, so subscribers
                // must use exactly this text.
                MessageEvent.Instance.SendMessage("MDM_GF_FRAME_SUB_GF_HOST_READY_TO_START", data);
                break;
        }
    }


    /// <summary>
    /// 游戏服务器框架命令处理
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="data"></param>
    public static void MDM_GF_PRESENT_Handler(CmdCommand cmd, byte[] data)
    {
        // Sub IDs here reuse values from the frame table: SUB_GF_FLOWER is 1 like SUB_GF_INFO, and
        // SUB_GF_PROP_BUGLE is 2 like SUB_GF_USER_READY. The main ID has already chosen this
        // handler, so the values cannot clash.
        switch (cmd.wSubCmdID)
        {
            case SUB_GF_FLOWER:
                 CMD_GF_GiftNotify gitfNotify = new CMD_GF_GiftNotify();
                 gitfNotify.Init(data);

                break;
            case SUB_GF_PROP_BUGLE:
                 CMD_GF_BugleProperty bugleProperty = new CMD_GF_BugleProperty();
                 bugleProperty.Init(data);
                
                break;
            case SUB_GF_BUY_PROP_RESULT:
                
                break;
        }
    }


    /// <summary>
    /// MDM_GP_PROP——处理道具相关协议
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="data"></param>
    public static void MDM_GP_PROP_Handler(CmdCommand cmd, byte[] data)
    {
        // Switches on the prop sub IDs 1 to 3 defined under MDM_GP_PROP; other values are ignored.
        switch (cmd.wSubCmdID)
        {
            case SUB_GP_PROP_LIST:
                CMD_PROP_LIST cmd_prop_list = new CMD_PROP_LIST();
                cmd_prop_list.Init(data);
               

                break;


            case SUB_GP_USER_PROP_BOX:
                CMD_USER_PROP_BOX cmd_user_prop_box = new CMD_USER_PROP_BOX();
                cmd_user_prop_box.Init(data);
                

                break;

            case SUB_GP_BUY_PROP:
                break;
        }
    }

    //--------------------------------------------------
    //MDM_GF_GAME 游戏事件
    //--------------------------------------------------
    /// <summary>
    /// 游戏事件处理
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="data"></param>
    public static void MDM_GF_GAME_Handler(CmdCommand cmd, byte[] data)
    {
        // Game-play sub IDs are compared against CmdFls when the current game type is FLS and
        // against CmdHuapai for every other type, so the enum used depends on Global.CurGameType.
        // Both branches publish shared events under identical keys, such as
        // MDM_GF_GAME_SUB_S_GAME_END, so listeners for those events need not check the game type.
        if(Global.CurGameType != GameType.FLS)
        {
            switch (cmd.wSubCmdID)
            {
                case (int)CmdHuapai.SUB_S_GAME_STARTCANG:
                    Log.Debug("SUB_S_GAME_STARTCANG---藏牌开始");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_GAME_STARTCANG", data);
                    break;
                case (int)CmdHuapai.SUB_S_GAME_STARTPLAY:
                    Log.Debug("SUB_S_GAME_STARTPLAY---游戏开始");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_GAME_STARTPLAY", data);
                    break;
                case (int)CmdHuapai.SUB_S_OUT_CARD:
                    Log.Debug("SUB_S_OUT_CARD---用户出牌");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_OUT_CARD", data);
                    break;
                case (int)CmdHuapai.SUB_S_SEND_CANGCARD:
                    Log.Debug("SUB_S_SEND_CANGCARD---首轮藏牌发牌消息");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_SEND_CANGCARD", data);
                    break;
                case (int)CmdHuapai.SUB_S_SEND_CARD:
                    Log.Debug("SUB_S_SEND_CARD---发牌消息");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_SEND_CARD", data);
                    break;
                case (int)CmdHuapai.SUB_S_OPERATE_NOTIFY:
                    Log.Debug("SUB_S_OPERATE_NOTIFY---操作提示");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_OPERATE_NOTIFY", data);
                    break;
                case (int)CmdHuapai.SUB_S_CANG_RESULT:
                    Log.Debug("SUB_S_CANG_RESULT---藏牌结果");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_CANG_RESULT", data);
                    break;
                case (int)CmdHuapai.SUB_S_OPERATE_RESULT:
                    Log.Debug("SUB_S_OPERATE_RESULT---操作结果");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_OPERATE_RESULT", data);
                    break;
                // USER_CARD, CANG_INFO, HU_RESULT and USER_TRUSTEE are published only from this
                // branch.
                case (int)CmdHuapai.SUB_S_USER_CARD:
                    Log.Debug("SUB_S_USER_CARD---用户手牌");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_USER_CARD", data);
                    break;
                case (int)CmdHuapai.SUB_S_CANG_INFO:
                    Log.Debug("SUB_S_CANG_INFO---藏牌信息");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_CANG_INFO", data);
                    break;

                case (int)CmdHuapai.SUB_S_HAIDI_NOTIFY:
                    // The published key says HAIDIHU, not HAIDI as in the sub ID name. The FLS
                    // branch uses the same key, so subscribers must match that spelling.
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_HAIDIHU_NOTIFY", data);
                    break;
                case (int)CmdHuapai.SUB_S_GAME_END:
                    Log.Debug("SUB_S_GAME_END---游戏结束");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_GAME_END", data);
                    break;
                case (int)CmdHuapai.SUB_S_HU_RESULT:
                    Log.Debug("SUB_S_HU_RESULT---用户胡牌");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_HU_RESULT", data);
                    break;
                case (int)CmdHuapai.SUB_S_USER_TRUSTEE:
                    Log.Debug("SUB_S_USER_TRUSTEE---用户托管");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_USER_TRUSTEE", data);
                    break;

            }
        }
        else
        {
            // The FLS table; in either branch, unmatched sub IDs are dropped with no log.
            switch (cmd.wSubCmdID)
            {
                case (int)CmdFls.SUB_S_GAME_STARTCANG:
                    Log.Debug("SUB_S_GAME_STARTCANG---藏牌开始");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_GAME_STARTCANG", data);
                    break;
                case (int)CmdFls.SUB_S_GAME_STARTPLAY:
                    Log.Debug("SUB_S_GAME_STARTPLAY---游戏开始");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_GAME_STARTPLAY", data);
                    break;
                case (int)CmdFls.SUB_S_OUT_CARD:
                    Log.Debug("SUB_S_OUT_CARD---用户出牌");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_OUT_CARD", data);
                    break;
                case (int)CmdFls.SUB_S_SEND_CANGCARD:
                    Log.Debug("SUB_S_SEND_CANGCARD---首轮藏牌发牌消息");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_SEND_CANGCARD", data);
                    break;
                case (int)CmdFls.SUB_S_SEND_CARD:
                    Log.Debug("SUB_S_SEND_CARD---发牌消息");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_SEND_CARD", data);
                    break;
                case (int)CmdFls.SUB_S_OPERATE_NOTIFY:
                    Log.Debug("SUB_S_OPERATE_NOTIFY---操作提示");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_OPERATE_NOTIFY", data);
                    break;
                case (int)CmdFls.SUB_S_CANG_RESULT:
                    Log.Debug("SUB_S_CANG_RESULT---藏牌结果");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_CANG_RESULT", data);
                    break;
                case (int)CmdFls.SUB_S_OPERATE_RESULT:
                    Log.Debug("SUB_S_OPERATE_RESULT---操作结果");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_OPERATE_RESULT", data);
                    break;

                case (int)CmdFls.SUB_S_HAIDI_NOTIFY:
                    Log.Debug("-----上大人---SUB_S_HAIDI_NOTIFY");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_HAIDIHU_NOTIFY", data);
                    break;
                case (int)CmdFls.SUB_S_GAME_END:
                    Log.Debug("SUB_S_GAME_END---游戏结束");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_GAME_END", data);
                    break;
                // CANG_NOTIFY, GAME_START_FANJING, SHUNMAO_NOTIFY, CHECK_DATA_RESULT and
                // HU_RESULT_NOTIFY are published only from this branch.
                case (int)CmdFls.SUB_S_CANG_NOTIFY:
                    Log.Debug("SUB_S_CANG_NOTIFY---操作提示");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_CANG_NOTIFY", data);
                    break;
                 case (int)CmdFls.SUB_S_GAME_START_FANJING:
                    Log.Debug("SUB_S_GAME_START_FANJING---翻精提示");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_GAME_START_FANJING", data);
                    break;
                 case (int)CmdFls.SUB_S_SHUNMAO_NOTIFY:
                    Log.Debug("SUB_S_SHUNMAO_NOTIFY---顺毛提示");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_SHUNMAO_NOTIFY", data);
                    break;
                case (int)CmdFls.SUB_S_CHECK_DATA_RESULT:
                    Log.Debug("SUB_S_CHECK_DATA_RESULT---校验结果");
                    // The key drops the _RESULT suffix of the sub ID name, so listeners subscribe
                    // to MDM_GF_GAME_SUB_S_CHECK_DATA.
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_CHECK_DATA", data);
                    break;
                case (int)CmdFls.SUB_S_HU_RESULT_NOTIFY:
                    Log.Debug("SUB_S_HU_RESULT_NOTIFY---胡牌结果");
                    MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_S_HU_RESULT_NOTIFY", data);
                    break;
            }
        }
    }
    //--------------------------------------------------
    //CMD_GF_INFO
    //--------------------------------------------------
    /// <summary>
    /// 系统消息通知
    /// </summary>
    /// <param name="data"></param>
    private static void On_SUB_GF_MESSAGE(byte[] data)
    {
        Debug.Log("系统消息");
        // Init reads a fixed 2 + 2 + 1024 bytes, so a shorter packet is first extended to
        // CMD_GF_Message.Size. For a 104-byte packet, PolishingStruct asks Memory.Polishing for
        // 1028 - 104 = 924 more bytes; a packet of 1028 bytes or more passes through unchanged.
        data = CmdStruct.PolishingStruct(data, CMD_GF_Message.Size);
        CMD_GF_Message cmd = new CMD_GF_Message();
        cmd.Init(data);
        // The content is decoded once for the popup, and the log line below decodes it again.
        string content = Utility.GetPlatfromEncodingString(cmd.szContent);
        // This is an exact comparison, not a bit test: only a type of exactly SMT_INFO (1) is kept
        // out of the popup. A combined value such as SMT_INFO | SMT_EJECT = 3 is still shown.
        if (cmd.wMessageType != SMT_INFO)
        {
            UIManage.Instance.ShowSysMsg(content);
        }
        // Every message is logged with its type, whether or not a popup was shown.
        Debug.Log("房间消息 F" + cmd.wMessageType + ":" + Utility.GetPlatfromEncodingString(cmd.szContent));
    }


}
