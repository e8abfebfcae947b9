/*
 * Defines sub-command IDs for room play (table creation, dismissal votes, round data, positions,
 * IPs, scores) and the byte layouts exchanged for them. OnBaoFangEvent selects on the sub-command
 * ID of a server message and forwards the raw bytes to the framework's message bus under a string
 * event name. It parses nothing itself. Listeners hand those bytes to the matching StructBase
 * subclass's Init, while outgoing requests fill a subclass and call ToArray. Several server
 * layouts size their per-player arrays from Global.CurGameType: 8 entries for SDRSDZ and 3
 * otherwise. That global must therefore match the current room before any such Init runs.
 */
using ELTEVIK.NET;

public class CmdBaofang
{
    public const int SUB_GR_USER_HOST_SIT_REQ = 105;			//桌主请求坐下
    public const int SUB_GR_USER_GET_PLAYER_ATTR_REQ = 106;			//获取玩家属性
    public const int MDM_GF_INVITE = 404;			//邀请子命令
    public const int SUB_C_INVITE_START = 50;	//请求邀请对局开始   邀请建桌后 请求开始游戏，会判断人数是否卡房人数，
    public const int SUB_C_DISMISSION_GAME = 51;//客户端发起请求解散游戏
    public const int SUB_C_GET_ROUND_INFORMATION = 52;//客户端发起请求游戏圈数据
    public const int SUB_C_GET_SHARE_SERVERID = 53;//客户端请求分享服务器ID
    public const int SUB_C_SEND_PLAYER_POSITION = 54;//客户端发送自己的经纬度
    public const int SUB_C_GET_PLAYER_POSITION = 55;//客户端请求玩家位置列表 获取所有玩家经纬度
    public const int SUB_C_APPLY_DISMISSION_GAME = 56;      //客户端申请解散房间
    public const int SUB_C_APPLY_DISMISSION_RESULT = 57;    //客户端回复是否解散房间
    public const int SUB_C_GAME_TYPE = 58;

    /// <summary>
    /// Server-to-client sub-command IDs. The switch in OnBaoFangEvent dispatches nine of them;
    /// SUB_S_CREATE_TABLE, SUB_S_INVITE_START and SUB_S_GAME_TYPE are not handled there.
    /// </summary>
    public const int SUB_S_CREATE_TABLE = 1;		//创建桌子
    public const int SUB_S_INVITE_START = 200;	//邀请   发送建桌成功消息给邀请者
    public const int SUB_S_SHARE_SERVER_ID = 201;	//分享服务器ID
    public const int SUB_S_PLAYER_POSITION = 202; //发送所有玩家的位置列表
    public const int SUB_S_APPLY_DISMISSION = 203;//游戏房间解散
    public const int SUB_S_APPLY_DISMISSION_REPLY = 204;//游戏房间是否解散答复
    public const int SUB_S_APPLY_DISMISSION_RESULT = 205;//游戏房间解散
    public const int SUB_S_ALL_GAME_ROUNDS_END = 206;
    public const int SUB_S_ROUND_DATA = 207;
    public const int SUB_S_GAME_TYPE = 208;
    public const int SUB_S_SEND_USER_IPS = 209;
    public const int SUB_S_SEND_USER_SCORE = 210;

    #region 网站功能信息

    public const int SUB_GP_USER_OGGLINE_INFO_REQ = 151;//获取在线用户的共享房间的socket地址
    public const int SUB_GP_USER_OGGLINE_INFO_ACK = 152;//返回在线用户的共享房间的socket地址

    #endregion 网站功能信息

