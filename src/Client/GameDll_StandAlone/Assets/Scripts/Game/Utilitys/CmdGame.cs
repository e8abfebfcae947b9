//房间登录

using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Defines the room server's protocol codes and the static handlers that decode packets arriving
/// under them. The packet types those handlers read or build sit alongside. Main command codes
/// (MDM_) group sub command codes (SUB_). Each handler takes the parsed command header and the
/// payload bytes, switches on wSubCmdID and, where it acts, fills a StructBase-derived packet from
/// the bytes. The decoded object, the raw bytes or null is then forwarded through
/// MessageEvent.Instance.SendMessage under a key made of the main and sub command names, so the
/// rest of the client reacts by subscribing to those keys. Every packet type decodes its fields in
/// the order its Init reads them and reports its fixed byte count through a static Size that hides
/// the base one.
/// </summary>
class CmdGame
{
     /// <summary>
     /// Sub command codes are only unique within their main command. 101 means account logon under
     /// 201, a sit request under 202 and a match request under 208, so a handler must be chosen by
     /// main code before its sub code is read.
     /// </summary>
     public const int MDM_GR_LOGON								= 201;					//登录信息

    //登录模式
     public const int SUB_GR_LOGON_ACCOUNTS						= 101;					//帐户登录	
     public const int SUB_GR_LOGON_USERID						= 102;					//I D 登录
     public const int SUB_GR_LOGON_SUCCESS						= 110;					//登录成功
     public const int SUB_GR_LOGON_ERROR						= 111;					//登录失败
     public const int SUB_GR_LOGON_FINISH						= 112;					//登录完成
    //辅助命令
     public const int SUB_GR_DETECT_SOCKET						= 200;                  //与SUB_MB_DETECT_SOCKET一样

    //用户信息
     public const int MDM_GR_USER								= 202;					//用户信息

    //用户动作
     public const int SUB_GR_USER_SIT_REQ						= 101;					//坐下请求
     public const int SUB_GR_USER_LOOKON_REQ					= 102;					//旁观请求
     public const int SUB_GR_USER_STANDUP_REQ					= 103;					//起立请求
     public const int SUB_GR_USER_LEFT_GAME_REQ				 	= 104;					//强行离开
     public const int SUB_GR_USER_COME                          = 110;          //用户进入
     public const int SUB_GR_USER_STATUS					    = 111;          //用户状态
     public const int SUB_GR_USER_SCORE						    = 112;          //用户分数
     public const int SUB_GR_SIT_FAILED						    = 113;          //坐下失败
     public const int SUB_GR_USER_RIGHT						    = 114;          //用户权限
     public const int SUB_GR_MEMBER_ORDER					    = 115;          //会员等级

    //用户消息
     public const int SUB_GR_USER_CHAT						    = 120;          //聊天信息
     public const int SUB_GR_USER_WISPER						= 121;          //私聊信息
     public const int SUB_GR_USER_RULE						    = 122;          //游戏规则
    //邀请功能
     public const int SUB_GR_USER_INVITE						= 130;          //邀请用户
     public const int SUB_GR_USER_INVITE_REQ					= 131;          //邀请用户

    //其他消息
     public const int SUB_GR_ACTIVE_OPTION                      = 132;          //个人选项
     public const int SUB_GR_BANK_PRESENT_QUERY					= 133;          //银行开通赠送
     public const int SUB_GR_CLIENT_CHECK						= 134;          //验证客户


     
    //配置信息
     public const int MDM_GR_INFO								= 203;					//配置信息
     public const int SUB_GR_SERVER_INFO						= 130;					//房间配置
     public const int SUB_GR_ORDER_INFO						    = 131;					//等级配置
     public const int SUB_GR_MEMBER_INFO						= 132;					//会员配置
     public const int SUB_GR_COLUMN_INFO						= 133;					//列表配置
     public const int SUB_GR_CONFIG_FINISH					    = 134;					//配置完成

    //状态信息
     public const int MDM_GR_STATUS							    = 204;					//状态信息
     public const int SUB_GR_TABLE_INFO						    = 140;					//桌子信息
     public const int SUB_GR_TABLE_STATUS                       = 141;                  //桌子状态
     public const int SUB_GR_TABLE_NOTE						    = 142;				    //桌子备注

    //管理命令
     public const int MDM_GR_MANAGER							= 205;					//管理命令
     public const int SUB_GR_SEND_WARNING						= 151;					//发送警告
     public const int SUB_GR_SEND_MESSAGE						= 152;					//发送消息
     public const int SUB_GR_LOOK_USER_IP						= 153;					//查看 I P
     public const int SUB_GR_KILL_USER						    = 154;					//踢走用户
     public const int SUB_GR_LIMIT_ACCOUNS					    = 155;					//禁用帐号
     public const int SUB_GR_SET_USER_RIGHT					    = 156;					//设置权限
     public const int SUB_GR_OPTION_SERVER					    = 157;					//房间设置

     /// <summary>
     /// These option values run 1 to 6 in sequence, unlike the SMT_ message flags below, so they
     /// identify one option each and are not combined with bitwise OR.
     /// </summary>
     public const int OSF_ROOM_CHAT							    = 1;					//大厅聊天开关
     public const int OSF_GAME_CHAT							    = 2;					//游戏聊天开关
     public const int OSF_ROOM_WISPER							= 3;					//大厅私聊开关
     public const int OSF_ENTER_GAME							= 4;					//允许进入游戏开关
     public const int OSF_ENTER_ROOM							= 5;					//允许进入房间开关
     public const int OSF_SHALL_CLOSE							= 6;					//即将关闭开关

    
    //系统命令
     public const int MDM_GR_SYSTEM							    = 206;					//系统命令
     public const int SUB_GR_MESSAGE							= 160;					//系统消息

    //消息定义
     public const int SMT_INFO								    = 0x0001;				//信息消息
     public const int SMT_EJECT								    = 0x0002;				//弹出消息
     public const int SMT_GLOBAL								= 0x0004;				//全局消息
     public const int SMT_CLOSE_GAME_CLIENT					    = 0x0008;				//关闭客户端
     public const int SMT_CLOSE_ROOM							= 0x1000;				//关闭房间
     public const int SMT_INTERMIT_LINE						= 0x4000;				//中断连接
     public const int SMT_MATCH_INFO                            = 0x10; //比赛消息
    
//统计信息
     public const int MDM_GR_SERVER_INFO						= 207;					//统计信息
     public const int SUB_GR_ONLINE_COUNT_INFO					= 170;				    //在线人数

