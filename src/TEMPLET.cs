/*
 * Defines fixed-layout network messages on top of StructBase. Reply types fill their fields in
 * Init by passing the raw bytes to base.Init and then reading each field in wire order. Request
 * types write their fields in wire order in ToArray and then return base.ToArray(). Most classes
 * also report their byte length through a static property. The read and write order is the layout,
 * so reordering those calls shifts every later field.
 */
using ELTEVIK.NET;

public class CMD_GP_UploadFaceResult : StructBase
{
    public byte[] szDescribeMsg;	// 描述消息
    public uint dwFaceVer;		// 头像版本
    public bool bOperateSuccess;		// 成功标志

    public CMD_GP_UploadFaceResult():base()
    {            
    }	
    public static int Size
    {
        // The size is 128 bytes of message, a 4-byte DWORD and a 1-byte flag, so 128 + 4 + 1 =
        // 133, the number of bytes Init reads.
        get{return 133;}
    }
    public override void Init(byte[] data)
    {
        base.Init (data);
        // Reads a fixed 128 bytes as raw data, and any text in it stays undecoded here.
        szDescribeMsg =ReadBytes(128);
        dwFaceVer =ReadDWord();
        bOperateSuccess =ReadBoolean();
    }
}

/////////////////////////////////////////////////////////////////
//--------------------------大厅------------------------------- 
/////////////////////////////////////////////////////////////////

public class CMD_GR_SpreaderID : StructBase
{
    public uint dwSpreaderID;			//推广员ID

    public CMD_GR_SpreaderID():base()
    {
    }	
    public static int Szie
    {
        get{return 4;}
    }
    public override void Init(byte[] data)
    {
        base.Init (data);
        dwSpreaderID =ReadDWord();
    }
}

public class CMD_GP_DeleteFaceResult : StructBase
{
    public byte[] szDescribeMsg;		// 描述消息
    public uint dwFaceVer;		// 头像版本
    public bool bOperateSuccess;		// 成功标志

    public CMD_GP_DeleteFaceResult():base()
    {
    }	
    public static int Size
    {
        get{return 133;}
    }
    public override void Init(byte[] data)
    {
        base.Init (data);
        szDescribeMsg =ReadBytes(128);
        dwFaceVer =ReadDWord();
        bOperateSuccess =ReadBoolean();
    }
}

public class CMD_GP_CustomFaceDelete : StructBase
{
    public uint dwUserID;		// 用户 I D
    public uint dwFaceVer;		// 头像版本

    public CMD_GP_CustomFaceDelete():base()
    {
    }
}

public class CMD_GP_ReqKindList : StructBase
{
    public uint dwUserID;	//用户ID
    public int cUserClassLevel;   //渠道等级 		
    public ushort wKindID;	//游戏ID
    public byte cbChannelID; //游戏渠道ID
    public uint dwDeviceType;	//设备类型
    public uint dwVersion;	//协议版本
    public CMD_GP_ReqKindList() : base ()
    {
    }
    public static int Size
    {
        get{return 26;}
    }
    public override byte[] ToArray ()
    {
        WriteDWord (dwUserID);
        WriteINT (cUserClassLevel);
        // The order DWORD, INT, WORD, BYTE, DWORD, DWORD fixes the field layout that is sent.
        WriteWord (wKindID);
        WriteByte (cbChannelID);
        WriteDWord (dwDeviceType);
        WriteDWord (dwVersion);
        return base.ToArray();
    }
}

public class CMD_GP_GET_USABLE_SERVERID : StructBase
{
    public uint dwUserID;		// 用户 I D
    public ushort wKindID;
    public CMD_GP_GET_USABLE_SERVERID():base()
    {
    }
    public static int Size
    {
        // dwUserID is a 4-byte DWORD and wKindID is a 2-byte WORD, so 4 + 2 = 6.
        get{return 6;}

    }


    public override byte[] ToArray ()
    {
        WriteDWord (dwUserID);
        WriteWord (wKindID);
        return  base.ToArray();
    }


}



public class CMD_GP_USABLE_SERVERID : StructBase
{
    public ushort wServerID;		// 服务器 I D

    public CMD_GP_USABLE_SERVERID():base()
    {
    }
    public static int Size
    {
        get{return 2;}

    }


    public override void Init (byte[] data)
    {
        base.Init (data);
        wServerID = ReadWord();
        // Logs each received server ID as a warning, once per Init call.
        Log.Warning("可用服务器 wServerID = " + wServerID);
    }


}
