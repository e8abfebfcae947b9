/*
 * Declares the numeric ids and byte layouts of the messages exchanged with the game server for
 * this card game. The server and client sub-command ids sit beside the table-state ids. Each
 * nested StructBase subclass either decodes an incoming packet in Init or encodes an outgoing one
 * in ToArray. Init methods read fields strictly in wire order, each Read call continuing where the
 * last stopped. Many layouts change with Global.CurGameType: when it is GameType.SDRSDZ,
 * seat-indexed arrays use 8 entries instead of 3 and extra trailing fields appear.
 * Global.CurGameType must therefore already hold the right value before any Init or Size call.
 */
using ELTEVIK.NET;
using System;
using UnityEngine;

/// <summary>
/// Holds only constants and nested message classes. Apart from the empty trustee handler it has no
/// instance state, so the nested types share nothing but Global.CurGameType.
/// </summary>
public class CmdHuapai {
	/// <summary>
	/// Table state ids. Free is 0 and the other three run 101–103.
	/// </summary>
	public const int GS_HP_FREE =				0;	//空闲状态
	public const int GS_HP_CANG =				101;	//藏牌状态
	public const int GS_HP_PLAY =				102;	//游戏状态
	public const int GS_HP_FAN_JING =			103;	//翻精状态

	/// <summary>
	/// Server-to-client sub-command ids. They are not sequential; for example, the cang final deal
	/// is 112 and the cang result is 124. Each value pairs with one of the CMD_S_ classes below by
	/// meaning, not by a lookup in this file.
	/// </summary>
	public const int SUB_S_GAME_STARTCANG =		98;	//游戏开始藏牌
	public const int SUB_S_GAME_STARTPLAY =		99;	//游戏开始出牌
	public const int SUB_S_OUT_CARD =			101;	//出牌命令
	public const int SUB_S_SEND_CANGCARD =		112;	//藏牌最后发牌
	public const int SUB_S_SEND_CARD =			102;	//发牌命令
	public const int SUB_S_OPERATE_NOTIFY =		103;	//操作提示
	public const int SUB_S_OPERATE_RESULT =		104;	//操作命令
	public const int SUB_S_USER_CARD = 			105;	//扑克列表
	public const int SUB_S_CANG_RESULT = 		124;	//藏牌结果返回
	public const int SUB_S_GAME_END =			106;	//游戏结束
	public const int SUB_S_DECIDE_BANKER =		108;	//决定庄家
	public const int SUB_S_GUANG_GAO =			109;	//游戏公告
	public const int SUB_S_HU_RESULT =			110;
	public const int SUB_S_HAIDI_NOTIFY = 		120;	//捡海底牌
	public const int SUB_S_USER_TRUSTEE =		130;	//玩家托管
	public const int SUB_S_CANG_INFO	=       160;	//藏牌信息
    /// <summary>
    /// Client-to-server sub-command ids. Requests such as CMD_C_OutCard and CMD_C_OperateCard are
    /// sent under these.
    /// </summary>
    public const int SUB_C_OUT_CARD = 1;
    public const int SUB_C_CANG_CARD = 2;
    public const int SUB_C_OPERATE_CARD = 3;
    public const int SUB_C_TUO_GUAN = 4;
    public const int SUB_C_GET_USER_CARD = 5;
    public const int SUB_C_CANG_INFO = 10;
    public const int SUB_C_CANCEL_TRUSTEE = 11;

    /// <summary>
    /// 玩家托管
    /// </summary>
    public static void On_SUB_S_TUO_GUAN(byte[] data) {
		
	}

    /// <summary>
    /// One meld entry, decoded from a fixed six-byte slice. CMD_S_StatusPlay reads an array of
    /// these back to back.
    /// </summary>
    public class CMD_WeaveItem : StructBase {
        public byte cbWeaveKind;				//组合类型
        public byte cbCenterCard;				//欢乐明牌的中心牌
        public byte cbPublicCard;				//明藏暗藏标志(只用于提牌和碰牌)
        public ushort wProvideUser;				//供应用户
        public byte cbHuaCardCount;				//花牌数目
        /// <summary>
        /// Six bytes: three single-byte fields, one word and one more byte, read in that order.
        /// </summary>
        public static int Size { get { return 6; } }
        public override void Init(byte[] data) {
            base.Init(data);
            cbWeaveKind = this.ReadByte();
            cbCenterCard = this.ReadByte();
            cbPublicCard = this.ReadByte();
            wProvideUser = this.ReadWord();
            cbHuaCardCount = this.ReadByte();
        }
        public override string ToString() {
            return string.Format("[CMD_WeaveItem:cbWeaveKind = {0}," +
                "cbCenterCard = {1}," +
                "cbPublicCard = {2}," +
                "wProvideUser = {3}," +
                "cbHuaCardCount = {4}]",
                cbWeaveKind, cbCenterCard, cbPublicCard, wProvideUser, cbHuaCardCount);
        }
    }
    /// <summary>
    /// Hu (winning-hand) detail block embedded in several server messages. Each host reads exactly
    /// Size bytes from its own buffer and passes that slice to this Init, so the two byte counts
    /// must agree.
    /// </summary>
    public class CMD_HuCardItem : StructBase {
        public byte[] cbLZReplace = new byte[8];		//癞子替换的牌(双别杠)
        public byte[] cbYaKou;					//压口扑克
        public byte[] cbWeaveKind;				//组合类型
        public byte[] cbCenterCard;				//中心扑克
        public byte[] cbHuaCardCount;			//花扑克数量
        public byte cbHuPoint;					//胡牌分数
        public byte cbHuScore;					//胡牌分 如果把
        public byte cbGoldCard;					//财神牌值
        public byte cbChiHuCard;
        /// <summary>
        /// Two yakou bytes, three arrays of 8, and three single bytes give 2 + 24 + 3 = 29. SDRSDZ
        /// adds the cbChiHuCard byte for 30. Size is evaluated on each call, so it follows the
        /// current game type.
        /// </summary>
        public static int Size {
            get {
                if (Global.CurGameType == GameType.SDRSDZ) {
                    return 2 + 8 * 3 + 3 + 1;
                } else {
                    return 2 + 8 * 3 + 3;
                }
            }
        }
        /// <summary>
        /// Builds an empty item with zeroed arrays sized as Init would fill them (8 per array, 2
        /// for cbYaKou). It gives callers a usable value without parsing a packet.
        /// </summary>
        public static CMD_HuCardItem GetInstance() {
            CMD_HuCardItem cmdHuCardItem = new CMD_HuCardItem();
            cmdHuCardItem.cbCenterCard = new byte[8];
            cmdHuCardItem.cbGoldCard = 0;
            cmdHuCardItem.cbHuaCardCount = new byte[8];
            cmdHuCardItem.cbHuPoint = 0;
            cmdHuCardItem.cbHuScore = 0;
            cmdHuCardItem.cbWeaveKind = new byte[8];
            cmdHuCardItem.cbYaKou = new byte[2];
            cmdHuCardItem.cbChiHuCard = 0;
            return cmdHuCardItem;
        }

