/*
 * Defines the binary messages this card game exchanges with its server: numeric sub-command IDs
 * for server-to-client (SUB_S_) and client-to-server (SUB_C_) traffic, nested classes that decode
 * each incoming payload, and classes that encode outgoing ones. Each incoming class overrides
 * Init, hands the raw bytes to StructBase, then pulls fields one after another with ReadByte,
 * ReadWord, ReadDWord and similar calls, so the order of reads in Init is the wire layout. Larger
 * payloads embed tagWeaveItem and tagHuCardItem records by slicing exactly their Size bytes with
 * ReadBytes and passing that slice to the record's own Init. Outgoing classes append their fields
 * with Write calls and then return base.ToArray().
 */
using System;
using ELTEVIK.NET;
using UnityEngine;

/// <summary>
/// Holds no state of its own; it only groups the constants, nested message classes and the hu-type
/// enum, so every member is reached as CmdFls.Name.
/// </summary>
public class CmdFls
{

    /// 游戏状态
    public const int SUB_S_GAME_STARTCANG = 100; //藏牌发牌
    public const int SUB_S_GAME_STARTPLAY = 101; //开始发亮牌
    public const int SUB_S_OPERATE_NOTIFY = 102; //操作提示
    public const int SUB_S_OUT_CARD = 103; //出牌命令
    public const int SUB_S_SEND_CARD = 104;//发牌命令
    public const int SUB_S_SEND_CANGCARD = 105;//藏牌时用户摸牌
    public const int SUB_S_OPERATE_RESULT = 106;//操作结果
    public const int SUB_S_CANG_RESULT = 107; //藏牌结果
    public const int SUB_S_CANG_NOTIFY = 108;  //藏牌提示
    public const int SUB_S_GAME_END = 109;   //一局结束
    public const int SUB_S_GAME_START_FANJING = 110;//翻精提示
    public const int SUB_S_SHUNMAO_NOTIFY = 111; // 顺卯提示
    public const int SUB_S_HAIDI_NOTIFY = 120;    // 海底提示
    public const int SUB_S_GAME_TYPE = 321;      //游戏模式
    public const int SUB_S_DING_RULE = 329;      //定码模式
    public const int SUB_S_BANKER = 330;			//切换庄家
    /// <summary>
    /// Numbered 112 and 113 although listed after 330; they continue the 100-range sequence after
    /// 111.
    /// </summary>
    public const int SUB_S_CHECK_DATA_RESULT = 112;		//检测操作结果
    public const int SUB_S_HU_RESULT_NOTIFY = 113;		//胡牌结果

    /// <summary>
    /// Client sub-command IDs run from 1 to 6 and do not overlap any server ID above, so a value
    /// alone tells the direction.
    /// </summary>
    public const int SUB_C_OUT_CARD = 1;
    /// 游戏信息
    public const int SUB_C_CANG_CARD = 2; //藏牌用户操作
    public const int SUB_C_OPERATE_CARD = 3; //用户操作
    public const int SUB_C_FANJING = 4;   //翻精指定
    public const int SUB_C_GAME_TYPE = 5;   //游戏类型
    public const int SUB_C_CHECK_DATA = 6;   //检测操作

    /// <summary>
    /// One meld record of fixed width; the 4-byte card list is always read in full whatever
    /// cbCardCount says, so the record width never depends on its content.
    /// </summary>
    public class tagWeaveItem : StructBase
    {
        public byte cbWeaveKind;                        // 组合类型
        public byte cbCenterCard;                   // 中心数据
        public byte cbPublicCard;                       //是否公开都有吃牌有公开不公开,其他都是公开
        /// <summary>
        /// A 2-byte word, which is why the record is 10 bytes and not 9.
        /// </summary>
        public ushort wProvideUser;                 //经提供用户
        public byte cbCardCount;                        //多少牌组成
        public byte[] cbCardList;                   //组合数据

        /// <summary>
        /// 1+1+1+2+1+4 = 10, exactly what Init consumes; containers carve each record with
        /// ReadBytes(tagWeaveItem.Size), so changing Init without changing Size would shift every
        /// field read after the records.
        /// </summary>
        static public int Size { get { return 1 + 1 + 1 + 2 + 1 + 4; } }

        /// <summary>
        /// Reads kind, center card, public flag, provider word, count and the four list bytes in
        /// that order; unlike tagHuCardItem, no card value here is remapped.
        /// </summary>
        public override void Init(byte[] data)
        {
            base.Init(data);
            cbWeaveKind = ReadByte();
            cbCenterCard = ReadByte();
            cbPublicCard = ReadByte();
            wProvideUser = ReadWord();
            cbCardCount = ReadByte();
            cbCardList = ReadBytes(4);
        }

        /// <summary>
        /// Log text only; cbCardCount and cbCardList are left out.
        /// </summary>
        public override String ToString()
        {
            return String.Format("[tagWeaveItem:cbWeaveKind = {0},cbCenterCard = {1},cbPublicCard = {2},wProvideUser = {3}]",
                                 cbWeaveKind, cbCenterCard, cbPublicCard, wProvideUser);
        }
    }

    /// <summary>
    /// Winning-hand record of 18 bytes whose card arrays are shifted into the client's card values
    /// while being decoded.
    /// </summary>
    public class tagHuCardItem : StructBase
    {
        public byte[] cbCenterCard;                       // 中心扑克
        public byte[] cbWeaveKind;                        // 组合类型
        public byte[] cbYaKou;                            //扑克数据
        public ushort wHuPoint;                            // 胡牌分
        public byte cbHuScore;								//胡牌分数
        public byte cbGoldCard;							//金牌

