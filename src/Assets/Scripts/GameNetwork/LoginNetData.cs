/*
 * Declares the fixed-size binary message bodies exchanged with the platform server, each one a
 * StructBase subclass. Outgoing messages override ToArray: they call Write helpers field by field
 * and then return base.ToArray(), so the sequence of Write calls is the byte layout. Incoming
 * messages override Init: they call base.Init(data) first and then Read helpers in field order.
 * Each read consumes the next bytes, so moving one read shifts every field after it. Each static
 * Size adds up the byte widths, and nested structures are parsed from, or written as, their own
 * sub-arrays inside a parent message.
 */
using UnityEngine;
using ELTEVIK.NET;
using System;

/// <summary>
/// Login request. The fixed fields come first, then two tagged extras. Each extra is a 4-byte
/// tagDataDescribe header followed directly by its value: the channel byte, then the game kind
/// word.
/// </summary>
public class CMD_GP_LogonByAccounts : StructBase
{
    public uint dwLabbyVersion;                            //大厅版本
    public string szAccounts;                              //登录帐号
    public string szPassWord;                              //密码标识
    /// <summary>
    /// Not allocated here, so the caller must set it. Size counts 4 * 9 bytes for this list, so
    /// nine entries keep the written length in step with that figure. A null array throws when
    /// ToArray reaches the foreach.
    /// </summary>
    public uint[] dwGameVersion;//游戏版本号     
    public string szUserEntryPoint;                         //呢称
    public uint dwDeviceType;                                 //设备类型
    public string strComputerID;                              //机器标识

    /// <summary>
    /// The header objects live on the instance and are refilled inside ToArray just before they are
    /// serialized, so any values a caller put into them are overwritten.
    /// </summary>
    tagDataDescribe tagDescribe = new tagDataDescribe(); // 渠道信息
    public byte cbChannelID;                                          //渠道编号
    tagDataDescribe tagDescribe1 = new tagDataDescribe(); // 游戏种类信息
    public ushort cbGameKind;                                        //游戏种类 

    public static int Size
    {
        get
        {
            // Worked sum: 4 version bytes + 32 account + 33 password + 36 for nine versions + 16
            // entry point + 4 device type + 33 machine ID = 158.
            return 4 + 32 + 33 + 4 * 9 + 16 +4 + 33;
        }
    }


    public override byte[] ToArray()
    {
        // The write order here is the wire order. String fields go into slots of the stated byte
        // counts: 32 for the account, 33 for the password, 16 for the entry point and 33 for the
        // machine ID.
        WriteDWord(dwLabbyVersion);
        WriteString(szAccounts, 32);
        WriteString(szPassWord, 33);

        foreach(uint a in dwGameVersion)
        {
            WriteDWord(a);
        }

        WriteString(szUserEntryPoint, 16);
        WriteDWord(dwDeviceType);
        WriteString(strComputerID, 33);

        // wDataSize matches the width of the value written right after this header: 1, because
        // cbChannelID goes out through WriteByte.
        tagDescribe.wDataSize = 1;
        tagDescribe.wDataDescribe = 1004;

        // tagDescribe.ToArray() produces two words, so the header is copied with an explicit
        // length of 4.
        WriteBytes(tagDescribe.ToArray(), 4);
        WriteByte(cbChannelID);

        // Size 2 here, because cbGameKind is a ushort written with WriteWord right after this
        // header.
        tagDescribe1.wDataSize = 2;
        tagDescribe1.wDataDescribe = 1005;


        WriteBytes(tagDescribe1.ToArray(), 4);
        WriteWord(cbGameKind);

        return base.ToArray();
    }
}
/// <summary>
/// Update-check request of 4 + 1 + 2 + 4 + 33 = 44 bytes. Unlike the login body, the channel and
/// game kind are written inline with no tagDataDescribe headers in front of them.
/// </summary>
public class CMD_GP_CheckUpdate : StructBase
{
    public uint dwLabbyVersion;			    //大厅版本
    public byte cbChannelID;                    //渠道编号
    public ushort cbGameKind;			            //游戏种类 
    public uint dwDeviceType;                 //设备类型
    public string strComputerID;              //机器标识

    public static int Size
    {
        get
        {
            return 4 + 1 + 2 + 4 + 33;
        }
    }


    public override byte[] ToArray()
    {
        WriteDWord(dwLabbyVersion);
        WriteByte(cbChannelID);
        WriteWord(cbGameKind);
        WriteDWord(dwDeviceType);
        WriteString(strComputerID, 33);

        return base.ToArray();
    }
}

/// <summary>
/// Sixteen-byte timestamp laid out like the Windows SYSTEMTIME structure: eight 2-byte words, read
/// in the same order as the fields are declared.
/// </summary>
public class SYSTEMTIME : StructBase
{
    public ushort wYear;
    public ushort wMonth;
    public ushort wDayOfWeek;
    public ushort wDay;
    public ushort wHour;
    public ushort wMinute;
    public ushort wSecond;
    public ushort wMilliseconds;

    /// <summary>
    /// Leaves every field at zero until Init fills them from a buffer.
    /// </summary>
    public SYSTEMTIME()
    {

    }

   
    public static int Size
    {
        get {
            return 2 + 2 + 2 + 2 + 2 + 2 + 2 + 2;
        }
    }


    public override void Init(byte[] data)
    {
        // Load the buffer before any ReadWord call. Each read then takes the next 2 bytes, so
        // wYear comes from bytes 0–1 and wMilliseconds from bytes 14–15.
        base.Init(data);

        wYear = ReadWord();
        wMonth = ReadWord();
        wDayOfWeek = ReadWord();
        wDay = ReadWord();

        wHour = ReadWord();
        wMinute = ReadWord();

        wSecond = ReadWord();

        wMilliseconds = ReadWord();
    }
}

/// <summary>
/// Login success reply. Init reads the fields strictly in declaration order. Unsigned DWORD and
/// signed INT fields share the same 4-byte width, so only the helper used decides how the sign is
/// read.
/// </summary>
public class CMD_GP_LogonSuccess : StructBase
{
    public ushort wFaceID;                  //头像索引
    public byte cbGender;                   //用户性别
    public byte cbAccountType;              //账号类型（是否游客类型：0为游客）
    public byte cbMember;                     //用户等级
    public uint dwUserID;                                 //用户 I D
    public uint dwGameID;                                 //游戏 I D
    public uint dwExperience;                             //用户经验
    public int lLoveliness;                              //用户魅力
    public int lUserMedal;                               //用户奖牌