        /// <summary>
        /// Init replaces the array fields with freshly read arrays instead of filling the existing
        /// ones.
        /// </summary>
        public override void Init(byte[] data) {
            base.Init (data);
            cbYaKou = ReadBytes(2);
            cbWeaveKind = ReadBytes(8);
            cbCenterCard = ReadBytes(8);
            cbHuaCardCount = ReadBytes(8);
            cbHuPoint = ReadByte();
            cbHuScore = ReadByte();
            cbGoldCard = ReadByte();
            // Only in SDRSDZ is the extra byte present. It is then copied over cbGoldCard, so in
            // that mode cbGoldCard no longer holds the byte read just before it.
            if (Global.CurGameType == GameType.SDRSDZ) {
                this.cbChiHuCard = this.ReadByte();
                Debug.LogWarning("---------cmdHuaPai--------cbChiHuCard:"+ this.cbChiHuCard);
                this.cbGoldCard = this.cbChiHuCard;
            }
        }
        public override string ToString() {
            return string.Format("[CMD_HuCardItem:cbYaKou={0} |  cbWeaveKind={1} |  cbCenterCard={2} |  cbHuaCardCount={3} |  cbHuPoint={4} |  cbHuScore={5} |  cbGoldCard={6}]",
                Array2String(cbYaKou), Array2String(cbWeaveKind), Array2String(cbCenterCard), Array2String(cbHuaCardCount), cbHuPoint.ToString(), cbHuScore.ToString(), cbGoldCard.ToString());
        }
    }
    /// <summary>
    /// Two counted card lists from a fixed 13-byte slice: a count and 6 bytes, then a count and 5
    /// bytes (1 + 6 + 1 + 5). The arrays always have 6 and 5 entries whatever the counts say.
    /// </summary>
    public class CMD_CangCardItem : StructBase {
        public byte cbSiCangCount;
        public byte[] cbSiCangCardData;
        public byte cbWuCangCount;
        public byte[] cbWuCangCardData;
        public static int Size { get { return 13; } }
        public override void Init(byte[] data) {
            base.Init(data);
            this.cbSiCangCount = ReadByte();
            this.cbSiCangCardData = ReadBytes(6);
            this.cbWuCangCount = ReadByte();
            this.cbWuCangCardData = ReadBytes(5);
        }
    }

    /// <summary>
    /// Banker choice and the card shown for it. Here the seat is a single byte, unlike the
    /// word-sized user fields elsewhere.
    /// </summary>
    public class CMD_S_DecideBanker : StructBase {
        public byte bUserID;              //庄家玩家
        public byte bCardData;            //开出扑克
        public static int Size {
            get {
                return 2;
            }
        }
        public override void Init(byte[] data) {
            base.Init(data);
            this.bUserID = ReadByte();
            this.bCardData = ReadByte();
        }
    }
    /// <summary>
    /// Start-of-game message for the cang (hiding) phase. Reads the score, first actor and action,
    /// banker, the local hand, a nested hu block, then the identifier. SDRSDZ inserts 8
    /// player-status bytes before the identifier and appends 8 cbHavePlayed bytes.
    /// </summary>
    public class CMD_S_GameStartCang : StructBase {
        public long lCellScore;					//单元积分
        public ushort wFirstCurrentUser;		//首选操作玩家
        public byte cbFirstCurrentAction;       //首选操作
        public ushort wBankerUser;				//庄家玩家
        public byte[] cbCardData;                //麻将扑克
        public byte[] cbPlayerStatu;             //四喜胡，抢杠服务端计算完成
        public CMD_HuCardItem HuCardItem = new CMD_HuCardItem();
        public UInt32 dwIdentifier;          //协调id
        public byte[] cbHavePlayed;
        /// <summary>
        /// 39 fixed bytes plus the hu block. With SDRSDZ false that is 39 + 29 = 68.
        /// </summary>
        public static int Size { get { return 39 + CMD_HuCardItem.Size; } }