     /// <summary>
     /// This code and its two sub codes are not referenced by any handler here.
     /// </summary>
     public const int MDM_GP_LOWPRO              = 120;   //小喇叭系统
     public const int SUB_GP_LOWPRO_GET          = 1;     //获取小喇叭
     public const int SUB_GP_LOWPRO_RETURN       = 2;     //返回小喇叭



    //比赛模式
     public const int MDM_GR_MATCH	                              =208;  	
     public const int SUB_GR_MATCH_REQUEST                       = 101;          	//请求比赛
     public const int SUB_GR_MATCH_RESULT                        = 102;           	//比赛结果
     public const int SUB_GR_START_MATCH                         = 103;           	//开始比赛
     public const int SUB_GR_MATCH_REGISTER                      = 110;					//时候报名

     /// <summary>
     /// The sub codes of this group start at 400, so they never overlap the 101 to 110 codes of
     /// MDM_GR_MATCH. MDM_GR_MATCH_Handler relies on this when it runs both ranges through two
     /// switches.
     /// </summary>
     public const int MDM_GR_MATCH_T                             = 209;					//比赛消息
     public const int SUB_GR_MATCH_FEE                           = 400;					//报名费用
     public const int SUB_GR_MATCH_NUM                           = 401;					//等待人数
     public const int SUB_GR_LEAVE_MATCH                         = 402;					//退出比赛
     public const int SUB_GR_MATCH_INFO                          = 403;					//比赛信息
     public const int SUB_GR_MATCH_WAIT_TIP                      = 404;					//等待提示
     public const int SUB_GR_MATCH_RESULT2                       = 405;					//比赛结果
     public const int SUB_GR_MATCH_STATUS                        = 406;					//比赛状态
     public const int SUB_GR_MATCH_USER_COUNT                    = 407;					//参赛人数
     public const int SUB_GR_MATCH_DESC                          = 408;					//比赛描述

     /// <summary>
     /// Not referenced by any handler or packet type here.
     /// </summary>
     public const int MAX_MATCH_DESC                             = 4;					//描述个数

     /// <summary>
     /// Sequential match states rather than bit flags, so a user holds exactly one of them at a
     /// time.
     /// </summary>
     public const int MS_NULL                                    = 0;					//没有状态
     public const int MS_SIGNUP                                  = 1;					//报名状态
     public const int MS_MATCHING                                = 2;					//比赛过程
     public const int MS_OUT                                     = 3;					//淘汰状态
     public const int MS_TRUSTEE                                 = 4;					//托管状态

     /// <summary>
     /// Game genre values are single bits. The system message handler compares
     /// RoomManager.Instance.serverType to GAME_GENRE_MATCH with ==, so a server type combining
     /// this bit with any other would not count as a match room there.
     /// </summary>
     public const int GAME_GENRE_SCORE                           = 0x0001;				//点值类型
     public const int GAME_GENRE_GOLD                            = 0x0002;				//金币类型
     public const int GAME_GENRE_MATCH                           = 0x0004;				//比赛类型
     public const int GAME_GENRE_EDUCATE                         = 0x0008;				//训练类型
     public const int GAME_GENRE_MATCH_T                         = 0x0010;              //比赛类型
     public const int GAME_GENRE_PRIVATE_ROOM                     = 0x0040;				//私人房间




    //分析命令
    public static void MDM_GR_LOGON_Handler(CmdCommand cmdCommand, byte[] data)
    {
        // No default branch: sub codes not listed, including SUB_GR_LOGON_ACCOUNTS traffic beyond
        // the log line, are dropped without any message being sent.
        switch (cmdCommand.wSubCmdID)
        {
            case CmdGame.SUB_GR_LOGON_ACCOUNTS:
                {
                    Log.Debug("SUB_GR_LOGON_ACCOUNTS---帐户登录");
                    break;
                }
            case CmdGame.SUB_GR_LOGON_ERROR:
                {
                    Log.Debug("SUB_GR_LOGON_ERROR---登录失败");
                    // PolishingStruct is given the 136-byte layout size, and its result replaces
                    // data before Init reads the error code, the 128-byte description and the two
                    // ids.
                    data = CmdStruct.PolishingStruct(data, CMD_GR_LogonError.Size);
                    CMD_GR_LogonError cmd_GR_LogonError = new CMD_GR_LogonError();
                    cmd_GR_LogonError.Init(data);

                    // Subscribers receive the decoded CMD_GR_LogonError itself, so they read the
                    // raw 128-byte description and decode its text themselves.
                    MessageEvent.Instance.SendMessage("MDM_GR_LOGON_SUB_GR_LOGON_ERROR", cmd_GR_LogonError);

                    break;
                }
            case CmdGame.SUB_GR_LOGON_FINISH:
                {
                    Log.Debug("SUB_GR_LOGON_FINISH---登录完成");
                    // The finish notice carries no payload, so listeners can only use it as a
                    // signal.
                    MessageEvent.Instance.SendMessage("MDM_GR_LOGON_SUB_GR_LOGON_FINISH", null);
                    break;
                }
            case CmdGame.SUB_GR_LOGON_SUCCESS:
                {
                    Log.Debug("SUB_GR_LOGON_SUCCESS---登录成功");
                    // Same handling as the error case, with a 4-byte layout that holds only the
                    // user id.
                    data = CmdStruct.PolishingStruct(data, CMD_GR_LogonSuccess.Size);
                    CMD_GR_LogonSuccess logonSuccess = new CMD_GR_LogonSuccess();
                    logonSuccess.Init(data);
                    Log.Debug("logonSuccess.dwUserID:" + logonSuccess.dwUserID);

                    // 游戏连接场景中 已移分配桌子，游戏内心跳随游戏连接
                    SocketManage.Instance.SendCmd(SocketCode.GameServer, 0, 1, true);

                    // The decoded user id is logged but not forwarded; listeners get null.
                    MessageEvent.Instance.SendMessage("MDM_GR_LOGON_SUB_GR_LOGON_SUCCESS", null);
                    break;
                }
            // Accepted and ignored.
            case CmdGame.SUB_GR_LOGON_USERID:
                {
                    break;
                }
            case CmdGame.SUB_GR_DETECT_SOCKET:
                {
                    Debug.Log("主动心跳回复");
                    // 个人中心发送消息
                    MessageEvent.Instance.SendMessage("MDM_GR_LOGON_SUB_GR_DETECT_SOCKET", null);
                    break;
                }

        }

    }