        /// <summary>
        /// 6+6+2+2+1+1 = 18: two 6-byte arrays, a 2-byte array, a 2-byte word and two single bytes,
        /// matching the reads in Init.
        /// </summary>
        static public int Size { get { return 6 + 6 + 2 + 2 + 1 + 1; } }
        /// <summary>
        /// Builds a blank item with arrays of the same lengths Init produces, for code that needs
        /// an item without a payload; its zero bytes are left as zero because only Init applies the
        /// card mapping.
        /// </summary>
        static public tagHuCardItem GetInstance()
        {
            var hu = new tagHuCardItem();
            hu.cbCenterCard = new byte[6];
            hu.wHuPoint = 0;
            hu.cbHuScore = 0;
            hu.cbWeaveKind = new byte[6];
            hu.cbYaKou = new byte[2];
            hu.cbGoldCard = 0;
            return hu;
        }
        /// <summary>
        /// Reads the center cards and remaps them, then reads the kinds raw, then the two yakou
        /// cards with the same remapping, and finishes with the point word, score and gold card.
        /// </summary>
        public override void Init(byte[] data)
        {
            base.Init(data);
            cbCenterCard = ReadBytes(6);
            // 牌值转换
            for (int i = 0; i < cbCenterCard.Length; ++i)
            {
                // Each raw value gets a range-dependent offset: 0 to 7 add 1, 8 to 15 add 9, 16
                // and above add 17. Traced: raw 0 becomes 1, 7 becomes 8, 8 becomes 17, 15 becomes
                // 24, 16 becomes 33, so the three ranges land in separate blocks with gaps of
                // eight between them. A raw zero is mapped too, to 1.
                if (cbCenterCard[i] <= 7)
                {
                    cbCenterCard[i] += 0x01;
                }
                else if (cbCenterCard[i] >= 16)
                {
                    cbCenterCard[i] += 17;
                }
                else
                {
                    cbCenterCard[i] += 9;
                }
            }

            // Combination kinds are kept exactly as received; only the card arrays go through the
            // offset mapping.
            cbWeaveKind = ReadBytes(6);
            cbYaKou = ReadBytes(2);

            // Same three-range mapping as for the center cards; for example raw 9 falls in the
            // middle range and becomes 18.
            for (int i = 0; i < cbYaKou.Length; ++i)
            {
                if (cbYaKou[i] <= 7)
                {
                    cbYaKou[i] += 0x01;
                }
                else if (cbYaKou[i] >= 16)
                {
                    cbYaKou[i] += 17;
                }
                else
                {
                    cbYaKou[i] += 9;
                }
            }

            // The mapping loops only rewrite bytes already taken from the stream, so the read
            // position here sits just after the 14 array bytes, and these three reads finish the
            // 18-byte record.
            wHuPoint = ReadWord();
            cbHuScore = ReadByte();
            cbGoldCard = ReadByte();
        }
        /// <summary>
        /// Arrays are printed after the remapping in Init, so the logged card values are the
        /// shifted ones.
        /// </summary>
        public override String ToString()
        {
            return String.Format("[tagHuCardItem:cbYaKou={0} |  cbWeaveKind={1} |  cbCenterCard={2} | cbHuPoint={3} |  cbHuScore={4} |  cbGoldCard={5}]",
                                 Array2String<byte>(cbYaKou),
            		Array2String<byte>(cbWeaveKind),
                    Array2String<byte>(cbCenterCard),
                    wHuPoint.ToString(),
                    cbHuScore.ToString(),
                    cbGoldCard.ToString());
        }
    }

    /// 空闲状态
    public class CMD_S_StatusFree : StructBase
    {
        /// <summary>
        /// Free-state snapshot: a 64-bit cell score, the banker seat word, a byte and a server-type
        /// word.
        /// </summary>
        public long lCellScore;                                   // 基础金币
        public ushort wBankerUser;                                   // 庄家用户
        public byte cbHideUserInfo;
        public ushort wServerType;
        /// <summary>
        /// 8+2+1+2 = 13 bytes, the same as the four reads in Init.
        /// </summary>
        static public int Size { get { return 8 + 2 + 1 + 2; } }
        public override void Init(byte[] data)
        {
            base.Init(data);
            lCellScore = ReadLongLong();
            wBankerUser = ReadWord();
            cbHideUserInfo = ReadByte();
            wServerType = ReadWord();
        }
        /// <summary>
        /// Only the cell score and banker are logged; cbHideUserInfo and wServerType are left out.
        /// </summary>
        public override String ToString()
        {
            return "CmdGFScene CMD_S_StatusFree: lCellScore=" + lCellScore + ",wBankerUser=" + wBankerUser;
        }
    }

    /// 翻精状态
    public class CMD_S_StatusFanJing : StructBase
    {
        /// <summary>
        /// Fan-jing state snapshot: cell score, current and banker seat words, and the fan-jing
        /// card byte.
        /// </summary>
        public long lCellScore;                                   //基础金币
        public ushort wCurrentUser;                               //当前用户
        public ushort wBankerUser;                                //庄家用户
        public byte cbFanJingCard;                                //翻精牌
        static public int Size { get { return 6; } }

        /// <summary>
        /// Each field is written to the Unity console as it is decoded; the fan-jing card is the
        /// last byte read and the only one not logged.
        /// </summary>
        public override void Init(byte[] data)
        {
            base.Init(data);
            Debug.LogWarning("翻精状态");
            lCellScore = ReadLongLong();
            Debug.LogWarning("lCellScore = "+ lCellScore);
            wCurrentUser = ReadWord();
            Debug.LogWarning("wCurrentUser = " + wCurrentUser);
            wBankerUser = ReadWord();
            Debug.LogWarning("wBankerUser = " + wBankerUser);
            cbFanJingCard = ReadByte();
        }

        public override String ToString()
        {
            return "CMD_S_StatusFanJing:wCurrentUser=" + wCurrentUser + ", wBankerUser=" + wBankerUser + ", cbFanJingCard=" + cbFanJingCard;
        }
    }

    /// 藏牌状态
    public class CMD_S_StatusCang : StructBase
    {
        /// <summary>
        /// Created with 18 null slots; Init fills every slot with a freshly decoded record, so the
        /// array holds no nulls only after Init has run.
        /// </summary>
        public tagWeaveItem[] WeaveItemArray = new tagWeaveItem[18];    //组合记录
        public long lCellScore;                               // 基础金币
        public ushort wBankerUser;                               //庄家玩家
        public byte cbLeftCardCount;                               //剩余牌数
        public byte[] cbCardIndex;                                //所有牌的数据
        public byte[] cbUserCardCount;                            //各家手上牌数
        public byte[] cbWeaveItemCount;                            //各家组合牌数
        public ushort wCurrentUser;                               //当前玩家
        public byte cbCurrentAction;                              //当前动作
        public tagHuCardItem HuCardItem;                          //胡牌对象
        public byte[] cbTiaoMaoCount;               					// 跳卯数目
        public byte[] cbTiaoMaoCard;               					// 跳卯扑克
        public uint dwIdentifier;                                 // 操作唯一标识
        public byte[] cbHuCount;
        public byte[] cbHuCard;
        public UInt16[] wHuCardProvider;        // 扑克提供