        public override void Init(byte[] data) {
            base.Init(data);
            // The hand length depends on the mode: 5 cards in SDRSDZ, 26 otherwise.
            int cardDataLength = Global.CurGameType == GameType.SDRSDZ ? 5 : 26;
            this.lCellScore = ReadLongLong();
            this.wFirstCurrentUser = ReadWord();
            this.cbFirstCurrentAction = ReadByte();
            this.wBankerUser = ReadWord();
            this.cbCardData = ReadBytes(cardDataLength);
            // The hu block is cut out as its own slice of CMD_HuCardItem.Size bytes, so the outer
            // cursor moves past it exactly once.
            this.HuCardItem.Init(ReadBytes(CMD_HuCardItem.Size));
            // Outside SDRSDZ, cbPlayerStatu and cbHavePlayed are never assigned and stay null, so
            // readers must check the mode before using them.
            if (Global.CurGameType == GameType.SDRSDZ) {
                this.cbPlayerStatu = ReadBytes(8);
            }
            this.dwIdentifier = this.ReadDWord();
            if (Global.CurGameType == GameType.SDRSDZ) {
                this.cbHavePlayed = this.ReadBytes(8);
            }
        }
        public override string ToString() {
            return "CMD_S_GameStartCang: " +
                "lCellScore=" + lCellScore +
                ",wFirstCurrentUser=" + wFirstCurrentUser +
                ",cbFirstCurrentAction=" + cbFirstCurrentAction +
                ",wBankerUser=" + wBankerUser +
                ",cbCardData=" + Array2String(cbCardData) +
                ",HuCardItem=" + HuCardItem.ToString();
        }
    }
    /// <summary>
    /// Start-of-play message. It has the same field order as the cang start message but no nested
    /// hu block, so the identifier follows the hand (or the status bytes in SDRSDZ) directly.
    /// </summary>
    public class CMD_S_GameStartPlay : StructBase {
        public long lCellScore;					            //单元积分
        public ushort wCurrentUser;					        //当前用户
        public byte cbCurrentAction;				        //拥有操作
        public ushort wBankerUser;					        //庄家用户
        public byte[] cbCardData;						    //扑克数据
        public byte[] cbPlayerStatu;             //是否四喜胡，抢杠服务端计算完成
        public UInt32 dwIdentifier;          //协调id

        public byte[] cbHavePlayed;
        public static int Size { get { return 39; } }
        public override void Init(byte[] data) {
            base.Init(data);
             Debug.LogWarning("藏牌开始");
            // 5 hand bytes in SDRSDZ, 26 otherwise, as in CMD_S_GameStartCang.
            int cardDataLength = Global.CurGameType == GameType.SDRSDZ ? 5 : 26;
            this.lCellScore = this.ReadLongLong();
            this.wCurrentUser = this.ReadWord();
            this.cbCurrentAction = this.ReadByte();
            this.wBankerUser = this.ReadWord();
            this.cbCardData = this.ReadBytes(cardDataLength);
            // The 8 status bytes and the trailing 8 cbHavePlayed bytes exist only in SDRSDZ. In
            // other modes both arrays remain null.
            if (Global.CurGameType == GameType.SDRSDZ) {
                this.cbPlayerStatu = this.ReadBytes(8);
                for (int i = 0; i < 8; i++) {
                    Debug.LogWarning("cbPlayerStatu[i] = " + this.cbPlayerStatu[i]);
                }
            }
            this.dwIdentifier = ReadDWord();
            Debug.LogWarning("start dwIdentifier = " + dwIdentifier);

            if (Global.CurGameType == GameType.SDRSDZ) {
                this.cbHavePlayed = this.ReadBytes(8);
            }
        }
        public override string ToString() {
            return "CMD_S_GameStartPlay: " +
                "lCellScore=" + lCellScore +
                ",wCurrentUser=" + wCurrentUser +
                ",cbCurrentAction=" + cbCurrentAction +
                ",wBankerUser=" + wBankerUser +
                ",cbCardData=" + Array2String(cbCardData);
        }
    }
    /// <summary>
    /// Result of a player's operation, plus who acts next. It is read in a fixed order with no
    /// mode-dependent fields.
    /// </summary>
    public class CMD_S_OperateResult : StructBase {
        public byte[] cbLReplace = new byte[8];		//癞子替换的牌(双别杠)
        public ushort wOperateUser;				            //操作用户
        public ushort wProvideUser;					        //供应用户
        public byte cbOperateCode;					        //操作代码
        public byte cbOperateCard;					        //操作扑克
        public byte cbHuaCardCount;							//花牌数目
        public ushort wCurrentUser;						    //当前用户
        public byte cbCurrentAction;                        //当前操作
        /// <summary>
        /// Sum of the read widths: two words, three bytes, a word and a byte, i.e. 2 + 2 + 1 + 1 +
        /// 1 + 2 + 1 = 10.
        /// </summary>
        public static int Size { get { return 10; } }
        public override void Init(byte[] data) {
            base.Init(data);
            this.wOperateUser = this.ReadWord();
            this.wProvideUser = this.ReadWord();
            this.cbOperateCode = this.ReadByte();
            this.cbOperateCard = this.ReadByte();
            this.cbHuaCardCount = this.ReadByte();
            this.wCurrentUser = this.ReadWord();
            this.cbCurrentAction = this.ReadByte();
        }
        public override string ToString() {
            return string.Format("CMD_S_OperateResult:" +
                "wOperateUser={0}, " +
                "wProvideUser={1}, " +
                "cbOperateCode={2}, " +
                "cbOperateCard={3}, " +
                "cbHuaCardCount={4}, " +
                "wCurrentUser={5}, " +
                "cbCurrentAction={6}",
                wOperateUser, wProvideUser, cbOperateCode, cbOperateCard, cbHuaCardCount, wCurrentUser, cbCurrentAction);
        }
    }
    /// <summary>
    /// Result of a cang action. It has the same leading shape as the operate result minus the
    /// provider word, followed by a hu block.
    /// </summary>
    public class CMD_S_CangResult : StructBase {
        public byte[] cbLReplace = new byte[8];		//癞子替换的牌(双别杠)
        public ushort wOperateUser;				            //操作用户
        public byte cbOperateCode;					        //操作代码
        public byte cbOperateCard;					        //操作扑克
        public ushort wCurrentUser;						    //当前用户
        public byte cbCurrentAction;                        //当前操作

