/*
 * Parses a club diamond record; Init reads the user ID, kind ID, club ID and a 64-bit diamond
 * amount strictly in that order.
 */
using ELTEVIK.NET;

public class CMD_GP_ClubDiamond : StructBase
{
    public uint dwUserID;
    public ushort wKindID;
    public uint dwClubID;
    public long lDiamond;
    
    public CMD_GP_ClubDiamond()
    {
    }
    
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
        lDiamond = ReadLongLong();
    }
}