        static public int Size { get { return 72 + CmdFls.tagHuCardItem.Size; } }
        /// <summary>
        /// Decoding order: score, banker, left-card count, 24 hand bytes, two 3-entry per-seat
        /// count arrays, 18 meld records, current seat and action, the hu record, tiao-mao data,
        /// identifier, then the hu card tables.
        /// </summary>
        public override void Init(byte[] data)
        {
            base.Init(data);
            lCellScore = ReadLongLong();
            wBankerUser = ReadWord();
            cbLeftCardCount = ReadByte();
            // The 24 hand bytes arrive as one flat run and are stored as a single array.
            cbCardIndex = ReadBytes(24);   //byte[][]  转换为 byte[]
            cbUserCardCount = ReadBytes(3);
            cbWeaveItemCount = ReadBytes(3);
            // Consumes 18 records of 10 bytes, 180 bytes in all, before the current seat word;
            // each pass allocates a new record and decodes its own slice.
            for (int i = 0; i < 18; i++)
            {
                WeaveItemArray[i] = new tagWeaveItem();
                WeaveItemArray[i].Init(ReadBytes(tagWeaveItem.Size));
            }
            wCurrentUser = ReadWord();
            cbCurrentAction = ReadByte();

            // A new item replaces any earlier one on every Init, and its own Init remaps its card
            // bytes.
            HuCardItem = new tagHuCardItem();
            HuCardItem.Init(ReadBytes(tagHuCardItem.Size));
            cbTiaoMaoCount = ReadBytes(3);
            // Twelve tiao-mao card bytes follow the three per-seat counts.
            cbTiaoMaoCard = ReadBytes(12);
            dwIdentifier = ReadDWord();
            cbHuCount = ReadBytes(3);
            // cbHuCard and wHuCardProvider both have 36 entries; the providers are 2-byte words,
            // so these two arrays take 108 bytes.
            cbHuCard = ReadBytes(36);
            wHuCardProvider = ReadWords(36);
            // Formats the hu counts and cards through GameLogic.GetShowCardInfo and logs them on
            // every decode of this message.
            Debug.LogWarning(GameLogic.GetShowCardInfo("胡牌张数", cbHuCount) + GameLogic.GetShowCardInfo(", 胡牌：", cbHuCard));
        }

        public override String ToString()
        {
            return "CmdGFScene CMD_S_StatusCang:lCellScore=" + lCellScore +
                ",wBankerUser=" + wBankerUser + ",wCurrentUser=" + wCurrentUser + ",cbCardIndex=" + Array2String<byte>(cbCardIndex) +
                ",cbUserCardCount=" + Array2String<byte>(cbUserCardCount) + ",cbLeftCardCount=" + cbLeftCardCount + 
                ",wCurrentUser="+ wCurrentUser + ",cbCurrentAction=" + cbCurrentAction + ",HuCardItem=" + HuCardItem.ToString();
        }
    }

    //亮牌-发送提示
    public class CMD_S_StatusPlay : StructBase
    {
        /// <summary>
        /// Same 18-slot pattern as the cang state: null until Init fills each slot.
        /// </summary>
        public tagWeaveItem[] WeaveItemArray = new tagWeaveItem[18];          // 组合扑克
        public long lCellScore;                // 基础金币
        public ushort wBankerUser;                                // 庄家用户
        public ushort wCurrentUser;                               // 当前用户
        /// <summary>
        /// Held as a byte and read with ReadByte, not as a bool.
        /// </summary>
        public byte cbOutCard;                                    //true是手动出的，false是自动出的
        public ushort wOutCardUser;                               // 出牌玩家
        public byte cbOutCardData;                                // 出牌扑克
        public byte cbLeftCardCount;                              // 剩余数目
        public byte[] cbCardIndex;  // 手上扑克
        public byte[] cbUserCardCount;                                //各家手上牌数
        public byte[] cbWeaveCount; // 组合数目
        public byte[] cbDiscardCount;                                  // 丢弃数目
        public byte[] cbDiscardCard;                                   //丢弃记录
        public byte cbActionCard;                                 //动作扑克
        public byte cbActionMask;                                 //动作掩码
        public byte cbShunMaoCard;								//顺卯牌
        public tagHuCardItem HuCardItem;                          //胡牌对象
        public int iStartMode;                  				//开始方式
        public byte[] cbTiaoMaoCount;               				// 跳卯数目
        /// <summary>
        /// Twelve card bytes, read right after the three tiao-mao counts.
        /// </summary>
        public byte[] cbTianMaoCard;               					// 跳卯扑克
        public uint dwIdentifier;                                 // 操作唯一标识
        public bool bShowGiveUpHu;

        public byte[] cbHuCount;
        public byte[] cbHuCard;
        public UInt16[] wHuCardProvider;        // 扑克提供
        static public int Size { get { return 165 + CmdFls.tagWeaveItem.Size * 24 + 1 + 8 + 1 + 8 + CmdFls.tagHuCardItem.Size; } }
        /// <summary>
        /// Decoding order: score, banker and current seats, out-card flag, seat and card, left
        /// count, 24 hand bytes, per-seat card and meld counts, meld records, discards, action card
        /// and mask, shun-mao card, hu record, start mode, tiao-mao data, identifier, give-up flag,
        /// then the hu card tables.
        /// </summary>
        public override void Init(byte[] data)
        {
            base.Init(data);
            lCellScore = ReadLongLong();
            wBankerUser = ReadWord();
            wCurrentUser = ReadWord();
            cbOutCard = ReadByte();
            wOutCardUser = ReadWord();
            cbOutCardData = ReadByte();
            cbLeftCardCount = ReadByte();
            cbCardIndex = ReadBytes(24);   //byte[][]  转换为 byte[]
            cbUserCardCount = ReadBytes(3);
            cbWeaveCount = ReadBytes(3);
            // Loops over WeaveItemArray.Length, which is 18 from the field initializer, consuming
            // one 10-byte slice per record.
            for (int i = 0; i < WeaveItemArray.Length; i++)
            {
                WeaveItemArray[i] = new tagWeaveItem();
                WeaveItemArray[i].Init(ReadBytes(CmdFls.tagWeaveItem.Size));
            }

            // Three per-seat discard counts, then a flat 60-byte discard record.
            cbDiscardCount = ReadBytes(3);
            cbDiscardCard = ReadBytes(60);

            cbActionCard = ReadByte();
            cbActionMask = ReadByte();
            // Read between the action mask and the hu record; the value is logged right after
            // decoding.
            cbShunMaoCard = ReadByte();
            Debug.LogWarning("cbShunMaoCard = " + cbShunMaoCard);
            HuCardItem = new tagHuCardItem();
            HuCardItem.Init(ReadBytes(CmdFls.tagHuCardItem.Size));
            // A 32-bit value read with ReadINT, after the 18-byte hu record.
            iStartMode = ReadINT();
            cbTiaoMaoCount = ReadBytes(3);
            cbTianMaoCard = ReadBytes(12);
            dwIdentifier = ReadDWord();
            // Read with ReadBoolean between the identifier and the hu counts; every later field's
            // position depends on how many bytes ReadBoolean takes.
            bShowGiveUpHu = ReadBoolean();
            cbHuCount = ReadBytes(3);
            cbHuCard = ReadBytes(36);
            // Same 36-entry tables as the cang state, read in the same order and logged the same
            // way.
            wHuCardProvider = ReadWords(36);
            Debug.LogWarning(GameLogic.GetShowCardInfo("胡牌张数", cbHuCount) + GameLogic.GetShowCardInfo(", 胡牌：", cbHuCard));
          

        }

