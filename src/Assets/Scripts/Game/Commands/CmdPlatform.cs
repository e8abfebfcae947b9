/*
 * Decodes packets from the login (plaza) server and builds outgoing requests for the login and
 * game servers. CmdPlatform holds the main and sub command ids and the DTP tag codes. Its static
 * OnMain handlers switch on cmdCommand.wSubCmdID and parse the payload into a fixed-layout struct
 * through Init. The result is then written into DataManager.Instance state, such as UserData,
 * MailData and the game kind, type, station and server collections, or raised as a named
 * MessageEvent. SendUtilsPlatform works in the other direction: it fills a request struct from
 * UserData and Define values, serializes it with ToArray and passes the bytes to a socket chosen
 * by SocketCode. Many requests read UserData.userID and other fields that only the logon-success
 * handler fills, so until that packet is processed they send whatever UserData already holds.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using ELTEVIK;
using ELTEVIK.NET;
using static CmdBaofang;

/// <summary>
/// Holds the protocol constants for the login server and the static receive handlers. Each handler
/// gets the command with its sub id in cmdCommand.wSubCmdID and the raw payload bytes, and keeps no
/// state of its own beyond DataManager, RoomManager and Global.
/// </summary>
class CmdPlatform
{
    public const int VER_PLAZA_LOW = 11;                                //大厅主版本号
    public const int VER_PLAZA_HIGH = 6;                                //大厅次版本号
    public const int VER_PLAZA_FRAME = 393227;

    public const int ERC_GP_LOGON_SUCCESS = 0;                          //登录成功
    public const int ERC_GP_ACCOUNTS_NOT_EXIST = 1;                     //帐号不存在
    public const int ERC_GP_LONG_NULLITY = 2;                           //帐号空白
    public const int ERC_GP_PASSWORD_ERCOR = 3;                         //密码错误
    //--------------------------
    //银行服务命令 
    //--------------------------
    public const int MDM_GP_BANK = 110;                                 //银行信息
    //查询信息
    public const int SUB_GP_USER_SCORE_REQ = 140;                       //查询信息
    /// <summary>
    /// OnMainBank matches this reply id, parses it into CMD_GP_UserScore and forwards it as an
    /// event. The request ids 140 and 142 are only sent, by SendRequestUserInfo in the case of 142.
    /// </summary>
    public const int SUB_GP_USER_SCORE_RETURN = 141;                    //带回信息
    public const int SUB_GP_USER_DIAMOND_REQ = 142;                     //查询钻石
    //财富信息请求包
    //银行操作
    public const int SUM_GP_BANK_OPERATE_REQ = 450;                     //安全箱操作
    /// <summary>
    /// The bank request id is 450 and its result is 460. OnMainBank parses the result into
    /// CMD_GP_BankOpreateResult.
    /// </summary>
    public const int SUM_GP_BANK_OPERATE_RESURT = 460;                  //操作结果
    //--------------------------
    //大厅低保服务命令 
    //--------------------------
    public const int MDM_GP_LOWPRO = 120;                               //低保信息
    //领取低保
    public const int SUB_GP_LOWPRO_GET = 1;                             //领取低保
    /// <summary>
    /// The low-protection ids come in pairs: the odd values 1 and 3 are requests, and the even
    /// values 2 and 4 are the replies that OnMainLowPro matches.
    /// </summary>
    public const int SUB_GP_LOWPRO_RETURN = 2;                          //领取结果
    //低保信息
    public const int SUB_GP_LOWPRO_INFO_REQ = 3;                        //低保信息
    public const int SUB_GP_LOWPRO_INFO_RETURN = 4;                     //低保信息
    //======================================================================================
    //登录命令
    public const int MDM_GP_LOGON = 101;                //注册登录（获取分数信息）

    public const int SUB_GP_LOGON_ACCOUNTS = 101;          //帐号登录
    public const int SUB_GP_LOGON_USERID = 102;            //I D 登录
    public const int SUB_GP_REGISTER_ACCOUNTS = 103;       //注册帐号
    public const int SUB_GP_UPLOAD_CUSTOM_FACE = 104;      //上传头像
    public const int SUB_GP_LOGON_FORUMID = 105;
    public const int SUB_GP_MODIFY_LOGON_PWD = 106;       //修改登录密码

    /// <summary>
    /// OnMainLogon handles these three replies. Success carries the fixed user record followed by
    /// tagged extras, error carries a text description, and finish only raises an event.
    /// </summary>
    public const int SUB_GP_LOGON_SUCCESS = 110;           //登录成功
    public const int SUB_GP_LOGON_ERROR = 111;             //登录失败
    public const int SUB_GP_LOGON_FINISH = 112;            //登录完成
    public const int SUB_GP_MODIFY_RESULT = 113;       //修改结果


    //消息提示
    public const int SUB_GP_MAIL_MESSAGE = 114;            //邮箱消息
    public const int SUB_GP_MAIL_OPERATE = 115;          //邮箱操作
    /// <summary>
    /// This id carries a GR prefix but is matched inside OnMainLogon, which stores its value in
    /// UserData.dwSpearID.
    /// </summary>
    public const int SUB_GR_SPREADERID = 116;   //群主id

    //签到
    public const int SUB_GP_SIGN_STATUS = 120;            //领取签到状态命令
    public const int SUB_GP_SIGN_REQUEST = 121;        //请求领取签到
    public const int SUB_GP_SIGN_RETURN = 122;       //领取签到返回

    //新签到
    public const int SUB_GP_NEWSIGN_STATUS = 125;            //领取签到状态命令
    public const int SUB_GP_NEWSIGN_REQUEST = 126;        //请求领取签到
    public const int SUB_GP_NEWSIGN_RETURN = 127;       //领取签到返回
    //--------------------------------
    //列表数据包命令
    //--------------------------------
    public const int MDM_GP_SERVER_LIST = 102;                  //列表信息

    /// <summary>
    /// Sub ids 120 to 123 carry packed arrays of fixed-size list records, 124 only raises a finish
    /// event, and 125 carries CMD_GP_ListConfig. All are decoded in OnMainServerList. The value 126
    /// is only sent, by SendGetUsableServerID.
    /// </summary>
    public const int SUB_GP_LIST_TYPE = 120;                    //类型列表
    public const int SUB_GP_LIST_KIND = 121;                    //种类列表
    public const int SUB_GP_LIST_STATION = 122;                 //站点列表
    public const int SUB_GP_LIST_SERVER = 123;                  //房间列表
    public const int SUB_GP_LIST_FINISH = 124;                  //列表完成
    public const int SUB_GP_LIST_CONFIG = 125;                  //列表配置
    public const int SUB_GP_GER_USABLE_SERVERID = 126;              //前台发送请求可用服务ID的命令

    //--------------------------------
    //系统数据包命令
    //--------------------------------
    public const int MDM_GP_SYSTEM = 103;                      //系统命令

    public const int SUB_GP_VERSION = 130;                     //版本通知
    public const int SUB_SP_SYSTEM_MSG = 131;                  //系统消息

    //--------------------------------
    //用户数据包命令（网站地址）
    //--------------------------------
    public const int MDM_GP_USER = 104;                        //用户命令

    public const int SUB_GP_USER_UPLOAD_FACE = 140;                //上传成功
    public const int SUB_GP_USER_DOWNLOAD_FACE = 141;           //下载头像
    public const int SUB_GP_UPLOAD_FACE_RESULT = 142;           //上传结果
    public const int SUB_GP_DELETE_FACE_RESULT = 143;              //删除头像
    public const int SUB_GP_CUSTOM_FACE_DELETE = 144;
    public const int SUB_GP_MODIFY_INDIVIDUAL = 145;               //更改个人信息
    public const int SUB_GP_MODIFY_INDIVIDUAL_RESULT = 146;        //更改个人信息结果
    //--------------------------------
    //用户数据包命令（更新命令字）
    //--------------------------------
    public const int MDM_GP_UPDATE = 105;                              //升级数据包

    /// <summary>
    /// OnMainUser matches this id and forwards the payload bytes unparsed as an event.
    /// </summary>
    public const int SUB_GP_USER_OGGLINE_INFO_ACK = 152;//玩家离线数据
    /// <summary>
    /// These two ids form a request/reply pair: SendCheckUpdate sends 154, and OnCheckUpdate parses
    /// 155 into CMD_GP_Version.
    /// </summary>
    public const int SUB_GP_CHECK_UPDATE_REQ = 154;                    //检查升级
    public const int SUB_GP_CHECK_UPDATE_ASK = 155;                    //升级应答
    public const int SUB_GP_EXCHANGELOTTERY = 109;//奖券兑换

    //--------------------------------
    //辅助命令结构定义
    //--------------------------------
    //数据类型
    public const int DTP_NULL = 0;                             //无效数据
    //--------------------------------
    //数据类型
    public const int SUB_GP_GLOBAL_MESSAGE_REQUEST = 131;           //红包滚动消息请求
    /// <summary>
    /// OnMainLogon matches this reply and decodes it into CMD_Global_MessageGroup.
    /// </summary>
    public const int SUB_GP_GLOBAL_MESSAGE_RETURN = 132;            //红包滚动消息返回
    /// <summary>
    /// DTP codes tag the variable-length entries that follow CMD_GP_LogonSuccess in a logon-success
    /// packet. OnMainLogon decodes eleven of them: accounts, password, right, under-write, insure
    /// pass, reg-accounts, group name, tel, station page, insure score and face URL. Every other
    /// code is stepped over by its declared size.
    /// </summary>
    public const int DTP_USER_ID = 1;                          //用户 I D
    public const int DTP_GAME_ID = 2;                          //游戏 I D
    public const int DTP_USER_ACCOUNTS = 3;                    //用户帐号
    public const int DTP_USER_PASS = 4;                        //用户密码
    public const int DTP_USER_GENDER = 5;                      //用户性别
    public const int DTP_USER_FACE = 6;                        //桌面序号
    public const int DTP_USER_RIGHT = 7;                       //用户等级
    public const int DTP_MASTER_RIGHT = 8;                     //管理权限
    public const int DTP_UNDER_WRITE = 9;                      //个性签名
    public const int DTP_LOVE_LINESS = 10;                     //可爱魅力
    public const int DTP_INSURE_PASS = 11;                     //银行密码
    public const int DTP_USER_REGACCOUNTS = 12;                //注册帐号

    public const int DTP_USER_STATUS = 100;                    //用户等级
    public const int DTP_USER_TABLE = 101;                     //桌子号码
    public const int DTP_USER_CHAIR = 102;                     //椅子号码
    public const int DTP_USER_PING = 103;                      //连接延时    
    public const int DTP_USER_INDEX = 104;
    public const int DTP_USER_ROUND = 105;
    public const int DTP_LOOK_ON_USER = 106;
    public const int DTP_MEMBER_ORDER = 107;
    public const int DTP_USER_RELATION = 108;                  //好友关系
    public const int DTP_GAME_STATUS = 109;
    public const int DTP_MASTER_ORDER = 110;

    public const int DTP_USER_WIN = 200;                       //用户胜数
    public const int DTP_USER_LOST = 201;                      //用户输数
    public const int DTP_USER_DRAW = 202;                      //用户平数
    public const int DTP_USER_FLEE = 203;                      //用户逃跑
    public const int DTP_WIN_RATE = 204;                       //用户胜率
    public const int DTP_LOST_RATE = 205;                      //用户输率
    public const int DTP_DRAW_RATE = 206;                      //用户平率
    public const int DTP_FLEE_RATE = 207;                      //用户逃跑率
    public const int DTP_USER_TAX = 208;                       //用户税收
    public const int DTP_INSURE_SCORE = 209;                   //用户银行
    public const int DTP_GAME_GOLD = 210;                      //游戏币
    public const int DTP_USER_SCORE = 211;                     //用户积分
    public const int DTP_USER_PLAY_COUNT = 212;                //游戏局数
    public const int DTP_USER_EXPERIENCE = 213;                    //用户经验
    public const int DTP_GAME_LEVEL = 214;                     //游戏等级
    public const int DTP_COMMUNITY_LEVEL = 215;                    //社区等级

    public const int DTP_USER_GROUP_ID = 300;                  //组 I D
    public const int DTP_USER_GROUP_NAME = 301;                //组名字
    public const int DTP_USER_NOTE = 302;                      //用户注释
    public const int DTP_USER_DESCRIBE = 303;                  //用户描述
    public const int DTP_USER_COMPANION = 304;                 //同伴关系
    public const int DTP_USER_TEL = 305;                       //电话号码
    public const int DTP_COMPUTER_ID = 1000;                   //机器序列
    public const int DTP_STATION_PAGE = 1001;                  //游戏主页
    public const int DTP_OPTION_BUFFER = 1002;                 //自定参数
    //扩展类型
    public const int DTP_SOURCE_IP = 1003;                 //IP地址
    public const int DTP_CHANNEL_ID = 1004;                    //渠道ID
    public const int DTP_GAME_KIND = 1005;                 //游戏种类
    //--------------------------------
    //邮箱
    //--------------------------------
    public const int MAX_MAIL_MSG = 30;                        //邮箱最大封数
    /// <summary>
    /// The face URL tag continues the 1 to 12 run of user-field codes. OnMainLogon decodes it as
    /// text into UserData.FaceUrl.
    /// </summary>
    public const int DTP_USER_FACE_URL = 13;
    /// <summary>
    /// Handles login-group replies. The success branch fills most of UserData from a fixed struct
    /// and then walks the tagged extras after it. Error and finish raise the string events
    /// MDM_GR_LOGON_SUB_GR_LOGON_ERROR and MDM_GR_LOGON_SUB_GR_LOGON_SUCCESS. Mail packets feed
    /// MailData one message at a time.
    /// </summary>
    public static void OnMainLogon(CmdCommand cmdCommand, byte[] data)
    {
        switch (cmdCommand.wSubCmdID)
        {
            case SUB_GP_LOGON_SUCCESS:               //登录
                {
                    // PolishingStruct is given the struct size before Init reads the array. The
                    // later RemoveRange of CMD_GP_LogonSuccess.Size bytes throws ArgumentException
                    // unless the returned array is at least that long.
                    data = CmdStruct.PolishingStruct(data, CMD_GP_LogonSuccess.Size);
                    CMD_GP_LogonSuccess cmd_gp_logonSuccess = new CMD_GP_LogonSuccess();
                    cmd_gp_logonSuccess.Init(data);

                    // All 33 token entries are appended as chars, so the token string is always 33
                    // characters long, with zero entries kept as '\0'.
                    string token = string.Empty;
                    for (int i = 0; i < 33; ++i)
                    {
                        token += (char)cmd_gp_logonSuccess.szToken[i];
                    }

                    UserData userData = DataManager.Instance.UserData;
                    userData.token = token;
                    userData.faceID = cmd_gp_logonSuccess.wFaceID;
                    // A cbGender of 0 maps to Male, and every other value maps to Female.
                    userData.gender = cmd_gp_logonSuccess.cbGender == 0 ? GameGender.Male : GameGender.Female;
                    userData.member = cmd_gp_logonSuccess.cbMember;
                    userData.userID = cmd_gp_logonSuccess.dwUserID;
                    userData.gameID = cmd_gp_logonSuccess.dwGameID;
                    userData.experience = cmd_gp_logonSuccess.dwExperience;
                    userData.loveliness = cmd_gp_logonSuccess.lLoveliness;
                    userData.userClassLevel = (int)(cmd_gp_logonSuccess.cUserClassLevel);
                    userData.ticketCount = cmd_gp_logonSuccess.nTicketCount;
                    userData.gameGold = cmd_gp_logonSuccess.lGamePoint;

                    Debug.Log("cmd_gp_logonSuccess.lGamePoint = " + cmd_gp_logonSuccess.lGamePoint);
                    Debug.Log("userData.gameGold = " + userData.gameGold);

                    userData.tourist = cmd_gp_logonSuccess.cbAccountType;
                    Debug.Log("--游客表示--" + cmd_gp_logonSuccess.cbAccountType);
                    userData.realname = cmd_gp_logonSuccess.cbCertiStatus;

                    userData.gameScore = cmd_gp_logonSuccess.lGameScore;
                    userData.winCount = cmd_gp_logonSuccess.lWinCount;
                    userData.lostCount = cmd_gp_logonSuccess.lLostCount;
                    userData.drawcount = cmd_gp_logonSuccess.lDrawCount;
                    userData.fleeCount = cmd_gp_logonSuccess.lFleeCount;

                    Debug.Log("------------钻石数量：" + cmd_gp_logonSuccess.lDiamond);
                    // The bytes past the fixed struct form a run of tagged entries. Each entry is
                    // a tagDataDescribe header holding the DTP code in wDataDescribe and the
                    // payload length in wDataSize, followed by exactly wDataSize payload bytes.
                    List<byte> tempBuffer = new List<byte>(data);
                    tempBuffer.RemoveRange(0, CMD_GP_LogonSuccess.Size);
                    // The loop stops when fewer bytes than one header remain, or, at the break
                    // below, when a header claims more payload than is left, so a trailing partial
                    // entry is never read. For example, with 30 bytes left, an H-byte header and
                    // wDataSize 10, the entry is copied and H + 10 bytes are dropped, leaving 20 −
                    // H.
                    while (tempBuffer.Count >= tagDataDescribe.Size)
                    {
                        tagDataDescribe dataDescribe = new tagDataDescribe();
                        dataDescribe.Init(tempBuffer.ToArray());

                        if (dataDescribe.wDataSize > tempBuffer.Count - tagDataDescribe.Size)
                        {
                            break;
                        }

                        byte[] describeData = new byte[dataDescribe.wDataSize];
                        // The payload starts right after the header, so the copy reads wDataSize
                        // bytes from offset tagDataDescribe.Size of the current buffer.
                        Memory.CopyMemory(tempBuffer.ToArray(), tagDataDescribe.Size, describeData, 0, dataDescribe.wDataSize);

                        switch (dataDescribe.wDataDescribe)
                        {
                            case DTP_USER_ACCOUNTS:	//用户帐号
                                {
                                    // Text entries are decoded from the raw payload with
                                    // Utility.GetPlatfromEncodingString.
                                    userData.dtp_user_accounts = Utility.GetPlatfromEncodingString(describeData);
                                }
                                break;
                            case DTP_USER_PASS: //用户密码
                                {
                                    userData.dtp_user_pass = Utility.GetPlatfromEncodingString(describeData);
                                }
                                break;
                            case DTP_INSURE_PASS: // 银行密码
                                {
                                    userData.dtp_insure_pass = Utility.GetPlatfromEncodingString(describeData);
                                }
                                break;
                            case DTP_UNDER_WRITE: // 个性签名
                                {
                                    userData.dtp_under_write = Utility.GetPlatfromEncodingString(describeData);
                                }
                                break;
                            case DTP_USER_GROUP_NAME://社团名字
                                {
                                    userData.dtp_user_group_name = Utility.GetPlatfromEncodingString(describeData);
                                }
                                break;
                            case DTP_USER_TEL:	//联系电话
                                {
                                    userData.dtp_user_tel = Utility.GetPlatfromEncodingString(describeData);
                                }
                                break;
                            case DTP_STATION_PAGE:	//游戏主页
                                {
                                    userData.dtp_station_page = Utility.GetPlatfromEncodingString(describeData);
                                }
                                break;
                            case DTP_USER_REGACCOUNTS:	//返回注册账户
                                {
                                    userData.dtp_regist_acounts = Utility.GetPlatfromEncodingString(describeData);
                                    // The registered account name is also copied into
                                    // UserData.username.
                                    userData.username = userData.dtp_regist_acounts;
                                }
                                break;
                            case DTP_USER_RIGHT://返回用户权限
                                {
                                    // The length check keeps BitConverter.ToInt32 from throwing on
                                    // a short payload, and a short entry leaves UserRight
                                    // unchanged. BitConverter reads in the machine's byte order.
                                    if (describeData.Length >= 4)
                                    {
                                        DataManager.Instance.UserData.UserRight = BitConverter.ToInt32(describeData, 0);
                                    }
                                }
                                break;
                            case DTP_INSURE_SCORE:
                                {
                                    // BankGold needs at least 8 payload bytes for ToInt64. A
                                    // shorter entry is skipped and leaves the previous balance in
                                    // place.
                                    if (describeData.Length >= 8)
                                    {
                                        DataManager.Instance.UserData.BankGold = BitConverter.ToInt64(describeData, 0);
                                    }
                                }
                                break;
                            case DTP_USER_FACE_URL:
                                {
                                    DataManager.Instance.UserData.FaceUrl = Utility.GetPlatfromEncodingString(describeData);
                                }
                                break;
                            default:
                                {
                                    break;
                                }
                        }
                        // The header and its payload are dropped together, so the next pass starts
                        // at the following entry. Unmatched codes advance the same way through the
                        // default branch.
                        tempBuffer.RemoveRange(0, tagDataDescribe.Size + dataDescribe.wDataSize);

                    }
                }
                break;
            case SUB_GP_LOGON_ERROR:                //登录失败
                {
                    Log.Debug("data.Length:" + data.Length);
                    // Any exception thrown while padding, parsing or decoding is logged by its
                    // message and swallowed. In that case no error event is raised, so listeners
                    // hear nothing.
                    try
                    {
                        data = CmdStruct.PolishingStruct(data, CMD_GP_LogonError.Size);
                        CMD_GP_LogonError cmd_GP_LogonError = new CMD_GP_LogonError();
                        cmd_GP_LogonError.Init(data);

                        string errorDescribe = Utility.GetPlatfromEncodingString(cmd_GP_LogonError.szErrorDescribe);
                        Log.Debug("cmd_GP_LogonError.szErrorDescribe:" + errorDescribe);
                        // Listeners receive the decoded error description as the event argument.
                        MessageEvent.Instance.SendMessage("MDM_GR_LOGON_SUB_GR_LOGON_ERROR", errorDescribe);
                    }
                    catch (System.Exception e)
                    {
                        Log.Debug(e.Message);
                    }



                    break;
                }
            case SUB_GP_LOGON_ACCOUNTS:                   //帐号登录
                {
                    break;
                }
            // Raises the login-success event with a null argument, so anything listeners need has
            // to be read from UserData and the other DataManager state.
            case SUB_GP_LOGON_FINISH:
                {
                    // 登录成功就进行 登录房间 了
                    MessageEvent.Instance.SendMessage("MDM_GR_LOGON_SUB_GR_LOGON_SUCCESS", null);
                    break;
                }
            case SUB_GP_LOGON_USERID:          //ID登录
                {
                    break;
                }
            case SUB_GP_NEWSIGN_STATUS:
                {
                    data = CmdStruct.PolishingStruct(data, CMD_GP_NewSignStatus.Size);
                    CMD_GP_NewSignStatus gp_NewSignStatus = new CMD_GP_NewSignStatus();
                    gp_NewSignStatus.Init(data);
                    break;
                }
            case SUB_GP_NEWSIGN_RETURN:
                {
                    data = CmdStruct.PolishingStruct(data, CMD_GP_NewSignReturn.Size);
                    CMD_GP_NewSignReturn gp_NewSignReturn = new CMD_GP_NewSignReturn();
                    gp_NewSignReturn.Init(data);
                    break;
                }
            case SUB_GP_MAIL_MESSAGE:		//邮箱消息
                {
                    data = CmdStruct.PolishingStruct(data, CMD_Mail_MessageGroup.Size);
                    CMD_Mail_MessageGroup gp_mail_MessageGroup = new CMD_Mail_MessageGroup();
                    gp_mail_MessageGroup.Init(data);

                    // Messages are cut from the msg bytes in fixed CMD_Mail_Message.Size steps.
                    List<byte> tempBuffer = new List<byte>(gp_mail_MessageGroup.msg);
                    // The loop runs at most num times, counting i from 1 to num, and stops early
                    // when less than a whole message remains. For example, num = 3 with bytes for
                    // only two messages gives two SetMail calls.
                    for (int i = 1; i <= gp_mail_MessageGroup.num && tempBuffer.Count >= CMD_Mail_Message.Size; i++)
                    {
                        CMD_Mail_Message gp_mail_Message = new CMD_Mail_Message();
                        gp_mail_Message.Init(tempBuffer.ToArray());
                        DataManager.Instance.MailData.SetMail(gp_mail_Message);
                        tempBuffer.RemoveRange(0, CMD_Mail_Message.Size);
                    }
                    break;
                }
            case SUB_GP_MAIL_OPERATE:		//邮箱操作结果
                {
                    data = CmdStruct.PolishingStruct(data, CMD_Mail_Operate_result.Size);
                    CMD_Mail_Operate_result gp_mail_Operate_result = new CMD_Mail_Operate_result();
                    gp_mail_Operate_result.Init(data);
                    break;
                }
            case SUB_GP_MODIFY_RESULT:		//修改结果
                {
                    CMD_GP_ModifyLogonPwdResult gp_modifyResult = new CMD_GP_ModifyLogonPwdResult();
                    gp_modifyResult.Init(data);
                    break;
                }
            case SUB_GP_GLOBAL_MESSAGE_RETURN: //红包滚动消息
                {
                    CMD_Global_MessageGroup gp_global_message = new CMD_Global_MessageGroup();
                    gp_global_message.Init(data);
                    Debug.Log("--------------------提取滚动消息");
                    break;
                }
            case SUB_GR_SPREADERID:
                {
                    Log.Debug("SUB_GR_SPREADERID-------群主白名单----------");
                    CMD_GR_SpreaderID cmd_GR_SpreaderID = new CMD_GR_SpreaderID();
                    cmd_GR_SpreaderID.Init(data);
                    // Stores the spreader id from this packet on UserData.dwSpearID, where later
                    // code can read it.
                    DataManager.Instance.UserData.dwSpearID = cmd_GR_SpreaderID.dwSpreaderID;
                    break;
                }
            default:

                break;
        }
    }
    /// <summary>
    /// Handles server-list replies. Each record sub-command empties its target collection and
    /// refills it from a packed array of fixed-size records, and the finish sub-command raises
    /// MDM_GP_SERVER_LIST_SUB_GP_LIST_FINISH. Because of the clear, each packet replaces the
    /// collection instead of appending to it.
    /// </summary>
    public static void OnMainServerList(CmdCommand cmdCommand, byte[] data)
    {
        switch (cmdCommand.wSubCmdID)
        {
            case SUB_GP_LIST_CONFIG:
                {
                    CMD_GP_ListConfig listConfig = new CMD_GP_ListConfig();
                    listConfig.Init(data);
                    // The parsed config replaces any earlier one held by DataManager.
                    DataManager.Instance.ListConfig = listConfig;
                    break;
                }
            case SUB_GP_LIST_FINISH:
                {
                    Log.Debug("列表完成");
                    MessageEvent.Instance.SendMessage("MDM_GP_SERVER_LIST_SUB_GP_LIST_FINISH", null);
                    break;
                }
            case SUB_GP_LIST_KIND:
             {
                 List<byte> tempBuffer = new List<byte>(data);
                 DataManager.Instance.listGameKind.Clear();
                 // Records are read back to back until the buffer is empty. Each Init reads from
                 // the front of a fresh copy of the remaining bytes.
                 while (tempBuffer.Count > 0)
                 {
                     tagGameKind gameKind = new tagGameKind();
                     gameKind.Init(tempBuffer.ToArray());
                     // Kinds are keyed by wKindID.
                     DataManager.Instance.listGameKind.Add(gameKind.wKindID, gameKind);

                     Log.Debug("------------------------------------------------------------------------");
                     Log.Debug("*****************gameKind.szKindName*****************:" + Utility.GetPlatfromEncodingString(gameKind.szKindName));
                     Log.Debug("*****************gameKind.wTypeID*****************:" + gameKind.wTypeID);
                     Log.Debug("*****************gameKind.wKindID*****************:" + gameKind.wKindID);
                     Log.Debug("*****************gameKind.dwOnLineCount*****************:" + gameKind.dwOnLineCount);
                     Log.Debug("*****************gameKind.dwAllowConnect*****************:" + gameKind.dwAllowConnect);
                     Log.Debug("*****************gameKind.strUpdateUrl*****************:" + gameKind.strUpdateUrl);

                     // Each pass advances by one record. A payload whose length isn't a whole
                     // multiple of tagGameKind.Size makes this RemoveRange throw on the last,
                     // partial record, and the same holds for the server, station and type
                     // branches.
                     tempBuffer.RemoveRange(0, tagGameKind.Size);
                 }
                 break;
             }
            case SUB_GP_LIST_SERVER:
             {
                 List<byte> tempBuffer = new List<byte>(data);
                 // Servers are grouped into lists by wKindID, so several rooms of one kind share a
                 // key.
                 Dictionary<int, List<tagGameServer>> listGameServer = DataManager.Instance.listGameServer;
                 listGameServer.Clear();
                 while (tempBuffer.Count > 0)
                 {
                     tagGameServer gameServer = new tagGameServer();
                     gameServer.Init(tempBuffer.ToArray());

                     // The last server with cbRoomLev 2 in the packet becomes RoomManager's
                     // FreeRoomServer.
                     if (gameServer.cbRoomLev == 2)
                     {
                         RoomManager.Instance.FreeRoomServer = gameServer;
                     }
                     // Global.EnterLimitScore keeps the smallest IEnterLimitScore above 1, with 0
                     // treated as not yet set. For limits 0, 500, 100 and 1000 in order, 0 is
                     // skipped, 500 is stored, 100 replaces it, and 1000 leaves 100. The value is
                     // not reset by the Clear above, so it carries over between packets.
                     if (gameServer.IEnterLimitScore > 1)
                     {
                         if (Global.EnterLimitScore == 0)
                         {
                             Global.EnterLimitScore = gameServer.IEnterLimitScore;
                         }
                         if (Global.EnterLimitScore > gameServer.IEnterLimitScore)
                         {
                             Global.EnterLimitScore = gameServer.IEnterLimitScore;
                         }
                     }

                     // The first server of a kind creates its list and later servers of the same
                     // kind are appended to it.
                     if (listGameServer.ContainsKey(gameServer.wKindID))
                     {
                         listGameServer[gameServer.wKindID].Add(gameServer);
                     }
                     else
                     {
                         listGameServer.Add(gameServer.wKindID, new List<tagGameServer> { gameServer });
                     }
                     // dwServerAddr is cast to int for Utility.Int2IP and is only used for
                     // logging.
                     Log.Debug("------gameServer.dwServerAddr:" + Utility.Int2IP((int)gameServer.dwServerAddr));
                     Log.Debug("---gameServer.wServerPor:" + gameServer.wServerPort);
                     Log.Debug("---gameServer.wKindID:" + gameServer.wKindID);
                     Log.Debug("---gameServer.cbRoomLev:" + gameServer.cbRoomLev);
                     Log.Debug("---gameServer.wServerType:" + gameServer.wServerType);
                     Log.Debug("---gameServer.szServerName:" + Utility.GetPlatfromEncodingString(gameServer.szServerName));
                     Log.Debug("---gameServer.wServerID:" + gameServer.wServerID);
                     Log.Debug("---gameServer.wStationID:" + gameServer.wStationID);

                     tempBuffer.RemoveRange(0, tagGameServer.Size);
                 }
                 break;
             }
            case SUB_GP_LIST_STATION:								//站点信息
             {
                 List<byte> tempBuffer = new List<byte>(data);
                 // Stations are keyed by wStationID and rebuilt the same way as kinds.
                 DataManager.Instance.listGameStation.Clear();
                 while (tempBuffer.Count > 0)
                 {
                     tagGameStation GameStation = new tagGameStation();
                     GameStation.Init(tempBuffer.ToArray());
                     DataManager.Instance.listGameStation.Add(GameStation.wStationID, GameStation);
                     tempBuffer.RemoveRange(0, tagGameStation.Size);
                 }
                 break;
             }
            case SUB_GP_LIST_TYPE:
             {
                 List<byte> tempBuffer = new List<byte>(data);
                 // Types are keyed by wTypeID and rebuilt the same way as kinds.
                 DataManager.Instance.listGameType.Clear();
                 while (tempBuffer.Count > 0)
                 {
                     tagGameType GameType = new tagGameType();
                     GameType.Init(tempBuffer.ToArray());
                     DataManager.Instance.listGameType.Add(GameType.wTypeID, GameType);

                     Log.Debug("================gameType.szTypeName============" + Utility.GetPlatfromEncodingString(GameType.szTypeName));
                     Log.Debug("================gameType.wSortID============" + GameType.wSortID);
                     Log.Debug("================gameType.wTypeID============" + GameType.wTypeID);


                     tempBuffer.RemoveRange(0, tagGameType.Size);
                 }
                 break;
             }
            default:
                break;
        }
    }
    public static void OnMainSystem(CmdCommand cmdCommand, byte[] data)
    {
        switch (cmdCommand.wSubCmdID)
        {
            case SUB_GP_VERSION:	//版本检测
                {
                    break;
                }		
            default:
                break;
        }
    }
    /// <summary>
    /// Handles the reply to SendCheckUpdate. The whole parsed CMD_GP_Version is passed as the event
    /// argument under MDM_GP_LOGIN_SUB_GP_VERSION_CONTROL.
    /// </summary>
    public static void OnCheckUpdate(CmdCommand cmdCommand, byte[] data)
    {
        switch (cmdCommand.wSubCmdID)
        {
            case SUB_GP_CHECK_UPDATE_ASK:
                {
                    CMD_GP_Version cmd_gp_version = new CMD_GP_Version();
                    cmd_gp_version.Init(data);
                    Debug.Log("发送更新消息了");
                    MessageEvent.Instance.SendMessage("MDM_GP_LOGIN_SUB_GP_VERSION_CONTROL", cmd_gp_version);
                    break;
                }
            default:
                break;
        }
    }
    /// <summary>
    /// Handles user-group replies. The individual-info result branch has a special path for a
    /// one-byte payload, and the offline-info branch forwards the raw bytes.
    /// </summary>
    public static void OnMainUser(CmdCommand cmdCommand, byte[] data)
    {
        switch (cmdCommand.wSubCmdID)
        {
            case SUB_GP_MODIFY_INDIVIDUAL_RESULT:////更改个人信息结果
                {
						Log.Debug ("SUB_GP_MODIFY_INDIVIDUAL_RESULT");
                    // Exceptions from parsing the modify result are swallowed without logging.
                    try
                    {
                        CMD_GP_ModifyIndividualResult m_cmd_result;
                        // A payload of exactly one byte is taken as cbOperateSuccess alone. Any
                        // other length, whether shorter or at least Size, goes through Init.
                        if (data.Length < CMD_GP_ModifyIndividualResult.Size)
                        {
                            m_cmd_result = new CMD_GP_ModifyIndividualResult();
                            if (data.Length == 1)
                            {
                                m_cmd_result.cbOperateSuccess = data[0];
                            }
                            else
                            {
                                m_cmd_result = new CMD_GP_ModifyIndividualResult();
                                m_cmd_result.Init(data);
                            }
                        }
                        else
                        {
                            m_cmd_result = new CMD_GP_ModifyIndividualResult();
                            m_cmd_result.Init(data);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    break;
                }
            case SUB_GP_USER_DOWNLOAD_FACE:////下载头像
                {
                    CMD_GP_DownloadFaceSuccess m_cmd_result = new CMD_GP_DownloadFaceSuccess();
                    m_cmd_result.Init(data);
                    break;

                }
            case SUB_GP_UPLOAD_FACE_RESULT://上传结果
                {
                    CMD_GP_UploadFaceResult m_cmd_result = new CMD_GP_UploadFaceResult();
                    m_cmd_result.Init(data);
                    break;

                }
            case SUB_GP_DELETE_FACE_RESULT://删除头像
                {
                    break;

                }
            case SUB_GP_USER_OGGLINE_INFO_ACK:	// 玩家离线数据
                {
                    // The payload is forwarded unparsed, so listeners of
                    // Game_Event_USER_OGGLINE_INFO_ACK must decode the bytes themselves.
                    MessageEvent.Instance.SendMessage("Game_Event_USER_OGGLINE_INFO_ACK", data);
                    break;
                }
            default:
                {
                    break;
                }
        }
    }
    /// <summary>
    /// Handles bank-group replies. Only the score return is passed on, as a parsed CMD_GP_UserScore
    /// under MDM_GP_BANK_SUB_GP_USER_SCORE_RETURN.
    /// </summary>
    public static void OnMainBank(CmdCommand cmdCommand, byte[] data)
    {
        switch (cmdCommand.wSubCmdID)
        {
            case SUM_GP_BANK_OPERATE_RESURT:            //安全箱操作结果
                {
                    Debug.Log("安全箱操作结果");
                    CMD_GP_BankOpreateResult cmd_GP_BankOpreateResult = new CMD_GP_BankOpreateResult();
                    cmd_GP_BankOpreateResult.Init(data);
                    break;
                }
            case SUB_GP_USER_SCORE_RETURN:              //财富查询
                {
                    Debug.Log("查询财富");
                    CMD_GP_UserScore cmd_GP_UserScore = new CMD_GP_UserScore();
                    cmd_GP_UserScore.Init(data);
                    MessageEvent.Instance.SendMessage("MDM_GP_BANK_SUB_GP_USER_SCORE_RETURN", cmd_GP_UserScore);
                    break;
                }
            default:
                break;
        }
    }
    public static void OnMainLowPro(CmdCommand cmdCommand, byte[] data)
    {
        switch (cmdCommand.wSubCmdID)
        {
            case SUB_GP_LOWPRO_RETURN:          //领取低保
                {
                    Debug.Log("领取低保");
                    CMD_GP_LowPro_Return cmd_GP_LowPro_Return = new CMD_GP_LowPro_Return();
                    cmd_GP_LowPro_Return.Init(data);
                    break;
                }
            case SUB_GP_LOWPRO_INFO_RETURN:          //低保信息
                {
                    Debug.Log("低保信息");
                    CMD_GP_LowPro_Info cmd_GP_LowPro_Info = new CMD_GP_LowPro_Info();
                    cmd_GP_LowPro_Info.Init(data);
                    break;
                }
            default:
                break;
        }
    }
}
/// <summary>
/// Reply struct for the update check. It carries a new-version flag, a connect permission, and URL
/// and notice text, each stored in a fixed 1024-byte buffer with its own length word.
/// </summary>
public class CMD_GP_Version : StructBase
{
    public bool bNewVersion;
    public byte cbAllowConnect;
    public ushort wUrlLength;
    public uint dwServerContral;
    public byte[] szUrlContent;
    public ushort wNoticeLength;
    public byte[] szNoticeContent;

    /// <summary>
    /// Hides StructBase.Size with this struct's wire size: 1 + 1 + 2 + 4 + 1024 + 2 + 1024 = 2058
    /// bytes. If fields are added or their order changes, this sum and Init must both be updated.
    /// </summary>
    public static new int Size
    {
        get
        {
            return 1 + 1 + 2 + 4 + 1024 + 2 + 1024;
        }
    }

    /// <summary>
    /// Fields are read in wire order after base.Init takes the array. Both 1024-byte buffers are
    /// read in full regardless of wUrlLength and wNoticeLength, so the length words tell how much
    /// of each buffer holds text.
    /// </summary>
    public override void Init(byte[] data)
    {
        base.Init(data);
        bNewVersion = this.ReadBoolean();
        cbAllowConnect = this.ReadByte();
        this.wUrlLength = this.ReadWord();
        this.dwServerContral = this.ReadDWord();
        this.szUrlContent = this.ReadBytes(1024);
        this.wNoticeLength = this.ReadWord();
        this.szNoticeContent = this.ReadBytes(1024);
    }
};
/// <summary>
/// Builds and sends outgoing requests. Most methods go through SocketManage.Instance.SendData,
/// while the club requests use the local SendData, which checks the socket in
/// ELTEVIKFrame.SoketList first.
/// </summary>
class SendUtilsPlatform
{
    /// <summary>
    /// Looks up the socket for socketcode and sends cbData with its full length. If that socket is
    /// null, the call logs an error and the data is dropped without retry. A null cbData throws at
    /// cbData.Length.
    /// </summary>
    public static void SendData(int socketcode, ushort wMainCmdID, ushort wSubCmdID, byte[] cbData, bool queue = true)
    {
        if (ELTEVIKFrame.SoketList [socketcode] != null) {
			ELTEVIKFrame.SoketList [socketcode].SendData (wMainCmdID, wSubCmdID, cbData, cbData.Length, queue);
		} else {
            Debug.LogError("send util send data fail : m_Socket[" + socketcode + "] = null");
        }
    }
    /// <summary>
    /// Requests the room list from the login server using the stored user id and class level. The
    /// reply arrives under the same MDM_GP_SERVER_LIST and SUB_GP_LIST_SERVER pair that
    /// OnMainServerList decodes.
    /// </summary>
    public static void SendRequestGamelist()
    {
        Debug.Log("请求列表");
        CMD_GP_ReqList req_list = new CMD_GP_ReqList();
        req_list.dwUserID = DataManager.Instance.UserData.userID;
        req_list.cUserClassLevel = DataManager.Instance.UserData.userClassLevel;
        req_list.szUserEntryPoint = "www";
        req_list.wKindID = Define.GameNumber;
        SocketManage.Instance.SendData(SocketCode.LoginSever, CmdPlatform.MDM_GP_SERVER_LIST, CmdPlatform.SUB_GP_LIST_SERVER, req_list.ToArray());
    }
    /// <summary>
    /// Requests the game kind list under SUB_GP_LIST_KIND, identifying the client by channel, a
    /// hard-coded Android device type and the numeric version.
    /// </summary>
    public static void SendRequestVersionlist()
    {
        Debug.Log("请求游戏版本列表");
        CMD_GP_ReqKindList req = new CMD_GP_ReqKindList();
        req.dwUserID = DataManager.Instance.UserData.userID;
        req.cUserClassLevel = DataManager.Instance.UserData.userClassLevel;
        req.wKindID = Define.GameNumber;
        req.cbChannelID = (byte)Define.ChannelID;
        req.dwDeviceType = (uint)DeviceType.Android;
        // uint.Parse throws FormatException unless Define.Version is plain unsigned digits; a
        // dotted string such as "1.2" would fail. The login and update-check senders parse it the
        // same way.
        req.dwVersion = uint.Parse(Define.Version);
        SocketManage.Instance.SendData(SocketCode.LoginSever, CmdPlatform.MDM_GP_SERVER_LIST, CmdPlatform.SUB_GP_LIST_KIND, req.ToArray());
    }

    /// <summary>
    /// Sends main 202, sub 105 to the game server with table and chair both set to 65535, the
    /// largest ushort value, and an empty password length.
    /// </summary>
    public static void SendHostSitRequest()
    {
        CmdBaofang.CMD_GR_InviteCreateTableReq enterReq = new CmdBaofang.CMD_GR_InviteCreateTableReq();

        enterReq.wTableID = 65535;
        enterReq.wChairID = 65535;
        enterReq.cbPassLen = 0;

        SocketManage.Instance.SendData(SocketCode.GameServer, 202, 105, enterReq.ToArray());

    }

    /// <summary>
    /// Sends a sit request for tableID on the game server, carrying roomID as dwShareServerID and
    /// the chair set to 65535.
    /// </summary>
    public static void SendSitRequest(ushort tableID, uint roomID)
    {
        CMD_GR_UserSitReq sitReq = new CMD_GR_UserSitReq();
        int iSendSize = 0;
        byte[] pDataBuffer = null;
        sitReq.wChairID = 65535;
        sitReq.wTableID = tableID;
        sitReq.dwShareServerID = roomID;
        // Encoding an empty string with code page 936 gives a zero-length array, so cbPassLen is
        // always 0 here.
        sitReq.szTablePass = System.Text.Encoding.GetEncoding(936).GetBytes(string.Empty);
        sitReq.cbPassLen = (byte)sitReq.szTablePass.Length;
        byte[] ssss = sitReq.ToArray();
        // Only the first Size − 33 bytes of the serialized struct are sent. For example, if Size
        // were 100, bytes 0 to 66 would go out and the last 33 would be cut.
        iSendSize = CMD_GR_UserSitReq.Size - 33;

        pDataBuffer = new byte[iSendSize];
        Memory.CopyMemory(ssss, 0, pDataBuffer, 0, iSendSize);
        SocketManage.Instance.SendData(SocketCode.GameServer, 202, 101, pDataBuffer);
    }
    /// <summary>
    /// send login cmd
    /// </summary>
    /// <param name="username">username.</param>
    /// <param name="passwd">passwd.</param>
    public static void SendLoginCmd(string username, string passwd)
    {
        // Sends an account login under MDM_GP_LOGON and SUB_GP_LOGON_ACCOUNTS. A successful reply
        // fills UserData in OnMainLogon, and later requests depend on that data.
        Log.Debug("SendLoginCmd");
        CMD_GP_LogonByAccounts login = new CMD_GP_LogonByAccounts();
        login.dwLabbyVersion = uint.Parse(Define.Version);
        login.szAccounts = username;
        login.szPassWord = passwd;
        // dwGameVersion is sent as nine zero entries.
        login.dwGameVersion = new uint[9];
        login.szUserEntryPoint = "www";
        login.dwDeviceType = (uint)DeviceType.Android;
        // The device identifier, channel and game kind sent here match the values that
        // SendCheckUpdate sends.
        login.strComputerID = Device.GetDeviceUniqueIdentifier();
        login.cbChannelID = (byte)Define.ChannelID;
        login.cbGameKind = Define.GameNumber;
        byte[] sending = login.ToArray();

        SocketManage.Instance.SendData(SocketCode.LoginSever, CmdPlatform.MDM_GP_LOGON, CmdPlatform.SUB_GP_LOGON_ACCOUNTS, sending);
    }


    /// <summary>
    /// Requests diamond info for the stored user id under MDM_GP_BANK. It relies on UserData.userID
    /// and dtp_user_pass, both filled from the logon-success packet.
    /// </summary>
    public static void SendRequestUserInfo()
    {
        CMD_Diamond_Req req = new CMD_Diamond_Req();
        req.dwUserID = DataManager.Instance.UserData.userID;
        // The password text stored from the DTP_USER_PASS entry is converted back into GBK bytes
        // for the request.
        req.szLoginPsw = Utility.UTF8ToGBKBytes(DataManager.Instance.UserData.dtp_user_pass);
        req.wGameKind = Define.GameNumber;
        SocketManage.Instance.SendData(SocketCode.LoginSever, CmdPlatform.MDM_GP_BANK, CmdPlatform.SUB_GP_USER_DIAMOND_REQ, req.ToArray());

    }

    /// <summary>
    /// Sends sub 151 under MDM_GP_USER for the given user id. This id sits next to
    /// SUB_GP_USER_OGGLINE_INFO_ACK (152), which OnMainUser handles.
    /// </summary>
    public static void SendUserOffline(uint UserID)
    {
        CMD_GP_OfflineUser offlineUser = new CMD_GP_OfflineUser();
        offlineUser.dwUserID = UserID;
        byte[] pData = offlineUser.ToArray();

        SocketManage.Instance.SendData(SocketCode.LoginSever, CmdPlatform.MDM_GP_USER, 151, pData);
    }
    /// <summary>
    /// check update 
    /// </summary>
    public static void SendCheckUpdate()
    {
        // Sends the same identity fields as SendLoginCmd except the account data. OnCheckUpdate
        // handles the 155 reply.
        CMD_GP_CheckUpdate check = new CMD_GP_CheckUpdate();
        check.cbChannelID = (byte)Define.ChannelID;
        check.dwLabbyVersion = uint.Parse(Define.Version);
        check.dwDeviceType = (uint)DeviceType.Android;
        check.strComputerID = Device.GetDeviceUniqueIdentifier();
        check.cbGameKind = Define.GameNumber;
        SocketManage.Instance.SendData(SocketCode.LoginSever, CmdPlatform.MDM_GP_UPDATE, CmdPlatform.SUB_GP_CHECK_UPDATE_REQ, check.ToArray());
    }
    /// <summary>
    /// send chat  to player
    /// </summary>
    /// <param name="content">toPlayer.</param>
    public static void SendGameChat(string content)
    {
        // Sends a chat line from the stored user with target id 0 and font colour 0, under main
        // 401 and sub 200 on the game server.
        CMD_GR_UserChat gameChat = new CMD_GR_UserChat();
        gameChat.dwSendUserID = DataManager.Instance.UserData.userID;
        gameChat.dwTargetUserID = 0;
        gameChat.crFontColor = 0;
        gameChat.szChatMessage = Utility.UTF8ToGBKBytes(content);
        gameChat.wChatLength = (ushort)gameChat.szChatMessage.Length;

        // The packet is cut to Size − 128 plus the encoded message length. For example, a message
        // that encodes to 10 bytes sends Size − 118 bytes of the serialized struct.
        byte[] danci = new byte[CMD_GR_UserChat.Size - 128 + gameChat.wChatLength];
        Memory.CopyMemory(gameChat.ToArray(), 0, danci, 0, CMD_GR_UserChat.Size - 128 + gameChat.wChatLength);
        SocketManage.Instance.SendData(SocketCode.GameServer, 401, 200, danci);
    }
    /// <summary>
    /// 请求俱乐部所有桌子
    /// </summary>
    /// <param name="clubid"></param>
    public static void SendReqAllTable(uint clubid, ushort kindid)
    {
        // The club requests under main 121 use subs 1 (club list), 2 (all tables), 3 (one table),
        // 4 (free server), 6 (bind), 7 (diamond) and 8 (table details). Each goes through the
        // local SendData, so a missing login socket is logged instead of thrown.
        Debug.LogWarning("-请求所有桌子 clubid = " + clubid);
        CMD_GP_ReqAllTable req = new CMD_GP_ReqAllTable();
        req.wKindID = kindid;
        req.dwClubID = clubid;
        req.dwUserID = DataManager.Instance.UserData.userID;
        // Sends the kind, club and stored user id for the all-tables query.
        SendData(SocketCode.LoginSever, 121, 2, req.ToArray());
    }

    /// <summary>
    /// 请求一个桌子
    /// </summary>
    /// <param name="invite_tableid"></param>
    public static void SendReqOneTable(uint clubid, uint invite_tableid, ushort kindid)
    {
        Debug.LogWarning("-请求单个桌子");
        CMD_GP_ReqOneTable req = new CMD_GP_ReqOneTable();
        req.dwClubID = clubid;
        req.dwUserID = DataManager.Instance.UserData.userID;
        req.dwInviteTableID = invite_tableid;
        req.wKindID = kindid;
        // The single-table query adds dwInviteTableID to the club and user ids.
        SendData(SocketCode.LoginSever, 121, 3, req.ToArray());
    }
    /// <summary>
    /// 请求空闲的服务器
    /// </summary>
    public static void SendReqFreeServer(uint clubid, ushort kindid)
    {
        Debug.LogWarning("请求空闲服务器");
        CMD_GP_ReqFreeServer req = new CMD_GP_ReqFreeServer();
        req.dwUserID = DataManager.Instance.UserData.userID;
        req.dwClubID = clubid;
        req.wKindID = kindid;
        // The free-server request carries only the user, club and kind.
        SendData(SocketCode.LoginSever, 121, 4, req.ToArray());
    }
    /// <summary>
    /// 请求俱乐部列表
    /// </summary>
    public static void SendReqClubList(ushort kindid)
    {
        Debug.LogWarning("请求俱乐部列表");
        CMD_GP_ReqCLubList req = new CMD_GP_ReqCLubList();
        req.dwUserID = DataManager.Instance.UserData.userID;
        req.wKindID = kindid;
        // The club list request is scoped by kind and the stored user id only.
        SendData(SocketCode.LoginSever, 121, 1, req.ToArray());
    }

    /// <summary>
    /// Sends under MDM_GP_SERVER_LIST with the 126 sub id declared in CmdPlatform instead of a
    /// literal, unlike the club requests.
    /// </summary>
    public static void SendGetUsableServerID(ushort kindid)
    {
        Debug.LogWarning("请求可用服务");
        CMD_GP_GET_USABLE_SERVERID req = new CMD_GP_GET_USABLE_SERVERID();
        req.dwUserID = DataManager.Instance.UserData.userID;
        req.wKindID = kindid;
        SendData(SocketCode.LoginSever, CmdPlatform.MDM_GP_SERVER_LIST, CmdPlatform.SUB_GP_GER_USABLE_SERVERID, req.ToArray());
    }
    /// <summary>
    /// 绑定当前俱乐部
    /// </summary>
    /// <param name="clubid"></param>
    public static void SendReqClubBind(ushort kindid, uint clubid)
    {
        Debug.LogWarning("请求绑定");
        CMD_GP_ReqClubBind req = new CMD_GP_ReqClubBind();
        req.dwUserID = DataManager.Instance.UserData.userID;
        req.wKindID = kindid;
        req.dwClubID = clubid;
        // The bind request carries the same three fields as the free-server request but uses sub
        // 6.
        SendData(SocketCode.LoginSever, 121, 6, req.ToArray());
    }
    /// <summary>
    /// 请求俱乐部钻石
    /// </summary>
    public static void SendReqClubDiamond(uint UserID, ushort KindID, uint ClubID)
    {
        // Unlike most senders, this one takes the user id from its caller instead of reading
        // UserData.
        Debug.LogWarning("请求俱乐部钻石");
        CMD_GP_ReqClubDiamond req = new CMD_GP_ReqClubDiamond();
        req.dwUserID = UserID;
        req.dwClubID = ClubID;
        req.wKindID = KindID;
        SendData(SocketCode.LoginSever, 121, 7, req.ToArray());
    }
    /// <summary>
    /// 请求俱乐部桌子信息
    /// </summary>
    public static void SendReqClubInfo(uint TableID, ushort KindID, uint UserID)
    {
        // The table id is sent as dwInviteTableID, and the user id comes from the caller, not from
        // UserData.
        Debug.LogWarning("请求俱乐部桌子信息");
        CMD_GP_ReqClubDetail req = new CMD_GP_ReqClubDetail();
        req.dwInviteTableID = TableID;
        req.dwUserID = UserID;
        req.wKindID = KindID;
        SendData(SocketCode.LoginSever, 121, 8, req.ToArray());
    }
}