    public uint dwCustomFaceVer;                          //头像版本 
    public byte cbMoorMachine;                              //锁定机器

    public byte cbProLocker;        //道具锁
    public int nHammerCount;        //重生锤
    public int nTicketCount;        //参赛证
    public int nPlayTimeCount;         //游戏时长
    public int cUserClassLevel;          //用户分层        
    public byte cGetDaliyAwardFlag;      //可以直接领取　１可以，其它不可以
    public byte cGoldFlag;               //是否破产用户:1破产用户，0非破产用户
    public int iDaliyLoseCount;          //每日三次破产次数     
    public int iDaliyWinCount;           //每日三次盈利次数
    public Int64 lGameScore;
    public uint lWinCount;                      //胜利盘数
    public uint lLostCount;                    //失败盘数
    public uint lDrawCount;                   //和局盘数
    public uint lFleeCount;                     //逃跑盘数
    public uint lGamePoint;                 //用户游戏豆

    public byte cbCertiStatus;                  //实名认证标志
    public byte[] szToken;     //一个设备token 用于推送
    public long lDiamond;        //钻石

    public static int Size
    {
        get
        {
            // Running total: five bytes for face, gender, type and member; six 4-byte values bring
            // it to 29; two lock bytes make 31. Four ints make 47, two flag bytes 49, two daily
            // counters 57, and the 8-byte score 65. Five win/loss dwords make 85, the
            // certification byte 86, and the 33-byte token ends it at 119.
            return 2 + 1 + 1 + 1 + 4 + 4 + 4 + 4 + 4 + 4 + 1 + 1 + 4 + 4 + 4 + 4 + 1 + 1
                + 4 + 4 + 8 + 4 + 4 + 4 + 4 + 4 + 1 + 33;
        }
    }


    public override void Init(byte[] data)
    {
        base.Init(data);

        // The first read takes bytes 0–1 for the face index. Every later field's offset depends on
        // the exact sequence of reads below.
        wFaceID = ReadWord();
        cbGender = ReadByte();
        cbAccountType = ReadByte();
        cbMember = ReadByte();
        dwUserID = ReadDWord();
        dwGameID = ReadDWord();
        dwExperience = ReadDWord();
        lLoveliness = ReadINT();
        lUserMedal = ReadINT();

        dwCustomFaceVer = ReadDWord();
        cbMoorMachine = ReadByte();

        cbProLocker = ReadByte();
        nHammerCount = ReadINT();
        nTicketCount = ReadINT();
        nPlayTimeCount = ReadINT();
        cUserClassLevel = ReadINT();
        cGetDaliyAwardFlag = ReadByte();


        cGoldFlag = ReadByte();
        iDaliyLoseCount = ReadINT();
        iDaliyWinCount = ReadINT();
        // lGameScore is the only 8-byte value in this reply. It is read with ReadINT64 and sits at
        // offset 57.
        lGameScore = ReadINT64();

        lWinCount = ReadDWord();
        lLostCount = ReadDWord();
        lDrawCount = ReadDWord();
        lFleeCount = ReadDWord();
        lGamePoint = ReadDWord();

        cbCertiStatus = ReadByte();
        // The token is kept as 33 raw bytes. No text decoding happens here.
        szToken = ReadBytes(33);

    }
}


/// <summary>
/// Login failure reply of 4 + 128 = 132 bytes.
/// </summary>
public class CMD_GP_LogonError : StructBase
{
    public int lErrorCode;			//错误代码
    public byte[] szErrorDescribe;           //错误原因

    public static int Size
    {
        get
        {
            return 4 + 128;
        }
    }


    public override void Init(byte[] data)
    {
        base.Init(data);

        // ReadLong gives a 4-byte signed value here, matching the 4 counted in Size, not a C#
        // 64-bit long.
        lErrorCode = ReadLong();
        // The description stays as undecoded bytes. Turning it into text is left to whoever reads
        // the field.
        szErrorDescribe = ReadBytes(128);
    }
}


/// <summary>
/// List display settings: a run of flags, counts and packed colours, followed by a fixed table of
/// game kind IDs.
/// </summary>
public class CMD_GP_ListConfig : StructBase
{
    public bool bShowOnLineCount;           //显示人数
    public uint crSelectBk;		      //选择背景
    public bool bActiveFlag;                //显示活跃
    public byte cbActiveKindIDCount;        //游戏数
    public uint crActiveBk;		        //背景颜色
    public uint crActiveText;		  //文字颜色
    public bool bHotFlag;                   //热门显示
    public uint dwHottestPlayerCount;     //火爆人数
    public uint dwHotterPlayerCount;      //火热人数
    public uint crHottestText;		//火爆颜色
    public uint crHotterText;		   //火热颜色
    /// <summary>
    /// Allocated with 255 slots up front, so Init can fill it in place without creating a new
    /// array.
    /// </summary>
    public ushort[] wActiveKindID = new ushort[255];

    public static new int Size
    {
        get
        {
            // A flat 32 for the leading fields plus Marshal.SizeOf(ushort) = 2 per kind ID gives
            // 32 + 2 * 255 = 542.
            return 32 + System.Runtime.InteropServices.Marshal.SizeOf(typeof(ushort)) * 255;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);

        bShowOnLineCount = ReadBoolean();
        // Colours stay as packed uint values. Nothing in this class converts them into another
        // colour type.
        crSelectBk = ReadCOLORREF(); 
        bActiveFlag = ReadBoolean();
        cbActiveKindIDCount = ReadByte();
        crActiveBk = ReadCOLORREF();
        crActiveText = ReadCOLORREF();
        bHotFlag = ReadBoolean();
        dwHottestPlayerCount = ReadDWord();
        dwHotterPlayerCount = ReadDWord();
        crHottestText = ReadCOLORREF();
        crHotterText = ReadCOLORREF();

        // Every one of the 255 slots is read, whatever cbActiveKindIDCount holds, so the buffer
        // must contain the whole table.
        for(int i=0;i<wActiveKindID.Length;i++)
        {
            wActiveKindID[i] = ReadWord();
        }
    }
}
/// <summary>
/// Four-byte extra-data header: a size word, then a type word. Init parses one and ToArray writes
/// one; the login request uses ToArray to put one in front of each extra value.
/// </summary>
public class tagDataDescribe : StructBase
{
    public ushort wDataSize;            //数据大小
    public ushort wDataDescribe;        //数据类型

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
        wDataSize = ReadWord();
        wDataDescribe = ReadWord();
    }

    public override byte[] ToArray()
    {
        WriteWord(wDataSize);
        WriteWord(wDataDescribe);

        return base.ToArray();
    }
}