        public override String ToString()
        {
            return "CmdGFScene CMD_S_StatusPlay: lCellScore=" + lCellScore +
               ",wBankerUser=" + wBankerUser + ",wCurrentUser=" + wCurrentUser + ",cbActionCard=" + cbActionCard +
               ",cbActionMask=" + cbActionMask + ",wOutCardUser=" + wOutCardUser + ",cbOutCardData=" + cbOutCardData + ",cbDiscardCount=" + Array2String<byte>(cbDiscardCount) +
               ",cbDiscardCard=" + Array2String<byte>(cbDiscardCard) + ",cbCardIndex=" + Array2String<byte>(cbCardIndex) +
                ",cbUserCardCount=" + Array2String<byte>(cbUserCardCount) + ",cbLeftCardCount=" + cbLeftCardCount +
              ",cbWeaveCount=" + Array2String<byte>(cbWeaveCount) + ",WeaveItemArray=" + Array2String<tagWeaveItem>(WeaveItemArray) +
              ",HuCardItem=" + HuCardItem.ToString();
        }
    }

    //游戏开始数据包
    public class CMD_S_GameStartCang : StructBase
    {
        public long lCellScore; // 基础金币
        public ushort wCurrentUser;     //当前用户
        public byte cbCurrentAction;  //当前动作
        public ushort wBankerUser;      //庄家用户
        public byte[] cbCardData;   // 扑克列表
        /// <summary>
        /// Allocated with the object and reused: Init decodes into this same instance instead of
        /// creating a new one, so the fields stay non-null even before Init runs.
        /// </summary>
        public tagHuCardItem HuCardItem = new tagHuCardItem();   //复制出来的胡牌结构体 CHR=0
        public uint dwIdentifier;                     // 操作唯一标识

        static public int Size { get { return 39 + CmdFls.tagHuCardItem.Size; } }

        public override void Init(byte[] data)
        {
            // Reads score, current seat, action, banker, 20 card bytes, the hu record, then the
            // identifier.
            base.Init(data);
            lCellScore = ReadLongLong();
            wCurrentUser = ReadWord();
            cbCurrentAction = ReadByte();
            wBankerUser = ReadWord();
            // Twenty card bytes kept exactly as received; unlike the arrays inside tagHuCardItem,
            // they are not remapped here.
            cbCardData = ReadBytes(20);
            HuCardItem.Init(ReadBytes(tagHuCardItem.Size));
            dwIdentifier = ReadDWord();
        }

        public override String ToString()
        {
            return "CMD_S_GameStartCang: lCellScore=" + lCellScore
                + ",wCurrentUser=" + wCurrentUser + ",cbCurrentAction=" + cbCurrentAction + ",wBankerUser="
                + wBankerUser + ",cbCardData=" + Array2String<byte>(cbCardData)+ ",HuCardItem=" + HuCardItem.ToString();
        }
    }

    //开始出亮牌包
    public class CMD_S_GameStartPlay : StructBase
    {
        public long lCellScore;   // 基础金币
        public ushort wBankerUser;   //庄家用户
        public ushort wCurrentUser;  //当前用户
        public byte cbCurrentAction; //当前动作
        public byte cbGoldCard;//金牌
        public byte[] cbCardData; // 扑克列表
        public int iStartMode;   //开始方式
        public uint dwIdentifier;                     // 操作唯一标识

        static public int Size { get { return 40; } }
        /// <summary>
        /// Carries the gold card as a single byte and no hu record; the 20 card bytes again stay
        /// raw, and the start mode is a 32-bit value read before the identifier.
        /// </summary>
        public override void Init(byte[] data)
        {
            base.Init(data);
            lCellScore = ReadLongLong();
            wBankerUser = ReadWord();
            wCurrentUser = ReadWord();
            cbCurrentAction = ReadByte();
            cbGoldCard = ReadByte();
            cbCardData = ReadBytes(20);
            iStartMode = ReadINT();
            dwIdentifier = ReadDWord();
        }

        public override String ToString()
        {
            return "CMD_S_GameStartPlay: lCellScore=" + lCellScore
                + ",wCurrentUser=" + wCurrentUser + ",cbCurrentAction=" + cbCurrentAction + ",wBankerUser="
                + wBankerUser + ",cbCardData=" + Array2String<byte>(cbCardData) + ",cbGoldCard=" + cbGoldCard;
        }
    }

    // 操作提示
    public class CMD_S_OperateNotify : StructBase
    {
        /// <summary>
        /// Action notice: the card and action mask, a hu record, the identifier and the give-up-hu
        /// display flag.
        /// </summary>
        public byte cbActionCard;				// 动作扑克
        public byte cbActionMask ; //掩码
        public tagHuCardItem HuCardItem = new tagHuCardItem();   //复制出来的胡牌结构体 CHR=0
        public uint dwIdentifier;                     // 操作唯一标识
        public bool bShowGiveUpHu;                    //  是否显示点胡

        static public int Size { get { return 1 + 1 + CmdFls.tagHuCardItem.Size; } }
        /// <summary>
        /// The hu record is decoded before dwIdentifier and bShowGiveUpHu, so those trailing fields
        /// are found correctly only if its 18-byte slice is exact.
        /// </summary>
        public override void Init(byte[] data)
        {
            base.Init(data);
            cbActionCard = ReadByte();
            cbActionMask = ReadByte();
            HuCardItem.Init(ReadBytes(CmdFls.tagHuCardItem.Size));
            dwIdentifier = ReadDWord();
            bShowGiveUpHu = ReadBoolean();
            // Logs the identifier on every decode.
            Debug.Log("CMD_S_OperateNotify dwIdentifier = " + dwIdentifier);
        }

        public override String ToString()
        {
            return "CMD_S_OperateNotify:cbActionMask=" + cbActionMask + ",cbActionCard=" + cbActionCard + ",HuCardItem=" + HuCardItem.ToString();
        }
    }