    /// <summary>
    /// Routes a message by cmd.wSubCmdID to an event named "MDM_GF_GAME_" plus the constant's name.
    /// It passes data through unchanged, so each listener picks its own parser. IDs without a case
    /// reach default and are dropped silently. Most branches read data.Length for their log line,
    /// so data must be non-null for them.
    /// </summary>
    public static void OnBaoFangEvent(CmdCommand cmd, byte[] data)
    {
        switch (cmd.wSubCmdID)
        {
            case SUB_S_ALL_GAME_ROUNDS_END:
                {
                    UnityEngine.Debug.LogWarning("SUB_S_ALL_GAME_ROUNDS_END,data len = " + data.Length);

                    ELTEVIKFrame.MessageEvent.SendMessage("MDM_GF_GAME_SUB_S_ALL_GAME_ROUNDS_END", data);
                }
                break;
            case SUB_S_ROUND_DATA:
                {
                    UnityEngine.Debug.LogWarning("SUB_S_ROUND_DATA,data len = " + data.Length);

                    ELTEVIKFrame.MessageEvent.SendMessage("MDM_GF_GAME_SUB_S_ROUND_DATA", data);
                }
                break;
            case SUB_S_SHARE_SERVER_ID:
                {
                    UnityEngine.Debug.LogWarning("SUB_S_SHARE_SERVER_ID,data len = " + data.Length);
                    ELTEVIKFrame.MessageEvent.SendMessage("MDM_GF_GAME_SUB_S_SHARE_SERVER_ID", data);
                }
                break;
            case SUB_S_APPLY_DISMISSION://申请解散房间
                {
                    UnityEngine.Debug.LogWarning("SUB_S_APPLY_DISMISSION,data len = " + data.Length);
                    ELTEVIKFrame.MessageEvent.SendMessage("MDM_GF_GAME_SUB_S_APPLY_DISMISSION", data);
                }
                break;
            case SUB_S_APPLY_DISMISSION_REPLY://是否同意申请解散房间
                {
                    UnityEngine.Debug.LogWarning("SUB_S_APPLY_DISMISSION_REPLY,data len = " + data.Length);
                    ELTEVIKFrame.MessageEvent.SendMessage("MDM_GF_GAME_SUB_S_APPLY_DISMISSION_REPLY", data);
                }
                break;
            case SUB_S_APPLY_DISMISSION_RESULT://服务端回复申请解散结果
                {
                    UnityEngine.Debug.LogWarning("SUB_S_APPLY_DISMISSION_RESULT,data len = " + data.Length);
                    ELTEVIKFrame.MessageEvent.SendMessage("MDM_GF_GAME_SUB_S_APPLY_DISMISSION_RESULT", data);
                }
                break;
            // Unlike the other branches, the position and IP broadcasts are forwarded without a
            // length log.
            case SUB_S_PLAYER_POSITION://广播玩家位置信息
                {
                    ELTEVIKFrame.MessageEvent.SendMessage("MDM_GF_GAME_SUB_S_PLAYER_POSITION", data);
                }
                break;
            case SUB_S_SEND_USER_IPS://广播玩家IP信息
                {
                    ELTEVIKFrame.MessageEvent.SendMessage("MDM_GF_GAME_SUB_S_SEND_USER_IPS", data);
                }
                break;
            case SUB_S_SEND_USER_SCORE://收分只在倒数第二局发
                {
                    UnityEngine.Debug.LogWarning("SUB_S_SEND_USER_SCORE,data len = " + data.Length);
                    ELTEVIKFrame.MessageEvent.SendMessage("MDM_GF_GAME_SUB_S_SEND_USER_SCORE", data);
                }
                break;
            default:
                break;
        }
    }

    //创建桌子请求
    public class CMD_GR_InviteCreateTableReq : StructBase
    {
        /// <summary>
        /// Request that creates a table. The wire order differs from the field order: the four
        /// header fields come first, then the ten dwExtendAttr ints, then cbArrayLen, then that
        /// many dwGameInfoArray entries.
        /// </summary>
        public uint dwClubID;			    //俱乐部ID
        public ushort wTableID;		        //桌子号码
        public ushort wChairID;		        //椅子号码
        public byte cbPassLen;			    //密码长度
        public byte cbRoundNumber;		    //房间圈数
        public byte cbPiao;			    //房间飘分
        public byte cbPayDiamondFrom;		//支付钻石方
        /// <summary>
        /// Number of dwGameInfoArray entries ToArray writes. It must not exceed that array's
        /// length, and a positive count needs a non-null array, or the indexing in ToArray throws.
        /// </summary>
        public int cbArrayLen;
        public uint[] dwGameInfoArray;      //游戏设置
        /// <summary>
        /// Always ten ints on the wire. The array is preallocated so callers can set single slots;
        /// any slot left unset is sent as zero.
        /// </summary>
        public int[] dwExtendAttr = new int[10];	//游戏设置