    /// <summary>
    /// Every branch only logs; the payload is never decoded, and no message is raised for
    /// configuration packets.
    /// </summary>
    public static void MDM_GR_INFO_Handler( CmdCommand cmdCommand, byte[] data)
    {
        
        switch (cmdCommand.wSubCmdID)
        {
            case CmdGame.SUB_GR_SERVER_INFO:
                {
                    Log.Debug("SUB_GR_SERVER_INFO---房间配置");
                    break;
                }
            case CmdGame.SUB_GR_ORDER_INFO:
                {
                    Log.Debug("SUB_GR_ORDER_INFO---等级配置");
                    break;
                }
            case CmdGame.SUB_GR_MEMBER_INFO:
                {
                    Log.Debug("SUB_GR_MEMBER_INFO---会员配置");
                    break;
                }
            case CmdGame.SUB_GR_COLUMN_INFO:
                {
                    Log.Debug("SUB_GR_COLUMN_INFO---列表配置");
                    break;
                }
            case CmdGame.SUB_GR_CONFIG_FINISH:
                {
                    Log.Debug("SUB_GR_COLUMN_INFO---配置完成");
                    break;
                }
        }
    }

    /// <summary>
    /// Handles user traffic inside the room. Only the user-arrival case decodes a variable-length
    /// packet; the other cases either forward raw bytes or decode only to log.
    /// </summary>
    public static void MDM_GR_USER_Handler( CmdCommand cmdCommand, byte[] data)
    {

        switch (cmdCommand.wSubCmdID)
        {
            case CmdGame.SUB_GR_USER_COME:
                {
                    
                    Log.Debug("SUB_GR_USER_COME---用户进入");
                    tagUserInfoHead userInfoHead = new tagUserInfoHead();
                    // The fixed user header is read straight from the start of data without the
                    // padding step the logon handler uses, so data must hold at least the header's
                    // full layout.
                    userInfoHead.Init(data);
                    
                    // Every header field, plus the nested score block, is copied into a new
                    // GamePlayer. Name and face URL are filled later from the descriptor tail.
                    GamePlayer info = new GamePlayer();
                    info.wFaceID = userInfoHead.wFaceID;
                    info.dwUserID = userInfoHead.dwUserID;
                    info.dwUserRight = userInfoHead.dwUserRight;
                    info.lLoveliness = userInfoHead.lLoveliness;
                    info.dwUserIP = userInfoHead.dwUserIP;
                    info.cbGender = userInfoHead.cbGender;
                    info.cbMemberOrder = userInfoHead.cbMemberOrder;
                    info.wTableID = userInfoHead.wTableID;
                    info.wChairID = userInfoHead.wChairID;
                    info.cbUserStatus = userInfoHead.cbUserStatus;
                    info.lScore = userInfoHead.UserScoreInfo.lScore;
                    info.lWinCount = userInfoHead.UserScoreInfo.lWinCount;
                    info.lLostCount = userInfoHead.UserScoreInfo.lLostCount;
                    info.lDrawCount = userInfoHead.UserScoreInfo.lDrawCount;
                    info.lFleeCount = userInfoHead.UserScoreInfo.lFleeCount;
                    info.dwPropResidualTime = userInfoHead.dwPropResidualTime;
                    info.cUserClassLevel = userInfoHead.cUserClassLevel;
                    

                    // After the fixed header comes a chain of descriptors. Each one is a
                    // tagDataDescribe header of tagDataDescribe.Size bytes, followed by wDataSize
                    // bytes of content, and the list is consumed from the front.
                    List<byte> listData = new List<byte>(data);
                    // Math.Min keeps RemoveRange from throwing when the packet is shorter than the
                    // header; the list is then empty and the loop below never runs.
                    listData.RemoveRange(0, Math.Min(tagUserInfoHead.Size, listData.Count));
                    // Stops once fewer bytes remain than one descriptor header needs, so trailing
                    // bytes shorter than a header are ignored.
                    while (listData.Count >= tagDataDescribe.Size)
                    {
                        tagDataDescribe describe = new tagDataDescribe();
                        // listData.ToArray() copies the remaining bytes on every pass, so Init
                        // always reads the descriptor that is now at the front.
                        describe.Init(listData.ToArray());
                        // A descriptor claiming more content than remains ends parsing but keeps
                        // everything decoded so far. For example, with 10 bytes left after a
                        // header and wDataSize 12, the entry is dropped and the loop exits.
                        if (describe.wDataSize > listData.Count - tagDataDescribe.Size)
                        {
                            break;
                        }
                        byte[] byteData = new byte[describe.wDataSize];
                        // Copies exactly wDataSize bytes, starting just past the descriptor
                        // header, into a fresh buffer.
                        Memory.CopyMemory(listData.ToArray(), tagDataDescribe.Size, byteData, 0, describe.wDataSize);

                        // Only the account name (kept as raw bytes) and the custom head image URL
                        // (decoded with the platform encoding) are stored. Signature and passport
                        // entries are read past, and unknown descriptor types fall through with no
                        // case.
                        switch (describe.wDataDescribe)
                        {
                            case (ushort)EDataDescribe.DTP_USER_ACCOUNTS://用户帐户
                                info.szName = byteData;
                                break;
                            case (ushort)EDataDescribe.DTP_UNDER_WRITE://个性签名                                
                                break;
                            case (ushort)EDataDescribe.DTP_USER_PASS_PORT://身份标识                                
                                break;
                            case (ushort)EDataDescribe.DTP_PASS_PORT_ID://身份标识                                
                                break;
                            case (ushort)EDataDescribe.DTP_HEAD_IMAGE_CUSTOM: //头像Url
                                info.szFaceUrl = Utility.GetPlatfromEncodingString(byteData);
                                Debug.Log("游戏中微信头像url：" + info.szFaceUrl);
                                break;
                        }
                        // Removing the header plus content moves the next descriptor to the front.
                        // An entry with wDataSize 0 still removes its header, so the loop always
                        // shrinks the list and ends.
                        listData.RemoveRange(0, tagDataDescribe.Size + describe.wDataSize);
                    }

                    // Broadcast only after the whole descriptor chain is consumed, so the
                    // GamePlayer already holds any name and face URL present.
                    MessageEvent.Instance.SendMessage("MDM_GR_USER_SUB_GR_USER_COME", info);

                    break;
                }
            case CmdGame.SUB_GR_USER_STATUS:
                {
                    CMD_GR_UserStatus status = new CMD_GR_UserStatus();
                    // Decoded without padding; the fields read are 4+2+2+1 = 9 bytes, and the
                    // whole object is forwarded.
                    status.Init(data);
                    Debug.LogWarning("SUB_GR_USER_STATUS---用户状态 userStatus = " + status.cbUserStatus + ",id= " + status.dwUserID);
                    MessageEvent.Instance.SendMessage("MDM_GR_USER_SUB_GR_USER_STATUS", status);
                    break;
                }
            case CmdGame.SUB_GR_USER_SCORE:
                {
                    Log.Debug("SUB_GR_USER_SCORE---用户分数----------");
                    // The raw payload is forwarded untouched; decoding is left to the subscriber,
                    // for example with CMD_GR_UserScore.
                    MessageEvent.Instance.SendMessage("MDM_GR_USER_SUB_GR_USER_SCORE", data);
                    break;
                }
            case CmdGame.SUB_GR_SIT_FAILED:
                {
                    Log.Debug("SUB_GR_SIT_FAILED-------坐下失败----------Length:" + data.Length);
                    // Forwarded as raw bytes too; CMD_GR_SitFailed describes a 256-byte
                    // description layout for decoding it.
                    MessageEvent.Instance.SendMessage("MDM_GR_USER_SUB_GR_SIT_FAILED", data);
                    break;
                }
            case CmdGame.SUB_GR_USER_RIGHT:
                {
                    Log.Debug("SUB_GR_USER_RIGHT-------用户权限----------");
                    break;
                }
            case CmdGame.SUB_GR_MEMBER_ORDER:
                {
                    Log.Debug("SUB_GR_MEMBER_ORDER-------会员等级----------");
                    break;
                }
            case CmdGame.SUB_GR_USER_CHAT:
                {
                    CMD_GR_UserChat cmdUserChat = new CMD_GR_UserChat();
                    // Decoded only to log the chat text; no message is sent for chat.
                    cmdUserChat.Init(data);
                    Debug.Log("聊天室,用户聊天：" + Utility.GetPlatfromEncodingString(cmdUserChat.szChatMessage));
                    break;
                }
        }
    }