        public CMD_HuCardItem HuCardItem = new CMD_HuCardItem();
        /// <summary>
        /// Seven header bytes (word, byte, byte, word, byte) plus the hu block: 36 in general, 37
        /// in SDRSDZ.
        /// </summary>
        public static int Size { get { return 7 + CMD_HuCardItem.Size; } }
        public override void Init(byte[] data) {
            base.Init(data);
            this.wOperateUser = this.ReadWord();
            this.cbOperateCode = this.ReadByte();
            this.cbOperateCard = this.ReadByte();
            this.wCurrentUser = this.ReadWord();
            this.cbCurrentAction = this.ReadByte();
            this.HuCardItem.Init(ReadBytes(CMD_HuCardItem.Size));
        }
        public override string ToString() {
            return "CMD_S_CangResult: " +
                "wOperateUser=" + wOperateUser +
                ", cbOperateCode=" + cbOperateCode +
                ", cbOperateCard=" + cbOperateCard +
                ", wCurrentUser=" + wCurrentUser +
                ",cbCurrentAction=" + cbCurrentAction +
                ", HuCardItem=" + HuCardItem.ToString();
        }
    }
    /// <summary>
    /// Scene snapshot for the free state. It carries the cell score and banker, plus two 8-byte
    /// arrays that exist only in SDRSDZ.
    /// </summary>
    public class CMD_S_StatusFree : StructBase {
        public long lCellScore;				//单位积分
        public ushort wBankerUser;			//庄家用户
        public byte[] cbPlayerStatu;             //四喜胡，抢杠服务端计算完成
        public byte[] cbHavePlayed;
        public static int Size {
            get {
                return 10;
            }
        }

        public override void Init(byte[] data) {
            base.Init(data);
            this.lCellScore = ReadLongLong();
            this.wBankerUser = ReadWord();
            // The two arrays are read only in SDRSDZ and otherwise stay null.
            if (Global.CurGameType == GameType.SDRSDZ) {
                cbPlayerStatu = ReadBytes(8);
                this.cbHavePlayed = this.ReadBytes(8);
            }
        }
        public override string ToString() {
            return "CmdGFScene CMD_S_StatusFree: " +
                "lCellScore=" + this.lCellScore +
                ",wBankerUser=" + this.wBankerUser;
        }
    }
    /// <summary>
    /// Scene snapshot for a reconnect during the cang phase: the local hand, per-seat pile counts,
    /// remaining cards, who has four-cang or five-cang, the first action, a hu block and the
    /// identifier. In SDRSDZ, trustee flags and cbHavePlayed follow.
    /// </summary>
    public class CMD_S_StatusCang : StructBase {
        public byte[] cbLReplace = new byte[8];		//癞子替换的牌(双别杠)
        public long lCellScore;	//单位积分
        public ushort wBankerUser;//庄家用户
        public ushort wCurrentUser; //当前用户
        public byte cbCardCount;//扑克数目
        public byte[] cbCardData;//扑克列表
        public byte[] cbUserCardCount;//牌堆数目
        public byte cbLeftCardCount;//剩余数目
        public byte bSiCangCount;				//四藏人数
        public byte[] bSiCangIndex;				//存放四藏的座位
        public byte bWuCangCount;				//五藏人数
        public byte[] bWuCangIndex;				//存放五藏的座位
        public ushort wFirstCurrentUser;//首选操作玩家
        public byte cbFirstCurrentAction;//首选操作
        public CMD_HuCardItem HuCardItem;//胡牌信息
        public uint dwIdentifier;//协同ID
        public bool[] bTrusteeStatus;//是否托管
        public byte[] cbHavePlayed;
        public static int Size { get { return 74 + CMD_HuCardItem.Size; } }

        public override void Init(byte[] data) {
            base.Init(data);
            Debug.LogWarning("CmdHuaPai.CMD_S_StatusCang");
            // Despite its name, cardCount is the number of seats: 8 in SDRSDZ, 3 otherwise. It
            // sizes cbUserCardCount.
            int cardCount = Global.CurGameType == GameType.SDRSDZ ? 8 : 3;
            this.lCellScore = this.ReadLongLong();
            this.wBankerUser = this.ReadWord();
            this.wCurrentUser = this.ReadWord();
            this.cbCardCount = this.ReadByte();
            // The hand buffer is always 36 bytes; cbCardCount tells how many of them are in use.
            this.cbCardData = this.ReadBytes(36);
            this.cbUserCardCount = this.ReadBytes(cardCount);
            this.cbLeftCardCount = this.ReadByte();
            this.bSiCangCount = this.ReadByte();
            this.bSiCangIndex = this.ReadBytes(8);
            this.bWuCangCount = this.ReadByte();
            this.bWuCangIndex = this.ReadBytes(8);
            this.wFirstCurrentUser = this.ReadWord();
            this.cbFirstCurrentAction = this.ReadByte();
            // HuCardItem is created here, not at declaration, so it is null on an instance that
            // has not been through Init.
            this.HuCardItem = new CMD_HuCardItem();
            this.HuCardItem.Init(this.ReadBytes(CMD_HuCardItem.Size));
            this.dwIdentifier = this.ReadDWord();
            // Trustee flags and cbHavePlayed arrive only in SDRSDZ and are null otherwise.
            if (Global.CurGameType == GameType.SDRSDZ) {
                this.bTrusteeStatus = this.ReadBooleans(8);
                this.cbHavePlayed = this.ReadBytes(8);
            }
        }
        public override string ToString() {
            return "CmdGFScene CMD_S_StatusCang:" +
                "lCellScore=" + this.lCellScore +
                ",wBankerUser=" + this.wBankerUser +
                ",wCurrentUser=" + this.wCurrentUser +
                ",cbCardCount=" + this.cbCardCount +
                ",cbCardData=" + Array2String(this.cbCardData) +
                ",cbUserCardCount=" + Array2String(this.cbUserCardCount) +
                ",cbLeftCardCount=" + this.cbLeftCardCount +
                ",bSiCangCount=" + this.bSiCangCount +
                ",bSiCangIndex=" + Array2String(this.bSiCangIndex) +
                ",bWuCangCount=" + this.bWuCangCount +
                ",bWuCangIndex=" + Array2String(this.bWuCangIndex) +
                ",wFirstCurrentUser=" + this.wFirstCurrentUser +
                ",cbFirstCurrentAction=" + this.cbFirstCurrentAction +
                ",HuCardItem=" + this.HuCardItem.ToString();
        }
    }
    /// <summary>
    /// Scene snapshot for a reconnect during play. It holds the last action and discard, per-seat
    /// discard histories, the local hand, all hands in SDRSDZ, per-seat pile and meld counts, a
    /// fixed meld table, cang seat lists, a hu block and the identifier.
    /// </summary>
    public class CMD_S_StatusPlay : StructBase {
        public byte[] cbLReplace = new byte[8];		//癞子替换的牌(双别杠)
        public long lCellScore;					//单元积分
        public ushort wBankerUser;					//庄家用户
        public ushort wCurrentUser;					//当前用户
        public byte cbActionCard;					//动作扑克
        public byte cbActionMask;					//动作掩码
        public ushort wOutCardUser;					//出牌用户
        public byte cbOutCardData;					//出牌扑克
        public byte[] cbDiscardCount;					//丢弃数目
        public byte[] cbDiscardCard;					//丢弃记录
        public byte cbCardCount;					//扑克数目
        public byte[] cbCardData;					//扑克列表
        public byte[] cbAllCardCount;   // 2017-04-26(本来无这个字段的)
        public byte[] cbAllCardData;
        public byte[] cbUserCardCount;				//牌堆数目
        public byte cbLeftCardCount;				//剩余扑克
        public byte[] cbWeaveCount;					//组合数目
        public CMD_WeaveItem[] WeaveItemArray;		//组合扑克
        public byte bSiCangCount;					//四藏人数
        public byte[] bSiCangIndex;					//存放四藏的座位
        public byte bWuCangCount;					//五藏人数
        public byte[] bWuCangIndex;					//存放五藏的座位
        public CMD_HuCardItem HuCardItem;//胡牌信息
        public uint dwIdentifier;//协同ID
        public bool[] bTrusteeStatus;//是否托管
        public byte[] cbHavePlayed;

