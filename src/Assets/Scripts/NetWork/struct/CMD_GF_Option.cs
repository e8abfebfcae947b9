/*
 * Parses the game-option packet: Init reads the status integer and then the lookon flag in that
 * order, and ToString formats both for logging.
 */
using ELTEVIK.NET;

/// <summary>
/// 游戏配置
/// </summary>
public class CMD_GF_Option : StructBase
{
    public int  bGameStatus;
    public bool bAllowLookon;											//是否允许旁观

    public CMD_GF_Option()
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

        bGameStatus = ReadINT();
        bAllowLookon = ReadBoolean();
    }

    public override string ToString()
    {
        return string.Format("CMD_GF_Option: bGameStatus={0},bAllowLookon={1}", bGameStatus, bAllowLookon);
    }
}
