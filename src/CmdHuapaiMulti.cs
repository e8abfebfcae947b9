/*
 * Defines the message codes, game-state values and fixed-layout message structures for an
 * eight-seat card game with a 藏牌 phase and a play phase. Each nested class derives from StructBase
 * and overrides Init to read its fields from a received byte array in a fixed order. Each also
 * exposes a static Size giving the byte count that order consumes. The three CMD_C classes also
 * override ToArray to write their fields in the same order for sending. Several messages embed a
 * CmdHuapai.CMD_HuCardItem, filled by slicing exactly its Size bytes and passing them to its Init,
 * so Size and the Read sequence of every class must be changed together.
 */
using ELTEVIK.NET;
using System;
using System.Linq;

/// <summary>
/// OA协议
/// </summary>
public class CmdHuapaiMulti
{
    /// <summary>
    /// 空闲状态
    /// </summary>
    public const int GS_HP_FREE = 0;
    /// <summary>
    /// 藏牌状态
    /// </summary>
    public const int GS_HP_CANG = 101;
    /// <summary>
    /// 运行状态
    /// </summary>
    public const int GS_HP_PLAY = 102;

    /// <summary>
    /// Seat count that sizes the per-player arrays and per-player reads below, so changing it
    /// changes the byte layout of every message that reads PlayerNumber entries;
    /// CMD_S_GameEndScore.Size, CMD_S_GameEnd's cbCardCount read and CMD_CANG_INFO use a literal 8
    /// instead.
    /// </summary>
    public const int PlayerNumber = 8;

    //游戏命令码
    public const int SUB_S_GAME_STARTCANG = 98;                //藏牌开始
    /// <summary>
    /// Server codes (SUB_S_) and client codes (SUB_C_) are separate groups, and each value is
    /// unique within its group. The client codes 1 to 3 line up by name with CMD_C_OutCard,
    /// CMD_C_CangCard and CMD_C_OperateCard.
    /// </summary>
    public const int SUB_S_GAME_STARTPLAY = 99;                 //游戏开始
    public const int SUB_S_OUT_CARD = 101;				//出牌命令
    public const int SUB_S_SEND_CANGCARD = 112;                 //藏牌发送
    public const int SUB_S_SEND_CARD = 102;					//发牌命令
    public const int SUB_S_OPERATE_NOTIFY = 103;			    //操作提示
    public const int SUB_S_OPERATE_RESULT = 104;			    //操作命令
    public const int SUB_S_CANG_RESULT = 124;                   //藏牌结果
    public const int SUB_S_GAME_END_SCORE = 105;                //游戏积分
    public const int SUB_S_GAME_END = 106;				//游戏结束
    public const int SUB_S_DECIDE_BANKER = 108;                 //确定庄家
    public const int SUB_S_TABLE_CARD = 110;                    //桌面扑克
    public const int SUB_S_GUANG_GAO = 109;                     //发送广告
    public const int SUB_C_OUT_CARD = 1;                //用户出牌
    public const int SUB_C_CANG_CARD = 2;                //用户操作牌
    public const int SUB_C_OPERATE_CARD = 3;                //用户操作牌

    //游戏中的积分提示
    public class CMD_S_GameEndScore : StructBase
    {
        /// <summary>
        /// One 64-bit score per seat, allocated at construction so Init can fill it in place by
        /// index.
        /// </summary>
        public Int64[] lGameScore = new Int64[PlayerNumber];

        public CMD_S_GameEndScore()
        {
        }
        public static new int Size
        {
            get
            {
                // 8 seats × 8 bytes = 64, matching the eight ReadLongLong calls that the loop in
                // Init makes over lGameScore.Length.
                return sizeof(Int64) * 8;
            }
        }
        public override void Init(byte[] data)
        {
            // base.Init receives the buffer before any Read call, and every Init in this class
            // follows the same order.
            base.Init(data);
            for (int i = 0; i < lGameScore.Length; i++)
            {
                lGameScore[i] = ReadLongLong();
            }
        }
    }