/// <summary>
/// Game type entry of 2 + 2 + 32 = 36 bytes. The 32-byte name is left as raw bytes.
/// </summary>
public class tagGameType:StructBase
{
    public ushort wSortID;			    //排序标识
    public ushort wTypeID;				//类型 I D
    public byte[] szTypeName;         //种类名字

    public static int Size
    {
        get
        {
            return 2 + 2 + 32;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);

        wSortID = ReadWord();
        wTypeID = ReadWord();
        szTypeName = ReadBytes(32);
    }
}

/// <summary>
/// Game kind entry of 2 + 2 + 2 + 4 + 4 + 32 + 32 + 128 + 4 = 210 bytes. The three text slots are
/// handled three different ways in Init.
/// </summary>
public class tagGameKind:StructBase
{
    public ushort wSortID;			    //排序标识
    public ushort wTypeID;				//类型 I D
    public ushort wKindID;				//名称 I D
    public uint dwMaxVersion;		    //最新版本
    public uint dwOnLineCount;		    //在线人数
    public byte[] szKindName;          //游戏名字
    public string szProcessName;         //进程名字
    public string strUpdateUrl;           //升级地址
    public uint dwAllowConnect;           //兼容检测

    public static int Size
    {
        get
        {
            return 2 + 2 + 2 + 4 + 4 + 32 + 32 + 128 + 4;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);

        wSortID = ReadWord();
        wTypeID = ReadWord();
        wKindID = ReadWord();
        dwMaxVersion = ReadDWord();
        dwOnLineCount = ReadDWord();
        // The kind name stays as 32 raw bytes.
        szKindName = ReadBytes(32);
        // The process name, by contrast, is decoded by ReadString over its 32-byte slot.
        szProcessName = ReadString(32);
        // The 128-byte URL slot is read as bytes first and then turned into a string through
        // Utility.GetPlatfromEncodingString, not through ReadString.
        strUpdateUrl = Utility.GetPlatfromEncodingString(ReadBytes(128));
        dwAllowConnect = ReadDWord();
    }
}

/// <summary>
/// Station entry of four words plus a 32-byte raw name, 40 bytes in total.
/// </summary>
public class tagGameStation:StructBase
{
    public ushort wSortID;			    //排序标识
    public ushort wKindID;				//类型 I D
    public ushort wJoinID;            //挂接类型
    public ushort wStationID;			//站点 I D
    public byte[] szStationName;        //站点名称

    public static int Size
    {
        get
        {
            return 2 + 2 + 2 + 2 + 32;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);

        wSortID = ReadWord();
        wKindID = ReadWord();
        wJoinID = ReadWord();
        wStationID = ReadWord();
        szStationName = ReadBytes(32);
    }
}
//游戏钻石数请求
public class CMD_Diamond_Req : StructBase
{
    /// <summary>
    /// Request written as a word, a dword, then the login password copied into a 33-byte slot.
    /// </summary>
    public ushort wGameKind; //游戏类型
    public uint dwUserID;  //玩家ID
    public byte[] szLoginPsw; //登录密码
    public static int Size
    {
        get
        {
            return 2 + 4 + 32;
        }
    }

    public override byte[] ToArray()
    {
        WriteWord(wGameKind);
        WriteDWord(dwUserID);
        WriteBytes(szLoginPsw, 33);

        return base.ToArray();
    }
}
//获取玩家钻石数
public class CMD_GP_UserScore_Req : StructBase
{
    /// <summary>
    /// Request made of the user ID followed by a 33-byte password slot, 4 + 33 = 37 bytes. It has
    /// the same layout as CMD_GP_LowPro_Get.
    /// </summary>
    public uint dwUserID; //大厅用户ID
    public byte[] szLoginPsw; //密码

    public static int Size
    {
        get
        {
            return 4 + 33;
        }
    }

    public override byte[] ToArray()
    {
        WriteDWord(dwUserID);
        WriteBytes(szLoginPsw, 33);

        return base.ToArray();
    }
}

/// <summary>
/// Score reply. Size counts ReadScore as 8 bytes for each of the three long amounts and 4 bytes for
/// each int: 8 + 8 + 4 + 4 + 4 + 8 = 36.
/// </summary>
public class CMD_GP_UserScore : StructBase
{
    public long lGold;//游戏币数目
    public long lBankGold;        //银行游戏币
    public int lGamePoint;           //用户游戏豆
    public int lUserMedal;         //用户奖牌
    public int lExperience;         //用户经验
    public long lDiamond;        //钻石
    public static new int Size
    {
        get
        {
            return 8 + 8 + 4 + 4 + 4 + 8;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);

        // The read order interleaves 8-byte and 4-byte values. lDiamond comes after the three
        // ints, at offset 28.
        lGold = ReadScore();
        lBankGold = ReadScore();
        lGamePoint = ReadINT();
        lUserMedal = ReadINT();
        lExperience = ReadINT();
        lDiamond = ReadScore();
    }
}

/// <summary>
/// Reply of 4 + 8 + 4 = 16 bytes. The count comes through ReadLong (4 bytes), the gold through
/// ReadLongLong (8 bytes) and the time through ReadINT (4 bytes).
/// </summary>
public class CMD_GP_LowPro_Info : StructBase
{
    public int lNowTimes;        //玩家当前领取次数
    public long lGold;                    //玩家金币数
    public int ITime;            //计算总次数开始时间 为0 表示 计时未开启