        /// <summary>
        /// Adds the fixed fields, 24 six-byte melds (3 seats × 8), the two cang counts and 8-byte
        /// index lists, and the hu block. The 24 melds match the 3-seat layout.
        /// </summary>
        public static int Size { get { return 166 + CMD_WeaveItem.Size * 24 + 1 + 8 + 1 + 8 + CMD_HuCardItem.Size; } }
        public override void Init(byte[] data) {
            base.Init(data);
            Debug.LogWarning("CmdHuaPai.CMD_S_StatusPlay");
            // The seat count again: 8 in SDRSDZ, 3 otherwise. Every per-seat array below scales
            // with it.
            int cardCount = Global.CurGameType == GameType.SDRSDZ ? 8 : 3;
            this.lCellScore = this.ReadLongLong();
            this.wBankerUser = this.ReadWord();
            this.wCurrentUser = this.ReadWord();
            this.cbActionCard = this.ReadByte();
            this.cbActionMask = this.ReadByte();
            this.wOutCardUser = this.ReadWord();
            this.cbOutCardData = this.ReadByte();
            // Each seat has one discard count and 34 discard slots. With 3 seats that is 102
            // bytes; with 8 it is 272.
            this.cbDiscardCount = this.ReadBytes(cardCount);
            this.cbDiscardCard = this.ReadBytes(cardCount * 34);
            this.cbCardCount = this.ReadByte();
            this.cbCardData = this.ReadBytes(36);
            // SDRSDZ alone carries every seat's hand: 8 counts and 8 × 36 = 288 card bytes.
            // Elsewhere both arrays stay null.
            if (Global.CurGameType == GameType.SDRSDZ) {
                this.cbAllCardCount = this.ReadBytes(cardCount);
                this.cbAllCardData = this.ReadBytes(cardCount * 36);   //2017-04-26
            }
            this.cbUserCardCount = this.ReadBytes(cardCount);
            this.cbLeftCardCount = this.ReadByte();
            // One meld count per seat. Only nonzero counts are logged.
            this.cbWeaveCount = this.ReadBytes(cardCount);
            for(int i=0; i<cardCount; i++)
            {
                if(this.cbWeaveCount[i] != 0)
                    Debug.LogWarning("cbWeaveCount["+i+"] = " + this.cbWeaveCount[i]);
            }
            
            // Each seat has 8 meld slots regardless of its meld count. For 3 seats, 24 items are
            // read (144 bytes); for 8 seats, 64 items (384 bytes). Every slot is parsed, empty or
            // not.
            this.WeaveItemArray = new CMD_WeaveItem[cardCount * 8];
            for (int i = 0; i < this.WeaveItemArray.Length; i++) {
                this.WeaveItemArray[i] = new CMD_WeaveItem();
                this.WeaveItemArray[i].Init(ReadBytes(CMD_WeaveItem.Size));
            }
            // Logs only slots whose center card is nonzero, which skips the empty ones.
            for (int i = 0; i < cardCount * 8; i++) {
                if (this.WeaveItemArray[i].cbCenterCard != 0) {
                    Debug.LogWarning("WeaveItemArray["+i+"] = "+this.WeaveItemArray[i].cbCenterCard);
                }
            }
            this.bSiCangCount = this.ReadByte();
            this.bSiCangIndex = this.ReadBytes(8);
            this.bWuCangCount = this.ReadByte();
            this.bWuCangIndex = this.ReadBytes(8);
            // The hu block is parsed from its own Size-byte slice, after the two cang lists.
            this.HuCardItem = new CMD_HuCardItem();
            this.HuCardItem.Init(ReadBytes(CMD_HuCardItem.Size));
            this.dwIdentifier = this.ReadDWord();

            Debug.LogWarning("dwIdentifier: " + dwIdentifier);
            if (Global.CurGameType == GameType.SDRSDZ) {
                this.bTrusteeStatus = this.ReadBooleans(8);
                this.cbHavePlayed = this.ReadBytes(8);
            }
        }
        public override string ToString() {
            return "CmdGFScene CMD_S_StatusPlay: " +
                "lCellScore=" + this.lCellScore +
                ",wBankerUser=" + this.wBankerUser +
                ",wCurrentUser=" + this.wCurrentUser +
                ",cbActionCard=" + this.cbActionCard +
                ",cbActionMask=" + this.cbActionMask +
                ",wOutCardUser=" + this.wOutCardUser +
                ",cbOutCardData=" + this.cbOutCardData +
                ",cbDiscardCount=" + Array2String(this.cbDiscardCount) +
                ",cbDiscardCard=" + Array2String(this.cbDiscardCard) +
                ",cbCardCount=" + this.cbCardCount +
                ",cbCardData=" + Array2String(this.cbCardData) +
                ",cbUserCardCount=" + Array2String(this.cbUserCardCount) +
                ",cbLeftCardCount=" + this.cbLeftCardCount +
                ",cbWeaveCount=" + Array2String(this.cbWeaveCount) +
                ",WeaveItemArray=" + Array2String(this.WeaveItemArray) +
                ",bSiCangCount=" + this.bSiCangCount +
                ",bSiCangIndex=" + Array2String(this.bSiCangIndex) +
                ",bWuCangCount=" + this.bWuCangCount +
                ",bWuCangIndex=" + Array2String(this.bWuCangIndex) +
                ",HuCardItem=" + this.HuCardItem.ToString();
        }
    }
    /// <summary>
    /// A discard announced by the server: seat, card, then the identifier.
    /// </summary>
    public class CMD_S_OutCard : StructBase {
        public ushort wOutCardUser;					//出牌用户
        public byte cbOutCardData;					//出牌扑克
        public uint dwIdentifier;          //协调id