    /// <summary>
    /// 组合子项
    /// </summary>
    public class CMD_WeaveItem : StructBase
    {
        //变量定义
        public byte cbWeaveKind;                        //组合类型
        public byte cbCenterCard;                       //中心扑克
        public byte cbPublicCard;                       //公开标志
        public ushort wProvideUser;                      //供应用户
        public byte cbHuaCardCount;                     //花牌数目

        public CMD_WeaveItem()
        {

        }
        public new static int Size
        {
            get
            {
                // 1 + 1 + 1 + 2 (ushort wProvideUser) + 1 = 6. The reads pack the two-byte field
                // between single bytes with no padding.
                return 6;
            }
        }

        public override void Init(byte[] data)
        {
            base.Init(data);
            cbWeaveKind = ReadByte();
            cbCenterCard = ReadByte();
            cbPublicCard = ReadByte();
            wProvideUser = ReadWord();
            cbHuaCardCount = ReadByte();
        }
    };

    /// <summary>
    /// 藏牌牌型结构
    /// </summary>
    public class CMD_CangCardItem : StructBase
    {
        public byte cbSiCangCount;            //四张藏牌数量
        public byte[] cbSiCangCardData; //四张藏牌牌值

        public byte cbWuCangCount;            //五张藏牌数量
        public byte[] cbWuCangCardData; //五张藏牌牌值
        public CMD_CangCardItem()
        {

        }
        public new static int Size
        {
            get
            {
                // 1 count + 6 four-card values + 1 count + 5 five-card values = 13.
                return 13;
            }
        }

        public override void Init(byte[] data)
        {
            base.Init(data);
            cbSiCangCount = ReadByte();
            // The array length is fixed at 6 whatever cbSiCangCount holds. The five-card array
            // below is likewise fixed at 5.
            cbSiCangCardData = ReadBytes(6);
            cbWuCangCount = ReadByte();
            cbWuCangCardData = ReadBytes(5);
        }
    };

    //确定庄家
    public class CMD_S_DecideBanker : StructBase
    {
        public byte bUserID;                            //确定的用户ID
        public byte bCardData;                          //拿牌数据
        public CMD_S_DecideBanker()
        {

        }
        public new static int Size
        {
            get
            {
                // Two single bytes, read in field order.
                return 2;
            }
        }

        public override void Init(byte[] data)
        {
            base.Init(data);
            bUserID = ReadByte();
            bCardData = ReadByte();
        }
    };

    //游戏开始
    public class CMD_S_GameStartCang : StructBase
    {
        public Int64 lCellScore;                            //基础积分
        public ushort wFirstCurrentUser;								//当前用户
        public byte cbFirstCurrentAction;                    //当前用户动作
        public ushort wBankerUser;								//庄家用户
        public byte[] cbCardData;						//手上扑克
        /// <summary>
        /// Created with the object so that Init can pass bytes to HuCardItem.Init without a null
        /// check; every message with a HuCardItem field does the same.
        /// </summary>
        public CmdHuapai.CMD_HuCardItem HuCardItem = new CmdHuapai.CMD_HuCardItem();                  //可以听牌

        public CMD_S_GameStartCang()
        {

        }

        public new static int Size
        {
            get
            {
                // 8 (cell score) + 2 + 1 + 2 + 5 hand cards = 18 bytes, plus the embedded item's
                // own Size.
                return 8 + 2 + 1 + 2 + 5 + CmdHuapai.CMD_HuCardItem.Size;
            }
        }

        public override void Init(byte[] data)
        {
            base.Init(data);
            lCellScore = ReadLongLong();
            wFirstCurrentUser = ReadWord();
            cbFirstCurrentAction = ReadByte();
            wBankerUser = ReadWord();
            cbCardData = ReadBytes(5);
            // The nested item gets its own slice of exactly CMD_HuCardItem.Size bytes, so the
            // outer read position moves past it by that amount however the item parses its slice.
            HuCardItem.Init(ReadBytes(CmdHuapai.CMD_HuCardItem.Size));
        }
    };