    public static new int Size
    {
        get
        {
            return 4 + 8+ 4;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);

        lNowTimes = ReadLong();
        lGold = ReadLongLong();
        ITime = ReadINT();
    }
}
/// <summary>
/// Request of 4 + 32 + 1 = 37 bytes. Size spells the 33-byte password slot as 32 + 1.
/// </summary>
public class CMD_GP_LowPro_Get : StructBase
{
    public uint dwUserID;        //用户 I D
    public byte[] szLoginPsw;       //密码字符串

    public static int Size
    {
        get
        {
            return 4 + 32+1;
        }
    }

    public override byte[] ToArray()
    {
        WriteDWord(dwUserID);
        WriteBytes(szLoginPsw, 33);

        return base.ToArray();
    }
}

/// <summary>
/// Reply of 1 + 8 + 4 + 128 = 141 bytes. The result byte is followed by the gold amount, the wait
/// time and a raw reason text.
/// </summary>
public class CMD_GP_LowPro_Return : StructBase
{
    public byte cbReturnValue;        //1 开启任务成功 
                                      //2 时间未到 单位秒
                                      //3 金币不满足条件
                                      //4 达到最大次数
                                      //5 登录密码错误
                                      //6 用户ID错误
    public long lGold;                    //可以领取的金币数
    public int ITime;            //下次可以领取的剩余时间 单位秒
    public byte[] szDescribeString;      //请求失败的原因

    public static new int Size
    {
        get
        {
            return 1 + 8+4 + 128;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);

        cbReturnValue = ReadByte();
        lGold = ReadLongLong();
        ITime = ReadINT();
        // The reason is read as 128 raw bytes, whatever cbReturnValue is, because the layout has a
        // fixed size.
        szDescribeString = ReadBytes(128);
    }
}

/// <summary>
/// Bank request of 1 + 8 + 4 + 4 + 33 = 50 bytes. The amount is written as a signed 8-byte value
/// through WriteLongLong.
/// </summary>
public class CMD_GP_BankOperate : StructBase
{
    public byte cbType;        //银行操作类型1存入2取出
    public long lGold;           //操作金额
    public uint dwUserID;        //请求时使用，应答时为0
    public uint dwClientIP;      //被请求客户端IP，应答时为0
    public byte[] szPassWord;   //存取密码（MD5之后）

    public static int Size
    {
        get
        {
            return 1 + 8 + 4 + 4 + 32+1;
        }
    }

    public override byte[] ToArray()
    {
        WriteByte(cbType);
        WriteLongLong(lGold);
        WriteDWord(dwUserID);
        WriteDWord(dwClientIP);
        // The password bytes go into a 33-byte slot, the last field of the request.
        WriteBytes(szPassWord, 33);

        return base.ToArray();
    }
}

public class CMD_GP_BankOpreateResult : StructBase
{
    /////////////////////下行数据包///////////////////////
    /// 操作结果
    /// 1 存入游戏币成功
    /// 2 取出游戏币成功
    /// 3 账号不存在
    /// 4 用户不在线
    /// 5 密码错误
    /// 6 银行游戏币不足
    /// 7 携带游戏币超限[多少万]
    /// 8 服务器繁忙
    public int IReturnValue;
    public long IGold;
    public long IBankGold;
    public byte[] szDescribeString;       //操作失败的原因

    /// <summary>
    /// 4 + 8 + 8 + 128 = 148: a 4-byte result code, two 8-byte amounts, and a 128-byte reason.
    /// </summary>
    public static new int Size
    {
        get
        {
            return 4 + 8 + 8 + 128;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);

        // The result code is read with ReadLong as a 4-byte signed value. It is followed by the
        // carried amount and then the bank amount, each read with ReadLongLong.
        IReturnValue = ReadLong();
        IGold = ReadLongLong();
        IBankGold = ReadLongLong();
        szDescribeString = ReadBytes(128);
    }
}

/// <summary>
/// Room entry. Five words (10 bytes), three dwords (22), the 32-byte name (54), two words (58), the
/// level byte (59) and the 8-byte entry score make 67 bytes.
/// </summary>
public class tagGameServer:StructBase
{
    public ushort wSortID;			    //排序标识
    public ushort wKindID;				//类型 I D
    public ushort wServerID;			//房间 I D
    public ushort wStationID;			//站点 I D
    public ushort wServerPort;		    //房间端口
    /// <summary>
    /// Both addresses are kept as raw uint values. Nothing in this class formats them as addresses.
    /// </summary>
    public uint dwServerAddr;		    //房间地址
    public uint dwServerAddrHelper;      //房间地址2
    public uint dwOnLineCount;	        //在线人数
    public byte[] szServerName;       //房间名称
    public ushort wServerType;		    //房间属性
    public ushort wLimitCount;	        //限制人数 --房间服务器人数，服务器开关
    public byte cbRoomLev;                //房间等级
    public Int64 IEnterLimitScore;        //进入所需分数


    public static int Size
    {
        get
        {
            return 2 + 2 + 2 + 2 + 2 + 4 + 4 + 4 + 32 + 2 + 2 + 1 + 8;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);
        wSortID = ReadWord();
        wKindID = ReadWord();
        wServerID = ReadWord();
        wStationID = ReadWord();
        wServerPort = ReadWord();
        dwServerAddr = ReadDWord();
        dwServerAddrHelper = ReadDWord();
        dwOnLineCount = ReadDWord();
        szServerName = ReadBytes(32);
        wServerType = ReadWord();
        wLimitCount = ReadWord();
        cbRoomLev = ReadByte();
        // The entry score is the last field and the only 8-byte one, read with ReadLongLong at
        // offset 59.
        IEnterLimitScore = ReadLongLong();
    }
}

/// <summary>
/// List request of 4 + 4 + 16 + 2 = 26 bytes. The entry point string is written into a 16-byte slot
/// between the class level and the kind ID.
/// </summary>
public class CMD_GP_ReqList : StructBase
{
    public uint dwUserID;        //用户 ID
    public int cUserClassLevel;     //用户分层
	public string szUserEntryPoint;	
    public ushort wKindID;//游戏类型ID

