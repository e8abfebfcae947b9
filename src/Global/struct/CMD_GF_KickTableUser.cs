/*
 * Encodes or decodes a kick request that holds a single user ID; Init and ToArray both use the
 * 4-byte layout that Size reports.
 */
using ELTEVIK.NET;

public class CMD_GF_KickTableUser : StructBase
{
    //用户资料
    public uint dwUserID;														//用户 I D

    public CMD_GF_KickTableUser()
    {
    }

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

        dwUserID = ReadDWord();
    }

    public override byte[] ToArray()
    {
        WriteDWord(dwUserID);
        return base.ToArray();
    }
}