        public CMD_GR_InviteCreateTableReq() { }
        public static int Size
        {
            get
            {
                return 64;
            }
        }

        /// <summary>
        /// Writes 4+2+2+1+1+1+1 = 12 header bytes, 40 bytes for the ten extend ints, 4 for the
        /// count, then 4 per game-info entry. A count of 3 therefore gives 12+40+4+12 = 68 bytes.
        /// base.ToArray returns what the Write calls produced.
        /// </summary>
        public override byte[] ToArray()
        {
            WriteDWord(dwClubID);
            WriteWord(wTableID);
            WriteWord(wChairID);
            WriteByte(cbPassLen);
            WriteByte(cbRoundNumber);
            WriteByte(cbPiao);
            WriteByte(cbPayDiamondFrom);
            for (int i = 0; i < dwExtendAttr.Length; i++)
            {
                WriteINT(dwExtendAttr[i]);
            }

            WriteINT(cbArrayLen);

            if (cbArrayLen > 0)
            {
                for (int i = 0; i < cbArrayLen; i++)
                {
                    WriteDWord(dwGameInfoArray[i]);
                }
            }

            return base.ToArray();
        }
    }

    /// 申请回复请求解散
    public class CMD_C_ApplyDissmissionReply : StructBase
    {
        /// <summary>
        /// Answer to a dismissal vote. The payload is this one flag, and Size gives 1 byte.
        /// </summary>
        public bool bAgree;

        public CMD_C_ApplyDissmissionReply() { }

        public static int Size
        {
            get
            {
                return 1;
            }
        }
        public override byte[] ToArray()
        {
            WriteBoolean(bAgree);
            return base.ToArray();
        }
    }

    /// 玩法类型请求
    public class CMD_C_GameType : StructBase
    {
        /// <summary>
        /// Payload is the 4-byte iStartType followed by the 1-byte round count, 5 bytes as Size
        /// states.
        /// </summary>
        public uint iStartType;		
        public byte cbRoundNumer;

        public CMD_C_GameType() { }

        public static int Size
        {
            get
            {
                return 5;
            }
        }
        public override byte[] ToArray()
        {
            WriteDWord(iStartType);
            WriteByte(cbRoundNumer);
            return base.ToArray();
        }
    }

    #region S to C

    /// <summary>
    /// / 玩家结算数据
    /// </summary>
    public class CMD_S_AllGameRoundsEnd : StructBase
    {
        /// <summary>
        /// Final settlement after all rounds. Each array holds one entry per player, and the entry
        /// count comes from Global.CurGameType at parse time rather than from the payload.
        /// </summary>
        public long[] lGameScore;		//这个总局玩家的胡牌分
        public uint[] dwPoCount;			//玩家的破次数
        public uint[] dwZiMOCount;		//玩家的自摸次数
        public uint[] dwFangPaoCount;		//被其它玩家放炮的次数
        public uint[] dwHuTimes;			//玩家的胡次数
        public uint wScoreType; // 1-破  2-胡  3-耕
        public uint[] dwUserID;			//玩家的ID
        public byte[] szAccounts;        //玩家的账号
        public CMD_S_AllGameRoundsEnd() { }

        public static int Size
        {
            get
            {
                return 184;
            }
        }

        /// <summary>
        /// With 3 players Init reads 24 bytes of scores, 4×12 for the four counters, 4 for
        /// wScoreType, 12 for user IDs and 96 for accounts, 184 in all, which matches Size. With 8
        /// players it reads 64+128+4+32+256 = 484 bytes.
        /// </summary>
        public override void Init(byte[] data)
        {
            base.Init(data);

            // 8 players for SDRSDZ and 3 for every other game type. A mismatch with the server's
            // layout shifts every later field to the wrong offset.
            int length = Global.CurGameType == GameType.SDRSDZ ? 8 : 3;
            lGameScore = ReadLongLongs(length);
            dwPoCount = ReadDwords(length);
            dwZiMOCount = ReadDwords(length);
            dwFangPaoCount = ReadDwords(length);
            dwHuTimes = ReadDwords(length);
            // wScoreType sits between dwHuTimes and dwUserID on the wire, so these reads must keep
            // this order.
            wScoreType = ReadDWord();
            dwUserID = ReadDwords(length);
            // 32 account bytes per player, packed back to back. Player i's name starts at byte
            // i×32.
            szAccounts = ReadBytes(length * 32);
        }