    public static int Size
    {
        get
        {
            return 4 + 4 +16 + 2;
        }
    }


    public override byte[] ToArray()
    {
        WriteDWord(dwUserID);
        WriteINT(cUserClassLevel);
        WriteString(szUserEntryPoint,16);
        WriteWord(wKindID);

        return base.ToArray();
    }
}

/// <summary>
/// Sign-in status reply of 1 + 4 + 3 * 28 = 89 bytes, counting the leading flag as one byte. It
/// carries three parallel tables of seven ints each.
/// </summary>
public class CMD_GP_NewSignStatus : StructBase
{
    public bool bSigned;           //今天是否签过到
    public int nIndex;            //要签第几天1-7
    public int[] prop = new int[7];
    public int[] kind = new int[7];
    public int[] muilt = new int[7];
    public static new int Size
    {
        get
        {
            return 1 + 4 + 4 * 7 + 4 * 7 + 4 * 7;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);
        bSigned = ReadBoolean();
        nIndex = ReadINT();
        // All seven prop values are read first, then all seven kind values, then all seven muilt
        // values. The layout is grouped by table, not by day, so day i is prop[i], kind[i] and
        // muilt[i].
        for (int _i = 0; _i < 7; _i++)
        {
            prop[_i] = ReadINT();
        }
        for (int _i = 0; _i < 7; _i++)
        {
            kind[_i] = ReadINT();
        }
        for (int _i = 0; _i < 7; _i++)
        {
            muilt[_i] = ReadINT();
        }
    }
}

/// <summary>
/// Broadcast message of 1 + 32 + 4 + 120 = 157 bytes. Init and ToArray use the same field order and
/// slot widths, so a parsed instance can be written back in the same layout.
/// </summary>
public class CMD_GF_BugleProperty : StructBase
{
    public byte cbSendLocation;			       //发送位置
    public byte[] szUserName;               //用户昵称
    public uint crText;			       //喇叭颜色
    public byte[] szContext;

    public static new int Size
    {
        get
        {
            return 1 + 32 + 4 + 120;
        }
    }
    public override void Init(byte[] data)
    {
        base.Init(data);
        cbSendLocation = ReadByte();
        szUserName = ReadBytes(32);
        crText = ReadCOLORREF();
        szContext = ReadBytes(120);
    }
    public override byte[] ToArray()
    {
        WriteByte(cbSendLocation);
        WriteBytes(szUserName, 32);
        WriteCOLORREF(crText);
        WriteBytes(szContext, 120);

        return base.ToArray();
    }
}

/// <summary>
/// Reply of 1 + 4 + 4 + 4 = 13 bytes, read with the flag first and the error code last.
/// </summary>
public class CMD_GP_NewSignReturn : StructBase
{
    public bool bSuccess;			//是否成功
    public int prop;
    public int kind;
    public int lErrorCode;      //2 失败 3 重复签到

    public static new int Size
    {
        get
        {
            return 1 + 4 + 4 + 4;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);
        bSuccess = ReadBoolean();
        prop = ReadINT();
        kind = ReadINT();
        lErrorCode = ReadINT();
    }
}

/// <summary>
/// Prop price entry of 2 + 1 + 4 + 4 + 4 = 15 bytes. This Size is also the slice length
/// CMD_PROP_LIST uses for each entry.
/// </summary>
public class CMD_GP_PROP : StructBase
{
    public ushort wPropID;			//道具 ID
    public byte cbKind;             // 道具类型0钻石道具 1元宝道具2银币道具
    public int gold;              //价格--银币
    public int nIngot;           //游戏币
    public int nCharm;              //魅力

    public static new int Size
    {
        get
        {
            return 2 + 1 + 4+ 4 + 4;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);
        wPropID = ReadWord();
        cbKind = ReadByte();
        gold = ReadINT();
        nIngot = ReadINT();
        nCharm = ReadINT();
    }
}

/// <summary>
/// Prop list of a count byte plus eight fixed entries: 1 + 15 * 8 = 121 bytes.
/// </summary>
public class CMD_PROP_LIST : StructBase
{
    public byte cnCnt;
    public CMD_GP_PROP[] prop = new CMD_GP_PROP[8];

    public static new int Size
    {
        get
        {
            return 1 + CMD_GP_PROP.Size*8;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);
        cnCnt = ReadByte();
        // Every one of the eight slots gets a fresh CMD_GP_PROP, whatever cnCnt holds. Each is
        // parsed from its own 15-byte slice, so the nested Init reads from the start of that slice
        // while the outer read position moves by exactly CMD_GP_PROP.Size each time.
        for(int _i=0; _i<prop.Length; _i++){
            prop[_i] = new CMD_GP_PROP();
            prop[_i].Init(ReadBytes(CMD_GP_PROP.Size));
        }
    }
}

/// <summary>
/// Three-byte cell, a word then a byte, that can be both parsed and written. It is the element type
/// of CMD_USER_PROP_BOX.
/// </summary>
public class tagPropBoxCell : StructBase
{
    public ushort wPropID;			//道具 ID
    public byte cbNum;			//道具 数量

    public static new int Size
    {
        get
        {
            return 2 + 1 ;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);
        wPropID = ReadWord();
        cbNum = ReadByte();
    }

    public override byte[] ToArray()
    {
        WriteWord(wPropID);
        WriteByte(cbNum);

        return base.ToArray();
    }
}

/// <summary>
/// Purchase request of 2 + 1 + 4 + 33 = 40 bytes, with the password bytes in a final 33-byte slot.
/// </summary>
public class CMD_GF_BuyProperty : StructBase
{
    public ushort wPropertyID;
    public byte cbPropNum;
    public uint dwUserID;			//用户 i d
    public byte[] szPassword;	    //用户密码

    public static new int Size
    {
        get
        {
            return 2 + 1 + 4 + 33;
        }
    }

	public override byte[] ToArray()
    {
        WriteWord(wPropertyID);
        WriteByte(cbPropNum);
        WriteDWord(dwUserID);
        WriteBytes(szPassword, 33);

        return base.ToArray();
    }
}

