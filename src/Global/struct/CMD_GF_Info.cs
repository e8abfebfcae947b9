/*
 * Carries the table-join info in both directions. Init and ToArray handle the same three fields in
 * the same order, a lookon byte and two 33-byte strings, which add up to the Size of 1 + 33 + 33 =
 * 67.
 */
using ELTEVIK.NET;

public class CMD_GF_Info : StructBase
{
    public byte bAllowLookon;//是否允许旁观
    public string szComputerID;
    public string szPass;

    public CMD_GF_Info()
    {
    }

    public static int Size
    {
        get
        {
            return 67;
        }
    }

    public override void Init(byte[] data)
    {
        base.Init(data);
			
        bAllowLookon 	= ReadByte();
        szComputerID 	= ReadString(33);
        szPass       	= ReadString(33);
    }

    public override byte[] ToArray()
    {
        WriteByte(bAllowLookon);
        WriteString(szComputerID, 33);
        WriteString(szPass, 33);
        return base.ToArray();
    }
}
