/*
 * Handles the club protocol: sub-command IDs for MDM_GP_CLUB and MDM_GF_CLUB, the dispatcher
 * OnClub, and the StructBase layouts sent and received for them. For most replies OnClub forwards
 * the raw bytes to the message bus under a "MDM_GP_CLUB_" event. For the club list it instead
 * fills the shared DataManager.Instance.listGameClub dictionary and then raises an event with no
 * payload, so listeners read that dictionary. Request classes are filled by callers and serialized
 * with ToArray. Response classes decode with Init, and the two that carry a rule list first clamp
 * the server's rule count against the bytes present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ELTEVIK.NET;
using static ELTEVIKFrame;
using UnityEngine;

public class CmdClub
{
    #region GP_club

    public const int MDM_GP_CLUB = 121;

    public const int SUB_GP_LIST_CLUB = 1;       //获取俱乐部列表
    public const int SUB_GP_ALL_CLUB_TABLE = 2;  //获取所有俱乐部桌子
    public const int SUB_GP_ONE_CLUB_TABLE = 3;  //获取某个俱乐部位置
    public const int SUB_GP_CLUB_FREE_SERVER = 4;//获取空闲服务器
    public const int SUB_GP_ALL_CLUB_TABLE_SEND_FINIFH = 5;       //所有俱乐部桌子发送完毕
    public const int SUB_GP_CLUB_BIND = 6;       //绑定俱乐部返回
    public const int SUB_GP_CLUB_DIAMOND = 7;       //俱乐部钻石返回
    public const int SUB_GP_CLUB_TABLE_DETAIL = 8;       //获取俱乐部某个桌子详情

    #endregion GP_club

    //群主/俱乐部游戏
    #region 群主 Club

    public const int MDM_GF_CLUB = 405;					//群主子命令
    public const int SUB_GF_USER_HOST_SIT_REQ = 1;			//桌主请求坐下
    public const int SUB_GF_USER_SIT_REQ = 2;				//请求坐下

    #endregion 群主 Club

    /// <summary>
    /// Logs every sub-command ID, then branches on it. IDs without a case are ignored.
    /// </summary>
    public static void OnClub(CmdCommand cmd, byte[] data)
    {
        Log.Warning("------------------------cmd.wSubCmdID:" + cmd.wSubCmdID);
        switch (cmd.wSubCmdID)
        {
            case SUB_GP_LIST_CLUB:
                {
                    Log.Warning("SUB_GP_LIST_CLUB 收到俱乐部列表 len = " + data.Length + ",Size=" + tagGameClub.Size);

                    // The list reply packs variable-length tagGameClub records back to back. Each
                    // pass parses one record from the front of the remaining bytes and then
                    // removes it. The dictionary is cleared first, so a new list replaces the old
                    // one. Records are grouped by wKindID and keep their arrival order within each
                    // game.
                    List<byte> list = new List<byte>(data);
                    var gameClub = DataManager.Instance.listGameClub;
                    gameClub.Clear();
                    while (list.Count > 0)
                    {
                        Log.Warning("解析俱乐部列表");
                        var temp = new tagGameClub();
                        temp.Init(list.ToArray());
                        if (gameClub.ContainsKey(temp.wKindID))
                        {
                            gameClub[temp.wKindID].Add(temp);
                        }
                        else
                        {
                            gameClub.Add(temp.wKindID, new List<tagGameClub>() { temp });
                        }
                        Log.Debug("##########################################################################");
                        Log.Debug("======================gameClub.dwClubID======================:" + temp.dwClubID);
                        Log.Debug("======================gameClub.wKindID============:" + temp.wKindID);   
					    Log.Debug("##########################################################################");
                        // A record takes Size (479) bytes plus 4 per rule, so one with cbArrayLen
                        // 2 removes 487 bytes. The payload must be a whole sequence of records,
                        // because a trailing fragment shorter than that makes RemoveRange throw.
                        list.RemoveRange(0, tagGameClub.Size + temp.cbArrayLen * 4);

                        
                    }
                    // The payload is null; listeners read the parsed dictionary from DataManager.
                    ELTEVIKFrame.MessageEvent.SendMessage("MDM_GP_CLUB_" + "SUB_GP_LIST_CLUB", null);
                }
                break;
            case SUB_GP_ALL_CLUB_TABLE:
                {
                    Log.Warning("SUB_GP_ALL_CLUB_TABLE");
                    ELTEVIKFrame.MessageEvent.SendMessage("MDM_GP_CLUB_" + "SUB_GP_ALL_CLUB_TABLE", data);
                }
                break;
            case SUB_GP_ONE_CLUB_TABLE:
                {
                    Log.Warning("SUB_GP_ONE_CLUB_TABLE");
                    ELTEVIKFrame.MessageEvent.SendMessage("MDM_GP_CLUB_" + "SUB_GP_ONE_CLUB_TABLE", data);
                }
                break;
            case SUB_GP_CLUB_FREE_SERVER:
                {
                    Log.Warning("SUB_GP_CLUB_FREE_SERVER");
                    ELTEVIKFrame.MessageEvent.SendMessage("MDM_GP_CLUB_" + "SUB_GP_CLUB_FREE_SERVER", data);
                }
                break;
            case SUB_GP_ALL_CLUB_TABLE_SEND_FINIFH:
                {
                    Log.Warning("SUB_GP_ALL_CLUB_TABLE_SEND_FINIFH");
                    // End marker for the table lists, sent with no payload.
                    ELTEVIKFrame.MessageEvent.SendMessage("MDM_GP_CLUB_" + "SUB_GP_ALL_CLUB_TABLE_SEND_FINIFH", null);
                }
                break;
            case SUB_GP_CLUB_BIND:
                {
                    Log.Warning("SUB_GP_CLUB_BIND");
                    // Subscribers must use this exact event string, which differs from the usual
                    // prefix-plus-constant-name pattern; the same applies to the diamond branch
                    // below.
                    ELTEVIKFrame.MessageEvent.SendMessage("MDM_GP_CLUB_" + "SUB_GP_SUB_GP_CLUB_BIND", data);
                }
                break;
            case SUB_GP_CLUB_DIAMOND:
                {
                    Log.Warning("SUB_GP_CLUB_DIAMOND");
                    ELTEVIKFrame.MessageEvent.SendMessage("MDM_GP_CLUB_" + "SUB_GP_SUB_GP_CLUB_DIAMOND", data);
                }
                break;
            case SUB_GP_CLUB_TABLE_DETAIL:
                {
                    Log.Warning("SUB_GP_CLUB_TABLE_DETAIL");

                    // The detail reply is decoded here as one tagGameClub and delivered as the
                    // parsed object under its own event name. The other branches pass raw bytes
                    // instead.
                    tagGameClub clubInfo = new tagGameClub();
                    clubInfo.Init(data);
                    string grammername = Utility.GetPlatfromEncodingString(clubInfo.szClubName);
                    Log.Warning("clubID:"+ clubInfo.dwClubID);
                    MessageEvent.Instance.SendMessage("Game_Event_Club_Info", clubInfo);
                }
                break;
        }
    }
}

//俱乐部某游戏所有的桌子

public class CMD_GP_ReqAllTable : StructBase
{
    /// <summary>
    /// ToArray writes 10 bytes: 2-byte wKindID, then the user and club IDs. Size plays no part in
    /// serialization.
    /// </summary>
    public UInt16 wKindID;               //游戏ID
    public uint dwUserID;				////用户I
    public uint dwClubID;				//俱乐部ID

    public CMD_GP_ReqAllTable() { }

    public static int Size
    {
        get
        {
            return 0;
        }
    }

    public override byte[] ToArray()
    {
        WriteWord(wKindID);
        WriteDWord(dwUserID);
        WriteDWord(dwClubID);

        return base.ToArray();
    }
}

//获取俱乐部某游戏某个桌子

public class CMD_GP_ReqOneTable : StructBase
{
    /// <summary>
    /// 18 bytes in field order: two 2-byte IDs, then three 4-byte IDs.
    /// </summary>
    public UInt16 wKindID;               //游戏ID
    public UInt16 wServerID;               //桌子所在的房间
    public uint dwUserID;				////用户I
    public uint dwClubID;				//俱乐部ID
    public uint dwInviteTableID;         //房间号码

    public CMD_GP_ReqOneTable() { }

    public static int Size
    {
        get
        {
            return 0;
        }
    }
    public override byte[] ToArray()
    {
        WriteWord(wKindID);
        WriteWord(wServerID);
        WriteDWord(dwUserID);
        WriteDWord(dwClubID);
        WriteDWord(dwInviteTableID);
        return base.ToArray();
    }
}

//获取空闲服务器

public class CMD_GP_ReqFreeServer : StructBase
{
    /// <summary>
    /// 10 bytes with the user ID first and the 2-byte game ID in the middle. The server reads by
    /// position, so the write order in ToArray must stay as it is.
    /// </summary>
    public uint dwUserID;				//用户ID
    public UInt16 wKindID;			//游戏ID
    public uint dwClubID;				//俱乐部ID

    public CMD_GP_ReqFreeServer() { }

    public static int Size
    {
        get
        {
            return 0;
        }
    }

    public override byte[] ToArray()
    {
        WriteDWord(dwUserID);
        WriteWord(wKindID);
        WriteDWord(dwClubID);
        return base.ToArray();
    }
}

//获取群主列表

public class CMD_GP_ReqCLubList : StructBase
{
    /// <summary>
    /// 6 bytes: 4-byte user ID, then 2-byte game ID.
    /// </summary>
    public uint dwUserID;				//用户ID
    public UInt16 wKindID;			//游戏ID

    public CMD_GP_ReqCLubList() { }

    public static int Size
    {
        get
        {
            return 0;
        }
    }


    public override byte[] ToArray()
    {
        WriteDWord(dwUserID);
        WriteWord(wKindID);
        return base.ToArray();
    }
}
//群主绑定

public class CMD_GP_ReqClubBind : StructBase
{
    /// <summary>
    /// Same 10-byte layout as the free-server request: user, game, club.
    /// </summary>
    public uint dwUserID;				//用户ID
    public UInt16 wKindID;			//游戏ID
    public uint dwClubID;				//俱乐部ID

    public CMD_GP_ReqClubBind() { }

    public static int Size
    {
        get
        {
            return 0;
        }
    }

    public override byte[] ToArray()
    {
        WriteDWord(dwUserID);
        WriteWord(wKindID);
        WriteDWord(dwClubID);
        return base.ToArray();
    }
}
//群主钻石兑换

public class CMD_GP_ReqClubDiamond : StructBase
{
    /// <summary>
    /// Again the 10-byte user/game/club layout.
    /// </summary>
    public uint dwUserID;				//用户ID
    public UInt16 wKindID;			//游戏ID
    public uint dwClubID;				//俱乐部ID

    public CMD_GP_ReqClubDiamond() { }

    public static int Size
    {
        get
        {
            return 0;
        }
    }

    public override byte[] ToArray()
    {
        WriteDWord(dwUserID);
        WriteWord(wKindID);
        WriteDWord(dwClubID);
        return base.ToArray();
    }
}

public class tagGameClub : StructBase
{
    /// <summary>
    /// One club record. Init reads the fixed part, then cbArrayLen rule dwords. Size is the fixed
    /// length, used both to clamp that count and, in OnClub, to find where the next record starts.
    /// </summary>
    public uint dwClubID;                      //俱乐部ID
    public byte[] szClubName;                 //俱乐部名称
    public uint dwOwnerID;                     //俱乐部Owner
    public UInt16 wKindID;                      //游戏ID

    public uint dwStatus;                        //状态码 0:为绑定 1：通过  2：审核中 3：被禁用   4：以解散       5：邀请通过    6：邀请拒绝
    public byte[] szStatusDescribe;            //绑定失败原因
    public byte[] szClubIcon;                  //俱乐部图片
    public Int64 lDiamond;                     //钻石
    public byte[] szDescribe;                  //俱乐部描述
    public UInt16 wTableCount;                  //俱乐部支持的桌子
    public byte cbRoundNumber;			        //俱乐部群主所能创建的最大局数
    public byte cbPiao;			                //俱乐部所飘分
    public byte cbPayDiamondFrom;		        //支付钻石方      1-群主    2-玩家
    public int[] dwExtendAttr;       //游戏设置
    public int cbArrayLen;                      //扩展规则长度
    public uint[] dwRules;                      //扩展规则


    /// <summary>
    /// Sums to 479 bytes; the rule dwords follow it.
    /// </summary>
    public static int Size
    {
        get
        {
            return 64 + 64 + 4 + 2 + 8 + (64 + 152) + 8 + 64 + 2 + 1 + 1 + 1 + (10 + 1) * 4;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);

        dwClubID = ReadDWord();
        Log.Warning("dwClubID = " + dwClubID);
        szClubName = ReadBytes(64);
        Log.Warning("szClubName = " + Utility.GetPlatfromEncodingString(szClubName));
        dwOwnerID = ReadDWord();
        wKindID = ReadWord();
        Log.Warning("wKindID = " + wKindID);

        dwStatus = ReadDWord();
        Log.Warning("dwStatus = " + dwStatus);
        // Text fields are fixed-width byte blocks: 128 bytes for the status text, 152 for the
        // icon, 64 for the description. Utility.GetPlatfromEncodingString turns them into strings
        // here only for logging.
        szStatusDescribe = ReadBytes(64 + 64);
        Log.Warning("szStatusDescribe = " + Utility.GetPlatfromEncodingString(szStatusDescribe));
        szClubIcon = ReadBytes(64 + 88);
        Log.Warning("szClubIcon = " + Utility.GetPlatfromEncodingString(szClubIcon));
        lDiamond = ReadLongLong();
        Log.Warning("lDiamond = " + lDiamond);
        szDescribe = ReadBytes(64);
        Log.Warning("szDescribe = " + Utility.GetPlatfromEncodingString(szDescribe));
        wTableCount = ReadWord();
        Log.Warning("wTableCount = " + wTableCount);
        cbRoundNumber = ReadByte();
        Log.Warning("cbRoundNumber = " + cbRoundNumber);
        cbPiao = ReadByte();
        Log.Warning("cbPiao = " + cbPiao);
        cbPayDiamondFrom = ReadByte();
        Log.Warning("cbPayDiamondFrom = " + cbPayDiamondFrom);
        dwExtendAttr = ReadINTs(10);
        Log.Warning("cbArrayLen = " + cbArrayLen);
        cbArrayLen = ReadINT();
        Log.Warning("cbArrayLen = " + cbArrayLen);
        // Caps the server's count at the whole dwords after the first Size bytes and floors it at
        // 0. With 491 bytes of data, (491 − 479) / 4 = 3, so a claimed 5 becomes 3 and a negative
        // count becomes 0.
        cbArrayLen = Math.Max(0, Math.Min(cbArrayLen, Math.Max(0, (data.Length - Size) / 4)));
        // With a count of 0, dwRules is not assigned and stays null, so readers must check it.
        if (cbArrayLen > 0)
        {
            dwRules = ReadDwords(cbArrayLen);
            // Index 13 is logged only when at least 14 rules exist.
            if (dwRules.Length > 13)
            {
                Log.Warning("dwRules = " + dwRules[13]);
            }
        }

    }
}

public class tagClubTable : StructBase
{
    /// <summary>
    /// Table snapshot. Init always reads 16 user slots, whatever wChairCount says.
    /// </summary>
    public byte cbStatu;
    public uint dwInviteTableID;                    //服务器桌子ID
    public UInt16 wChairCount;                        //桌子椅子数量
    public UInt16 wServerID;                          //桌子所在的RoomID
    public tagClubTableUser[] ClubTableUser;                  //桌子上的椅子 用户
    public byte cbCurrentNumber;			//当前游戏局数
    public byte cbRoundNumber;			    //俱乐部群主所能创建的最大局数
    public byte cbPiao;			            //俱乐部所飘分
    public byte cbPayDiamondFrom;		    //支付钻石方
    public int[] dwExtendAttr;   //游戏设置

    public int cbArrayLen;                      //扩展规则长度
    public uint[] dwRules;                      //扩展规则

    /// <summary>
    /// 8 + 188×16 + 4 + 44 = 3064 bytes before the rule dwords.
    /// </summary>
    public static int Size
    {
        get
        {
            return 8 + tagClubTableUser.Size * 16 + 1 + 1 + 1 + 1 + (10 + 1) * 4;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);

        Log.Warning("解析tagClubTable------Size = " + Size + ",data.len = " + data.Length);
        cbStatu = ReadByte();
        Log.Warning("cbStatu = " + cbStatu);
        dwInviteTableID = ReadDWord();
        Log.Warning("dwInviteTableID = " + dwInviteTableID);
        wChairCount = ReadWord();
        wServerID = ReadWord();
        // Each slot is a 188-byte slice parsed by its own instance, 3008 bytes for all sixteen.
        ClubTableUser = new tagClubTableUser[16];
        for (int i = 0; i < 16; i++)
        {
            ClubTableUser[i] = new tagClubTableUser();
            ClubTableUser[i].Init(ReadBytes(tagClubTableUser.Size));
        }

        cbCurrentNumber = ReadByte();
        cbRoundNumber = ReadByte();
        cbPiao = ReadByte();
        cbPayDiamondFrom = ReadByte();
        dwExtendAttr = ReadINTs(10);
        cbArrayLen = ReadINT();
        Log.Warning("cbArrayLen = " + cbArrayLen);
        // Clamps the count to between 0 and the payload's total length in dwords. ReadDwords is
        // then called even when the count is 0.
        cbArrayLen = Math.Max(0, Math.Min(cbArrayLen, data.Length / 4));
        dwRules = ReadDwords(cbArrayLen);

    }

}

public class tagClubTableUser : StructBase
{
    /// <summary>
    /// A 4-byte ID, a 32-byte name and a 152-byte face-URL field, 188 bytes. This is the slot width
    /// tagClubTable steps by.
    /// </summary>
    public uint dwUserID;				//ID 号码
    public byte[] szUserName;				//玩家昵称
    public byte[] szFaceUrl;				//头像地址

    public static int Size
    {
        get
        {
            return 32 + 152 + 4;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);

        dwUserID = ReadDWord();
        szUserName = ReadBytes(32);
        szFaceUrl = ReadBytes(152);
    }
}

//空闲服务器

public class CMD_GP_FreeServer : StructBase
{
    /// <summary>
    /// Init reads 1+2+256 = 259 bytes: a result code, the server ID and a 256-byte message buffer.
    /// </summary>
    public byte cbCode;
    public UInt16 wServerID;        //空闲服务器ID
    public byte[] cbMessage;       //身份验证描述消息

    public static int Size
    {
        get
        {
            return 1 + 1;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);

        cbCode = ReadByte();
        wServerID = ReadWord();
        Log.Warning("空闲服务器 wServerID = " + wServerID);
        cbMessage = ReadBytes(256);
    }
}

//群主桌主请求坐下

public class CMD_GR_Club_TableHostSitReq : StructBase
{
    /// <summary>
    /// Same byte layout and preconditions as CmdBaofang.CMD_GR_InviteCreateTableReq: 12 header
    /// bytes, ten extend ints, the count, then that many game-info dwords.
    /// </summary>
    public uint dwClubID;				//俱乐部ID
    public UInt16 wTableID;				//桌子号码
    public UInt16 wChairID;				//椅子号码
    public byte cbPassLen;				//密码长度
    public byte cbRoundNumber;				//房间圈数
    public byte cbPiao;				//房间飘分
    public byte cbPayDiamondFrom;				//支付钻石方
    public int cbArrayLen;
    public uint[] dwGameInfoArray;				//游戏设置
    public int[] dwExtendAttr = new int[10];	//游戏设置

    public CMD_GR_Club_TableHostSitReq() { }

    public static int Size
    {
        get
        {
            return 11;
        }
    }

    public override byte[] ToArray()
    {
        WriteDWord(dwClubID);
        WriteWord(wTableID);
        WriteWord(wChairID);
        WriteByte(cbPassLen);
        WriteByte(cbRoundNumber);
        WriteByte(cbPiao);
        WriteByte(cbPayDiamondFrom);
        // Loops a fixed 10 times, so a replacement dwExtendAttr array must hold at least ten
        // entries.
        for (int i = 0; i < 10; i++)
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

//群主玩家请求坐下

public class CMD_GR_Club_UserSitReq : StructBase
{
    /// <summary>
    /// Init and ToArray share one 42-byte layout (2+2+4+1+33). The password always fills a 33-byte
    /// field, and cbPassLen is sent separately.
    /// </summary>
    public UInt16 wTableID;				//桌子号码
    public UInt16 wChairID;				//椅子号码
    public uint dwSharedServerID;				//共享模式第一个服务器ID
    public byte cbPassLen;				//密码长度
    public byte[] szTablePass;			//桌子密码
    public CMD_GR_Club_UserSitReq() { }

    public static int Size
    {
        get
        {
            return 2 + 2 + 4 + 1 + 33;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);
        wTableID = ReadWord();
        wChairID = ReadWord();
        dwSharedServerID = ReadDWord();
        cbPassLen = ReadByte();
        szTablePass = ReadBytes(33);
    }
    public override byte[] ToArray()
    {
        WriteWord(wTableID);
        WriteWord(wChairID);
        WriteDWord(dwSharedServerID);
        WriteByte(cbPassLen);
        WriteBytes(szTablePass, 33);
        return base.ToArray();
    }
}

public class CMD_GP_ClubBind : StructBase
{
    /// <summary>
    /// Init reads 4+2+4+4 = 14 bytes of IDs and status, then a 256-byte failure text.
    /// </summary>
    public uint dwUserID;                      //用户ID
    public UInt16 wKindID;                       //游戏ID
    public uint dwClubID;                      //俱乐部ID
    public uint dwStatus;                      // 0:为绑定 1：通过  2：审核中 3：被禁用   4：以解散       5：邀请通过    6：邀请拒绝
    public byte[] szFailedDescribe;            //绑定失败原因

    public static int Size
    {
        get
        {
            return 42;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);

        dwUserID = ReadDWord();
        wKindID = ReadWord();
        dwClubID = ReadDWord();
        dwStatus = ReadDWord();
        szFailedDescribe = ReadBytes(64 + 64 + 128);
    }
}