    /// <summary>
    /// Same byte layout as CMD_S_ShunMaoNotify: seat word, action byte, an 18-byte hu record, then
    /// the 4-byte identifier.
    /// </summary>
    public class CMD_S_CangNotify : StructBase
    {
        public ushort wCurrentUser;				// 当前玩家
        public byte cbCurrentAction;				// 当前动作
        public uint dwIdentifier;                     // 操作唯一标识
        public tagHuCardItem HuCardItem = new tagHuCardItem();   //复制出来的胡牌结构体 CHR=0

        static public int Size { get { return 2 + 1 + CmdFls.tagHuCardItem.Size; } }
        /// <summary>
        /// The hu record instance created with the object is reused on each decode.
        /// </summary>
        public override void Init(byte[] data)
        {
            base.Init(data);
            wCurrentUser = ReadWord();
            cbCurrentAction = ReadByte();
            HuCardItem.Init(ReadBytes(CmdFls.tagHuCardItem.Size));
            dwIdentifier = ReadDWord();
        }

        public override String ToString()
        {
            return "CMD_S_CangNotify:wCurrentUser=" + wCurrentUser + ",cbCurrentAction=" + cbCurrentAction;
        }
    }

    // 顺卯提示
    public class CMD_S_ShunMaoNotify : StructBase
    {
        public ushort wCurrentUser;				// 当前玩家
        public byte cbCurrentAction;				// 当前动作
        public uint dwIdentifier;                     // 操作唯一标识
        public tagHuCardItem HuCardItem = new tagHuCardItem();   //复制出来的胡牌结构体 CHR=0

        static public int Size { get { return 2 + 1 + CmdFls.tagHuCardItem.Size; } }
        /// <summary>
        /// Identical read sequence to CMD_S_CangNotify.Init; the two are told apart only by the
        /// sub-command they arrive under.
        /// </summary>
        public override void Init(byte[] data)
        {
            base.Init(data);
            wCurrentUser = ReadWord();
            cbCurrentAction = ReadByte();
            HuCardItem.Init(ReadBytes(CmdFls.tagHuCardItem.Size));
            dwIdentifier = ReadDWord();
        }

        public override String ToString()
        {
            return "CMD_S_ShunMaoNotify:wCurrentUser=" + wCurrentUser + ",cbCurrentAction=" + cbCurrentAction;
        }
    }

    //用户出牌包
    public class CMD_S_OutCard : StructBase
    {
        public ushort wOutCardUser; //出牌玩家
        public byte cbOutCardData;//出牌牌
        public uint dwIdentifier;                     // 操作唯一标识

        static public int Size { get { return 12; } }
        /// <summary>
        /// Reads the player's seat word, the card byte and the 4-byte identifier.
        /// </summary>
        public override void Init(byte[] data)
        {
            base.Init(data);
            wOutCardUser = ReadWord();
            cbOutCardData = ReadByte();
            dwIdentifier = ReadDWord();
        }

        public override String ToString()
        {
            return "CMD_S_OutCard: wOutCardUser=" + wOutCardUser + ",cbOutCardData=" + cbOutCardData;
        }

    }


    //藏牌游戏-发牌包
    public class CMD_S_SendCangCard : StructBase
    {
        public byte cbCardData;                             //发送牌
        public ushort wCurrentUser;
        public uint dwIdentifier;                     // 操作唯一标识
        static public int Size { get { return 1 + 2; } }
        /// <summary>
        /// Logs a warning, then reads the drawn card byte, the current seat word and the
        /// identifier.
        /// </summary>
        public override void Init(byte[] data)
        {
            base.Init(data);
            Debug.LogWarning("藏牌发牌");
            cbCardData = ReadByte();
            wCurrentUser = ReadWord();
            dwIdentifier = ReadDWord();
        }
        public override String ToString()
        {
            return "CMD_S_SendCangCard:cbCardData=" + cbCardData + ", wCurrentUser=" + wCurrentUser;
        }
    }
    //游戏开始发牌包
    public class CMD_S_SendCard : StructBase
    {
        /// <summary>
        /// Draw notice that also carries an action mask, the shun-mao card, a haidi flag, a hu
        /// record, the identifier and the give-up-hu flag.
        /// </summary>
        public byte cbCardData;			// 出牌扑克
        public ushort wAttachUser;          // 附加玩家
        public byte cbActionMask;       //操作掩码
        public ushort wCurrentUser;        // 当前玩家
        public byte cbShunMaoCardData;         //顺卯扑克
        public bool bIsHD;
        public uint dwIdentifier;                     // 操作唯一标识
        public tagHuCardItem HuCardItem = new tagHuCardItem();   //复制出来的胡牌结构体 CHR=0
        public bool bShowGiveUpHu;                    //  是否显示点胡

        static public int Size { get { return 1 + 2 + 1 + 2 + 1 + CmdFls.tagHuCardItem.Size; } }
        /// <summary>
        /// Order is card, attached seat, action mask, current seat, shun-mao card, haidi flag, hu
        /// record, identifier, give-up-hu flag; the identifier comes after the hu record, unlike
        /// the order of the field declarations.
        /// </summary>
        public override void Init(byte[] data)
        {
            base.Init(data);
            cbCardData = ReadByte();
            wAttachUser = ReadWord();
            cbActionMask = ReadByte();
            wCurrentUser = ReadWord();
            cbShunMaoCardData = ReadByte();
            // Read with ReadBoolean, so the hu record's start shifts with the width that call
            // consumes.
            bIsHD = ReadBoolean();
            HuCardItem.Init(ReadBytes(CmdFls.tagHuCardItem.Size));
            dwIdentifier = ReadDWord();
            bShowGiveUpHu = ReadBoolean();

			Debug.Log("CMD_S_SendCard dwIdentifier = " + dwIdentifier);
        }

        public override String ToString()
        {
            return "CMD_S_SendCard:cbCardData=" + cbCardData + ", cbActionMask=" + cbActionMask + ", wCurrentUser=" + wCurrentUser + ", bIsHD=" + bIsHD + ", HuCardItem=" + HuCardItem.ToString();
        }
    }

    // 藏牌操作命令
    public class CMD_S_CangResult : StructBase
    {
        /// <summary>
        /// Cang result: the operating and providing seat words, then the operation code and card
        /// bytes.
        /// </summary>
        public ushort wOperateUser;				// 操作用户
        public ushort wProvideUser;				// 供应用户
        public byte cbOperateCode;				// 操作代码
        public byte cbOperateCard;				// 冲对的扑克