    /// <summary>
    /// Only SUB_GR_MESSAGE is acted on. It may show a system notice, raise an alert in match rooms
    /// and close the application, depending on the bits set in wMessageType.
    /// </summary>
    public static void MDM_GR_SYSTEM_Handler(CmdCommand cmd, byte[] data)
    {
        Debug.Log("系统消息");

        switch (cmd.wSubCmdID)
        {
            case SUB_GR_MESSAGE:    //系统消息
                // Padded to the 1028-byte layout before Init, which always reads the full
                // 1024-byte content field regardless of wMessageLength.
                data = CmdStruct.PolishingStruct(data, CMD_GR_Message.Size);
                CMD_GR_Message msg = new CMD_GR_Message();
                msg.Init(data);
                string content = Utility.GetPlatfromEncodingString(msg.szContent);

                // Either the info bit or the eject bit shows the notice. For example, type 0x0002
                // shows it, and in a room whose serverType equals GAME_GENRE_MATCH it also opens a
                // confirm alert with the same text.
                if ((msg.wMessageType & CmdGame.SMT_INFO) != 0 || (msg.wMessageType & CmdGame.SMT_EJECT) != 0)
                {
                    Debug.Log("游戏消息 G" + msg.wMessageType + ":" + Utility.GetPlatfromEncodingString(msg.szContent));
                    UIManage.Instance.ShowSysMsg(content);
                    // 匹配
                    if ((msg.wMessageType & CmdGame.SMT_EJECT) != 0 && RoomManager.Instance.serverType == CmdGame.GAME_GENRE_MATCH)
                    {
                        UIManage.Instance.ShowAlert(string.Empty, Utility.GetPlatfromEncodingString(msg.szContent), true, "确定", null);
                    }
                }
                // Checked independently of the branch above, so a message with info and close bits
                // both set first shows the notice and then calls Application.Quit. In the Unity
                // editor, Application.Quit has no effect.
                if ((msg.wMessageType & CmdGame.SMT_CLOSE_GAME_CLIENT) != 0)
                {
                    Application.Quit();
                }
                break;
        }
        
    }

    public static void MDM_GR_SERVER_INFO_Handler(CmdCommand cmdCommand, byte[] data)
    {
        switch (cmdCommand.wSubCmdID)
        {
            // The online count packet is accepted and ignored.
            case CmdGame.SUB_GR_ONLINE_COUNT_INFO:
                {
                    break;
                }
        }
    }

    public static void MDM_GR_STATUS_Handler(CmdCommand cmdCommand, byte[] data)
    {
        switch (cmdCommand.wSubCmdID)
        {
            case CmdGame.SUB_GR_TABLE_INFO:
                {
                    // Padded to 2 + 18 × 512 = 9218 bytes, the full fixed table array, before
                    // decoding.
                    data = CmdStruct.PolishingStruct(data, CMD_GR_TableInfo.Size);

                    CMD_GR_TableInfo cmd_GR_TableInfo = new CMD_GR_TableInfo();
                    cmd_GR_TableInfo.Init(data);

                    // Subscribers receive the decoded CMD_GR_TableInfo with all 512 slots filled,
                    // and use wTableCount to know how many tables exist.
                    MessageEvent.Instance.SendMessage("MDM_GR_STATUS_SUB_GR_TABLE_INFO", cmd_GR_TableInfo);
                    
                    Log.Debug("SUB_GR_TABLE_INFO---桌子信息");

                    break;
                }
            case CmdGame.SUB_GR_TABLE_STATUS:
                {
                    Log.Debug("SUB_GR_TABLE_STATUS---桌子状态");
                    CMD_GR_TableStatus tableStatus = new CMD_GR_TableStatus();
                    // The decoded table status stays local to this case; no message is raised for
                    // it.
                    tableStatus.Init(data);
                 
                    break;
                }
            case CmdGame.SUB_GR_TABLE_NOTE:
                {
                    Log.Debug("SUB_GR_TABLE_NOTE");
                    break;
                }
        }
    }

