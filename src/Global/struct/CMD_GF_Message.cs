/*
 * Defines two fixed-size message layouts: a chat record that can be parsed or serialized, and a
 * system message that is only parsed, which CmdFrame pads to 1028 bytes before reading.
 */
using ELTEVIK.NET;

public class CMD_GF_UserChat : StructBase
{
    public ushort wChatLength;													//信息长度
    public uint crFontColor;													//信息颜色
    public uint dwSendUserID;													//发送用户
    public uint dwTargetUserID;													//目标用户
    public byte[] szChatMessage;            									//聊天信息

    public CMD_GF_UserChat()
    {
    }

    public static int Size
    {
        get
        {
            // 142 = 2 (length) + 4 (color) + 4 + 4 (user IDs) + 128 chat bytes, in the same order
            // that Init and ToArray use.
            return 142;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);
        wChatLength = ReadWord();
        crFontColor = ReadCOLORREF();
        dwSendUserID = ReadDWord();
        dwTargetUserID = ReadDWord();
        szChatMessage = ReadBytes(128);
    }

    public override byte[] ToArray()
    {
        WriteWord(wChatLength);
        WriteCOLORREF(crFontColor);
        WriteDWord(dwSendUserID);
        WriteDWord(dwTargetUserID);
        WriteBytes(szChatMessage, 128);
        return base.ToArray();
    }
}

public class CMD_GF_Message : StructBase
{

    public ushort wMessageType;													//信息类型
    public ushort wMessageLength;												//信息长度
    public byte[] szContent;        											//信息内容

    public CMD_GF_Message()
    {
    }

    public static int Size
    {
        get
        {
            // 1028 = 2 (type) + 2 (length) + 1024 content bytes; szContent is always read at full
            // width, whatever wMessageLength says.
            return 1028;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);
			
        wMessageType   = ReadWord();
        wMessageLength = ReadWord();
        szContent      = ReadBytes(1024);
    }
}