    //游戏开始
    public class CMD_S_GameStartPlay : StructBase
    {
        public Int64 lCellScore;                            //基础积分
        public ushort wCurrentUser;								//当前用户
        public byte cbCurrentAction;                    //当前用户动作
        public ushort wBankerUser;								//庄家用户
        public byte[] cbCardData;						//手上扑克

        public CMD_S_GameStartPlay()
        {

        }
        public new static int Size
        {
            get
            {
                // The same 18-byte header as CMD_S_GameStartCang (8 + 2 + 1 + 2 + 5) without the
                // trailing HuCardItem.
                return sizeof(Int64) + 2 + 1 + 2 + 5;
            }
        }

        public override void Init(byte[] data)
        {
            base.Init(data);
            lCellScore = ReadLongLong();
            wCurrentUser = ReadWord();
            cbCurrentAction = ReadByte();
            wBankerUser = ReadWord();
            // Five hand cards are read as a fixed block.
            cbCardData = ReadBytes(5);
        }
    };



    //操作结果
    public class CMD_S_OperateResult : StructBase
    {
        public ushort wOperateUser;                      //操作用户
        public ushort wProvideUser;                      //供应用户
        public byte cbOperateCode;                      //操作代码
        public byte cbOperateCard;                      //操作扑克
        public byte cbHuaCardCount;                     //花牌数目
        public ushort wCurrentUser;                      //当前用户
        public byte cbCurrentAction;                    //当前用户动作

        public CMD_S_OperateResult()
        {

        }
        public new static int Size
        {
            get
            {
                // 2 + 2 + 1 + 1 + 1 + 2 + 1 = 10, in the same order as the reads in Init.
                return 10;
            }
        }

        public override void Init(byte[] data)
        {
            base.Init(data);
            wOperateUser = ReadWord();
            wProvideUser = ReadWord();
            cbOperateCode = ReadByte();
            cbOperateCard = ReadByte();
            cbHuaCardCount = ReadByte();
            wCurrentUser = ReadWord();
            cbCurrentAction = ReadByte();

        }
    };

    //藏牌结果
    public class CMD_S_CangResult : StructBase
    {
        public ushort wOperateUser;                      //操作用户
        public byte cbOperateCode;                      //操作代码
        public byte cbOperateCard;                      //操作扑克
        public ushort wCurrentUser;                      //当前用户
        public byte cbCurrentAction;                    //当前用户动作

        public bool bFinishCang;                         //藏牌完成
        public bool bBankerHu;                           //庄家胡牌
        public CmdHuapai.CMD_HuCardItem HuCardItem = new CmdHuapai.CMD_HuCardItem();                  //可以听牌

        public CMD_S_CangResult()
        {

        }

        public new static int Size
        {
            get
            {
                // 2 + 1 + 1 + 2 + 1 for the header plus two booleans = 9. Size counts each
                // ReadBoolean as one byte.
                return 9 + CmdHuapai.CMD_HuCardItem.Size;
            }
        }

        public override void Init(byte[] data)
        {
            base.Init(data);
            wOperateUser = ReadWord();
            cbOperateCode = ReadByte();
            cbOperateCard = ReadByte();
            wCurrentUser = ReadWord();
            cbCurrentAction = ReadByte();

            bFinishCang = ReadBoolean();
            bBankerHu = ReadBoolean();
            HuCardItem.Init(ReadBytes(CmdHuapai.CMD_HuCardItem.Size));
        }
    };

    /// <summary>
    /// 游戏状态
    /// </summary>
    public class CMD_S_StatusFree : StructBase
    {
        public Int64 lCellScore;                            //基础积分
        public ushort wBankerUser;                               //庄家用户

        public CMD_S_StatusFree()
        {

        }

        public new static int Size
        {
            get
            {
                // 8-byte cell score + 2-byte banker seat = 10.
                return sizeof(Int64) + 2;
            }
        }

        public override void Init(byte[] data)
        {
            base.Init(data);
            lCellScore = ReadLongLong();
            wBankerUser = ReadWord();


        }
    };