        /// <summary>
        /// Lists only the five per-player counters; wScoreType, dwUserID and szAccounts are left
        /// out.
        /// </summary>
        public override string ToString()
        {
            return string.Format("CMD_S_AllGameRoundsEnd: lGameScore = {0}, dwPoCount = {1}, dwZiMOCount = {2}, dwFangPaoCount = {3}, dwHuTimes = {4}"
                , Array2String(lGameScore), Array2String(dwPoCount), Array2String(dwZiMOCount), Array2String(dwFangPaoCount), Array2String(dwHuTimes));
        }
    }

    //玩家状态 (CMD_GR_UserStatus.cbUserStatus)
    public enum kUserStatus
    {
        /// <summary>
        /// Escape is defined as the value directly after CmdGlobal.US_OFFLINE.
        /// </summary>
        kUserStatusOffline = CmdGlobal.US_OFFLINE,  //断线
        kUserStatusEscape = CmdGlobal.US_OFFLINE + 1, //逃跑
    }
    public enum ScoreType
    {
        /// <summary>
        /// Matches the 1/2/3 codes carried in wScoreType and dwScoreType.
        /// </summary>
        ScoreType_Po = 1,
        ScoreType_Hu = 2,
        ScoreType_Geng = 3,
    }
    /// <summary>
    /// These option enums start at 1 and count up, but which meaning gets 1 differs between them:
    /// some put yes first, others no. Compare against the named member rather than treating the
    /// value as a boolean.
    /// </summary>
    public enum GanTaHuType
    {
        GanTaHu_Yes = 1,
        GanTaHu_No,
    }
    public enum FangPaoType
    {
        FangPaoType_TwoLoser = 1,
        FangPaoType_OneLoser,
        FangPaoType_OneAndTwoLoser,
    }
    public enum TwoSentenceType
    {
        TwoSentence_No = 1,
        TwoSentence_Yes,
    }
    public enum DaiMaoDaiKanType
    {
        DaiMaoDaiKan_Yes = 1,
        DaiMaoDaiKan_No,
    }
    public enum QieMaoType
    {
        QieMao_No = 1,
        QieMao_Yes,
    }
    public enum TableGoldType
    {
        TableGold_Yes = 1,
        TableGold_No,
    }
    public enum LimiteHuScoreType
    {
        LimiteHuCount_21 = 1,
        LimiteHuCount_31,
    }
    public enum OnetreeType
    {
        OneTree_No = 1,
        Onetree_Yes,
    }
    public enum ZiMoDaiHong
    {
        ZiMoDaiHong_No = 1,
        ZiMoDaiHong_Yes,
    }
    public enum ZiMoScoreType
    {
        ZiMoDouble_No = 1,
        ZiMoDouble_Yes,
    }
    public enum ZiMoDaiKanChengJuType
    {
        DaiKanChengJu_No = 1,
        DaiKanChengJu_Yes,
    }
    public enum ZiMoDaiHongChnegJuType
    {
        DaiHongChengJu_No = 1,
        DaiHongChengJu_Yes,
    }
    public enum PiaoType
    {
        /// <summary>
        /// Unlike the option enums, Piao values start at 0.
        /// </summary>
        Piao_0 = 0,
        Piao_1 = 1,
        Piao_2 = 2,
        Piao_3 = 3,
    }

    //游戏类型
    public enum FLSGameType
    {
        /// <summary>
        /// Members are declared out of numeric order. Only the assigned numbers matter on the wire,
        /// so reordering the lines is harmless but changing a number is not.
        /// </summary>
        YiChangOldGold = 4,
        DangYangFanGold = 2,
        YuanAnFanGold = 3,
        ZiGuiOldGold = 5,
        XingShanOldGold = 6,
    };