    /// <summary>
    /// Two switches run one after the other on the same sub code. The first covers 101, 102 and
    /// SUB_GR_MATCH_STATUS (406); the second covers the other 400 to 408 codes. Because 406 appears
    /// only in the first, no code is logged twice.
    /// </summary>
    public static void MDM_GR_MATCH_Handler(CmdCommand cmd, byte[] data)
    {
        switch (cmd.wSubCmdID)
        {
            case CmdGame.SUB_GR_MATCH_REQUEST:
                {
                    Debug.Log("On_MATCH_T_SUB_GR_MATCH_FEE - 比赛消息1 - 要求报名比赛");
                    break;
                }
            case CmdGame.SUB_GR_MATCH_RESULT:
                {
                    Debug.Log("On_MATCH_T_SUB_GR_MATCH_FEE - 比赛消息1 - 报名结果");
                    break;
                }
            case CmdGame.SUB_GR_MATCH_STATUS:
                {
                    Debug.Log("On_MATCH_T_SUB_GR_MATCH_STATUS- 比赛消息1 - 比赛状态");
                    break;
                }
        }
        switch (cmd.wSubCmdID)
        {
            case CmdGame.SUB_GR_MATCH_FEE:
                {
                    Debug.Log("On_MATCH_T_SUB_GR_MATCH_FEE - 比赛消息1 - 报名费用");
                    break;
                }
            case CmdGame.SUB_GR_MATCH_NUM:
                {
                    Debug.Log("On_MATCH_T_SUB_GR_MATCH_NUM- 比赛消息1 - 等待人数");
                    break;
                }
            case CmdGame.SUB_GR_LEAVE_MATCH:
                {
                    Debug.Log("On_MATCH_T_SUB_GR_LEAVE_MATCH- 比赛消息1 - 退出比赛");
                    break;
                }
            case CmdGame.SUB_GR_MATCH_INFO:
                {
                    Debug.Log("On_MATCH_T_SUB_GR_MATCH_INFO- 比赛消息1 - 比赛信息");
                    break;
                }
            case CmdGame.SUB_GR_MATCH_WAIT_TIP:
                {
                    Debug.Log("On_MATCH_T_SUB_GR_MATCH_WAIT_TIP- 比赛消息1- 等待提示");
                    break;
                }
            case CmdGame.SUB_GR_MATCH_RESULT2:
                {
                    Debug.Log("On_MATCH_T_SUB_GR_MATCH_RESULT2- 比赛消息1 - 比赛结果");
                    break;
                }
            case CmdGame.SUB_GR_MATCH_USER_COUNT:
                {
                    Debug.Log("On_MATCH_T_SUB_GR_MATCH_USER_COUNT- 比赛消息1 - 参赛人数");
                    break;
                }
            case CmdGame.SUB_GR_MATCH_DESC:
                {
                    Debug.Log("On_MATCH_T_SUB_GR_MATCH_DESC- 比赛消息1 - 比赛描述");
                    break;
                }
        }
    }

    /// <summary>
    /// Every branch only logs; payloads of the 400-range match packets are not decoded here.
    /// </summary>
    public static void MDM_GR_MATCH_T_Handler(CmdCommand cmd, byte[] data)
    {
        switch (cmd.wSubCmdID)
        {
        case CmdGame.SUB_GR_MATCH_FEE:
        {
            Debug.Log("On_MATCH_T_SUB_GR_MATCH_FEE - 比赛消息2 - 报名费用");
            break;
        }
        case CmdGame.SUB_GR_MATCH_NUM:
        {
            Debug.Log("On_MATCH_T_SUB_GR_MATCH_NUM- 比赛消息2 - 等待人数");
            break;
        }
        case CmdGame.SUB_GR_LEAVE_MATCH:
        {
            Debug.Log("On_MATCH_T_SUB_GR_LEAVE_MATCH- 比赛消息2 - 退出比赛");
            break;
        }
        case CmdGame.SUB_GR_MATCH_INFO:
        {
            Debug.Log("On_MATCH_T_SUB_GR_MATCH_INFO- 比赛消息2 - 比赛信息");
            break;
        }
        case CmdGame.SUB_GR_MATCH_WAIT_TIP:
        {
            Debug.Log("On_MATCH_T_SUB_GR_MATCH_WAIT_TIP- 比赛消息2 - 等待提示");
            break;
        }
        case CmdGame.SUB_GR_MATCH_RESULT2:
        {
            Debug.Log("On_MATCH_T_SUB_GR_MATCH_RESULT2- 比赛消息2 - 比赛结果");
            break;
        }
        case CmdGame.SUB_GR_MATCH_STATUS:
        {
            Debug.Log("On_MATCH_T_SUB_GR_MATCH_STATUS- 比赛消息2 - 比赛状态");
            break;
        }
        case CmdGame.SUB_GR_MATCH_USER_COUNT:
        {
            Debug.Log("On_MATCH_T_SUB_GR_MATCH_USER_COUNT- 比赛消息2 - 参赛人数");
            break;
        }
        case CmdGame.SUB_GR_MATCH_DESC:
        {
            Debug.Log("On_MATCH_T_SUB_GR_MATCH_DESC- 比赛消息2 - 比赛描述");
            break;
        }
        }
    }

}
///登录命令
/// <summary>
/// 大厅登录
/// </summary>
public class CMD_GR_LogonByUserID: ELTEVIK.NET.StructBase
{
    //广场版本
    public uint dwLabbyVersion;

    //进程版本
    public uint dwProcessVersion;
    //用户 I D
    public uint dwUserID;
    //用户密码
    public string szPassWord;

    //机器类型
    public uint dwDeviceType;

    //机器序列
    public string szComputerID;

    //频道标识
    public byte cbChannelID;

    /// <summary>
    /// One descriptor instance is reused by every ToArray call, and its fields are overwritten each
    /// time before being written.
    /// </summary>
    private tagDataDescribe tagDescribe = new tagDataDescribe();