    /// <summary>
    /// 藏牌状态
    /// </summary>
    public class CMD_S_StatusCang : StructBase
    {
        public Int64 lCellScore;                                    //基础积分
        public ushort wBankerUser ;												//庄家用户
        public ushort wCurrentUser ;												//当前用户
        public byte cbCardCount;                                     //可见扑克数目
        public byte[] cbCardData;                            //扑克数据
        public byte[] cbUserCardCount;                         //玩家扑克数目

        public byte cbLeftCardCount;                                  //剩余扑克数目
        public byte bSiCangCount;                                    //四张藏牌数量
        public byte[] bSiCangIndex;					//四张藏牌用户索引
        public byte bWuCangCount;                                    //五张藏牌数量
        public byte[] bWuCangIndex;					//五张藏牌用户索引

        public ushort wFirstCurrentUser;                             //当前用户
        public byte cbFirstCurrentAction;                           //当前用户动作
        public CmdHuapai.CMD_HuCardItem HuCardItem = new CmdHuapai.CMD_HuCardItem();                              //可以听牌
        public CMD_S_StatusCang()
        {

        }
        public new static int Size
        {
            get
            {
                // 8 + 2 + 2 + 1 + 36 + 8 + 1 + 1 + 8 + 1 + 8 + 2 + 1 = 79, plus the embedded item.
                return 79 + CmdHuapai.CMD_HuCardItem.Size;
            }
        }

        public override void Init(byte[] data)
        {
            base.Init(data);
            lCellScore = ReadLongLong();
            wBankerUser = ReadWord();
            wCurrentUser = ReadWord();
            cbCardCount = ReadByte();
            // 36 card slots are read whatever cbCardCount says. The count is kept separately from
            // the data.
            cbCardData = ReadBytes(36);
            // One byte per seat, eight bytes in all.
            cbUserCardCount = ReadBytes(PlayerNumber);

            cbLeftCardCount = ReadByte();
            bSiCangCount = ReadByte();
            // Each 藏牌 index list is PlayerNumber bytes, read right after its one-byte count.
            bSiCangIndex = ReadBytes(PlayerNumber);
            bWuCangCount = ReadByte();
            bWuCangIndex = ReadBytes(PlayerNumber);

            wFirstCurrentUser = ReadWord();
            cbFirstCurrentAction = ReadByte();
            HuCardItem.Init(ReadBytes(CmdHuapai.CMD_HuCardItem.Size));
        }
    };

    /// <summary>
    /// 游戏状态
    /// </summary>
    public class CMD_S_StatusPlay : StructBase
    {
        public Int64 lCellScore;                            //基础积分
        public ushort wBankerUser;                           //庄家用户
        public ushort wCurrentUser;							//当前用户
        public byte cbActionCard;                       //动作扑克
        public byte cbActionMask;                       //动作掩码

        public ushort wOutCardUser;							//出牌用户
        public byte cbOutCardData;                      //出牌扑克
        public byte[] cbDiscardCount;				//出牌数目
        public byte[] cbDiscardCard;		//丢弃记录

        public byte cbCardCount;                            //手上扑克数目
        public byte[] cbCardData;						//手上扑克

        public byte[] cbUserCardCount;						//玩家扑克数目

        public byte cbLeftCardCount;                        //剩余扑克数目

        public byte[] cbWeaveCount;
        /// <summary>
        /// PlayerNumber × 8 = 64 slots. The slots are null until Init, which allocates and fills
        /// every one of them.
        /// </summary>
        public CMD_WeaveItem[] WeaveItemArray = new CMD_WeaveItem[PlayerNumber * 8];	//组合扑克

        public byte bSiCangCount;                            //四张藏牌数量
        public byte[] bSiCangIndex;					//四张藏牌用户索引
        public byte bWuCangCount;                            //五张藏牌数量
        public byte[] bWuCangIndex;					//五张藏牌用户索引