    /// / 群主规则
    public class CMD_S_InviteRoundData : StructBase
    {
        /// <summary>
        /// Room rules sent by the server. Only the header through dwExtendAttr is common to every
        /// game. Each other uint field is filled only by the Init branch matching
        /// Global.CurGameType, and fields a branch does not read keep their default of 0.
        /// </summary>
        public uint dwRoomID;
        public byte cbTotalRound;				//总局数
        public byte cbCurrentRound;				//当前局数
        public uint dwPiao;                     //飘分
        public byte cbPayDiamondFrom;           //支付钻方
        public int[] dwExtendAttr;           //游戏设置
        public uint dwScoreType;                // 1-破  2-胡  3-耕

        public uint dwGanTa;                    //1:（管塔：耕）  2：胡（管塔：胡）
        public uint dwZhuJinJianBan;			//1:0/5/10/20底分(竹筋计分)		2:1/5/10/20底分(间板计分)
        public uint dwBaseScore;                //局甫顶甫
        public uint dwHPBaoChong;
        public uint dwYiKanJing;

        public uint FangPaoType;
        public uint dwDelRedCard;				//是否去掉红中    //1:去掉	2：不去掉
        public uint dwMutiPlayerHu;				//一炮多响		//1：“一炮多响”是按玩法规则设置	2：“一炮多响”开关只控制8红中是否生效

        public uint dwMaoKan;

        public uint RuleType;
        public uint SanShiHiHu;				//是否三十出糊（全局只有一个结果）     1：不选  2：选中
        public uint ZiMoFanBei;				//是否自摸翻倍（全局只有一个结果）     1：不选  2：选中
        public uint OnwTree;					//是否一棵树   1：不选  2：选中
        public uint TwoSentence;				//是否两句话   1：不选  2：选中
        public uint ZiMoDaiHong;
        public uint dwTieMao;				//贴毛					//1、贴毛 2不贴毛  
        public uint dwChaTing;				//是否叉听
        public uint dwCheAnMao;			//是否扯暗毛			//1、扯暗毛即带毛 2不扯暗毛
        public uint dwBaoChong;			//是否包冲			//1、包冲（包冲人扛下杠）2不包冲
        public uint dwXueLiu;					//血流到底

        public CMD_S_InviteRoundData() { }

        public static int Size
        {
            get
            {
                return 22;
            }
        }
        /// <summary>
        /// The common part is 4+1+1+4+1 = 11 bytes plus 40 for the ten ints, 51 in all. FLS then
        /// adds 14 dwords (107 total), SDRSBG adds 3 (63), SDRSDZ adds 2 (59), and any other type
        /// adds 6 (75).
        /// </summary>
        public override void Init(byte[] data)
        {
            base.Init(data);

            dwRoomID = ReadDWord();
            cbTotalRound = ReadByte();
            cbCurrentRound = ReadByte();
            dwPiao = (uint)ReadDWord();
            cbPayDiamondFrom = ReadByte();
            // A fresh ten-slot array on each call, so re-parsing into the same instance does not
            // keep old extend values.
            dwExtendAttr = new int[10];
            for (int i = 0; i < dwExtendAttr.Length; i++)
            {
                dwExtendAttr[i] = (int)ReadINT();
            }

            // Nothing in the payload names its layout, so the branch is chosen solely from
            // Global.CurGameType. That value must be set for the current game before the message
            // arrives.
            if (Global.CurGameType == GameType.FLS)
            {
                // Fourteen dwords in wire order. dwBaseScore is ninth here, while it is third in
                // the SDRSBG layout and fourth in the default one.
                dwScoreType = ReadDWord();
                dwMaoKan = ReadDWord();
                RuleType = ReadDWord();
                SanShiHiHu = ReadDWord();
                ZiMoFanBei = ReadDWord();
                OnwTree = ReadDWord();
                TwoSentence = ReadDWord();
                ZiMoDaiHong = ReadDWord();
                dwBaseScore = ReadDWord();
                dwTieMao = ReadDWord();
                dwChaTing = ReadDWord();
                dwCheAnMao = ReadDWord();
                dwBaoChong = ReadDWord();
                dwXueLiu = ReadDWord();
            }
            else if (Global.CurGameType == GameType.SDRSBG)
            {
                dwScoreType = ReadDWord();
                FangPaoType = ReadDWord();
                dwBaseScore = ReadDWord();
            }
            else if (Global.CurGameType == GameType.SDRSDZ)
            {
                // SDRSDZ sends no score type or base score, so dwScoreType and dwBaseScore stay 0
                // for it.
                dwDelRedCard = ReadDWord();
                dwMutiPlayerHu = ReadDWord();
            }
            else
            {
                // Layout used for every game type not named above.
                dwScoreType = ReadDWord();
                dwGanTa = ReadDWord();
                dwZhuJinJianBan = ReadDWord();
                dwBaseScore = ReadDWord();
                dwHPBaoChong = ReadDWord();
                dwYiKanJing = ReadDWord();
            }
        }
    }