    /// <summary>
    /// 4 + 4 + 4 + 33 + 4 + 33 = 82 bytes: the fixed fields only. ToArray then appends a 4-byte
    /// descriptor and the 1-byte channel, giving 87 bytes in total.
    /// </summary>
    public new static int Size { get { return 4 + 4 + 4+ 33+4+33; } }

    /// <summary>
    /// Fields are read in wire order; the password and computer id each occupy a fixed 33-byte
    /// string slot.
    /// </summary>
    public override void Init(byte[] data)
    {
        base.Init(data);
        dwLabbyVersion = ReadDWord();
        dwProcessVersion = ReadDWord();
        dwUserID =ReadDWord();
        szPassWord = base.ReadString(33);
        dwDeviceType = ReadDWord();
        szComputerID = ReadString(33);
    }


    /// <summary>
    /// Write order must match Init and the server's layout, with strings padded or cut to their
    /// 33-byte slots by WriteString.
    /// </summary>
    public override byte[] ToArray()
    {
        WriteDWord(dwLabbyVersion);
        WriteDWord(dwProcessVersion);
        WriteDWord(dwUserID);
        WriteString(szPassWord, 33);
        WriteDWord(dwDeviceType);
        WriteString(szComputerID, 33);
        // The descriptor announces 1 byte of content, which is exactly the single cbChannelID byte
        // written straight after it.
        tagDescribe.wDataSize = 1;
        tagDescribe.wDataDescribe = (ushort)EDataDescribe.DTP_USER_UID_PASSWORD_ENCRYPTED;//登录ID加密  1004
        WriteBytes(tagDescribe.ToArray(), 4);
        WriteByte(cbChannelID);
        return base.ToArray();
    }

}

/// <summary>
/// 登录成功
/// </summary>
public class CMD_GR_LogonSuccess : ELTEVIK.NET.StructBase
{
    //用户 I D
    public uint dwUserID;//4

    /// <summary>
    /// A single 4-byte user id; the logon handler pads incoming data to this length before Init.
    /// </summary>
    public new static int Size { get { return 4; } }

    public override void Init(byte[] data)
    {
        base.Init(data);
        dwUserID = ReadDWord();
    }


    public override byte[] ToArray()
    {
        WriteDWord(dwUserID);
        return base.ToArray();
    }
}

/// <summary>
/// 登录失败
/// </summary>
public class CMD_GR_LogonError : ELTEVIK.NET.StructBase
{
    //错误代码
    public int lErrorCode;//4

    //错误信息
    public byte[] szErrorDescribe;//128

    //服务端游戏标识
    public ushort wKindID;//2

    //房间服务器标识
    public ushort wServerID;//2

    /// <summary>
    /// 4 + 128 + 2 + 2 = 136 bytes, used by the logon handler to pad the error packet before
    /// decoding.
    /// </summary>
    public new static int Size { get { return 4 + 128 + 2 + 2; } }

    public override void Init(byte[] data)
    {
        base.Init(data);
        // ReadLong fills the signed 32-bit error code, so negative codes keep their sign.
        lErrorCode = ReadLong();
        szErrorDescribe = ReadBytes(128);
        wKindID = ReadWord();
        wServerID = ReadWord();
    }
}

/// <summary>
/// 用户状态
/// </summary>
public class CMD_GR_UserStatus : ELTEVIK.NET.StructBase
{
    public uint dwUserID;
    public ushort wTableID;
    public ushort wChairID;
    public byte cbUserStatus;

    /// <summary>
    /// 4 + 2 + 2 + 1 = 9 bytes, packed with no alignment gaps between fields.
    /// </summary>
    public new static int Size { get { return 4 + 2 + 2 + 1; } }

    public override void Init(byte[] data)
    {
        base.Init(data);
        dwUserID = ReadDWord();
        wTableID = ReadWord();
        wChairID = ReadWord();
        cbUserStatus = ReadByte();
    }

    /// <summary>
    /// Declared with new, so it hides object.ToString rather than overriding it. Only calls through
    /// a CMD_GR_UserStatus-typed reference use this format, while string concatenation or an object
    /// reference gets the base result.
    /// </summary>
    public new string ToString()
    {
        return string.Format("dwUserID={0},wTableID={1},wChairID={2},cbUserStatus={3}", dwUserID, wTableID, wChairID, cbUserStatus);
    }
}

/// <summary>
/// 用户分数
/// </summary>
public class CMD_GR_UserScore : ELTEVIK.NET.StructBase
{
    //财富魅力
    public int lLoveliness;
    //用户 I D
    public uint dwUserID;
    //积分信息
    public tagUserScore UserScore = new tagUserScore();

    public new static int Size { get { return 4 + 2 + tagUserScore.Size; } }

    public override void Init(byte[] data)
    {
        base.Init(data);
        lLoveliness = ReadLong();
        dwUserID = ReadDWord();
        // The nested score block is decoded from its own slice of tagUserScore.Size bytes, taken
        // right after the user id.
        UserScore.Init(ReadBytes(tagUserScore.Size));
    }
}


/// <summary>
/// 坐下请求包结构
/// </summary>
public class CMD_GR_UserSitReq : ELTEVIK.NET.StructBase
{
    public ushort wTableID;
    public ushort wChairID;
    public uint dwShareServerID;
    public byte cbPassLen;
    public byte[] szTablePass;

    public new static int Size { get { return 42; } }

    public override void Init(byte[] data)
    {
        base.Init(data);
        this.wTableID = ReadWord();
        this.wChairID = ReadWord();
        this.dwShareServerID = ReadDWord();
        this.cbPassLen = ReadByte();
    }

    /// <summary>
    /// Writes 2 + 2 + 4 + 1 = 9 bytes: table, chair, shared server id and password length, in that
    /// order.
    /// </summary>
    public override byte[] ToArray()
    {
        WriteWord(wTableID);
        WriteWord(wChairID);
        WriteDWord(dwShareServerID);
        WriteByte(cbPassLen);
        return base.ToArray();
    }
}


/// <summary>
/// 坐下失败包结构
/// </summary>
public class CMD_GR_SitFailed : ELTEVIK.NET.StructBase
{
    public byte[] szFailedDescribe;//256

