/*
 * Routes every received packet to a handler chosen by its main command ID. Dispatch first
 * broadcasts the receive code on the message bus. It then switches on wMainCmdID and hands the
 * command header and raw payload to a static handler in CmdFrame, CmdPlatform, CmdGame, CmdClub or
 * CmdBaofang, which in turn switches on the sub-command ID. No parsing happens here, so the
 * payload bytes pass through untouched.
 */
using ELTEVIK.NET;

/// <summary>
/// 事件分发
/// </summary>
class CmdDispatch : DFDispatch
{
   public CmdDispatch()
    {

    }
    
    /// <summary>
    /// Takes the decoded header, the payload bytes and a numeric code; the code is used only for
    /// the broadcast below.
    /// </summary>
    public void Dispatch(CmdCommand cmdCommand, byte[] data, int code)
    {
        // Fires before the switch, so listeners see every packet, including ones whose main ID
        // matches no case.
        MessageEvent.Instance.SendMessage("Game_Event_Receive_Data",code);
        // Each case label must be a distinct constant, so two NetTool.MAIN members sharing a value
        // would not compile here.
        switch (cmdCommand.wMainCmdID)
        {
            case (int)NetTool.MAIN.ASK:
                CmdFrame.MDM_KN_COMMAND_Handler(cmdCommand, data);
                break;

            case (int)NetTool.MAIN.LOGON:

                CmdPlatform.OnMainLogon(cmdCommand, data);
                break;

            case (int)NetTool.MAIN.LowPro:
                CmdPlatform.OnMainLowPro(cmdCommand, data);
                break;
            case (int)NetTool.MAIN.BANK:
                CmdPlatform.OnMainBank(cmdCommand, data);
                break;
            case (int)NetTool.MAIN.SERVER_LIST:
                CmdPlatform.OnMainServerList(cmdCommand, data);
                break;
            case (int)NetTool.MAIN.SYSTEM:
                CmdPlatform.OnMainSystem(cmdCommand, data);
                break;
            case (int)NetTool.MAIN.USER:
                CmdPlatform.OnMainUser(cmdCommand, data);
                break;
            case (int)NetTool.MAIN.CHECK_UPDATE:
                CmdPlatform.OnCheckUpdate(cmdCommand, data);
                break;


            // The GR_ main IDs go to CmdGame, while the GF_ and GP_PROP groups below go to
            // CmdFrame.
            case (int)NetTool.MAIN.GR_LOGON:
                CmdGame.MDM_GR_LOGON_Handler(cmdCommand, data);
                break;
            case (int)NetTool.MAIN.GR_USER:
                CmdGame.MDM_GR_USER_Handler(cmdCommand, data);
                break;
            case (int)NetTool.MAIN.GR_INFO:
                CmdGame.MDM_GR_INFO_Handler(cmdCommand, data);
                break;
            case (int)NetTool.MAIN.GR_STATUS:
                CmdGame.MDM_GR_STATUS_Handler(cmdCommand, data);
                break;
            case (int)NetTool.MAIN.GR_CONFIG:
                break;
            case (int)NetTool.MAIN.GR_SYSTEM:
                CmdGame.MDM_GR_SYSTEM_Handler(cmdCommand, data);
                break;
            case (int)NetTool.MAIN.GR_SERVER_INFO:
                CmdGame.MDM_GR_SERVER_INFO_Handler(cmdCommand, data);
                break;
            case (int)NetTool.MAIN.GR_MATCH:
                CmdGame.MDM_GR_MATCH_Handler(cmdCommand, data);
                break;
            case (int)NetTool.MAIN.GR_MATCH_TABLE:
                CmdGame.MDM_GR_MATCH_T_Handler(cmdCommand, data);
                break;

            case (int)NetTool.MAIN.GF_PRESENT:
                CmdFrame.MDM_GF_PRESENT_Handler(cmdCommand, data);
                break;
            case (int)NetTool.MAIN.GP_PROP:
                CmdFrame.MDM_GP_PROP_Handler(cmdCommand, data);
                break;

            case (int)NetTool.MAIN.GF_FRAME:
                CmdFrame.MDM_GF_FRAME_Handler(cmdCommand, data);
                break;

            case (int)NetTool.MAIN.GF_GAME:
                CmdFrame.MDM_GF_GAME_Handler(cmdCommand, data);
                break;
			case (int)NetTool.MAIN.GP_CLUB:
				CmdClub.OnClub(cmdCommand, data);
				break;
             case (int)NetTool.MAIN.GF_INVITE:
                CmdBaofang.OnBaoFangEvent(cmdCommand, data);
                break;

            // Main IDs not listed above are dropped after the broadcast.
            default:
                break;
        }
    }

    
}