/// <summary>
/// 4 + 3 = 7 bytes: the user ID dword, then a word and a byte for the prop ID and count. Unlike
/// CMD_GF_BuyProperty, it carries no password.
/// </summary>
public class CMD_PROP_BUY : StructBase
{
    public uint dwUserID;
    public ushort wPropID;
    public byte cbNum;

    public static new int Size
    {
        get
        {
            return 4+ 3;
        }
    }

    public override byte[] ToArray()
    {
        WriteDWord(dwUserID);
        WriteWord(wPropID);
        WriteByte(cbNum);

        return base.ToArray();
    }
}

/// <summary>
/// 1 + 8 * 3 = 25 bytes: the count byte, then eight 3-byte cells.
/// </summary>
public class CMD_USER_PROP_BOX : StructBase
{
    public byte cnCnt;
    public tagPropBoxCell[] prop = new tagPropBoxCell[8];

    public static new int Size
    {
        get
        {
            return 1 + 8 * tagPropBoxCell.Size;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);
        cnCnt = ReadByte();
        // All eight cells are created and parsed, each from its own 3-byte slice, whatever cnCnt
        // says.
        for (int _i = 0; _i < prop.Length; _i++)
        {
            prop[_i] = new tagPropBoxCell();
            prop[_i].Init(ReadBytes(tagPropBoxCell.Size));
        }
    }
}

/// <summary>
/// Gift request of 1 + 4 + 4 + 2 + 2 = 13 bytes.
/// </summary>
public class CMD_GF_Gift : StructBase
{
    public byte cbSendLocation;//发送位置
    public uint dwSendUserID;//送花的玩家id
    public uint dwRcvUserID;//收花和玩家id
    public ushort wGiftID; //送的礼物的ID
    public ushort wFlowerCount;//送花数量

    public static new int Size
    {
        get
        {
            return 1 + 4 + 4 + 2 + 2;
        }
    }
    public override byte[] ToArray()
    {
        WriteByte(cbSendLocation);
        WriteDWord(dwSendUserID);
        WriteDWord(dwRcvUserID);
        WriteWord(wGiftID);
        WriteWord(wFlowerCount);

        return base.ToArray();
    }
}

/// <summary>
/// Gift notice of 14 bytes. It has the same field order as CMD_GF_Gift with one leading result
/// byte, so every later offset is shifted by 1.
/// </summary>
public class CMD_GF_GiftNotify : StructBase
{
    public byte bSuccess;//是否成功
    public byte cbSendLocation;//发送位置
    public uint dwSendUserID;//送花的玩家id
    public uint dwRcvUserID;//收花和玩家id
    public ushort wGiftID; //送的礼物的ID
    public ushort wFlowerCount;//送花数量
    public static new int Size
    {
        get
        {
            return 1 +1+ 4 + 4 + 2 + 2;
        }
    }
    public override void Init(byte[] data)
    {
        base.Init(data);
        bSuccess = ReadByte();
        cbSendLocation = ReadByte();
        dwSendUserID = ReadDWord();
        dwRcvUserID = ReadDWord();
        wGiftID = ReadWord();
        wFlowerCount = ReadWord();
    }
}

/// <summary>
/// Password change of 4 + 32 + 33 + 33 + 36 + 16 = 154 bytes. Init and ToArray mirror each other
/// field for field.
/// </summary>
public class CMD_GP_ModifyLogonPwd : StructBase
{
    public uint dwLabbyVersion;                            //大厅版本
    public byte[] szAccounts;                              //登录帐号
    public byte[] szPassWord;                              //密码标识
    public byte[] szNewPassWord;						   //新密码
    public byte[] szUserEntryPoint;						   //呢称
    /// <summary>
    /// Allocated with nine entries, which matches the 4 * 9 in Size. Both loops run over its
    /// Length.
    /// </summary>
    public uint[] dwGameVersion = new uint[9];//游戏版本号     

    public static new int Size
    {
        get
        {
            return 4 + 32 + 33 + 33 + 4 * 9 + 16; 
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);
        dwLabbyVersion = ReadDWord();
        szAccounts = ReadBytes(32);
        szPassWord = ReadBytes(33);
        szNewPassWord = ReadBytes(33);
        for (int i = 0; i < dwGameVersion.Length; i++)
        {
            dwGameVersion[i] = ReadDWord();
        }
        szUserEntryPoint = ReadBytes(16);
    }

    public override byte[] ToArray()
    {
        WriteDWord(dwLabbyVersion);
        WriteBytes(szAccounts, 32);
        WriteBytes(szPassWord, 33);
        WriteBytes(szNewPassWord, 33);
        for (int i = 0; i < dwGameVersion.Length; i++)
        {
            WriteDWord(dwGameVersion[i]);
        }
        WriteBytes(szUserEntryPoint, 16);
        return base.ToArray();
    }
}

/// <summary>
/// Profile update of 4 + 33 + 33 + 64 + 4 + 1 + 33 + 1 + 32 = 205 bytes. The byte slots are written
/// in this order, with the face ID as a 4-byte int.
/// </summary>
public class CMD_GP_ModifyIndividual : StructBase
{
    public uint dwUserID;//用户ID
    public byte[] szPassword;//用户密码
    public byte[] szInsurePass;//保险柜密码
    public byte[] szEmail;//电子邮箱
    public int nFaceID; //头像的ID
    public byte cbGender;//性别
    public byte[] szProInsurePass;//道具柜密码
    public byte cbProLocker;       //道具锁
    public byte[] szNickName;//昵称
    public static new int Size
    {
        get
        {
            return 4 + 33 + 33 + 64 + 4 + 1 + 33 + 1 + 32;
        }
    }
    public override byte[] ToArray()
    {
        WriteDWord(dwUserID);
        WriteBytes(szPassword, 33);
        WriteBytes(szInsurePass, 33);
        WriteBytes(szEmail, 64);
        WriteINT(nFaceID);
        WriteByte(cbGender);
        WriteBytes(szProInsurePass, 33);
        WriteByte(cbProLocker);
        WriteBytes(szNickName, 32);
        return base.ToArray();
    }
}


