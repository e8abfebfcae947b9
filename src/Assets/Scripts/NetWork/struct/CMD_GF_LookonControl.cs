/*
 * Parses a lookon-control packet: Init reads the 4-byte user ID and then the 1-byte flag, matching
 * the Size of 5.
 */
using ELTEVIK.NET;

public class CMD_GF_LookonControl : StructBase
{
	//用户资料
    public uint  dwUserID;														//用户 I D
    public byte  bAllowLookon;													//是否允许旁观

    public CMD_GF_LookonControl()
    {
    }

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

        dwUserID = ReadDWord();
        bAllowLookon = ReadByte();
    }
}
