/*
 * Builds an outgoing club-detail request: ToArray writes the user ID, kind ID and invite table ID,
 * 4 + 2 + 4 = 10 bytes, then returns the buffer.
 */
using ELTEVIK.NET;

public class CMD_GP_ReqClubDetail : StructBase
{
    public uint dwUserID;
	public ushort wKindID;
	public uint dwInviteTableID;

    public CMD_GP_ReqClubDetail()
    {
    }
    public static int Size
    {
        get
        {
            return 10;
        }
    }

    public override byte[] ToArray()
    {
        WriteDWord(dwUserID);
        WriteWord(wKindID);
        WriteDWord(dwInviteTableID);
        return base.ToArray();
    }
}