    /// <summary>
    /// Only a 256-byte description; SUB_GR_SIT_FAILED forwards raw bytes that can be decoded with
    /// this layout.
    /// </summary>
    public new static int Size { get { return 256; } }

    public override void Init(byte[] data)
    {
        base.Init(data);
        szFailedDescribe = ReadBytes(256);
    }
}

/// <summary>
/// 用户消息
/// </summary>
public class CMD_GR_UserChat : ELTEVIK.NET.StructBase
{
    public ushort wChatLength;
    public uint crFontColor;
    public uint dwSendUserID;
    public uint dwTargetUserID;
    public byte[] szChatMessage;

    /// <summary>
    /// 2 + 4 + 4 + 4 + 128 = 142 bytes, with the colour taking 4 bytes as a COLORREF.
    /// </summary>
    public new static int Size { get { return 142; } }

    public override void Init(byte[] data)
    {
        base.Init(data);
        
        wChatLength = ReadWord();
        crFontColor = ReadCOLORREF();
        dwSendUserID = ReadDWord();
        dwTargetUserID = ReadDWord();
        // The message is always read as 128 bytes; wChatLength is stored but not used to limit
        // this read.
        szChatMessage = ReadBytes(128);
    }

    public override byte[] ToArray()
    {
        WriteWord(wChatLength);
        WriteCOLORREF(crFontColor);
        WriteDWord(dwSendUserID);
        WriteDWord(dwTargetUserID);
        // WriteBytes fixes the message at 128 bytes, so the layout stays at 142 bytes whatever
        // length szChatMessage has.
        WriteBytes(szChatMessage, 128);
        return base.ToArray();
    }
}


#region 桌子状态


/// <summary>
/// 桌子状态
/// </summary>
public class tagTableStatus : ELTEVIK.NET.StructBase
{
    //桌子是否锁
    public byte bTableLock;

    //游戏开始标志
    public byte bPlayStatus;
    //桌子备注
    public byte[] szTableNote;

    /// <summary>
    /// 1 + 1 + 16 = 18 bytes per table entry, the stride CMD_GR_TableInfo uses for each of its 512
    /// slots.
    /// </summary>
    public new static int Size { get { return 1 + 1 + 16; } }

    public override void Init(byte[] data)
    {
        base.Init(data);
        bTableLock = ReadByte();
        bPlayStatus = ReadByte();
        szTableNote = ReadBytes(16);
    }

    public override byte[] ToArray()
    {
        WriteByte(bTableLock);
        WriteByte(bPlayStatus);
        // szTableNote must be set before ToArray; it is written into a 16-byte slot.
        WriteBytes(szTableNote, 16);
        return base.ToArray();
    }


}



#endregion

#region 配置信息


/// <summary>
/// 桌子信息
/// </summary>
public class CMD_GR_TableInfo : ELTEVIK.NET.StructBase
{
    //桌子数目
    public ushort wTableCount;

    //桌子状态
    public tagTableStatus[] TableStatus = new tagTableStatus[512];

    /// <summary>
    /// 2 + 18 × 512 = 9218 bytes, which is the length the status handler pads incoming data to.
    /// </summary>
    public new static int Size { get { return 2 + tagTableStatus.Size * 512; } }

    public override void Init(byte[] data)
    {
        base.Init(data);
        wTableCount = ReadWord();
        // All 512 slots are created and decoded regardless of wTableCount. Slots past the real
        // table count are filled from whatever bytes follow, which are the padding after
        // PolishingStruct.
        for (int i = 0; i < TableStatus.Length; i++)
        {
            TableStatus[i] = new tagTableStatus();
            TableStatus[i].Init(ReadBytes(tagTableStatus.Size));
        }
    }

    public override byte[] ToArray()
    {
        WriteWord(wTableCount);
        for (int i = 0; i < TableStatus.Length; i++)
        {
            // Every slot must be non-null, as after Init, or TableStatus[i].ToArray() throws a
            // NullReferenceException.
            WriteBytes(TableStatus[i].ToArray(), tagTableStatus.Size);
        }
        return base.ToArray();
    }
}

/// <summary>
/// 桌子状态
/// </summary>
public class CMD_GR_TableStatus : ELTEVIK.NET.StructBase
{
    public ushort wTableID;

    public byte bTableLock;
    
    public byte bPlayStatus;

    /// <summary>
    /// 2 + 1 + 1 = 4 bytes: the table id followed by the lock and play flags.
    /// </summary>
    public new static int Size { get { return 4; } }

    public override void Init(byte[] data)
    {
        base.Init(data);
        wTableID = ReadWord();
        bTableLock = ReadByte();
        bPlayStatus = ReadByte();
    }


}

#endregion


/// <summary>
/// 系统消息结构
/// </summary>
public class CMD_GR_Message : ELTEVIK.NET.StructBase
{
    //消息类型
    public ushort wMessageType;//2

    //消息长度
    public ushort wMessageLength;//2

    //消息内容
    public byte[] szContent;//1024

    /// <summary>
    /// 2 + 2 + 1024 = 1028 bytes, the length the system handler pads to before Init.
    /// </summary>
    public new static int Size { get { return 2 + 2 + 1024; } }

    public override void Init(byte[] data)
    {
        base.Init(data);
        wMessageType = ReadWord();
        wMessageLength = ReadWord();
        // The full 1024-byte slot is always read; wMessageLength is kept but not used to trim the
        // content.
        szContent = ReadBytes(1024);
    }

}

//比赛
// 比赛模式
public class CMD_GR_MatchReq : ELTEVIK.NET.StructBase
{
    public ushort wUserCounts;					// 参赛人数
    public byte[] szMatchTime;					// 比赛时段
    public byte cbCanRegister;					// 能否中场报名
    public long lMatchFare;						// 比赛费用
    public int lMatchLength;						// 比赛时长
    /// <summary>
    /// 2 + 60 + 1 + 8 + 4 = 75 bytes. ReadLongLong fills the 64-bit fare, and ReadLong fills the
    /// 32-bit length.
    /// </summary>
    public new static int Size { get { return 2 + 60 + 1 + 8 + 4; } }
    public override void Init(byte[] data)
    {
        base.Init(data);
        wUserCounts = ReadWord();
        szMatchTime = ReadBytes(60);
        cbCanRegister = ReadByte();
        lMatchFare = ReadLongLong();
        lMatchLength = ReadLong();
    }
}