        public static int Size { get { return 3; } }

        public override void Init(byte[] data) {
            base.Init(data);
            this.wOutCardUser = this.ReadWord();
            this.cbOutCardData = this.ReadByte();
            dwIdentifier = ReadDWord();
        }
        public override string ToString() {
            return "CMD_S_OutCard: " +
                "wOutCardUser=" + this.wOutCardUser +
                ",cbOutCardData=" + this.cbOutCardData;
        }
    }
    /// <summary>
    /// Final deal at the end of the cang phase. Two card bytes are always read whatever cbSendCount
    /// says, followed by the next seat and the identifier.
    /// </summary>
    public class CMD_S_SendCangCard : StructBase {
        public byte cbSendCount;					//麻将数目
        public byte[] cbCardData;						//麻将列表
        public ushort wCurrentUser;					//当前用户
        public UInt32 dwIdentifier;          //协调id

        public static int Size { get { return 5; } }

        public override void Init(byte[] data) {
            base.Init(data);
            this.cbSendCount = this.ReadByte();
            // Fixed at two bytes; cbSendCount tells how many of them are real.
            this.cbCardData = this.ReadBytes(2);
            this.wCurrentUser = this.ReadWord();
            dwIdentifier = ReadDWord();
        }
        public override string ToString() {
            return "CMD_S_SendCangCard:" +
                "cbSendCount=" + this.cbSendCount +
                ", cbCardData=" + Array2String(this.cbCardData) +
                ", wCurrentUsera=" + this.wCurrentUser;
        }
    }
    /// <summary>
    /// A card dealt during play. It carries the action mask for that moment, the seat to act, and a
    /// seabed (haidi) flag, followed by a hu block and the identifier.
    /// </summary>
    public class CMD_S_SendCard : StructBase {
        public byte cbSendCount;					//发牌数目
        public byte[] cbCardData;						//扑克列表
        public byte cbActionMask;					//谁能吃，碰，杠...
        public ushort wCurrentUser;					//当前用户
        public bool bIsHD;							//是不是海底
        public UInt32 dwIdentifier;          //协调id

        public CMD_HuCardItem HuCardItem = new CMD_HuCardItem();

        public static int Size { get { return 7 + CMD_HuCardItem.Size; } }

        public override void Init(byte[] data) {
            base.Init(data);
            this.cbSendCount = ReadByte();
            this.cbCardData = ReadBytes(2);
            this.cbActionMask = ReadByte();
            this.wCurrentUser = ReadWord();
            // Read as a boolean here; the byte width is whatever StructBase.ReadBoolean consumes.
            this.bIsHD = this.ReadBoolean();
            this.HuCardItem.Init(ReadBytes(CMD_HuCardItem.Size));
            dwIdentifier = ReadDWord();

        }
        public override string ToString() {
            return "CMD_S_SendCard:" +
                "cbSendCount=" + this.cbSendCount +
                ", cbCardData=" + Array2String(this.cbCardData) +
                ", cbActionMask=" + this.cbActionMask +
                ", wCurrentUser=" + this.wCurrentUser +
                ", bIsHD=" + this.bIsHD +
                ", HuCardItem=" + this.HuCardItem.ToString();
        }
    }
    /// <summary>
    /// Prompts a player about available actions on a card. The hu block comes before the identifier
    /// here, as in CMD_S_SendCard.
    /// </summary>
    public class CMD_S_OperateNotify : StructBase {
        public ushort wResumeUser;					//还原用户
        public byte cbActionMask;					//动作掩码
        public byte cbActionCard;					//动作扑克
        public CMD_HuCardItem HuCardItem = new CMD_HuCardItem();
        public UInt32 dwIdentifier;          //协调id
        public static int Size { get { return 4 + CMD_HuCardItem.Size; } }
        public override void Init(byte[] data) {
            base.Init(data);
            this.wResumeUser = this.ReadWord();
            this.cbActionMask = this.ReadByte();
            this.cbActionCard = this.ReadByte();
            this.HuCardItem.Init(this.ReadBytes(CMD_HuCardItem.Size));
            dwIdentifier = ReadDWord();
        }
        public override string ToString() {
            return "CMD_S_OperateNotify:" +
                "wResumeUser=" + this.wResumeUser +
                ",cbActionMask=" + this.cbActionMask +
                ",cbActionCard=" + this.cbActionCard +
                ",HuCardItem=" + this.HuCardItem.ToString();
        }
    }