        static public int Size { get { return 2 + 2 + 1 + 1 + 1; } }
        /// <summary>
        /// Reads the two seat words first, then the code and card bytes; nothing follows the card
        /// byte.
        /// </summary>
        public override void Init(byte[] data)
        {
            base.Init(data);
            wOperateUser = ReadWord();					//外沙参
            wProvideUser = ReadWord();                  //里沙参
            cbOperateCode = ReadByte();
            cbOperateCard = ReadByte();
        }

        public override String ToString()
        {
            return "CMD_S_CangResult: wOperateUser=" + wOperateUser + ", cbOperateCode=" + cbOperateCode + ", cbOperateCard=" + cbOperateCard + ", wProvideUser=" + wProvideUser;
        }
    }

    //出牌操作结果
    public class CMD_S_OperateResult : StructBase
    {
        /// <summary>
        /// Same first four fields as CMD_S_CangResult plus a trailing current-action byte.
        /// </summary>
        public ushort wOperateUser;				// 操作用户
        public ushort wProvideUser;				// 供应用户
        public byte cbOperateCode;				// 操作代码
        public byte cbOperateCard;				// 操作牌扑克
        public byte cbCurrentAction;				// 当前动作

        static public int Size { get { return 2 + 2 + 1 + 1 + 1 + 1 + 8; } }
        /// <summary>
        /// Decodes the CMD_S_CangResult sequence and then one more byte for the current action.
        /// </summary>
        public override void Init(byte[] data)
        {
            base.Init(data);
            wOperateUser = ReadWord();					//外沙参
            wProvideUser = ReadWord();                  //里沙参
            cbOperateCode = ReadByte();
            cbOperateCard = ReadByte();
            cbCurrentAction = ReadByte();
        }

        public override String ToString()
        {
            return "CMD_S_OperateResult: wOperateUser=" + wOperateUser + ", cbOperateCode=" + cbOperateCode + ", cbOperateCard=" + cbOperateCard + ", wProvideUser=" + wProvideUser + "," +
                "cbCurrentAction=" + cbCurrentAction;
        }
    }




    //游戏结束
    public class CMD_S_GameEnd : StructBase
    {
        public byte cbReason;                               //游戏结束的原因 CHR_HU,CHR_HAVE_HU,CHR_HAVE_HU2 CHR_DRAW_GAME CHR_GIVEUP_HU CHR_GIVEUP
        public byte cbChiHuCard;							// 胡牌扑克
        public ushort wProvideUser;							// 放炮玩家
        /// <summary>
        /// Sized by GameConst.GAME_PLAYER, and Init reads one 8-byte score per slot, so the payload
        /// length follows that constant.
        /// </summary>
        public long[] lGameScore = new long[GameConst.GAME_PLAYER]; // game score
        public uint dwChiHuRight;							// 使用庄闲家分：0，喜钱分：1，胡牌人结算分：2
        public long lTax;									// 税收
        public byte[] cbCardCount;                   // 剩余牌树
        public byte[] cbCardData;                     // 剩余牌打开
        public ushort wChiHuUserCount;						// 胡牌人数
        public bool bIsQuit;                                // 是否强退
        public ushort wWinner;                              // 胜利者
        public tagHuCardItem HuCardItem = new tagHuCardItem(); //胡牌对象
        public tagHuCardItem SecondHuCardItem = new tagHuCardItem(); //第二胡牌对象
        public byte[] szAccounts;        // 玩家的名称数组
        public ushort wSecondWinner;                         // 第二胜利者
        public uint dwSecondChiHuRight;                      // 使用第二庄闲家分：0，喜钱分：1，胡牌人结算分：2
        public byte cbTingCount;                    // 停胡玩家数目
        public long[] lTingScore;//停胡积分
        public uint[] dwTingChiHuRight;	// 停胡类型
        public tagHuCardItem[] TingCardItem = new tagHuCardItem[GameConst.GAME_PLAYER]; // 停胡时的胡牌对象
        public byte[] cbTingHuCard;		// 停胡时胡的牌
        static public int Size { get { return 1 + 1 + 2 + 8 * GameConst.GAME_PLAYER + 4 + 8 + 3 + GameConst.GAME_PLAYER*26 + 2 + 1 + 2 + CmdFls.tagHuCardItem.Size + 96+2 + CmdFls.tagHuCardItem.Size+1+ 8 * 3; } }
        /// <summary>
        /// Decoding order: reason, hu card, provider, per-slot scores, hu-right word, tax, 3
        /// remaining counts and 78 remaining card bytes, hu user count, quit flag, winner, hu
        /// record, names, second winner and right, second hu record, ting count, scores, rights,
        /// per-slot ting records, then per-slot ting cards.
        /// </summary>
        public override void Init(byte[] data)
        {
            base.Init(data);
            cbReason = ReadByte();
            cbChiHuCard = ReadByte();
            wProvideUser = ReadWord();
            for (int i = 0; i < lGameScore.Length; ++i)
                lGameScore[i] = ReadLongLong();
            dwChiHuRight = ReadDWord();
            lTax = ReadLongLong();
            cbCardCount = ReadBytes(3);
            // 78 remaining card bytes, kept raw and not remapped.
            cbCardData = ReadBytes(78);
            wChiHuUserCount = ReadWord();
            bIsQuit = ReadBoolean();
            wWinner = ReadWord();
            HuCardItem.Init(ReadBytes(tagHuCardItem.Size));
            // The names are kept as 96 raw bytes; no text decoding happens here.
            szAccounts = ReadBytes(96);
            wSecondWinner = ReadWord();
            dwSecondChiHuRight = ReadDWord();
            SecondHuCardItem.Init(ReadBytes(CmdFls.tagHuCardItem.Size));
            cbTingCount = ReadByte();
            // Fixed at 3 entries, whereas the game scores, ting records and ting cards are sized
            // by GameConst.GAME_PLAYER.
            lTingScore = ReadLongLongs(3);
            dwTingChiHuRight = ReadDwords(3);
            // One freshly allocated 18-byte hu record per GAME_PLAYER slot, each remapped by its
            // own Init.
            for (int i = 0; i < GameConst.GAME_PLAYER; i++)
            {
                TingCardItem[i] = new tagHuCardItem();
                TingCardItem[i].Init(ReadBytes(CmdFls.tagHuCardItem.Size));
            }
            // One hu card byte per GAME_PLAYER slot closes the message.
            cbTingHuCard = ReadBytes(GameConst.GAME_PLAYER);
        }