//比赛报名
public class CMD_GR_MatchAck : ELTEVIK.NET.StructBase
{
    public uint dwUserID;						// 用户 I D
    public byte cbMatchRegister;					// 比赛报名 0-未报名 1-参赛
    public byte cbMatchTime;
    /// <summary>
    /// 4 + 1 + 1 = 6 bytes; Init and ToArray use the same field order, so a round trip keeps the
    /// layout.
    /// </summary>
    public new static int Size { get { return 4 + 1 + 1; } }
    public override void Init(byte[] data)
    {
        base.Init(data);
        dwUserID = ReadDWord();
        cbMatchRegister = ReadByte();
        cbMatchTime = ReadByte();
    }

    public override byte[] ToArray()
    {
        WriteDWord(dwUserID);
        WriteByte(cbMatchRegister);
        WriteByte(cbMatchTime);
        return base.ToArray();
    }
}

//比赛结果
public class CMD_GR_MatchResult : ELTEVIK.NET.StructBase
{
    public byte cbMatchResult;					// 结果类型 0-不参赛 1-正常参赛 2-比赛满员 3-不在时段 4-没有安排 5-费用不足
    public byte[] szContent;					// 内容

    /// <summary>
    /// 1 + 100 = 101 bytes: the result code followed by a 100-byte content buffer.
    /// </summary>
    public new static int Size { get { return 1 + 100; } }
    public override void Init(byte[] data)
    {
        base.Init(data);
        cbMatchResult = ReadByte();
        szContent = ReadBytes(100);
    }
}

//报名成功
public class CMD_GR_MatchRegister : ELTEVIK.NET.StructBase
{
    // 报名成功
    public byte bNullity;
    /// <summary>
    /// A single byte; no other field follows it.
    /// </summary>
    public new static int Size { get { return 1; } }
    public override void Init(byte[] data)
    {
        base.Init(data);
        bNullity = ReadByte();
    }
}

//报名费用
public class CMD_GR_Match_FEE : ELTEVIK.NET.StructBase
{
    // 报名费用
    public uint dwFEE;
    /// <summary>
    /// One 4-byte unsigned fee, read and written in the same order.
    /// </summary>
    public new static int Size { get { return 4; } }
    public override void Init(byte[] data)
    {
        base.Init(data);
        dwFEE = ReadDWord();
    }

    public override byte[] ToArray()
    {
        WriteDWord(dwFEE);
        return base.ToArray();
    }
}

//人数统计
public class CMD_GR_Match_Num : ELTEVIK.NET.StructBase
{
    // 人数统计
    public uint dwWaitting;					// 等待人数
    public uint dwTotal;					// 报名人数
    public uint dwMatchTotal;
    /// <summary>
    /// Three 4-byte counters, 12 bytes in total, in waiting, total and match-total order.
    /// </summary>
    public new static int Size { get { return 4 + 4 + 4; } }
    public override void Init(byte[] data)
    {
        base.Init(data);
        dwWaitting = ReadDWord();
        dwTotal = ReadDWord();
        dwMatchTotal = ReadDWord();
    }
}

//比赛信息
public class CMD_GR_Match_Info : ELTEVIK.NET.StructBase
{
    // 比赛信息
    public byte[] szTitle;                          // 比赛面板
    public ushort wGameCount;					// 比赛局数
    /// <summary>
    /// 256 + 2 = 258 bytes: the title buffer comes before the game count.
    /// </summary>
    public new static int Size { get { return 256 + 2; } }
    public override void Init(byte[] data)
    {
        base.Init(data);
        szTitle = ReadBytes(256);
        wGameCount = ReadWord();
    }
}

//等待提示
public class CMD_GR_Match_Wait_Tip : ELTEVIK.NET.StructBase
{
    // 等待提示
    public long lScore;                            // 当前分数
    public ushort wRank;						// 当前名次
    public ushort wCurTableRank;					// 本桌名次
    public ushort wUserCount;					// 参赛人数
    public ushort wPlayingTable;
    public byte[] szMatchName;

    /// <summary>
    /// 8 + 2 + 2 + 2 + 2 + 32 = 48 bytes; the doubled semicolon is an empty statement and does not
    /// change the value.
    /// </summary>
    public new static int Size { get { return 8 + 2 + 2 + 2 + 2 + 32; ; } }
    public override void Init(byte[] data)
    {
        base.Init(data);
        lScore = ReadLongLong();
        wRank = ReadWord();
        wCurTableRank = ReadWord();
        wUserCount = ReadWord();
        wPlayingTable = ReadWord();
        szMatchName = ReadBytes(32);
    }
}

//比赛结果
public class CMD_GR_MatchResult2 : ELTEVIK.NET.StructBase
{
    // 比赛结果
    public ushort wRank;						//比赛名次
    //奖励
    public uint dwGold;						// 金币奖励
    public uint dwMedal;
    public uint dwExperience;
    public new static int Size { get { return 2 + 4 + 4 + 4; } }
    public override void Init(byte[] data)
    {
        base.Init(data);
        // The read order, not the declaration order, defines the layout: experience is read before
        // medal. Both are 4 bytes, so the total stays 2 + 4 + 4 + 4 = 14.
        wRank = ReadWord();
        dwGold = ReadDWord();
        dwExperience = ReadDWord();
        dwMedal = ReadDWord();
    }
}

//比赛描述
public class CMD_GR_MatchDesc : ELTEVIK.NET.StructBase
{
    // 比赛描述
    public byte[] szTitle;						// 描述标题
    public byte[] szDescribe;						// 描述内容
    public uint crTitleColor;						// 标题颜色
    public uint crDescribeColor;					// 内容颜色
    /// <summary>
    /// 64 + 256 + 4 + 4 = 328 bytes: the title and description buffers followed by two 4-byte
    /// COLORREF colours.
    /// </summary>
    public new static int Size { get { return 64 + 256 + 4 + 4; } }
    public override void Init(byte[] data)
    {
        base.Init(data);
        szTitle = ReadBytes(64);
        szDescribe = ReadBytes(256);
        crTitleColor = ReadCOLORREF();
        crDescribeColor = ReadCOLORREF();
    }
}