        public CmdHuapai.CMD_HuCardItem HuCardItem = new CmdHuapai.CMD_HuCardItem();                          //可以听牌
        public byte[] bHu;

        public Int64[] lGameScore = new Int64[PlayerNumber];

        public CMD_S_StatusPlay()
        {

        }
        public new static int Size
        {
            get
            {
                // The fixed part before the weaves is 8 + 2 + 2 + 1 + 1 + 2 + 1 + 8 + 272 + 1 + 36
                // + 8 + 1 + 8 = 351. The 64 weave items add 64 × 6 = 384. Then come 1 + 8 and 1 +
                // 8 for the two 藏牌 count/index groups, the HuCardItem, 8 bytes of bHu and 64 bytes
                // of scores. For example, 351 + 384 + 9 + 9 + 8 + 64 = 825 bytes plus
                // CMD_HuCardItem.Size.
                return 351 + CMD_WeaveItem.Size*8*PlayerNumber 
                    + 1+8
                    +1+8+CmdHuapai.CMD_HuCardItem.Size+8
                    + 64;
            }
        }

        public override void Init(byte[] data)
        {
            base.Init(data);
            lCellScore = ReadLongLong();
            wBankerUser = ReadWord();
            wCurrentUser = ReadWord();
            cbActionCard = ReadByte();
            cbActionMask = ReadByte();
            wOutCardUser = ReadWord();
            cbOutCardData = ReadByte();

            cbDiscardCount = ReadBytes(PlayerNumber);
            // The 272 discard bytes are read as one flat block, with no per-seat split here.
            cbDiscardCard = ReadBytes(272);

            cbCardCount = ReadByte();
            cbCardData = ReadBytes(36);

            cbUserCardCount = ReadBytes(PlayerNumber);

            cbLeftCardCount = ReadByte();
            // cbWeaveCount is part of the 351-byte fixed part and is read before the weave items,
            // not interleaved with them.
            cbWeaveCount = ReadBytes(PlayerNumber);
            // Each weave item is created fresh and given its own 6-byte slice, so calling Init
            // again on the same object rebuilds all 64 items.
            for (int i = 0; i < WeaveItemArray.Length; i++)
            {
                WeaveItemArray[i] = new CMD_WeaveItem();
                WeaveItemArray[i].Init(ReadBytes(CMD_WeaveItem.Size));

            }

            bSiCangCount = ReadByte();
            bSiCangIndex =  ReadBytes(PlayerNumber);
            bWuCangCount = ReadByte();
            bWuCangIndex = ReadBytes(PlayerNumber);

            HuCardItem.Init(ReadBytes(CmdHuapai.CMD_HuCardItem.Size));
            // One byte per seat, counted as the lone 8 term in Size.
            bHu = ReadBytes(PlayerNumber);

            // The scores come last: 8 × 8 = 64 bytes, the final term of Size.
            for (int i = 0; i < lGameScore.Length; i++)
            {
                lGameScore[i] = ReadLongLong();
            }  
        }
    };

    //用户出牌
    public class CMD_S_OutCard : StructBase
    {
        public ushort wOutCardUser;                      //出牌用户
        public byte cbOutCardData;                      //出牌扑克

        public CMD_S_OutCard()
        {

        }
        public new static int Size
        {
            get
            {
                // 2-byte seat + 1 card byte.
                return 3;
            }
        }

        public override void Init(byte[] data)
        {
            base.Init(data);
            wOutCardUser = ReadWord();
            cbOutCardData = ReadByte();
        }
    };

    //藏牌发送
    public class CMD_S_SendCangCard : StructBase
    {
        public byte cbSendCount;                        //发牌数目
        public byte[] cbCardData;                          //扑克列表
        public ushort wCurrentUser;							//当前用户

        public CMD_S_SendCangCard()
        {

        }
        public new static int Size
        {
            get
            {
                // 1 count + 2 card bytes + 2-byte seat = 5.
                return 5;
            }
        }