    /// <summary>
    /// End-of-round settlement. It carries the winning card and provider, per-seat scores, hands
    /// and counts, gold card, tax, winner data and flower counts, followed by a hu block.
    /// </summary>
    public class CMD_S_GameEnd : StructBase {
        public byte cbChiHuCard;    //最后一张牌
        public ushort wProvideUser;//牌的来源
        public byte[] cbValueChair;	//胡牌玩家
        public long[] lGameScore;    //游戏得分
        public byte[] cbCardCount;    //扑克数目
        public byte[] cbCardData; //胡牌组合扑克
        public byte bGoldCard; //财神牌值
        public long lTax;   //游戏税收
        public ushort wChiHuUserCount;  //胡牌人数
        public bool bIsQuit;    //是否强退
        public ushort wWinner;	//胡牌玩家
        public int lHuPoint;    //胡牌火痞
        public byte[] cbHuaHandCount;//花牌数量
        public CMD_HuCardItem HuCardItem = new CMD_HuCardItem();
        public static int Size { get { return 161 + CMD_HuCardItem.Size; } }

        public override void Init(byte[] data) {
            base.Init(data);
            // Seat count: 8 in SDRSDZ, 3 otherwise. It sizes the score, count, chair and hand
            // arrays.
            int player = Global.CurGameType == GameType.SDRSDZ ? 8 : 3;
            this.cbChiHuCard = this.ReadByte();
            this.wProvideUser = this.ReadWord();
            // The chair array is present only in SDRSDZ and stays null otherwise.
            if (Global.CurGameType == GameType.SDRSDZ) {
                cbValueChair = this.ReadBytes(player);
            }
            // One 64-bit score per seat, read in seat order: 3 reads in general, 8 in SDRSDZ.
            this.lGameScore = new long[player];
            for (int i = 0; i < this.lGameScore.Length; i++) {
                this.lGameScore[i] = this.ReadLongLong();
            }
            this.cbCardCount = this.ReadBytes(player);
            // Each seat gets 36 hand bytes, so 108 for 3 seats and 288 for 8, with cbCardCount
            // giving how many are used.
            this.cbCardData = this.ReadBytes(player * 36);
            this.bGoldCard = this.ReadByte();
            this.lTax = this.ReadLongLong();
            this.wChiHuUserCount = this.ReadWord();
            this.bIsQuit = this.ReadBoolean();
            this.wWinner = this.ReadWord();
            this.lHuPoint = this.ReadLong();
            // The flower counts are always five bytes, independent of the seat count.
            this.cbHuaHandCount = this.ReadBytes(5);
            this.HuCardItem.Init(ReadBytes(CMD_HuCardItem.Size));
        }
        public override string ToString() {
            return "CMD_S_GameEnd:" +
                "cbChiHuCard=" + this.cbChiHuCard +
                ", wProvideUser=" + this.wProvideUser +
                ", lGameScore=" + Array2String(this.lGameScore) +
                ", cbCardCount=" + Array2String(this.cbCardCount) +
                ", cbCardData=" + Array2String(this.cbCardData) +
                ", bGoldCard=" + this.bGoldCard +
                ", lTax=" + this.lTax +
                ", wChiHuUserCount=" + this.wChiHuUserCount +
                ", bIsQuit=" + this.bIsQuit +
                ", wWinner=" + this.wWinner +
                ", lHuPoint=" + this.lHuPoint +
                ", cbHuaHandCount=" + Array2String(this.cbHuaHandCount) +
                ", HuCardItem=" + this.HuCardItem.ToString();
        }
    }
    /// <summary>
    /// Same fields as CMD_S_GameEnd minus the chair array, but always laid out for 8 seats whatever
    /// the game type.
    /// </summary>
    public class CMD_S_HuResult : StructBase {
        public byte cbChiHuCard;    //最后一张牌
        public ushort wProvideUser;//牌的来源
        /// <summary>
        /// Pre-sized to 8, so Init always reads eight 64-bit scores.
        /// </summary>
        public long[] lGameScore = new long[8];    //游戏得分
        public byte[] cbCardCount;    //扑克数目
        public byte[] cbCardData; //胡牌组合扑克

        public byte bGoldCard; //财神牌值
        public long lTax;   //游戏税收
        public ushort wChiHuUserCount;  //胡牌人数
        public bool bIsQuit;    //是否强退
        public ushort wWinner;	//胡牌玩家
        public int lHuPoint;    //胡牌火痞
        public byte[] cbHuaHandCount;//花牌数量
        public CMD_HuCardItem HuCardItem = new CMD_HuCardItem();
        public static int Size { get { return 161 + CMD_HuCardItem.Size; } }
        public override void Init(byte[] data) {
            base.Init(data);
            this.cbChiHuCard = this.ReadByte();
            this.wProvideUser = this.ReadWord();
            for (int i = 0; i < this.lGameScore.Length; i++) {
                this.lGameScore[i] = this.ReadLongLong();
            }
            this.cbCardCount = this.ReadBytes(8);
            // 288 bytes, i.e. 8 seats × 36 cards, matching the 8 counts just read.
            this.cbCardData = this.ReadBytes(288);
            this.bGoldCard = this.ReadByte();
            this.lTax = this.ReadLongLong();
            this.wChiHuUserCount = this.ReadWord();
            this.bIsQuit = this.ReadBoolean();
            this.wWinner = this.ReadWord();
            this.lHuPoint = this.ReadLong();
            this.cbHuaHandCount = this.ReadBytes(5);
            this.HuCardItem.Init(ReadBytes(CMD_HuCardItem.Size));
        }
        public override string ToString() {
            return "CMD_S_GameEnd:" +
                "cbChiHuCard=" + this.cbChiHuCard +
                ", wProvideUser=" + this.wProvideUser +
                ", lGameScore=" + Array2String(this.lGameScore) +
                ", cbCardCount=" + Array2String(this.cbCardCount) +
                ", cbCardData=" + Array2String(this.cbCardData) +
                ", bGoldCard=" + this.bGoldCard +
                ", lTax=" + this.lTax +
                ", wChiHuUserCount=" + this.wChiHuUserCount +
                ", bIsQuit=" + this.bIsQuit +
                ", wWinner=" + this.wWinner +
                ", lHuPoint=" + this.lHuPoint +
                ", cbHuaHandCount=" + Array2String(this.cbHuaHandCount) +
                ", HuCardItem=" + this.HuCardItem.ToString();
        }
    }
    /// <summary>
    /// Names the seat involved in the seabed (haidi) pickup, as a single word.
    /// </summary>
    public class CMD_S_HaiDiCard : StructBase {
        public ushort wChairID;//玩家
        public static int Size { get { return 2; } }
        public override void Init(byte[] data) {
            base.Init(data);
            this.wChairID = this.ReadWord();
        }
    }
    /// <summary>
    /// Trustee (auto-play) flag for each of 8 seats, read as booleans.
    /// </summary>
    public class CMD_S_UserTrustee : StructBase {
        public bool[] bTrusteeStatus;//是否开启托管
        public static int Size { get { return 8; } }
        public override void Init(byte[] data) {
            base.Init(data);
            this.bTrusteeStatus = this.ReadBooleans(8);
        }
    }