/// <summary>
/// Outgoing message of 1 + 256 = 257 bytes. The msgSize byte is written before the fixed 256-byte
/// text slot.
/// </summary>
public class CMD_Global_Message : StructBase
{
    public byte msgSize;
    public byte[] strMsg;
    public static new int Size
    {
        get
        {
            return 1 + 256;
        }
    }
    public override byte[] ToArray()
    {
        WriteByte(msgSize);
        WriteBytes(strMsg, 256);
        return base.ToArray();
    }
};

/// <summary>
/// Reply of 1 + 30 = 31 bytes: a count byte, then 30 raw bytes.
/// </summary>
public class CMD_Global_MessageGroup : StructBase
{
    public byte num;
    public byte[] strMsg;
    public static new int Size
    {
        get
        {
            return 1 + 30;
        }
    }
    public override void Init(byte[] data)
    {
        base.Init(data);
        num = ReadByte();
        strMsg = ReadBytes(30);
    }
};


/// <summary>
/// Reply of 1 + 260 = 261 bytes: a result byte, then a 260-byte raw description.
/// </summary>
public class CMD_GP_ModifyIndividualResult : StructBase
{
    public byte cbOperateSuccess;
    public byte[] szErrorDescribe;

    public static new int Size
    {
        get
        {
            return 1 + 260;
        }
    }
    public override void Init(byte[] data)
    {
        base.Init(data);
        cbOperateSuccess = ReadByte();
        szErrorDescribe = ReadBytes(260);
    }
};

/// <summary>
/// One-byte result reply.
/// </summary>
public class CMD_GP_ModifyLogonPwdResult : StructBase
{
    public byte cbOperateSuccess;

    public static new int Size
    {
        get
        {
            return 1;
        }
    }
    public override void Init(byte[] data)
    {
        base.Init(data);
        cbOperateSuccess = ReadByte();
    }
};
#region 获取或其他信息
//获取玩家信息
public class CMD_GP_UserID : StructBase
{
    /// <summary>
    /// Single-dword request body, 4 bytes, holding only the user ID.
    /// </summary>
    public uint dwUserID;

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
//结构体
public class CMD_Mail_Message : StructBase
{
    /// <summary>
    /// The enum fields arrive as 4-byte ints and are cast without any check. An unknown number
    /// therefore becomes an undefined MailKind or MailStatus value instead of raising an error.
    /// </summary>
    public int idx;
    public MailKind kind;
    public MailStatus status;
    public byte[] strMsg;
    public static new int Size
    {
        get
        {
            return 4 + 4 + 4 + 256;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);
        idx = ReadINT();
        kind = (MailKind)ReadINT();
        status = (MailStatus)ReadINT();
        strMsg = ReadBytes(160);
    }
};

//操作字段 共用
public class CMD_Mail_Operate : StructBase
{
    /// <summary>
    /// Mail operation of four 4-byte fields, 16 bytes. It is both parsed and written, with the same
    /// order in each direction.
    /// </summary>
    public int idx;
    public uint dwUserID;
    public MailKind kind;
    public MailStatus operate_status;

    public static new int Size
    {
        get
        {
            return 4 + 4 + 4 + 4;
        }
    }
    public override void Init(byte[] data)
    {
        base.Init(data);
        idx = ReadINT();
        dwUserID = ReadDWord();
        kind = (MailKind)ReadINT();
        operate_status = (MailStatus)ReadINT();
    }

    public override byte[] ToArray()
    {
        WriteINT(idx);
        WriteDWord(dwUserID);
        // Enums go out as their int values, so the sender and receiver must agree on the numbering
        // of MailKind and MailStatus.
        WriteINT((int)kind);
        WriteINT((int)operate_status);
        return base.ToArray();
    }
}

//操作字段 共用 返回值
public class CMD_Mail_Operate_result : StructBase
{
    /// <summary>
    /// Reply of 4 + 4 = 8 bytes: the mail index, then the new status cast from an int.
    /// </summary>
    public int idx;
    public MailStatus now_status;

    public static new int Size
    {
        get
        {
            return 4 + 4;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);
        idx = ReadINT();
        now_status = (MailStatus)ReadINT();
    }
};

public class CMD_Mail_MessageGroup : StructBase
{
    /// <summary>
    /// A 4-byte count, followed by one raw block that Init does not split into separate entries.
    /// </summary>
    public int num;
    public byte[] msg;
    public static new int Size
    {
        get
        {
            return 4 + 268 * 30;
        }
    }
    public override void Init(byte[] data)
    {
        base.Init(data);
        num = ReadINT();
        msg = ReadBytes(172 * 30);
    }
};

/// <summary>
/// Score block of three 8-byte values and seven 4-byte values: 24 + 28 = 52 bytes. Init and ToArray
/// mirror each other, and tagUserInfoHead embeds this block.
/// </summary>
public class tagUserScore : StructBase
{
    public Int64 lScore;//用户积分--欢乐豆等
    public Int64 lGameGold;        //用户游戏豆
    public Int64 lInsureScore;     //用户银行积分
    public int lWinCount;        //胜利盘数
    public int lLostCount;       //失败盘数
    public int lDrawCount;       //和局盘数
    public int lFleeCount;       //逃跑盘数
    public int lExperience;      //用户经验
    public int lUserMedal;       //用户奖牌
    public int lGrade;           //用户级别
    public static new int Size
    {
        get
        {
            return 8 + 8 + 8 + 4 + 4 + 4 + 4 + 4 + 4 + 4;
        }
    }

    public override void Init(byte[] data_)
    {
        base.Init(data_);
        lScore = ReadLongLong();
        lGameGold = ReadLongLong();
        lInsureScore = ReadLongLong();
        // ReadLong and WriteLong move 4-byte signed values, which is why Size counts 4 for each of
        // these seven fields.
        lWinCount = ReadLong();
        lLostCount = ReadLong();
        lDrawCount = ReadLong();
        lFleeCount = ReadLong();
        lExperience = ReadLong();
        lUserMedal = ReadLong();
        lGrade = ReadLong();
    }