    public class CMD_S_ShareServerID : StructBase
    {
        /// <summary>
        /// Single 4-byte ID; Init reads exactly the 4 bytes Size states.
        /// </summary>
        public uint dwShareServerID;

        public CMD_S_ShareServerID() { }

        public static int Size
        {
            get
            {
                return 4;
            }
        }

        public override void Init(byte[] data)
        {
            base.Init(data);

            dwShareServerID = ReadDWord();
        }
    }

    /// / 1 申请解散
    public class CMD_S_ApplyDissmissionGameReq : StructBase
    {
        /// <summary>
        /// Dismissal request: the requesting chair, dwLeftTime, and one agree flag per player
        /// indexed by chair. With 3 players that is 2+4+3 = 9 bytes, the Size value; SDRSDZ's 8
        /// players make it 14.
        /// </summary>
        public ushort wChairID;					//申请人
        public uint dwLeftTime;
        public bool[] bAgreeDismission;//doubanjiesan 每个人决定

        public CMD_S_ApplyDissmissionGameReq() { }

        public static int Size
        {
            get
            {
                return 9;
            }
        }

        public override void Init(byte[] data)
        {
            base.Init(data);

            // Same player-count rule as the other per-player layouts; it must agree with the
            // server's array length.
            int length = Global.CurGameType == GameType.SDRSDZ ? 8 : 3;

            wChairID = ReadWord();
            dwLeftTime = ReadDWord();
            bAgreeDismission = ReadBooleans(length);
        }
    }

    /// 2申请回复
    public class CMD_S_ApplyDissmissionGameReply : StructBase
    {
        /// <summary>
        /// One player's answer: a 2-byte chair number, then a 1-byte flag, 3 bytes in all.
        /// </summary>
        public ushort wChairID;					//回复者
        public bool bAgree;

        public CMD_S_ApplyDissmissionGameReply() { }

        public static int Size
        {
            get
            {
                return 3;
            }
        }


        public override void Init(byte[] data)
        {
            base.Init(data);

            wChairID = ReadWord();
            bAgree = ReadBoolean();
        }
    }

    /// 3申请解散回复
    public class CMD_S_ApplyDissmissionGameResult : StructBase
    {
        /// <summary>
        /// Outcome of the vote as one flag, 1 byte.
        /// </summary>
        public bool bAgree;

        public CMD_S_ApplyDissmissionGameResult() { }

        public static int Size
        {
            get
            {
                return 1;
            }
        }

        public override void Init(byte[] data)
        {
            base.Init(data);

            bAgree = ReadBoolean();
        }
    }

    public class CMD_S_PLAYER_IP : StructBase
    {
        /// <summary>
        /// One 4-byte value per player. 3 players give the 12 bytes in Size, and SDRSDZ's 8 give
        /// 32.
        /// </summary>
        public uint[] dwIP;

        public CMD_S_PLAYER_IP() { }

        public static int Size
        {
            get
            {
                return 12;
            }
        }