        public override String ToString()
        {
            return "CMD_S_GameEnd:cbChiHuCard=" + cbChiHuCard + ", wProvideUser=" + wProvideUser + ", lGameScore=" + Array2String<long>(lGameScore) +
                ", cbCardCount=" + Array2String<byte>(cbCardCount) + ", cbCardData=" + Array2String<byte>(cbCardData) +
                ", cbReason=" + cbReason + ", lTax=" + lTax + ", wChiHuUserCount=" + wChiHuUserCount + ", bIsQuit=" + bIsQuit + ", wWinner=" + wWinner + ",HuCardItem=" + HuCardItem.ToString();
        }
    }

    // 一局开始时，亮牌发送
    public class CMD_S_GameStartFanJingNotify : StructBase
    {
        /// <summary>
        /// Fan-jing start notice: current seat, banker seat and the fan-jing card.
        /// </summary>
        public ushort wCurrentUser;                               // 当前玩家
        public ushort wBankerUser;                               // 庄家用户
        public byte cbFanJingCard;                                // 翻精牌

        static public int Size { get { return 2 + 2; } }
        /// <summary>
        /// Reads two seat words and then one card byte.
        /// </summary>
        public override void Init(byte[] data)
        {
            base.Init(data);
            wCurrentUser = ReadWord(); //外沙参
            wBankerUser = ReadWord(); //里沙参
            cbFanJingCard = ReadByte();
        }

        public override String ToString()
        {
            return "CMD_S_GameStartFanJingNotify:wCurrentUser=" + wCurrentUser + ", wBankerUser=" + wBankerUser + ", wCurrentUser=" + wCurrentUser;
        }
    }

    // 检测操作结果
    public class CMD_S_CheckData : StructBase
    {
        /// <summary>
        /// Data-check reply: the checked seat and check type, then a hand snapshot laid out like
        /// the state messages.
        /// </summary>
        public ushort wCheckUser; //当前操作
        public ushort wCheckType;
        public byte[] cbCardIndex;                                // 手上扑克24
        public byte[] cbUserCardCount ;                            // 各家手上牌数3
        public byte[] cbWeaveItemCount;                            // 各家组合牌数3
        public tagWeaveItem[] WeaveItemArray = new tagWeaveItem[18];	// 组合记录18*10
        public byte[] cbDisCardCount;                                  // 丢弃数目3
        public byte[] cbDisCardData;                                   // 丢弃记录60

        static public int Size { get { return 2 + 2 + 24 + 3 + 3 + CmdFls.tagWeaveItem.Size * 18 + 3 + 20 * 3; } }
        /// <summary>
        /// Reads the two check words, 24 hand bytes, the per-seat card and meld counts, 18 meld
        /// records, then 3 discard counts and 60 discard bytes.
        /// </summary>
        public override void Init(byte[] data)
        {
            base.Init(data);
            wCheckUser = ReadWord();
            wCheckType = ReadWord();
            cbCardIndex = ReadBytes(24);   //byte[][]  转换为 byte[]
            cbUserCardCount = ReadBytes(3);
            cbWeaveItemCount = ReadBytes(3);
            // WeaveItemArray has 18 slots, so 180 bytes of meld records are consumed before the
            // discard counts.
            for (int i = 0; i < WeaveItemArray.Length; i++)
            {
                WeaveItemArray[i] = new tagWeaveItem();
                WeaveItemArray[i].Init(ReadBytes(CmdFls.tagWeaveItem.Size));
            }
            cbDisCardCount = ReadBytes(3);
            cbDisCardData = ReadBytes(60);
        }
    };

    
    //游戏结束
    public class CMD_S_HuReusltNotify : StructBase
    {
        /// <summary>
        /// Hu result notice whose leading fields match CMD_S_GameEnd exactly.
        /// </summary>
        public byte cbReason;                               //游戏结束的原因 CHR_HU,CHR_HAVE_HU,CHR_HAVE_HU2 CHR_DRAW_GAME CHR_GIVEUP_HU CHR_GIVEUP
        public byte cbChiHuCard;							// 胡牌扑克
        public ushort wProvideUser;							// 放炮玩家
        public long[] lGameScore = new long[GameConst.GAME_PLAYER]; // game score
        public uint dwChiHuRight;							// 使用庄闲家分：0，喜钱分：1，胡牌人结算分：2
        public long lTax;									// 税收
        public byte[] cbCardCount;                   // 剩余牌树
        public byte[] cbCardData;                     // 剩余牌打开
        public ushort wChiHuUserCount;						// 胡牌人数
        public bool bIsQuit;                                // 是否强退
        public ushort wWinner;                              // 胜利者
        public tagHuCardItem HuCardItem = new tagHuCardItem(); //胡牌对象
        public tagHuCardItem SecondHuCardItem = new tagHuCardItem(); //第二胡牌对象
        public byte[] szAccounts;        // 玩家的名称数组
        public ushort wSecondWinner;                         // 第二胜利者
        public uint dwSecondChiHuRight;                      // 使用第二庄闲家分：0，喜钱分：1，胡牌人结算分：2
        public byte cbTingCount;                    // 停胡玩家数目
        public long[] lTingScore;//停胡积分
        public uint[] dwTingChiHuRight;	// 停胡类型
        public tagHuCardItem[] TingCardItem = new tagHuCardItem[GameConst.GAME_PLAYER]; // 停胡时的胡牌对象
        public byte[] cbTingHuCard;		// 停胡时胡的牌

        public byte[] cbHuCount;
        public byte[] cbHuCard;
        public UInt16[] wHuCardProvider;        // 扑克提供
        static public int Size { get { return 1 + 1 + 2 + 8 * GameConst.GAME_PLAYER + 4 + 8 + 3 + GameConst.GAME_PLAYER * 26 + 2 + 1 + 2 + CmdFls.tagHuCardItem.Size + 96 + 2 + CmdFls.tagHuCardItem.Size + 1 + 8 * 3; } }
        /// <summary>
        /// Decodes the same sequence as CMD_S_GameEnd.Init field for field, then continues with 3
        /// hu counts, 36 hu cards and 36 provider words.
        /// </summary>
        public override void Init(byte[] data)
        {
            base.Init(data);
            cbReason = ReadByte();
            cbChiHuCard = ReadByte();
            wProvideUser = ReadWord();
            for (int i = 0; i < lGameScore.Length; ++i)
                lGameScore[i] = ReadLongLong();
            dwChiHuRight = ReadDWord();
            lTax = ReadLongLong();
            cbCardCount = ReadBytes(3);
            cbCardData = ReadBytes(78);
            wChiHuUserCount = ReadWord();
            bIsQuit = ReadBoolean();
            wWinner = ReadWord();
            HuCardItem.Init(ReadBytes(tagHuCardItem.Size));
            szAccounts = ReadBytes(96);
            wSecondWinner = ReadWord();
            dwSecondChiHuRight = ReadDWord();
            SecondHuCardItem.Init(ReadBytes(CmdFls.tagHuCardItem.Size));
            cbTingCount = ReadByte();
            lTingScore = ReadLongLongs(3);
            dwTingChiHuRight = ReadDwords(3);
            for (int i = 0; i < GameConst.GAME_PLAYER; i++)
            {
                TingCardItem[i] = new tagHuCardItem();
                TingCardItem[i].Init(ReadBytes(CmdFls.tagHuCardItem.Size));
            }
            cbTingHuCard = ReadBytes(GameConst.GAME_PLAYER);

            // These trailing tables appear only in this message, not in CMD_S_GameEnd.
            cbHuCount = ReadBytes(3);
            cbHuCard = ReadBytes(36);
            wHuCardProvider = ReadWords(36);
            // Logged through GameLogic.GetShowCardInfo on every decode, like the state messages.
            Debug.LogWarning(GameLogic.GetShowCardInfo("胡牌张数", cbHuCount) + GameLogic.GetShowCardInfo(", 胡牌：", cbHuCard));
        }