        public override void Init(byte[] data)
        {
            base.Init(data);
            cbSendCount = ReadByte();
            // Two card bytes are read whatever cbSendCount holds.
            cbCardData = ReadBytes(2);
            wCurrentUser = ReadWord();
        }
    };

    //发送扑克
    public class CMD_S_SendCard : StructBase
    {
        public byte cbSendCount;                    //发牌数目
        public byte[] cbCardData;                      //扑克列表
        public byte cbActionMask;                   //动作掩码
        public ushort wCurrentUser;							//当前用户
        public bool bIsHD;

        public CmdHuapai.CMD_HuCardItem HuCardItem = new CmdHuapai.CMD_HuCardItem();                      //可以听牌

        public CMD_S_SendCard()
        {

        }
        public new static int Size
        {
            get
            {
                // 1 + 2 + 1 + 2 + 1 (bIsHD) = 7, plus the embedded item.
                return 7+CmdHuapai.CMD_HuCardItem.Size;
            }
        }

        public override void Init(byte[] data)
        {
            base.Init(data);
            cbSendCount = ReadByte();
            cbCardData = ReadBytes(2);
            cbActionMask = ReadByte();
            wCurrentUser = ReadWord();
            bIsHD = ReadBoolean();

            HuCardItem.Init(ReadBytes(CmdHuapai.CMD_HuCardItem.Size));
        }
    };

    //操作提示
    public class CMD_S_OperateNotify : StructBase
    {
        public ushort wResumeUser;						//还原用户
        public byte cbActionMask;                   //动作掩码
        public byte cbActionCard;					//动作扑克
        public CmdHuapai.CMD_HuCardItem HuCardItem = new CmdHuapai.CMD_HuCardItem();                      //可以听牌

        public CMD_S_OperateNotify()
        {

        }
        public new static int Size
        {
            get
            {
                // 2-byte seat + mask byte + card byte = 4, plus the embedded item.
                return 4+CmdHuapai.CMD_HuCardItem.Size;
            }
        }

        public override void Init(byte[] data)
        {
            base.Init(data);
            wResumeUser = ReadWord();
            cbActionMask = ReadByte();
            cbActionCard = ReadByte();
            HuCardItem.Init(ReadBytes(CmdHuapai.CMD_HuCardItem.Size));
        }
    };

    //游戏结束
    public class CMD_S_GameEnd : StructBase
    {
        public byte cbChiHuCard;                        //吃胡扑克
        public ushort wProvideUser;							//供应用户
        /// <summary>
        /// Both per-seat arrays are sized at construction, and Init loops over their Length.
        /// </summary>
        public Int64[] lGameScore = new Int64[PlayerNumber];						//游戏积分
        public byte[] cbCardCount;						//扑克数目
        public byte[] cbCardData;					//扑克列表
        public byte bGoldCard;                               //幻化财神牌值
        public Int64 lTax;                                  //游戏税收
        public ushort wChiHuUserCount; 							//胡牌次数
        public bool bIsQuit;                             //吃胡是否逃跑
        public int[] lHuPoint = new int[PlayerNumber];                          //玩家吃胡分数
        public ushort wWinner;                           //胡牌玩家
        public byte[] cbHuaHandCount;                        //花牌统计
        public CmdHuapai.CMD_HuCardItem HuCardItem = new CmdHuapai.CMD_HuCardItem();                      //可以听牌