    public override byte[] ToArray()
    {
        WriteLongLong(lScore);
        WriteLongLong(lGameGold);
        WriteLongLong(lInsureScore);
        WriteLong(lWinCount);
        WriteLong(lLostCount);
        WriteLong(lDrawCount);
        WriteLong(lFleeCount);
        WriteLong(lExperience);
        WriteLong(lUserMedal);
        WriteLong(lGrade);
        return base.ToArray();
    }
};

//用户信息，用户与用户之间的资料请求
public class tagUserInfoHead : StructBase
{
    /// <summary>
    /// User info record of 177 bytes with a nested score block in the middle. Its read order must
    /// match the server's record exactly.
    /// </summary>
    public ushort wFaceID;                  //用户头像
    public uint dwUserID;                   //用户 I D
    public uint dwGameID;                   //游戏 I D
    public uint dwGroupID;                  //社团 I D
    public uint dwUserRight;                //用户权限
    public int lLoveliness;                //用户魅力
    public uint dwMasterRight;              //管理权限
    public byte cbGender;                   //用户性别
    public byte cbMemberOrder;                //会员等级
    public byte cbMasterOrder;                //管理等级
    public ushort wTableID;                    //桌子号码
    public ushort wChairID;                    //椅子号码
    public byte cbUserStatus;                //用户状态
    /// <summary>
    /// Created in advance so Init can parse into it. The block takes its own 52-byte slice of the
    /// outer buffer.
    /// </summary>
    public tagUserScore UserScoreInfo = new tagUserScore();       //用户分数

    public uint dwCustomFaceVer;			//头像版本
    public uint dwUserIP;                          //IP地址

    public uint[] dwPropResidualTime = new uint[15];      // 道具剩余时间

    public byte cbProLocker;        //道具锁
    public int nPlayTimeCount;         //用户在线时长
    public int cUserClassLevel;          //用户分层
    public byte cGetDaliyAwardFlag;      //可以直接领取　1可以，其它不可以
    public uint dwUserOuterIP;             //用户外网IP
    public byte cGoldFlag;               //是否破产用户:1破产用户，0非破产用户
    public int iDaliyLoseCount;          //每日三次破产次数     
    public int iDaliyWinCount;           //每日三次盈利次数
    public static new int Size
    {
        get
        {
            // Running total: 26 after the face and six 4-byte fields, 29 after three bytes, 34
            // after the table, chair and status fields, and 86 after the 52-byte score. Two dwords
            // make 94 and fifteen dwords 154. Then a byte (155), two ints (163), a byte (164), a
            // dword (168), a byte (169) and two ints bring it to 177.
            return 2 + 4 + 4 + 4 + 4 + 4 + 4 + 1 + 1 + 1 + 2 + 2 + 1 + tagUserScore.Size + 4
                + 4 + (System.Runtime.InteropServices.Marshal.SizeOf(typeof(uint)) * 15) + 1 + 4 + 4 + 1 
                + 4 + 1 + 4 + 4;
        }
    }

    public override void Init(byte[] data_)
    {
        base.Init(data_);

        wFaceID =ReadWord();
        dwUserID =ReadDWord();
        dwGameID =ReadDWord();
        dwGroupID =ReadDWord();
        dwUserRight =ReadDWord();
        lLoveliness =ReadINT();
        dwMasterRight =ReadDWord();

        cbGender = ReadByte();
        cbMemberOrder =ReadByte();
        cbMasterOrder =ReadByte();

        wTableID =ReadWord();
        wChairID =ReadWord();
        cbUserStatus = ReadByte();

        // ReadBytes(tagUserScore.Size) takes the next 52 bytes and hands them to the nested Init,
        // which reads from the start of that slice. The outer position then continues at offset
        // 86.
        UserScoreInfo.Init(ReadBytes(tagUserScore.Size));

        dwCustomFaceVer= ReadDWord();
        dwUserIP= ReadDWord();

        // Fifteen remaining-time dwords, 60 bytes, matching the Marshal.SizeOf(uint) * 15 term in
        // Size.
        for (int i = 0; i < dwPropResidualTime.Length;i++)
        {
            dwPropResidualTime[i] = ReadDWord();
        }


        cbProLocker = ReadByte();
        nPlayTimeCount = ReadINT();
        cUserClassLevel = ReadINT();
        cGetDaliyAwardFlag = ReadByte();
        dwUserOuterIP = ReadDWord();
        cGoldFlag = ReadByte();
        iDaliyLoseCount = ReadINT();
        iDaliyWinCount = ReadINT();

    }
};

//自定义头像
public class CMD_GP_UploadCustomFace : StructBase
{
    /// <summary>
    /// Upload chunk of 4 + 2 + 1 + 1 + 2048 = 2056 bytes. wCurrentSize and the two boolean markers
    /// are written ahead of the fixed 2048-byte data slot.
    /// </summary>
    public uint dwUserID;//用户id
    public ushort wCurrentSize;//当前数据包大小
    public bool bLastPacket;//最后一个数据包
    public bool bFirstPacket;//第一个数据包
    public byte[] bFaceData;//数据区
    public static new int Size
    {
        get
        {
            return 4 + 2 + 1 + 1 + 2048;
        }
    }

    public override byte[] ToArray()
    {
        WriteDWord(dwUserID);
        WriteWord(wCurrentSize);
        WriteBoolean(bLastPacket);
        WriteBoolean(bFirstPacket);
        // The data goes into a slot of exactly 2048 bytes, the same width Size counts for it.
        WriteBytes(bFaceData, 2048);
        return base.ToArray();
    }
}

public class CMD_GP_DownloadFaceSuccess : StructBase
{
    /// <summary>
    /// Download chunk reply of 4 + 4 + 4 + 1024 = 1036 bytes. The data area is read as a fixed
    /// 1024-byte block after the two size dwords and the user ID.
    /// </summary>
    public uint dwToltalSize;
    public uint dwCurrentSize;
    public uint dwUserID;//用户id
    public byte[] bFaceData;

    public static new int Size
    {
        get
        {
            return 4 + 4 + 4 + 1024;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);
        dwToltalSize = ReadDWord();
        dwCurrentSize = ReadDWord();
        dwUserID = ReadDWord();
        bFaceData = ReadBytes(1024);
    }
}

public class CMD_GP_DownloadFace : StructBase
{
    /// <summary>
    /// Download request carrying only the user ID, 4 bytes.
    /// </summary>
    public uint dwUserID;//用户id

    public static new int Size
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

#endregion