        public override String ToString()
        {
            return "CMD_S_HuReusltNotify:cbChiHuCard=" + cbChiHuCard + ", wProvideUser=" + wProvideUser + ", lGameScore=" + Array2String<long>(lGameScore) +
                ", cbCardCount=" + Array2String<byte>(cbCardCount) + ", cbCardData=" + Array2String<byte>(cbCardData) +
                ", cbReason=" + cbReason + ", lTax=" + lTax + ", wChiHuUserCount=" + wChiHuUserCount + ", bIsQuit=" + bIsQuit + ", wWinner=" + wWinner + ",HuCardItem=" + HuCardItem.ToString();
        }
    }

    /**********发送数据********************/
    //用户出牌
    public class CMD_C_OutCard : StructBase
    {
        /// <summary>
        /// new byte() yields 0, so an unset card is sent as 0.
        /// </summary>
        public byte cbCardData = new byte();				// 扑克数据
        public uint dwIdentifier;                     // 操作唯一标识

		static public int Size { get { return 1; } }

        /// <summary>
        /// The order of writes is the wire order: card byte, then the 4-byte identifier;
        /// base.ToArray() is called only after both writes.
        /// </summary>
        public override byte[] ToArray()
        {
            WriteByte(cbCardData);
            WriteDWord(dwIdentifier);
            // Logs the identifier on every encode.
            Debug.LogWarning("dwIdentifier = " + dwIdentifier);
            return base.ToArray();
		}

		public override String ToString()
		{
			return "CMD_C_OutCard : cbCardData=" + cbCardData;
		}
    }

    //用户操作
    public class CMD_C_CangCard : StructBase
    {
        /// <summary>
        /// Cang operation sent by the client: code byte, card byte and the identifier.
        /// </summary>
        public byte cbOperateCode;					// 操作代码
        public byte cbOperateCard;				// 操作扑克
        public uint dwIdentifier;                     // 操作唯一标识

        static public int Size { get { return 1 + 1; } }
	
		/// <summary>
		/// Writes code, card, then identifier; CMD_C_OperateCard writes the same three fields in
		/// the same order, so the two classes produce identical bytes and only the sub-command they
		/// accompany can distinguish them.
		/// </summary>
		public override byte[] ToArray()
        {
			WriteByte(cbOperateCode);
			WriteByte(cbOperateCard);
            WriteDWord(dwIdentifier);
			return base.ToArray();
		}
	
		public override String ToString()
		{
			return "CMD_C_CangCard : cbOperateCode=" + cbOperateCode + ",cbOperateCard=" + cbOperateCard;
		}
    }

    //用户操作
    public class CMD_C_OperateCard : StructBase
    {
        /// <summary>
        /// Play-phase operation with the same fields as CMD_C_CangCard.
        /// </summary>
        public byte cbOperateCode;					// 操作代码
        public byte cbOperateCard;				// 操作扑克
        public uint dwIdentifier;                     // 操作唯一标识

        static public int Size { get { return 1 + 1; } }

        /// <summary>
        /// Code byte, card byte, then the identifier, written in that order before base.ToArray().
        /// </summary>
        public override byte[] ToArray()
        {
            WriteByte(cbOperateCode);
            WriteByte(cbOperateCard);
            WriteDWord(dwIdentifier);
            return base.ToArray();
        }

        public override String ToString()
        {
            return "CMD_C_OperateCard : cbOperateCode=" + cbOperateCode + ",cbOperateCard=" + cbOperateCard;
        }
    }

    //检测数据
    public class CMD_C_CheckData : StructBase
    {
        /// <summary>
        /// Client data-check request: seat, check type and an error count.
        /// </summary>
        public ushort wCheckUser; //当前用户
        public ushort wCheckType; //操作功能
        public byte cbCkeckErrorCount; //客户端发现的错误

        static public int Size { get { return 2 + 2 + 1; } }

        /// <summary>
        /// Writes two words and a byte; unlike the other outgoing messages, it appends no
        /// identifier.
        /// </summary>
        public override byte[] ToArray()
        {
            WriteWord(wCheckUser);
            WriteWord(wCheckType);
            WriteByte(cbCkeckErrorCount);
            return base.ToArray();
        }
    }
    
    #region 糊牌类型
    /// <summary>
    /// Hu types as single-bit flags, 13 members from 0x01 to 0x1000, each a distinct bit, so
    /// several can be OR-ed into one mask and tested with AND; from CHR_KUTAI_HU (0x100) upward the
    /// values do not fit in a byte.
    /// </summary>
    public enum HuCardDefine
    {
        CHR_PI_HU =                              	0x01,         		// 轻扣
        CHR_PENGPENG_HU =                           0x02,     			// 碰碰胡
        CHR_TAI_HU = 								0x04,        	              // 提胡
        CHR_TAI_FAN_HU =                            0x08,      		// 提翻
        CHR_ALL_BLACK_HU =                          0x10,     			// 四金倒
        CHR_QING_HU =                               0x20,          		// 清一色
        CHR_KU_HU =                                 0x40,            		// 板板胡
        CHR_QINGTAI_HU =                            0x80,     				// 清提
        CHR_KUTAI_HU =                              0x100,    		 	// 板提
        CHR_BIG_BLACK_HU =                          0x200,     			// 一手遮天
        CHR_LV3_QINGTAI_HU =                        0x400,      		// 三色清三
        CHR_LV3_KUTAI_HU =                          0x800,      		// 三色板三
        CHR_LV3_TAI_FAN_HU =                        0x1000,     		// 三色翻
    }
    #endregion

}