        public CMD_S_GameEnd()
        {

        }
        public new static int Size
        {
            get
            {
                // 3 covers cbChiHuCard and wProvideUser. Then come 64 score bytes, 8 count bytes
                // and 288 card bytes. After those: 1 gold card, 8 tax, 2 count, 1 quit flag, 2
                // winner, 32 for eight int hu points and 5 flower counts. For example, 3 + 64 + 8
                // + 288 + 1 + 8 + 2 + 1 + 2 + 32 + 5 = 414 bytes before the HuCardItem.
                return 3
                    + sizeof(Int64)*PlayerNumber
                    + PlayerNumber
                    + 288
                    + 1 + sizeof(Int64) + 2 + 1 + 2 + sizeof(int) * PlayerNumber + 5
                    + CmdHuapai.CMD_HuCardItem.Size;
            }
        }
        public override void Init(byte[] data)
        {
            base.Init(data);
            cbChiHuCard = ReadByte();
            wProvideUser = ReadWord();

            for (int i = 0; i < lGameScore.Length; i++)
            {
                lGameScore[i] = ReadLongLong();
            }
            cbCardCount = ReadBytes(8);
            // 288 card bytes are read as one flat block.
            cbCardData = ReadBytes(288);
            bGoldCard = ReadByte();
            lTax = ReadLongLong();
            wChiHuUserCount = ReadWord();
            bIsQuit = ReadBoolean();
            // wWinner is read before lHuPoint, although it is declared after it; the read order,
            // not the declaration order, fixes the layout.
            wWinner = ReadWord();
            for (int i = 0; i < lHuPoint.Length; i++)
            {
                // Size counts each hu point as sizeof(int) = 4 bytes, so ReadLong here has to
                // consume four bytes for the remaining fields to line up.
                lHuPoint[i] = ReadLong();
            }
            // Five flower-count bytes are read, matching the trailing 5 in Size.
            cbHuaHandCount = ReadBytes(5);
            HuCardItem.Init(ReadBytes(CmdHuapai.CMD_HuCardItem.Size));

        }
    };

    //藏牌处理
    public class CMD_C_CangCard : StructBase
    {
        public byte cbOperateCode;                      //操作代码
        public byte cbOperateCard;                      //操作扑克

        public CMD_C_CangCard()
        {

        }
        public new static int Size
        {
            get
            {
                // Operate code byte + card byte.
                return 2;
            }
        }
        public override void Init(byte[] data)
        {
            base.Init(data);
            cbOperateCode = ReadByte();
            cbOperateCard = ReadByte();
        }
        /// <summary>
        /// Writes the fields in the same order Init reads them, then returns base.ToArray().
        /// Keeping the two orders the same lets a packet built here be parsed back by Init.
        /// </summary>
        public override byte[] ToArray()
        {
            WriteByte(cbOperateCode);
            WriteByte(cbOperateCard);
            return base.ToArray();
        }
    }

    //操作命令
    public class CMD_C_OperateCard : StructBase
    {
        public byte cbOperateCode;					//操作代码
        public byte cbOperateCard;					//操作扑克

        public CMD_C_OperateCard()
        {

        }
        public new static int Size
        {
            get
            {
                // Same two-byte layout as CMD_C_CangCard; only the message code sent with it
                // differs.
                return 2;
            }
        }

        public override void Init(byte[] data)
        {
            base.Init(data);
            cbOperateCode = ReadByte();
            cbOperateCard = ReadByte();
        }
        public override byte[] ToArray()
        {
            // The write order mirrors the read order in Init above.
            WriteByte(cbOperateCode);
            WriteByte(cbOperateCard);
            return base.ToArray();
        }
    };

    //出牌命令
    public class CMD_C_OutCard : StructBase
    {
        public byte cbCardData;                     //出牌扑克列表

        public CMD_C_OutCard()
        {

        }
        public new static int Size
        {
            get
            {
                // A single card byte.
                return 1;
            }
        }

        public override void Init(byte[] data)
        {
            base.Init(data);
            cbCardData = ReadByte();
        }
        public override byte[] ToArray()
        {
            // One byte is written, matching Size.
            WriteByte(cbCardData);
            return base.ToArray();
        }
    };

    /// <summary>
    /// 藏牌信息
    /// </summary>
    public class CMD_CANG_INFO : StructBase
    {
        //藏牌信息
        public byte[] cbUserCangCount;

        public CMD_CANG_INFO()
        {   

        }
        public new static int Size
        {
            get
            {
                // One byte per seat for eight seats.
                return 8;
            }
        }

        public override void Init(byte[] data)
        {
            base.Init(data);
            // Eight bytes are read with a literal 8 rather than PlayerNumber.
            cbUserCangCount = ReadBytes(8);
        }
    };
}