    /// <summary>
    /// Three cang-phase counters, read as a fixed 3-byte array in the index order noted on the
    /// field.
    /// </summary>
    public class CMD_CANG_INFO : StructBase {
        public byte[] cbUserCangCount;//0 四藏的人数 1 五藏的人数 2 已经五藏完成的人数 
        public static int Size { get { return 3; } }
        public override void Init(byte[] data) {
            base.Init(data);
            this.cbUserCangCount = this.ReadBytes(3);
        }
        public override string ToString() {
            return "CMD_CANG_INFO:cbUserCangCount=" + this.Array2String<byte>(this.cbUserCangCount);
        }
    }

    /// <summary>
    /// Client request for a cang action. ToArray writes the operate code, then the card, then the
    /// identifier.
    /// </summary>
    public class CMD_C_CangCard : StructBase {
        public byte bFourToFive;		//双别杠: 四变五
        public byte cbLaiZiCount;		//双别杠: 癞子数目
        public byte cbLZReplace;		//双别杠: 癞子替换的牌
        public byte cbOperateCode;					//操作代码
        public byte cbOperateCard;					//操作扑克
        public uint dwIdentifier;          //协调id

        public static int Size { get { return 2; } }
        /// <summary>
        /// The write order here is the wire order. base.ToArray then returns what has been written.
        /// </summary>
        public override byte[] ToArray() {
            this.WriteByte(cbOperateCode);
            this.WriteByte(cbOperateCard);
            this.WriteDWord(dwIdentifier);
            return base.ToArray();
        }
        public override string ToString() {
            return "CMD_C_CangCard : " +
               "cbOperateCode=" + this.cbOperateCode +
               ",cbOperateCard=" + this.cbOperateCard;
        }
    }
    /// <summary>
    /// Client request for a play operation (such as a claim). Its wire form matches CMD_C_CangCard:
    /// code, card, identifier.
    /// </summary>
    public class CMD_C_OperateCard : StructBase {
        public byte bFourToFive;		//双别杠: 四变五
        public byte cbLaiZiCount;		//双别杠: 癞子数目
        public byte cbLZReplace;		//双别杠: 癞子替换的牌
        public byte cbOperateCode;					//操作代码
        public byte cbOperateCard;					//操作扑克
        public uint dwIdentifier;          //协调id

        public static int Size { get { return 2; } }
        public override byte[] ToArray() {
            this.WriteByte(cbOperateCode);
            this.WriteByte(cbOperateCard);
            this.WriteDWord(dwIdentifier);
            return base.ToArray();
        }
        public override string ToString() {
            return "CMD_C_OperateCard : " +
               "cbOperateCode=" + this.cbOperateCode +
               ",cbOperateCard=" + this.cbOperateCard;
        }
    }
    /// <summary>
    /// Client discard request: one card byte followed by the identifier.
    /// </summary>
    public class CMD_C_OutCard : StructBase {
        public byte cbCardData;//麻将
        public uint dwIdentifier;          //协调id

        public static int Size { get { return 1; } }
        public override byte[] ToArray() {
            this.WriteByte(this.cbCardData);
            this.WriteDWord(dwIdentifier);
            return base.ToArray();
        }
        public override string ToString() {
            return "CMD_C_OutCard : " +
               "cbCardData=" + this.cbCardData;
        }
    }
    /// <summary>
    /// Client trustee toggle: a seat word and an on/off byte, three bytes in total.
    /// </summary>
    public class CMD_C_TUO_GUAN : StructBase {
        public ushort wChairID;			//玩家位置
        public byte bTuoGuan;			//开启托管
        public static int Size { get { return 3; } }
        public override byte[] ToArray() {
            this.WriteWord(this.wChairID);
            this.WriteByte(this.bTuoGuan);
            return base.ToArray();
        }
    }
    /// <summary>
    /// The local player's hand: a count byte and a fixed 36-byte card buffer, matching Size 37.
    /// </summary>
    public class CMD_S_UserCard : StructBase {
        public const int Size = 37;
        public byte cbCardCount;						//扑克数目
        public byte[] cbCardData;						//扑克列表
        public override void Init(byte[] bytes) {
            base.Init(bytes);
            this.cbCardCount = this.ReadByte();
            this.cbCardData = this.ReadBytes(36);
        }
        public override string ToString() {
            return "CMD_S_UserCard: " +
               "cbCardCount=" + this.cbCardCount +
               ", cbCardData=" + this.Array2String(this.cbCardData);
        }
    }
}
