/// <summary>
/// 网络主命令码, CmdDispatch 按它分发
/// </summary>
public class NetTool
{
    /// <summary>
    /// Each member takes the value of the command constant beside it, from CmdFrame, CmdPlatform,
    /// CmdClub or CmdGame, so the numbers are set in those classes and changing one there changes
    /// the member here.
    /// </summary>
    public enum MAIN
    {
        ASK = CmdFrame.MDM_KN_COMMAND,              //内核命令
        LOGON = CmdPlatform.MDM_GP_LOGON,           //登录
        SERVER_LIST = CmdPlatform.MDM_GP_SERVER_LIST,
        SYSTEM = CmdPlatform.MDM_GP_SYSTEM,
        USER = CmdPlatform.MDM_GP_USER,
        CHECK_UPDATE = CmdPlatform.MDM_GP_UPDATE,
        BANK = CmdPlatform.MDM_GP_BANK,
        LowPro = CmdPlatform.MDM_GP_LOWPRO,
        GP_CLUB = CmdClub.MDM_GP_CLUB,
        GP_PROP = CmdFrame.MDM_GP_PROP,
        GR_LOGON = CmdGame.MDM_GR_LOGON,
        GR_USER = CmdGame.MDM_GR_USER,
        GR_INFO = CmdGame.MDM_GR_INFO,
        GR_STATUS = CmdGame.MDM_GR_STATUS,
        /// <summary>
        /// GR_CONFIG and, below, GR_MATCH_TABLE carry the values of MDM_GR_MANAGER and
        /// MDM_GR_MATCH_T, whose names differ from theirs.
        /// </summary>
        GR_CONFIG = CmdGame.MDM_GR_MANAGER,
        GR_SYSTEM = CmdGame.MDM_GR_SYSTEM,
        GR_SERVER_INFO = CmdGame.MDM_GR_SERVER_INFO,
        GR_MATCH = CmdGame.MDM_GR_MATCH,
        GR_MATCH_TABLE = CmdGame.MDM_GR_MATCH_T,
        GF_GAME = CmdFrame.MDM_GF_GAME,
        GF_FRAME = CmdFrame.MDM_GF_FRAME,
        GF_PRESENT = CmdFrame.MDM_GF_PRESENT,
        GF_INVITE = CmdFrame.MDM_GF_INVITE,
    }
}