        public override void Init(byte[] data)
        {
            base.Init(data);

            int length = Global.CurGameType == GameType.SDRSDZ ? 8 : 3;
            dwIP = ReadDwords(length);
        }
    }

    /// / 6结束收分
    public class CMD_S_PlayerScore : StructBase
    {
        /// <summary>
        /// Two per-player arrays of 8-byte values, with all of lTotalScore before any of lScore.
        /// That is 48 bytes for 3 players and 128 for 8.
        /// </summary>
        public long[] lTotalScore;		    //结算积分
        public long[] lScore;	//玩家的积分
        public CMD_S_PlayerScore() { }

        public static int Size
        {
            get
            {
                return 48;
            }
        }

        public override void Init(byte[] data)
        {
            base.Init(data);

            int length = Global.CurGameType == GameType.SDRSDZ ? 8 : 3;
            lTotalScore = ReadLongLongs(length);
            lScore = ReadLongLongs(length);
        }
    }

    public class CMD_GP_OfflineUser : StructBase
    {
        /// <summary>
        /// The request body is just the 4-byte user ID.
        /// </summary>
        public uint dwUserID;

        public CMD_GP_OfflineUser() { }

        public static int Size
        {
            get
            {
                return 4;
            }
        }

        public override byte[] ToArray()
        {
            WriteDWord(dwUserID);
            return base.ToArray();
        }
    }

    public class CMD_GP_OfflineUser_Ack : StructBase
    {
        /// <summary>
        /// A 1-byte flag followed by a 4-byte server ID, 5 bytes in all.
        /// </summary>
        public bool bOffline;
        public uint dwShareServerID;

        public CMD_GP_OfflineUser_Ack() { }

        public static int Size
        {
            get
            {
                return 5;
            }
        }

        public override void Init(byte[] data)
        {
            base.Init(data);

            bOffline = ReadBoolean();
            dwShareServerID = ReadDWord();
        }
    }

    /**ip修改位置 定位
    */
    //位置
    public class CPosition : StructBase
    {
        /// <summary>
        /// Two 4-byte floats, 8 bytes. ToArray and Init use the same order, and CMD_S_Position
        /// parses each player's coordinates with this class.
        /// </summary>
        public float fX;					//X坐标
        public float fY;					//Y坐标

        public CPosition() { }

        static public int Size
        {
            get
            {
                return 8;
            }
        }

        public override byte[] ToArray()
        {
            WriteFloat(fX);
            WriteFloat(fY);

            return base.ToArray();
        }

        public override void Init(byte[] data)
        {
            base.Init(data);

            fX = ReadFloat();
            fY = ReadFloat();
        }
    }

    //位置
    public class CMD_C_Position : StructBase
    {
        /// <summary>
        /// Outgoing position with the same 8-byte layout as CPosition, but serialization only.
        /// </summary>
        public float fx;					//X坐标
        public float fy;					//Y坐标

        public CMD_C_Position() { }

        static public int Size
        {
            get
            {
                return 8;
            }
        }

        public override byte[] ToArray()
        {
            WriteFloat(fx);
            WriteFloat(fy);

            return base.ToArray();
        }
    }

    //位置
    public class CMD_S_Position : StructBase
    {
        /// <summary>
        /// One position per player; Size covers 3 players (24 bytes).
        /// </summary>
        public CPosition[] cpPosition;			//玩家位置

        public CMD_S_Position() { }

        static public int Size
        {
            get
            {
                return 8 * 3;
            }
        }

        /// <summary>
        /// Cuts the payload into consecutive 8-byte slices, one per player, and parses each with a
        /// new CPosition. With 8 players it consumes 64 bytes, so the payload and
        /// Global.CurGameType must agree.
        /// </summary>
        public override void Init(byte[] data)
        {
            base.Init(data);
            int length = Global.CurGameType == GameType.SDRSDZ ? 8 : 3;

            cpPosition = new CPosition[length];
            for (int i = 0; i < cpPosition.Length; i++)
            {
                cpPosition[i] = new CPosition();
                cpPosition[i].Init(ReadBytes(CPosition.Size));
            }
        }
    }
    #endregion S to C
}
