/*
 * Drives one card table on the client: Awake registers a fixed list of message names with
 * MessageEvent, and Execute receives both local UI events and server packets by those names. Each
 * server handler decodes the raw bytes into a command struct whose layout is chosen by
 * Global.CurGameType (SDRSBG, FLS, or the default CmdHuapai layout). It then writes the result
 * into the GameData shared through DataManager (status, banker, hand, SiCang/WuCang indexes, weave
 * items, table card count, m_Identifier) and re-broadcasts a "Game_Event_..." message for the
 * views. Outgoing requests are built from that same GameData, stamped with the last received
 * m_Identifier, and sent through SocketManage. Start clears the data and requests the table info,
 * and a scene packet in CANG or PLAY status rebuilds the whole hand state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Implements DFICommand so MessageEvent can call Execute for each registered name. A single live
/// component is reachable through the static Instance property.
/// </summary>
public class Game : MonoBehaviour, DFICommand
{
    /// <summary>
    /// Shared GameData cached in Awake from DataManager. Every handler reads and writes through
    /// this reference, so other components reading DataManager.Instance.GameData see the same
    /// state.
    /// </summary>
    private GameData m_GameData;

    /// <summary>
    /// Cached in Awake together with m_GameData.
    /// </summary>
    private UserData m_UserData;

    /// <summary>
    /// Backing field for Instance. Each Awake overwrites it, so the most recently awakened Game is
    /// the one returned.
    /// </summary>
    private static Game m_Instance;

    /// <summary>
    /// Message names passed to RegMultiCmd in Awake and to RemoveMultiCmd in OnDestroy, using the
    /// same array so both calls cover the same set. Execute receives a name only if it is listed
    /// here. Several names (position, server id, round info, get scene) are also sent by this class
    /// itself, so those SendMessage calls come back into Execute.
    /// </summary>
    private string[] m_Messages = new[]
    {
        "Game_User_Status"
        , "Game_Event_User_Ready", "Game_Event_Ready_Click"
        , "Game_Event_Exit_Click_Confirm"
        , "Game_Event_ChangeTable_Click"
        , "Game_Event_ChangeTable"
        , "Game_Event_Game_Operate"
        , "Game_Event_Game_Ready"
        , "MDM_GF_FRAME_SUB_GF_SCENE"
        , "MDM_GF_FRAME_SUB_GF_OPTION"
        , "MDM_GR_USER_SUB_GR_USER_SCORE"
        , "MDM_GF_GAME_SUB_S_GAME_STARTPLAY"
        , "MDM_GF_GAME_SUB_S_GAME_STARTCANG"
        , "MDM_GF_GAME_SUB_S_OUT_CARD"
        , "MDM_GF_GAME_SUB_S_SEND_CANGCARD"
        , "MDM_GF_GAME_SUB_S_SEND_CARD"
        , "MDM_GF_GAME_SUB_S_OPERATE_NOTIFY"
        , "MDM_GF_GAME_SUB_S_CANG_RESULT"
        , "MDM_GF_GAME_SUB_S_OPERATE_RESULT"
        , "MDM_GF_GAME_SUB_S_CANG_INFO"
        , "MDM_GF_GAME_SUB_S_GAME_END"
        , "MDM_GF_GAME_SUB_S_USER_CARD"
        , "MDM_GF_GAME_SUB_S_USER_TRUSTEE"
        , "MDM_GF_GAME_SUB_S_SHARE_SERVER_ID"
        , "Game_Event_Timeout_Ready"
        , "Game_Event_Send_GetScene"
        , "Game_Event_User_Start"
        , "Game_Event_User_Out_Card"
        , "Game_Event_Send_User_Position"
        , "Game_Event_Cancel_User_Ready"
        , "MDM_GF_GAME_SUB_C_GET_SERVERID"
        , "MDM_GF_GAME_SUB_C_GET_ROUND_INFO"
        , "MDM_GF_GAME_SUB_S_GAME_START_FANJING"
        , "MDM_GF_GAME_SUB_S_CHECK_DATA"
        , "MDM_GF_GAME_SUB_S_HAIDIHU_NOTIFY"
        , "MDM_GF_GAME_SUB_S_HU_RESULT"
        , "MDM_GF_FRAME_SUB_GF_HOST_READY_TO_START"
        ,"MDM_GF_GAME_SUB_S_HU_RESULT_NOTIFY"

    };

    /// <summary>
    /// Every assignment stores the chair and broadcasts "Game_Event_Change_Current_Action_User",
    /// even when the value is unchanged. For example, CmdGameCangResult can assign the same chair
    /// twice in one packet, and views are notified twice.
    /// </summary>
    public int CurrentActionUser
    {
        // Reads the backing field without side effects; only the setter broadcasts.
        get { return m_CurrentActionUser; }
        set
        {
            m_CurrentActionUser = value;
            MessageEvent.Instance.SendMessage("Game_Event_Change_Current_Action_User", value);
        }
    }

    /// <summary>
    /// InitData writes the same 0XFFFF here and to BankerUser, so this is the reset value for both.
    /// </summary>
    private int m_CurrentActionUser = 0XFFFF;

    /// <summary>
    /// Only Awake assigns this property, through the private setter.
    /// </summary>
    public static Game Instance
    {
        get { return Game.m_Instance; }
        private set { Game.m_Instance = value; }
    }

    /// <summary>
    /// Sets Instance, caches the data references, then registers the messages. Registration happens
    /// here rather than in Start, so messages delivered before Start already reach Execute with
    /// m_GameData set.
    /// </summary>
    void Awake()
    {
        Instance = this;
        m_GameData = DataManager.Instance.GameData;
        m_UserData = DataManager.Instance.UserData;
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    void Start()
    {
        // Clears the hand, cang indexes, weave items and counters before the table info request,
        // so a scene reply rebuilds into empty lists.
        InitData();

        SendGetScene();
    }
    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {

    }

    void OnGUI()
    {
    }

    /// <summary>
    /// Unregisters the same array Awake registered, so a destroyed component stops receiving
    /// Execute calls.
    /// </summary>
    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }

    /// <summary>
    /// Dispatches on message.Name. The Body type depends on the name: byte[] for server packets,
    /// bool for Game_Event_Game_Ready, an ArrayList for operate and out-card events, and a
    /// CMD_GR_UserStatus for Game_User_Status. A Body of the wrong type throws InvalidCastException
    /// at the cast. Names with no case fall through with no effect.
    /// </summary>
    public void Execute(Message message)
    {

        switch (message.Name)
        {
            case "Game_User_Status":
                // The status struct is only logged here; no GameData field changes.
                CMD_GR_UserStatus user = (CMD_GR_UserStatus)message.Body;
                Log.Debug(user.ToString());
                break;
            case "Game_Event_User_Ready":
                SendReadyCmd();
                break;
            case "Game_Event_User_Start":
                SendStartCmd();
                break;
            case "Game_Event_Cancel_User_Ready":
                SendCancelReadyCmd();
                break;
            case "Game_Event_Game_Ready":
                // The Body must be a boxed bool, or the unboxing cast throws.
                bool isready = (bool)message.Body;
                if (isready)
                {
                    // The ready command is sent only when the flag is true.
                    SendReadyCmd();
                }
                // The reset runs whether or not ready was sent, so both paths leave an empty hand
                // and fresh counters for the next round.
                InitData();

                break;
            case "MDM_GF_FRAME_SUB_GF_SCENE":
                CmdGFScene((byte[])message.Body);
                break;
            case "MDM_GF_FRAME_SUB_GF_OPTION":
                CmdGFOption((byte[])message.Body);
                break;
            case "MDM_GF_GAME_SUB_S_GAME_STARTPLAY":
                CmdGameStartPlay((byte[])message.Body);
                break;
            case "MDM_GF_GAME_SUB_S_GAME_STARTCANG":
                CmdGameStartCang((byte[])message.Body);
                break;
            case "MDM_GF_GAME_SUB_S_GAME_END":
                CmdGameEnd((byte[])message.Body);
                break;
            case "MDM_GF_GAME_SUB_S_OUT_CARD":
                CmdGameOutCard((byte[])message.Body);
                break;
            
            case "MDM_GF_GAME_SUB_S_SEND_CANGCARD":
                CmdGameSendCangCard((byte[])message.Body);
                break;
            case "MDM_GF_GAME_SUB_S_SEND_CARD":
                CmdGameSendCard((byte[])message.Body);
                break;
            case "MDM_GF_GAME_SUB_S_OPERATE_NOTIFY":
                CmdGameOperateNotify((byte[])message.Body);
                break;
            case "MDM_GF_GAME_SUB_S_CANG_RESULT":
                CmdGameCangResult((byte[])message.Body);
                break;
            case "MDM_GF_GAME_SUB_S_USER_CARD":
                CmdGameUserCard((byte[])message.Body);
                break;
            case "MDM_GF_GAME_SUB_S_OPERATE_RESULT":
                CmdGameOperateResult((byte[])message.Body);
                break;
            case "MDM_GF_GAME_SUB_S_CANG_INFO":
                CmdGameCangInfo((byte[])message.Body);
                break;
            case "MDM_GF_GAME_SUB_S_SHARE_SERVER_ID":
                // The decoded share server id is stored as RoomID by OnShareServerID and later
                // travels with Game_Event_Game_End.
                CmdBaofang.CMD_S_ShareServerID ShareServerIdcmd = new CmdBaofang.CMD_S_ShareServerID();
                ShareServerIdcmd.Init((byte[])message.Body);
                OnShareServerID(ShareServerIdcmd);
                break;
            case "Game_Event_Game_Operate":
                // The expected layout is [opCode, value, LaiZiCount, LZReplace]. Unboxing needs
                // exact types, so element 0 must be a boxed int and elements 1 to 3 boxed bytes; a
                // boxed byte in slot 0 would throw.
                ArrayList body = (ArrayList)message.Body;

                SendOperate((int)body[0], (byte)body[1], (byte)body[2], (byte)body[3]);
                break;
            case "Game_Event_Timeout_Ready":
                // A ready timeout sends the leave-game request rather than cancel-ready.
                SendLeaveGameCmd();
                break;
            case "Game_Event_Send_GetScene":
                SendGetScene();
                break;
            case "Game_Event_User_Out_Card":
                // The Body must be an ArrayList of [byte card, GameObject]; OnUserOutCard unpacks
                // it.
                OnUserOutCard((ArrayList)message.Body);
                break;
            case "Game_Event_Send_User_Position":
                // The request is filled from Global.UserLocationInfo, with longitude as fx and
                // latitude as fy, then serialized with ToArray and sent on main 404, sub 54.
                CmdBaofang.CMD_C_Position positionReq = new CmdBaofang.CMD_C_Position();
                positionReq.fx = Global.UserLocationInfo.longitude;
                positionReq.fy = Global.UserLocationInfo.latitude;
                byte[] reqData = new byte[CmdBaofang.CMD_C_Position.Size];
                reqData = positionReq.ToArray();
                SocketManage.Instance.SendData(SocketCode.GameServer, 404, 54, reqData);
                break;
            case "MDM_GF_GAME_SUB_C_GET_SERVERID":
                // Delegates the server-id request to SendUtilsGame. CmdGFScene triggers it on
                // every scene packet.
                SendUtilsGame.SendGetShareServerID();
                break;
            case "MDM_GF_GAME_SUB_C_GET_ROUND_INFO":
                Debug.LogWarning("发送获取局数");
                // Sends a header-only command with main 404, sub 52. The same pair is sent
                // directly at the start of each hand and at game end.
                SocketManage.Instance.SendCmd(SocketCode.GameServer, 404, 52);
                break;
            case "MDM_GF_GAME_SUB_S_GAME_START_FANJING":
                //反镜开始
                CmdFls.CMD_S_GameStartFanJingNotify fanJingCmd = new CmdFls.CMD_S_GameStartFanJingNotify();
                // The FLS struct is decoded from the raw bytes without a PolishingStruct call.
                fanJingCmd.Init((byte[])message.Body);
                // Switches to GS_HP_FAN_JING. A later scene packet then takes the fan-jing branch,
                // and SendOperate matches neither of its cases in this status, so operations are
                // not sent.
                m_GameData.GameStatus = (byte)CmdHuapai.GS_HP_FAN_JING;
                Log4netHelper.GetLogger().WriteLog(fanJingCmd.ToString());
                // Views receive [banker, current user, fan jing card] in this order.
                ArrayList list = new ArrayList();
                list.Add(fanJingCmd.wBankerUser);
                list.Add(fanJingCmd.wCurrentUser);
                list.Add(fanJingCmd.cbFanJingCard);
                MessageEvent.Instance.SendMessage("Game_Event_Game_Start_Fanjing", list);
                break;
            case "MDM_GF_GAME_SUB_S_CHECK_DATA":
                // The check-data reply is decoded here and forwarded unchanged by
                // CmdCheckDataResult.
                CmdFls.CMD_S_CheckData checkcmd =new CmdFls.CMD_S_CheckData();
                checkcmd.Init((byte[])message.Body);
                CmdCheckDataResult(checkcmd);
                break;
            case "MDM_GF_GAME_SUB_S_HAIDIHU_NOTIFY":
                CmdHuapai.CMD_S_HaiDiCard cmdHaiDiCard = new CmdHuapai.CMD_S_HaiDiCard();
                cmdHaiDiCard.Init((byte[])message.Body);
                // The haidi struct is forwarded whole; GameData is not updated.
                MessageEvent.Instance.SendMessage("Game_Event_On_HaiDiHu_Notify", cmdHaiDiCard);
                break;
            case "MDM_GF_GAME_SUB_S_HU_RESULT":
                // The hu result is forwarded whole; GameData is not updated.
                CmdHuapai.CMD_S_HuResult cmd = new CmdHuapai.CMD_S_HuResult();
                cmd.Init((byte[])message.Body);
                MessageEvent.Instance.SendMessage("Game_Event_Game_Hu_Result", cmd);
                break;
            case "MDM_GF_FRAME_SUB_GF_HOST_READY_TO_START":
                // Carries no payload; only the event is relayed to views.
                MessageEvent.Instance.SendMessage("Game_Event_Game_Ready_Start", null);
                break;
            case "MDM_GF_GAME_SUB_S_HU_RESULT_NOTIFY":
                CmdFls.CMD_S_HuReusltNotify hunotifycmd = new CmdFls.CMD_S_HuReusltNotify();
                hunotifycmd.Init((byte[])message.Body);
                // Stores the hu count and cards in GameData before broadcasting, so views handling
                // the notify can read them there.
                m_GameData.m_HuCount = hunotifycmd.cbHuCount;
                m_GameData.m_HuCard = hunotifycmd.cbHuCard;
                MessageEvent.Instance.SendMessage("Game_Event_Game_Hu_Result_Notify", hunotifycmd);
                break;
            case "MDM_GF_GAME_SUB_S_USER_TRUSTEE":
                CmdHuapai.CMD_S_UserTrustee trusteeCmd = new CmdHuapai.CMD_S_UserTrustee();
                trusteeCmd.Init((byte[])message.Body);
                // Only bTrusteeStatus is forwarded, not the whole struct. The CANG and PLAY scenes
                // send the same event for SDRSDZ.
                MessageEvent.Instance.SendMessage("Game_Event_Game_User_Trustee", trusteeCmd.bTrusteeStatus);
                break;
        }
    }

    //恢复手牌
    private void RecoverData(byte[] cards, byte[] siCangIndex, int siCangCount, byte[] wuCangIndex, int wuCangCount)
    {
        // Appends to UserCards, so callers clear the hand first; both scene branches call InitData
        // before this. Cards are added as received, without the zero filter OnGameStart applies.
        // CmdGameUserCard drops zeros before comparing, so such entries do not affect its check.
        m_GameData.UserCards.AddRange(cards);
        // FLS scenes pass null index arrays and zero counts, so this guard keeps the List
        // constructor from receiving null.
        if (Global.CurGameType != GameType.FLS)
        {
            // The array from the packet is fixed length; the copy is trimmed so only the first
            // siCangCount entries remain.
            m_GameData.SiCangIndex = new List<byte>(siCangIndex);
            // Example: an array of 10 entries with siCangCount 3 gives RemoveRange(3, 7), which
            // keeps indexes 0 to 2. A count larger than the array length makes RemoveRange throw.
            m_GameData.SiCangIndex.RemoveRange(siCangCount, m_GameData.SiCangIndex.Count - siCangCount);
            m_GameData.WuCangIndex = new List<byte>(wuCangIndex);
            // The WuCang list is trimmed in the same way, keeping the first wuCangCount entries.
            m_GameData.WuCangIndex.RemoveRange(wuCangCount, m_GameData.WuCangIndex.Count - wuCangCount);
        }
    }

    /// <summary>
    /// Resets the per-hand state. Setting CurrentActionUser here also broadcasts the change event.
    /// </summary>
    private void InitData()
    {
        m_GameData.BankerUser = 0XFFFF;
        CurrentActionUser = 0XFFFF;
        // A status of 0 is restored here; CmdGFOption or a scene packet sets the real value
        // afterwards.
        m_GameData.GameStatus = 0;
        // New list instances replace the old ones, so a reference to the previous hand held
        // elsewhere no longer tracks GameData.
        m_GameData.UserCards = new List<byte>();
        m_GameData.SiCangIndex = new List<byte>();
        m_GameData.WuCangIndex = new List<byte>();
        m_GameData.ResetWeaveCards();
        // The starting table count depends on the game type. The start handlers later subtract
        // from it for SDRSBG and the default type (112-76=36, 110-76=34), while FLS and SDRSDZ
        // overwrite it there.
        if (Global.CurGameType == GameType.FLS)
        {
            m_GameData.TableCardCount = 96;

        }
        else
        {
            m_GameData.TableCardCount = Global.CurGameType == GameType.SDRSBG ? 112 : 110;
        }
        
        // Runs after the weave reset. The CANG scene for SDRSBG relies on it running before
        // LZReplace is restored and ResetLaiZi is called.
        m_GameData.InitLZReplace();
    }

    /// <summary>
    /// 初始座位数据
    /// </summary>
    private void InitTablePlayers()
    {
        //设置哪一个椅子
        m_GameData.TablePlayers = new TablePlayer[GameDataDefine.MaxChairCount];
        // Each non-null GamePlayer becomes a TablePlayer at the same index i, so empty seats stay
        // null. The slot is chosen by array position, not by wChairID. More players than
        // MaxChairCount would index past the new array.
        GamePlayer[] players = m_GameData.GetTablePlayers();
        for (int i = 0; i < players.Length; i++)
        {
            GamePlayer player = players[i];
            if (player == null)
            {
                continue;
            }

            TablePlayer tablePlayer = new TablePlayer();
            tablePlayer.cbGender = player.cbGender;
            tablePlayer.ChairID = player.wChairID;
            // The nickname bytes are converted to a string with Utility.GetPlatfromEncodingString;
            // the other fields are copied directly.
            tablePlayer.Nickname = Utility.GetPlatfromEncodingString(player.szName);
            tablePlayer.UserID = player.dwUserID;
            tablePlayer.UserIP = player.dwUserIP;

            m_GameData.TablePlayers[i] = tablePlayer;
        }
    }

    /// <summary>
    /// Expects data[0] and data[1] to be keyed by SiCang and WuCang card indexes; their values are
    /// ignored. Two new dictionaries are appended that map each index to GetHuaCardCount of that
    /// index converted to a card value, and the same list object is returned with four entries. For
    /// example, data[0] = {5: x} adds {5: GetHuaCardCount(SwitchIndex2Value(5))}. Fewer than two
    /// entries throws ArgumentOutOfRangeException.
    /// </summary>
    public List<Dictionary<int, int>> FillCangHuaCountData(List<Dictionary<int, int>> data)
    {
        Dictionary<int, int> si = new Dictionary<int, int>();
        foreach (int index in data[0].Keys)
        {
            // Keys are cast to byte, so an index above 255 would wrap before the conversion.
            si.Add(index, m_GameData.GetHuaCardCount(GameLogic.SwitchIndex2Value((byte)index)));
        }
        data.Add(si);

        Dictionary<int, int> wu = new Dictionary<int, int>();
        foreach (int index in data[1].Keys)
        {
            wu.Add(index, m_GameData.GetHuaCardCount(GameLogic.SwitchIndex2Value((byte)index)));
        }
        data.Add(wu);
        return data;
    }

    /// <summary>
    /// Handles the UI's card-play request. The hand is not changed here; the card leaves UserCards
    /// only when CmdGameOutCard reports that this chair played it.
    /// </summary>
    void OnUserOutCard(ArrayList data)
    {
        // Elements must be a boxed byte and a GameObject, or the casts throw.
        byte card = (byte)data[0];
        GameObject curOutCardGO = (GameObject)data[1];

        // A card of 0 or 49, or a missing GameObject, stops the play before anything is stored or
        // sent.
        if (card == 0 || card == 49 || curOutCardGO == null)
        {
            return;
        }
           UnityEngine.Debug.LogWarning("-----------------m_GameData.CurrentOutCard:" + m_GameData.CurrentOutCard);
        // The played GameObject is stored before the request goes out, so views handling the
        // server's reply can find it in GameData.
        m_GameData.CurrentOutCard = curOutCardGO;

        SendOutCard(card);
    }

    /// <summary>
    /// Builds "HuaCardCount:" followed by "key,value|" for each entry, with a trailing bar. For
    /// example, {3:1, 7:2} gives "HuaCardCount:3,1|7,2|".
    /// </summary>
    private string GetHuaCardCountLog(Dictionary<int, int> data)
    {
        string str = "HuaCardCount:";
        foreach (int key in data.Keys)
        {
            str += string.Format("{0},{1}|", key, data[key]);
        }

        return str;
    }

    /// <summary>
    /// Builds "UserCards:" followed by each card and a comma, keeping the trailing comma; an empty
    /// hand gives just the prefix.
    /// </summary>
    private string GetUserCardLog()
    {
        string log = "UserCards:";
        foreach (byte card in m_GameData.UserCards)
        {
            log += card + ",";
        }

        return log;
    }

    void SetPlayerName()
    {

    }

    /// <summary>
    /// Shared by both start handlers. It sets the banker, sets the acting chair (which broadcasts),
    /// and appends the dealt cards to the existing hand without clearing it. A fresh hand therefore
    /// depends on InitData having run since the previous hand.
    /// </summary>
    void OnGameStart(int bankuser, int currentActionUser, byte[] cards)
    {
        m_GameData.BankerUser = bankuser;

        CurrentActionUser = currentActionUser;
        //发牌
        for (int i = 0; i < cards.Length; i++)
        {
            // Zero slots in the dealt array are skipped. For example, [3, 0, 7] adds 3 and 7.
            if (cards[i] != 0)
            {
                m_GameData.UserCards.Add(cards[i]);
            }
        }
    }

    /// <summary>
    /// Rebuilds the table from a scene packet. The branch is chosen by the GameStatus already in
    /// GameData (set by CmdGFOption or the fan-jing handler), not by anything in the packet, so the
    /// option message must arrive first for the bytes to be parsed with the right layout.
    /// </summary>
    void CmdGFScene(byte[] data)
    {
        Debug.LogWarning("CmdGFScene 场景消息 "+m_GameData.GameStatus);
        //每次场景消息都获取serverid
        MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_C_GET_SERVERID", null);

#region 位置信息

        // No position is sent when ServerContral is below ClientContral and ChannelID is 1.
        // Otherwise it is sent for every game type except SDRSDZ.
        if (Global.ServerContral < Define.ClientContral && Define.ChannelID == 1)
        {
        }
        else if (Global.CurGameType != GameType.SDRSDZ)
        {
            MessageEvent.Instance.SendMessage("Game_Event_Send_User_Position", null);
            Debug.LogWarning("--------------发送位置信息请求");
        }

#endregion
        // These locals collect fields from whichever variant struct is decoded, so the restore
        // steps after each inner branch are written once for all three layouts.
        object cmd = null;

        ushort wBankerUser = 0;
        long lCellScore = 0;
        byte cbLeftCardCount = 0;
        byte[] cbCardData = null;
        byte bSiCangCount = 0;
        byte[] bSiCangIndex = null;
        byte bWuCangCount = 0;
        byte[] bWuCangIndex = null;
        ushort wCurrentUser = 0;
        byte cbActionMask = 0;
        ushort wFirstCurrentUser = 0;
        byte[] LZReplace = null;

        switch (m_GameData.GameStatus)
        {
            // The free scene only records banker and cell score. It does not reset the hand and
            // does not touch TableCardCount.
            case CmdHuapai.GS_HP_FREE:
                // The default and SDRSBG branches pass the bytes through PolishingStruct with the
                // struct's Size before Init; the FLS branches pass the raw bytes.
                data = CmdStruct.PolishingStruct(data, CmdHuapai.CMD_S_StatusFree.Size);
                CmdHuapai.CMD_S_StatusFree free = new CmdHuapai.CMD_S_StatusFree();
                free.Init(data);
                m_GameData.BankerUser = free.wBankerUser;
                m_GameData.CellScore = free.lCellScore;
                Log4netHelper.GetLogger().WriteLog(free.ToString());
                MessageEvent.Instance.SendMessage("Game_Event_Game_Scene", free);
                
                break;
            case CmdHuapai.GS_HP_FAN_JING:
                
                // The fan-jing scene stores banker and cell score and keeps the fan-jing status;
                // the hand and counters are left as they are.
                CmdFls.CMD_S_StatusFanJing fanjingscene = new CmdFls.CMD_S_StatusFanJing();
                fanjingscene.Init(data);
                m_GameData.BankerUser = fanjingscene.wBankerUser;
                m_GameData.CellScore = fanjingscene.lCellScore;
                
                m_GameData.GameStatus = (byte)CmdHuapai.GS_HP_FAN_JING;
                MessageEvent.Instance.SendMessage("Game_Event_Game_Scene", fanjingscene);
                Log4netHelper.GetLogger().WriteLog(fanjingscene.ToString());
                break;
            // Cang scene. Three layouts fill the shared locals, and then one common restore
            // sequence runs.
            case CmdHuapai.GS_HP_CANG:
                // Only the SDRSBG layout carries cbLReplace, which is restored to GameData after
                // the reset below.
                if (Global.CurGameType == GameType.SDRSBG)
                {
                    data = CmdStruct.PolishingStruct(data, CmdHuapaiSBG.CMD_S_StatusCang.Size);
                    CmdHuapaiSBG.CMD_S_StatusCang scene = new CmdHuapaiSBG.CMD_S_StatusCang();
                    scene.Init(data);
                    m_GameData.m_Identifier = scene.dwIdentifier;
                    wBankerUser = scene.wBankerUser;
                    lCellScore = scene.lCellScore;
                    cbLeftCardCount = scene.cbLeftCardCount;
                    cbCardData = scene.cbCardData;
                    bSiCangIndex = scene.bSiCangIndex;
                    bSiCangCount = scene.bSiCangCount;
                    bWuCangCount = scene.bWuCangCount;
                    bWuCangIndex = scene.bWuCangIndex;
                    wCurrentUser = scene.wCurrentUser;
                    cbActionMask = scene.cbFirstCurrentAction;
                    wFirstCurrentUser = scene.wFirstCurrentUser;
                    LZReplace = scene.cbLReplace;
                    cmd = scene;
                    Log4netHelper.GetLogger().WriteLog(scene.ToString());

                    
                }
                else if (Global.CurGameType == GameType.FLS)
                {
                    CmdFls.CMD_S_StatusCang scene = new CmdFls.CMD_S_StatusCang();
                    scene.Init(data);
                    m_GameData.m_Identifier = scene.dwIdentifier;
                    // FLS sends card indexes, not values. The hand is rebuilt from cbCardIndex
                    // using this player's count at cbUserCardCount[meChairID], so meChairID must
                    // already be valid.
                    byte[] userCard = GameLogic.HandCardIndex2Value(scene.cbCardIndex,
                        scene.cbUserCardCount[m_GameData.meChairID]);

                    wBankerUser = scene.wBankerUser;
                    lCellScore = scene.lCellScore;
                    cbLeftCardCount = scene.cbLeftCardCount;
                    cbCardData = userCard;
                    bSiCangIndex = null;
                    bSiCangCount = 0;
                    bWuCangCount = 0;
                    bWuCangIndex = null;
                    wCurrentUser = scene.wCurrentUser;
                    cbActionMask = scene.cbCurrentAction;
                    wFirstCurrentUser = scene.wCurrentUser;
                    cmd = scene;
                    m_GameData.m_HuCount = scene.cbHuCount;
                    m_GameData.m_HuCard = scene.cbHuCard;
                    Log4netHelper.GetLogger().WriteLog(scene.ToString());
                }
                else
                {
                    // The default layout also serves SDRSDZ, which additionally relays its trustee
                    // status.
                    data = CmdStruct.PolishingStruct(data, CmdHuapai.CMD_S_StatusCang.Size);
                    CmdHuapai.CMD_S_StatusCang scene = new CmdHuapai.CMD_S_StatusCang();
                    scene.Init(data);
                    m_GameData.m_Identifier = scene.dwIdentifier;
                    wBankerUser = scene.wBankerUser;
                    lCellScore = scene.lCellScore;
                    cbLeftCardCount = scene.cbLeftCardCount;
                    cbCardData = scene.cbCardData;
                    bSiCangIndex = scene.bSiCangIndex;
                    bSiCangCount = scene.bSiCangCount;
                    bWuCangCount = scene.bWuCangCount;
                    bWuCangIndex = scene.bWuCangIndex;
                    wCurrentUser = scene.wCurrentUser;
                    cbActionMask = scene.cbFirstCurrentAction;
                    wFirstCurrentUser = scene.wFirstCurrentUser;
                    cmd = scene;
                    if (Global.CurGameType == GameType.SDRSDZ)
                    {
                        MessageEvent.Instance.SendMessage("Game_Event_Game_User_Trustee", scene.bTrusteeStatus);
                    }
                    Log4netHelper.GetLogger().WriteLog(scene.ToString());
                }

                // The reset runs after decoding, and everything it clears is then restored from
                // the locals. Moving the assignments above it would let InitData overwrite banker,
                // status and table count. m_Identifier and the hu fields set earlier are not among
                // the fields InitData assigns directly.
                InitData();
                InitTablePlayers();
                m_GameData.BankerUser = wBankerUser;
                m_GameData.CellScore = lCellScore;
                Debug.LogWarning("---------------------m_GameData.GameStatus:"+m_GameData.GameStatus);
                // The status is written again because InitData set it to 0.
                m_GameData.GameStatus = CmdHuapai.GS_HP_CANG;
                // The table count comes from the server's remaining-card count, replacing the
                // per-type default InitData set.
                m_GameData.TableCardCount = cbLeftCardCount;
                m_GameData.ActionMask = cbActionMask;
                // Restores LZReplace and calls ResetLaiZi, for SDRSBG only, after InitData's
                // InitLZReplace.
                if (Global.CurGameType == GameType.SDRSBG)
                {
                    m_GameData.LZReplace = LZReplace;
                    m_GameData.ResetLaiZi();
                }

                // Restores the hand and the trimmed cang indexes, then requests cang info
                // (SendCangInfo does nothing for FLS).
                RecoverData(cbCardData, bSiCangIndex, bSiCangCount, bWuCangIndex, bWuCangCount);
                SendCangInfo();

                // In the cang scene the acting chair is the server's first current user, unlike
                // the mask-based rule in the play scene.
                CurrentActionUser = wFirstCurrentUser;
                // Round info and the scene event are sent last, so views handling them find the
                // recovered hand and counters already in GameData.
                MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_C_GET_ROUND_INFO", null);
                MessageEvent.Instance.SendMessage("Game_Event_Game_Scene", cmd);
                break;
            // Play scene. It follows the cang pattern but also restores weave items and chooses
            // the acting chair from the action mask.
            case CmdHuapai.GS_HP_PLAY:
                // item holds weave items for the default and SDRSBG layouts; it stays null for
                // FLS, which skips the weave loop below.
                CmdHuapai.CMD_WeaveItem[] item = null;
                CmdFls.tagWeaveItem[] WeaveItemArray = null;
                if (Global.CurGameType == GameType.SDRSBG)
                {
                    data = CmdStruct.PolishingStruct(data, CmdHuapaiSBG.CMD_S_StatusPlay.Size);
                    CmdHuapaiSBG.CMD_S_StatusPlay scene = new CmdHuapaiSBG.CMD_S_StatusPlay();
                    scene.Init(data);
                    m_GameData.m_Identifier = scene.dwIdentifier;
                    Log4netHelper.GetLogger().WriteLog(scene.ToString());

                    wBankerUser = scene.wBankerUser;
                    lCellScore = scene.lCellScore;
                    cbLeftCardCount = scene.cbLeftCardCount;
                    cbCardData = scene.cbCardData;
                    bSiCangIndex = scene.bSiCangIndex;
                    bSiCangCount = scene.bSiCangCount;
                    bWuCangCount = scene.bWuCangCount;
                    bWuCangIndex = scene.bWuCangIndex;
                    wCurrentUser = scene.wCurrentUser;
                    cbActionMask = scene.cbActionMask;
                    LZReplace = scene.cbLReplace;

                    WeaveItemArray = null;
                    // SDRSBG items are copied field by field into CmdHuapai.CMD_WeaveItem objects,
                    // so the shared loop works with one type.
                    item = new CmdHuapai.CMD_WeaveItem[scene.WeaveItemArray.Length];
                    for (int i = 0; i < scene.WeaveItemArray.Length; i++)
                    {
                        item[i] = new CmdHuapai.CMD_WeaveItem();
                        item[i].cbCenterCard = scene.WeaveItemArray[i].cbCenterCard;
                        item[i].cbHuaCardCount = scene.WeaveItemArray[i].cbHuaCardCount;
                        item[i].cbPublicCard = scene.WeaveItemArray[i].cbPublicCard;
                        item[i].cbWeaveKind = scene.WeaveItemArray[i].cbWeaveKind;
                        item[i].wProvideUser = scene.WeaveItemArray[i].wProvideUser;

                    }
                    cmd = scene;
                }
                else if (Global.CurGameType == GameType.FLS)
                {
                    CmdFls.CMD_S_StatusPlay scene = new CmdFls.CMD_S_StatusPlay();
                    scene.Init(data);
                    m_GameData.m_Identifier = scene.dwIdentifier;
                    Log4netHelper.GetLogger().WriteLog(scene.ToString());

                    // As in the cang scene, FLS converts card indexes to values using this
                    // player's card count.
                    byte[] userCard = GameLogic.HandCardIndex2Value(scene.cbCardIndex,
                            scene.cbUserCardCount[m_GameData.meChairID]);

                    wBankerUser = scene.wBankerUser;
                    lCellScore = scene.lCellScore;
                    cbLeftCardCount = scene.cbLeftCardCount;
                    cbCardData = userCard;
                    bSiCangIndex = null;
                    bSiCangCount = 0;
                    bWuCangCount = 0;
                    bWuCangIndex = null;
                    wCurrentUser = scene.wCurrentUser;
                    cbActionMask = scene.cbActionMask;
                    WeaveItemArray = scene.WeaveItemArray;
                    item = null;
                    cmd = scene;
                    m_GameData.m_HuCount = scene.cbHuCount;
                    m_GameData.m_HuCard = scene.cbHuCard;
                    
                }
                else
                {
                    // Default layout, also used by SDRSDZ, whose trustee status is relayed below.
                    data = CmdStruct.PolishingStruct(data, CmdHuapai.CMD_S_StatusPlay.Size);
                    CmdHuapai.CMD_S_StatusPlay scene = new CmdHuapai.CMD_S_StatusPlay();
                    scene.Init(data);
                    m_GameData.m_Identifier = scene.dwIdentifier;
                    Log4netHelper.GetLogger().WriteLog(scene.ToString());

                    wBankerUser = scene.wBankerUser;
                    lCellScore = scene.lCellScore;
                    cbLeftCardCount = scene.cbLeftCardCount;
                    cbCardData = scene.cbCardData;
                    bSiCangIndex = scene.bSiCangIndex;
                    bSiCangCount = scene.bSiCangCount;
                    bWuCangCount = scene.bWuCangCount;
                    bWuCangIndex = scene.bWuCangIndex;
                    wCurrentUser = scene.wCurrentUser;
                    cbActionMask = scene.cbActionMask;

                    item = scene.WeaveItemArray;
                    WeaveItemArray = null;
                    cmd = scene;
                    if (Global.CurGameType == GameType.SDRSDZ)
                    {
                        MessageEvent.Instance.SendMessage("Game_Event_Game_User_Trustee", scene.bTrusteeStatus);
                    }
                    

                }

                // Same reset-then-restore order as the cang scene, for the same reason.
                InitData();
                InitTablePlayers();
                m_GameData.BankerUser = wBankerUser;
                m_GameData.CellScore = lCellScore;
                m_GameData.GameStatus = CmdHuapai.GS_HP_PLAY;
                m_GameData.TableCardCount = cbLeftCardCount;
                m_GameData.ActionMask = cbActionMask;
                if (Global.CurGameType == GameType.SDRSBG)
                {
                    m_GameData.LZReplace = LZReplace;
                }
                
               

                // If this player has any pending action, or the server names this player as
                // current, the acting chair becomes meChairID; otherwise it is the server's
                // wCurrentUser. Example: meChairID 0, wCurrentUser 2 and a non-null mask give 0.
                if (cbActionMask != GameLogic.WIK_NULL || wCurrentUser == m_GameData.meChairID)
                {
                    CurrentActionUser = m_GameData.meChairID;
                }
                else
                {
                    CurrentActionUser = wCurrentUser;
                }

                // FLS stores no weave items here and sends no cang info.
                if (Global.CurGameType != GameType.FLS)
                {
                    // SDRSDZ reads 8 rows and the other types read 3. item is read row by row,
                    // with MaxWeaveCount entries per row, so it must hold at least rows ×
                    // MaxWeaveCount entries.
                    int row = Global.CurGameType == GameType.SDRSDZ ? 8 : 3;
                    for (int r = 0; r < row; r++)
                    {
                        for (int c = 0; c < GameDataDefine.MaxWeaveCount; c++)
                        {
                            // Example: row 1, column 2 reads item[MaxWeaveCount + 2].
                            CmdHuapai.CMD_WeaveItem huItem = item[r * GameDataDefine.MaxWeaveCount + c];
                            // Null entries and entries whose centre is InvalidCardType are empty
                            // slots and are skipped.
                            if (huItem != null && huItem.cbCenterCard != GameDataDefine.InvalidCardType)
                            {
                                // The centre card arrives as a value and is converted to an index
                                // before storing, matching the index form CmdGameOperateResult
                                // uses.
                                huItem.cbCenterCard = GameLogic.SwitchValue2Index(huItem.cbCenterCard);

                                m_GameData.SetWeaveItem(r, huItem);


                            }
                        }
                    }

                    // Asked only for types other than FLS, after the weave items are restored.
                    SendCangInfo();
                }

                // The hand is restored after the weaves, using the same trimming as the cang
                // scene.
                RecoverData(cbCardData, bSiCangIndex, bSiCangCount, bWuCangIndex, bWuCangCount);
                MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_C_GET_ROUND_INFO", null);
                MessageEvent.Instance.SendMessage("Game_Event_Game_Scene", cmd);

                
                break;
        }
    }

    /// <summary>
    /// Decodes the option packet and stores its bGameStatus, which decides the branch of the next
    /// CmdGFScene call.
    /// </summary>
    void CmdGFOption(byte[] data)
    {
        data = CmdStruct.PolishingStruct(data, CMD_GF_Option.Size);
        CMD_GF_Option cmd = new CMD_GF_Option();
        cmd.Init(data);
        Debug.LogWarning("--------------option.bGameStatus;"+ cmd.bGameStatus);
        m_GameData.GameStatus = cmd.bGameStatus;
        Log4netHelper.GetLogger().WriteLog(cmd.ToString());
        // The broadcast carries the status just stored.
        MessageEvent.Instance.SendMessage("Game_Event_Game_Status", m_GameData.GameStatus);
    }
    /// <summary>
    /// Start of a play-first hand: seats are rebuilt from GameData before the start packet is
    /// applied.
    /// </summary>
    void CmdGameStartPlay(byte[] data)
    {
        InitTablePlayers();

        // The already-hu flag is cleared for the new hand.
        m_GameData.m_IsAreadyHu = false;
        if (Global.CurGameType == GameType.FLS)
        {
            CmdFls.CMD_S_GameStartPlay cmd = new CmdFls.CMD_S_GameStartPlay();
            cmd.Init(data);
            m_GameData.m_Identifier = cmd.dwIdentifier;
            m_GameData.GameStatus = CmdHuapai.GS_HP_PLAY;
            m_GameData.BankerUser = cmd.wBankerUser;
            OnGameStart(cmd.wBankerUser, cmd.wCurrentUser, cmd.cbCardData);
            Log4netHelper.GetLogger().WriteLog(cmd.ToString());

            // FLS hu bookkeeping is replaced with zeroed arrays of 3 counts and 36 cards.
            m_GameData.m_HuCount = new byte[3];
            m_GameData.m_HuCard = new byte[6 * 6];
            MessageEvent.Instance.SendMessage("Game_Event_Game_Start_Play", cmd);
        }
        else
        {
            CmdHuapai.CMD_S_GameStartPlay cmd = new CmdHuapai.CMD_S_GameStartPlay();
            cmd.Init(data);
            m_GameData.m_Identifier = cmd.dwIdentifier;
            // For SDRSDZ, Global.CurUserCount becomes the number of nonzero entries among the
            // first 8 cbPlayerStatu slots; the table count below depends on it.
            if (Global.CurGameType == GameType.SDRSDZ)
            {
                int n = 0;
                for (int i = 0; i < 8; i++)
                {
                    if (cmd.cbPlayerStatu[i] != 0)
                    {
                        n++;
                    }
                }
                Global.CurUserCount = n;
            }
            m_GameData.GameStatus = CmdHuapai.GS_HP_PLAY;
            m_GameData.BankerUser = cmd.wBankerUser;
            OnGameStart(cmd.wBankerUser, cmd.wCurrentUser, cmd.cbCardData);
            Log4netHelper.GetLogger().WriteLog(cmd.ToString());
            MessageEvent.Instance.SendMessage("Game_Event_Game_Start_Play", cmd);
        }
        // SDRSBG and the default type subtract 76 from the current count. With InitData's values
        // that gives 36 and 34; a count already lowered since the last reset would be lowered
        // again.
        if (Global.CurGameType == GameType.SDRSBG)
        {
            m_GameData.TableCardCount = m_GameData.TableCardCount - 76;
        }
        else if (Global.CurGameType == GameType.FLS)
        {
            // FLS sets an absolute remaining count of 38.
            m_GameData.TableCardCount = 38;
        }
        else if (Global.CurGameType == GameType.SDRSDZ)
        {
            m_GameData.TableCardCount = 110;
            // SDRSDZ starts from 110 and removes 4 cards per counted player plus 1. Example: 4
            // players gives 110 - 17 = 93.
            m_GameData.TableCardCount = m_GameData.TableCardCount - (4 * Global.CurUserCount + 1);
            // When m_DelRed is 2, a further 30 are removed; the example above then gives 63.
            if (GameInfoPanelManager.Instance.m_DelRed == 2)
            {
                m_GameData.TableCardCount -= 30;
            }
        }
        else
        {
            m_GameData.TableCardCount = m_GameData.TableCardCount - 76;
        }
        // Requests round info with the same main 404, sub 52 pair used elsewhere.
        SocketManage.Instance.SendCmd(SocketCode.GameServer, 404, 52);
    }
    /// <summary>
    /// Start of a cang-first hand. It follows the play-start pattern, but also stores the first
    /// action mask and sets GS_HP_CANG.
    /// </summary>
    void CmdGameStartCang(byte[] data)
    {
        InitTablePlayers();

        m_GameData.m_IsAreadyHu = false;
        object cmd = null;

        ushort bankerUser = 0;
        ushort firstCurrentUser = 0;
        byte[] cbCardData = null;
        byte cbActionMask = 0;
        // Each layout fills banker, first current user, dealt cards and action mask; SDRSBG and
        // FLS use their own field names for these.
        if (Global.CurGameType == GameType.SDRSBG)
        {
            data = CmdStruct.PolishingStruct(data, CmdHuapaiSBG.CMD_S_GameStartCang.Size);
            CmdHuapaiSBG.CMD_S_GameStartCang scene = new CmdHuapaiSBG.CMD_S_GameStartCang();
            scene.Init(data);
            m_GameData.m_Identifier = scene.dwIdentifier;
            
            Log4netHelper.GetLogger().WriteLog(scene.ToString());
           
            bankerUser = scene.wBankerUser;
            firstCurrentUser = scene.wFirstCurrentUser;
            cbCardData = scene.cbCardData;
            cbActionMask = scene.cbFirstCurrentAction;
            cmd = scene;

        }
        else if (Global.CurGameType == GameType.FLS)
        {
            CmdFls.CMD_S_GameStartCang scene = new CmdFls.CMD_S_GameStartCang();
            scene.Init(data);
            m_GameData.m_Identifier = scene.dwIdentifier;

            bankerUser = scene.wBankerUser;
            firstCurrentUser = scene.wCurrentUser;
            cbCardData = scene.cbCardData;
            cbActionMask = scene.cbCurrentAction;
            cmd = scene;
            Log4netHelper.GetLogger().WriteLog(scene.ToString());

            // FLS hu arrays are reset here as well as in the play start.
            m_GameData.m_HuCount = new byte[3];
            m_GameData.m_HuCard = new byte[6*6];
        }
        else
        {
            data = CmdStruct.PolishingStruct(data, CmdHuapai.CMD_S_GameStartCang.Size);
            CmdHuapai.CMD_S_GameStartCang scene = new CmdHuapai.CMD_S_GameStartCang();
            scene.Init(data);
            m_GameData.m_Identifier = scene.dwIdentifier;
            Log4netHelper.GetLogger().WriteLog(scene.ToString());

            // SDRSDZ counts its active players the same way as CmdGameStartPlay.
            if (Global.CurGameType == GameType.SDRSDZ)
            {
                int n = 0;
                for (int i = 0; i < 8; i++)
                {
                    if (scene.cbPlayerStatu[i] != 0)
                    {
                        n++;
                    }
                }
                Global.CurUserCount = n;
            }

            bankerUser = scene.wBankerUser;
            firstCurrentUser = scene.wFirstCurrentUser;
            cbCardData = scene.cbCardData;
            cbActionMask = scene.cbFirstCurrentAction;
            cmd = scene;
        }
        Debug.LogWarning("--------------m_GameData.GameStatus:" + m_GameData.GameStatus);
        m_GameData.GameStatus = CmdHuapai.GS_HP_CANG;
        m_GameData.BankerUser = bankerUser;
        // The mask is stored without checking whose turn it is, unlike CmdGameSendCard, which
        // stores it only for this player.
        m_GameData.ActionMask = cbActionMask;
        OnGameStart(bankerUser, firstCurrentUser, cbCardData);
        // The table count adjustments are the same as in CmdGameStartPlay.
        if (Global.CurGameType == GameType.SDRSBG)
        {
            m_GameData.TableCardCount = m_GameData.TableCardCount - 76;
        }
        else if (Global.CurGameType == GameType.FLS)
        {
            m_GameData.TableCardCount = 38;
        }
        else if (Global.CurGameType == GameType.SDRSDZ)
        {
            m_GameData.TableCardCount = 110;
            m_GameData.TableCardCount = m_GameData.TableCardCount - (4 * Global.CurUserCount + 1);
            Debug.LogWarning("---------Global.CurUserCount :" + Global.CurUserCount+ "m_GameData.TableCardCount :"+ m_GameData.TableCardCount);
            if(GameInfoPanelManager.Instance.m_DelRed == 2)
            {
                m_GameData.TableCardCount -= 30;
            }
        }
        else
        {
            m_GameData.TableCardCount = m_GameData.TableCardCount - 76;
        }
        // Views are told of the start before the round-info request goes out.
        MessageEvent.Instance.SendMessage("Game_Event_Game_Start_Cang", cmd);
        SocketManage.Instance.SendCmd(SocketCode.GameServer, 404, 52);
    }
    /// <summary>
    /// Every game type decodes the CmdHuapai out-card layout here.
    /// </summary>
    void CmdGameOutCard(byte[] data)
    {
        CmdHuapai.CMD_S_OutCard cmd = new CmdHuapai.CMD_S_OutCard();
        cmd.Init(data);
        m_GameData.m_Identifier = cmd.dwIdentifier;
        Log4netHelper.GetLogger().WriteLog(cmd.ToString());

        // Only this player's own plays change UserCards; other players' plays are just relayed.
        if (m_GameData.meChairID == cmd.wOutCardUser)
        {
            // List.Remove drops the first matching card only and does nothing if the card is
            // absent.
            m_GameData.UserCards.Remove(cmd.cbOutCardData);
        }
        MessageEvent.Instance.SendMessage("Game_Event_Game_Out_Card", cmd);
    }
    /// <summary>
    /// Applies cards drawn during the cang phase. FLS sends a single card and the other types send
    /// an array.
    /// </summary>
    void CmdGameSendCangCard(byte[] data)
    {
        if (Global.CurGameType == GameType.FLS)
        {
            // FLS moves to GS_HP_PLAY as soon as a cang card is sent.
            m_GameData.GameStatus = CmdHuapai.GS_HP_PLAY;
            data = CmdStruct.PolishingStruct(data, CmdHuapai.CMD_S_SendCangCard.Size);
            CmdFls.CMD_S_SendCangCard cmd = new CmdFls.CMD_S_SendCangCard();
            cmd.Init(data);
            m_GameData.m_Identifier = cmd.dwIdentifier;
            Log4netHelper.GetLogger().WriteLog(cmd.ToString());

            // Only the recipient's hand grows, and an InvalidCardType card is never added.
            if (m_GameData.meChairID == cmd.wCurrentUser)
            {
                if (cmd.cbCardData != GameDataDefine.InvalidCardType)
                {
                    m_GameData.UserCards.Add(cmd.cbCardData);
                }
            }
            // The table count drops for every valid card, whoever receives it.
            if (cmd.cbCardData != GameDataDefine.InvalidCardType)
            {
                m_GameData.TableCardCount -= 1;
            }

            MessageEvent.Instance.SendMessage("Game_Event_Game_Send_Cang_Card", cmd);
        }
        else
        {
            data = CmdStruct.PolishingStruct(data, CmdHuapai.CMD_S_SendCangCard.Size);
            CmdHuapai.CMD_S_SendCangCard cmd = new CmdHuapai.CMD_S_SendCangCard();
            cmd.Init(data);
            m_GameData.m_Identifier = cmd.dwIdentifier;
            Log4netHelper.GetLogger().WriteLog(cmd.ToString());

            // Non-FLS: each valid card in the array is added to this player's hand.
            if (m_GameData.meChairID == cmd.wCurrentUser)
            {
                foreach (byte card in cmd.cbCardData)
                {
                    if (card != GameDataDefine.InvalidCardType)
                    {
                        m_GameData.UserCards.Add(card);
                    }
                }
            }

            // Example: three cards with one InvalidCardType lowers the table count by 2.
            foreach (byte card in cmd.cbCardData)
            {
                if (card != GameDataDefine.InvalidCardType)
                {
                    m_GameData.TableCardCount -= 1;
                }
            }

            MessageEvent.Instance.SendMessage("Game_Event_Game_Send_Cang_Card", cmd);
        }
    }
    /// <summary>
    /// Applies a normal draw. The locals let the shared code below handle all three layouts.
    /// </summary>
    void CmdGameSendCard(byte[] data)
    {
        ushort currentUser = 0;
        byte[] cards = null;
        byte mask = 0;
        object cmd = null;
        if (Global.CurGameType == GameType.SDRSBG)
        {
            data = CmdStruct.PolishingStruct(data, CmdHuapaiSBG.CMD_S_SendCard.Size);
            CmdHuapaiSBG.CMD_S_SendCard scene = new CmdHuapaiSBG.CMD_S_SendCard();
            scene.Init(data);
            m_GameData.m_Identifier = scene.dwIdentifier;
            currentUser = scene.wCurrentUser;
            cards = scene.cbCardData;
            mask = scene.cbActionMask;
            cmd = scene;
            Log4netHelper.GetLogger().WriteLog(scene.ToString());

        }
        else if (Global.CurGameType == GameType.FLS)
        {
            CmdFls.CMD_S_SendCard scene = new CmdFls.CMD_S_SendCard();
            scene.Init(data);
            m_GameData.m_Identifier = scene.dwIdentifier;
            currentUser = scene.wCurrentUser;
            // The single FLS card is wrapped in a one-element array, so the shared loops treat it
            // like the other layouts.
            cards = new byte[] { scene.cbCardData };
            mask = scene.cbActionMask;
            cmd = scene;
            Log4netHelper.GetLogger().WriteLog(scene.ToString());
        }
        else
        {
            data = CmdStruct.PolishingStruct(data, CmdHuapai.CMD_S_SendCard.Size);
            CmdHuapai.CMD_S_SendCard scene = new CmdHuapai.CMD_S_SendCard();
            scene.Init(data);
            m_GameData.m_Identifier = scene.dwIdentifier;
            currentUser = scene.wCurrentUser;
            cards = scene.cbCardData;
            mask = scene.cbActionMask;
            cmd = scene;
            Log4netHelper.GetLogger().WriteLog(scene.ToString());
        }

        // Valid cards join the hand only when this player is the one drawing.
        if (m_GameData.meChairID == currentUser)
        {
            foreach (byte card in cards)
            {
                if (card != GameDataDefine.InvalidCardType)
                {
                    m_GameData.UserCards.Add(card);
                }
            }
        }
        // The acting chair always moves to the drawer, which broadcasts the change.
        CurrentActionUser = currentUser;
        // The action mask is stored only for this player's own draw, so another player's draw
        // leaves this player's mask as it was.
        if (currentUser == m_GameData.meChairID)
        {
            m_GameData.ActionMask = mask;
        }

        // The table count drops by the number of valid cards, whoever draws.
        foreach (byte card in cards)
        {
            if (card != GameDataDefine.InvalidCardType)
            {
                m_GameData.TableCardCount--;
            }
        }

        MessageEvent.Instance.SendMessage("Game_Event_Game_Send_Card", cmd);
    }
    /// <summary>
    /// Decodes the operate notification for the current layout. GameData changes only in
    /// m_Identifier; views get the whole struct.
    /// </summary>
    void CmdGameOperateNotify(byte[] data)
    {
        object cmd = null;
        byte mask = 0;
        if (Global.CurGameType == GameType.SDRSBG)
        {
            data = CmdStruct.PolishingStruct(data, CmdHuapaiSBG.CMD_S_OperateNotify.Size);
            CmdHuapaiSBG.CMD_S_OperateNotify scene = new CmdHuapaiSBG.CMD_S_OperateNotify();
            scene.Init(data);
            m_GameData.m_Identifier = scene.dwIdentifier;
            Log4netHelper.GetLogger().WriteLog(scene.ToString());

            mask = scene.cbActionMask;
            cmd = scene;
        }
        else if (Global.CurGameType == GameType.FLS)
        {
            CmdFls.CMD_S_OperateNotify scene = new CmdFls.CMD_S_OperateNotify();
            scene.Init(data);
            m_GameData.m_Identifier = scene.dwIdentifier;
            Log4netHelper.GetLogger().WriteLog(scene.ToString());

            mask = scene.cbActionMask;
            cmd = scene;
        }
        else
        {
            data = CmdStruct.PolishingStruct(data, CmdHuapai.CMD_S_OperateNotify.Size);
            CmdHuapai.CMD_S_OperateNotify scene = new CmdHuapai.CMD_S_OperateNotify();
            scene.Init(data);
            m_GameData.m_Identifier = scene.dwIdentifier;
            Log4netHelper.GetLogger().WriteLog(scene.ToString());

            mask = scene.cbActionMask;
            cmd = scene;
        }

        MessageEvent.Instance.SendMessage("Game_Event_Game_Operate_Notify", cmd);
    }

    /// <summary>
    /// Applies a cang result: it sets the acting chair and mask, records this player's new cang
    /// indexes, asks for cang info, and may leave the cang phase.
    /// </summary>
    void CmdGameCangResult(byte[] data)
    {
        Debug.LogWarning("藏牌结果");
        ushort currentUser = 0;
        ushort operateUser = 0;
        byte cbOperateCode = 0;
        byte cbOperateCard = 0;
        byte cbCurrentAction = 0;
        byte[] LZReplace = null;

        object cmd = null;

        byte cbOutCardUserCurrentAction =0;
        // In every branch cbOutCardUserCurrentAction equals cbCurrentAction.
        if (Global.CurGameType == GameType.SDRSBG)
        {
            data = CmdStruct.PolishingStruct(data, CmdHuapaiSBG.CMD_S_CangResult.Size);
            CmdHuapaiSBG.CMD_S_CangResult scene = new CmdHuapaiSBG.CMD_S_CangResult();
            scene.Init(data);
            currentUser = scene.wCurrentUser;
            operateUser = scene.wOperateUser;
            cbOperateCode = scene.cbOperateCode;
            cbOperateCard = scene.cbOperateCard;
            cbOutCardUserCurrentAction = cbCurrentAction = scene.cbCurrentAction;
            LZReplace = scene.cbLReplace;

            cmd = scene;
            Log4netHelper.GetLogger().WriteLog(scene.ToString());

        }
        else if (Global.CurGameType == GameType.FLS)
        {
            CmdFls.CMD_S_CangResult scene = new CmdFls.CMD_S_CangResult();
            scene.Init(data);
            // The FLS layout gives no separate current user, so the operator becomes the acting
            // chair.
            currentUser = scene.wOperateUser;
            operateUser = scene.wOperateUser;
            cbOperateCode = scene.cbOperateCode;
            cbOperateCard = scene.cbOperateCard;
            // FLS carries no follow-up action, so the check at the end always moves FLS into
            // GS_HP_PLAY.
            cbOutCardUserCurrentAction = cbCurrentAction = 0;

            cmd = scene;
            Log4netHelper.GetLogger().WriteLog(scene.ToString());
        }
        else
        {
            data = CmdStruct.PolishingStruct(data, CmdHuapai.CMD_S_CangResult.Size);
            CmdHuapai.CMD_S_CangResult scene = new CmdHuapai.CMD_S_CangResult();

            scene.Init(data);
            currentUser = scene.wCurrentUser;
            operateUser = scene.wOperateUser;
            cbOperateCode = scene.cbOperateCode;
            cbOperateCard = scene.cbOperateCard;
            cbOutCardUserCurrentAction = cbCurrentAction = scene.cbCurrentAction;

            cmd = scene;
            Log4netHelper.GetLogger().WriteLog(scene.ToString());

        }
       
        // The acting chair and mask are replaced before this player's indexes are updated.
        CurrentActionUser = currentUser;
        m_GameData.ActionMask = cbCurrentAction;

        // The operated card is stored as an index. If both the SI and WU bits are set, it is added
        // to both lists.
        if (operateUser == m_GameData.meChairID)
        {
            if ((cbOperateCode & GameLogic.WIK_SI_CANG) != 0)
            {
                m_GameData.SiCangIndex.Add(GameLogic.SwitchValue2Index(cbOperateCard));
            }
            if ((cbOperateCode & GameLogic.WIK_WU_CANG) != 0)
            {
                m_GameData.WuCangIndex.Add(GameLogic.SwitchValue2Index(cbOperateCard));
            }
        }
        // Cang info is requested for every result; SendCangInfo does nothing for FLS.
        SendCangInfo();
        // Assigns the same chair again when this player still has a cang action, which broadcasts
        // the change a second time.
        if (currentUser == m_GameData.meChairID)
        {
            if ((cbOutCardUserCurrentAction & GameLogic.WIK_SI_CANG) != 0 || (cbOutCardUserCurrentAction & GameLogic.WIK_WU_CANG) != 0)
            {
                CurrentActionUser = currentUser;
            }
        }
        // For SDRSBG, LZReplace is refreshed only when this player operated and still has a cang
        // action.
        if (operateUser == m_GameData.meChairID)
        {
            if ((cbOutCardUserCurrentAction & GameLogic.WIK_SI_CANG) != 0 || (cbOutCardUserCurrentAction & GameLogic.WIK_WU_CANG) != 0)
            {
                if (Global.CurGameType == GameType.SDRSBG)
                {
                    m_GameData.LZReplace = LZReplace;
                }

            }
        }
        // With no follow-up action the cang phase ends and the status becomes GS_HP_PLAY.
        if (cbOutCardUserCurrentAction == GameLogic.WIK_NULL)
        {
            m_GameData.GameStatus = CmdHuapai.GS_HP_PLAY;
        }

        MessageEvent.Instance.SendMessage("Game_Event_Game_Cang_Result", cmd);
    }

    /// <summary>
    /// Checks the client's hand against the server's list of this player's cards.
    /// </summary>
    void CmdGameUserCard(byte[] data)
    {
        CmdHuapai.CMD_S_UserCard cmd = new CmdHuapai.CMD_S_UserCard();

       
        cmd.Init(data);
        Log4netHelper.GetLogger().WriteLog(cmd.ToString());
        // The server cards and a copy of UserCards are checked, so the stored hand itself is not
        // reordered.
        var serverCards = new List<byte>(cmd.cbCardData);
        var clientCards = new List<byte>(m_GameData.UserCards.ToArray());

        // Zeros are removed and both lists sorted, so only the multiset of cards matters. Example:
        // server [5,3,0] and client [3,5] both become [3,5] and match, while [3,3,5] against [3,5]
        // does not.
        serverCards.RemoveAll(card => card == 0);
        clientCards.RemoveAll(card => card == 0);
        serverCards.Sort();
        clientCards.Sort();
        string serverlog = " 服务器:";
        for (int i = 0; i < serverCards.Count; i++)
        {
            serverlog = serverlog + serverCards[i] + ",";
        }
        string clientlog = " 客户端:";
        for (int i = 0; i < clientCards.Count; i++)
        {
            clientlog = clientlog + clientCards[i] + ",";
        }

        // The two sorted lists are compared by their MD5Tool.Encrypt results; both log strings are
        // built before the check.
        if (!(MD5Tool.Encrypt(serverCards.ToArray()).Equals(MD5Tool.Encrypt(clientCards.ToArray()))))
        {
            UnityEngine.Debug.LogError("g手牌校验出错 断开连接" + serverlog + clientlog);
            Log4netHelper.GetLogger().WriteLog("------- Game --- CloseSocket--------");
            Log4netHelper.GetLogger().WriteLog("UserCards:" + Utils.Array2String<byte>(m_GameData.UserCards.ToArray()));
            // On a mismatch the scene is requested again through Game_Event_Send_GetScene and the
            // user-card event is not sent, so the scene reply rebuilds the hand from the server.
            MessageEvent.Instance.SendMessage("Game_Event_Send_GetScene", null);
            return;
        }


        MessageEvent.Instance.SendMessage("Game_Event_Game_User_Card", cmd);
    }

    /// <summary>
    /// Applies a completed operation: it records weave items, upgrades SAN_ZHAO weaves to WU_CANG,
    /// trims this player's hand, and sets the acting chair.
    /// </summary>
    void CmdGameOperateResult(byte[] data)
    {
        byte cbOperateCode = 0;
        byte cbOperateCard = 0;
        byte cbHuaCardCount = 0;
        ushort wProvideUser = 0;
        ushort wOperateUser = 0;
        byte[] LZReplace = null;

        object cmd = null;
        // FLS carries no hua count (0 is used) and no LZReplace.
        if (Global.CurGameType == GameType.SDRSBG)
        {
            data = CmdStruct.PolishingStruct(data, CmdHuapaiSBG.CMD_S_OperateResult.Size);
            CmdHuapaiSBG.CMD_S_OperateResult scene = new CmdHuapaiSBG.CMD_S_OperateResult();
            scene.Init(data);
            cbOperateCode = scene.cbOperateCode;
            cbOperateCard = scene.cbOperateCard;
            cbHuaCardCount = scene.cbHuaCardCount;
            wProvideUser = scene.wProvideUser;
            wOperateUser = scene.wOperateUser;
            LZReplace = scene.cbLReplace;
            cmd = scene;
            Log4netHelper.GetLogger().WriteLog(scene.ToString());
        }
        else if (Global.CurGameType == GameType.FLS)
        {
            CmdFls.CMD_S_OperateResult scene = new CmdFls.CMD_S_OperateResult();
            scene.Init(data);
            cbOperateCode = scene.cbOperateCode;
            cbOperateCard = scene.cbOperateCard;
            cbHuaCardCount = 0;
            wProvideUser = scene.wProvideUser;
            wOperateUser = scene.wOperateUser;
            cmd = scene;
            Log4netHelper.GetLogger().WriteLog(scene.ToString());
        }
        else
        {
            data = CmdStruct.PolishingStruct(data, CmdHuapai.CMD_S_OperateResult.Size);
            CmdHuapai.CMD_S_OperateResult scene = new CmdHuapai.CMD_S_OperateResult();
            scene.Init(data);
            cbOperateCode = scene.cbOperateCode;
            cbOperateCard = scene.cbOperateCard;
            cbHuaCardCount = scene.cbHuaCardCount;
            wProvideUser = scene.wProvideUser;
            wOperateUser = scene.wOperateUser;
            cmd = scene;
            Log4netHelper.GetLogger().WriteLog(scene.ToString());
        }
         
        //如果有操作 客户端维护一份手牌
        if (cbOperateCode == GameLogic.WIK_SI_CANG || cbOperateCode == GameLogic.WIK_WU_CANG)
        {
            //刷新藏牌信息
            SendCangInfo();
        }
        // A weave item is recorded for the operator when the code is not WIK_NULL and has a DUI,
        // SAN_ZHAO or SI_ZHAO bit, or for FLS a FWIK_CHI or FWIK_SUNMAO bit. The centre card is
        // stored as an index.
        if (cbOperateCode != GameLogic.WIK_NULL && ((cbOperateCode & GameLogic.WIK_DUI) != 0 || (cbOperateCode & GameLogic.WIK_SAN_ZHAO) != 0 || (cbOperateCode & GameLogic.WIK_SI_ZHAO) != 0 || ((cbOperateCode & GameLogic.FWIK_CHI) != GameLogic.WIK_NULL&&Global.CurGameType==GameType.FLS)|| ((cbOperateCode & GameLogic.FWIK_SUNMAO) != GameLogic.WIK_NULL && Global.CurGameType == GameType.FLS)))
        {
            CmdHuapai.CMD_WeaveItem item = new CmdHuapai.CMD_WeaveItem();
            item.cbCenterCard = GameLogic.SwitchValue2Index(cbOperateCard);
            item.cbHuaCardCount = cbHuaCardCount;
            item.cbWeaveKind = cbOperateCode;
            item.wProvideUser = wProvideUser;
            m_GameData.SetWeaveItem(wOperateUser, item);
        }
        // LZReplace is taken from the packet for SDRSBG only, and only for this player's own
        // operations.
        if(wOperateUser== m_GameData.meChairID && Global.CurGameType == GameType.SDRSBG)
        {
            m_GameData.LZReplace = LZReplace;
        }
        // A SiCang index is added only if AnalyzeSiCang on the current hand lists a group whose
        // first byte equals the card's index; the break adds it at most once. This runs before the
        // hand is trimmed below.
        if ((cbOperateCode & GameLogic.WIK_SI_CANG) != 0 && wOperateUser == m_GameData.meChairID)
        {
            List<byte[]> siCangList = m_GameData.AnalyzeSiCang();
            byte siIndex = GameLogic.SwitchValue2Index(cbOperateCard);
            if (siCangList != null && siCangList.Count > 0)
            {
                foreach (byte[] cg in siCangList)
                {
                    if (cg[0] == siIndex)
                    {
                        m_GameData.SiCangIndex.Add(GameLogic.SwitchValue2Index(cbOperateCard));
                        break;
                    }
                }
            }
        }

        // Set only when an existing SAN_ZHAO weave for this card is upgraded to WU_CANG; views
        // receive the flag with the struct.
        bool wuCang = false;
        // For this player, the WuCang index is checked against AnalyzeWuCang just as SiCang is,
        // before the weave upgrade.
        if (wOperateUser == m_GameData.meChairID)
        {
            if ((cbOperateCode & GameLogic.WIK_WU_CANG) != 0)
            {
                List<byte[]> wuCangList = m_GameData.AnalyzeWuCang();
                byte wuIndex = GameLogic.SwitchValue2Index(cbOperateCard);
                if (wuCangList != null && wuCangList.Count > 0)
                {
                    foreach (byte[] cg in wuCangList)
                    {
                        if (cg[0] == wuIndex)
                        {
                            m_GameData.WuCangIndex.Add(wuIndex);
                            break;
                        }
                    }
                }

                // If the operator already has a SAN_ZHAO weave for this index, the item
                // GetWeaveItem returns is changed to WU_CANG with the new hua count.
                CmdHuapai.CMD_WeaveItem item = m_GameData.GetWeaveItem(wOperateUser, GameLogic.SwitchValue2Index(cbOperateCard));
                if (item != null && item.cbWeaveKind == GameLogic.WIK_SAN_ZHAO)
                {
                    wuCang = true;
                    item.cbWeaveKind = (byte)GameLogic.WIK_WU_CANG;
                    item.cbHuaCardCount = cbHuaCardCount;
                }
            }
        }
        else
        {
            // Other players' WU_CANG operations get only the weave upgrade, with no index
            // bookkeeping.
            if ((cbOperateCode & GameLogic.WIK_WU_CANG) != 0)
            {
                CmdHuapai.CMD_WeaveItem item = m_GameData.GetWeaveItem(wOperateUser, GameLogic.SwitchValue2Index(cbOperateCard));
                if (item != null && item.cbWeaveKind == GameLogic.WIK_SAN_ZHAO)
                {
                    wuCang = true;
                    item.cbWeaveKind = (byte)GameLogic.WIK_WU_CANG;
                    item.cbHuaCardCount = cbHuaCardCount;
                }
            }
        }

        // Trims this player's hand by the number of cards the operation used.
        if (wOperateUser == m_GameData.meChairID)
        {
            // A pure SI_CANG, or a WU_CANG that upgraded no weave, removes no cards.
            if (cbOperateCode == GameLogic.WIK_SI_CANG || (!wuCang && cbOperateCode == GameLogic.WIK_WU_CANG))
            {
            }
            else
            {
                // The count is set by exact code: DUI 2, SAN_ZHAO 3, WU_CANG 1 (only the upgrade
                // case reaches here) and SI_ZHAO 4. Any other code, including combined bits,
                // leaves 0 and removes nothing.
                int cardcount = 0;
                if (cbOperateCode == GameLogic.WIK_DUI)
                {
                    cardcount = 2;
                }
                if (cbOperateCode == GameLogic.WIK_SAN_ZHAO)
                {
                    cardcount = 3;
                }
                if (cbOperateCode == GameLogic.WIK_WU_CANG)
                {
                    cardcount = 1;
                }
                if (cbOperateCode == GameLogic.WIK_SI_ZHAO)
                {
                    cardcount = 4;
                }
                int num = 0;
                // Each pass removes one copy. For a hua card the SwitchHua2Card counterpart is
                // removed; otherwise the card itself.
                for (int i = 0; i < cardcount; i++)
                {
                    if (GameLogic.IsHuaCard(cbOperateCard))
                    {
                        if (m_GameData.UserCards.Contains(GameLogic.SwitchHua2Card(cbOperateCard)))
                        {
                            
                            m_GameData.UserCards.Remove(GameLogic.SwitchHua2Card(cbOperateCard));
                            num++;
                        }

                    }
                    else
                    {
                        if (m_GameData.UserCards.Contains(cbOperateCard))
                        {
                            m_GameData.UserCards.Remove(cbOperateCard);
                            num++;
                        }
                    }


                }
                // A shortfall is taken from copies of Switch2HuaCard(card). Example: a SAN_ZHAO
                // with two plain copies in hand removes those two, then one copy of the hua
                // counterpart if present.
                if (num < cardcount)
                {
                    byte hua = GameLogic.Switch2HuaCard(cbOperateCard);
                    for (int j = 0; j < cardcount - num; j++)
                    {
                        if (m_GameData.UserCards.Contains(hua))
                        {
                            m_GameData.UserCards.Remove(hua);
                        }
                    }

                }
              
            }
        } 


            // The operator becomes the acting chair after every result.
            CurrentActionUser = wOperateUser;

        // Views receive [result struct, wuCang flag].
        var sendData = new ArrayList();
        sendData.Add(cmd);
        sendData.Add(wuCang);

        MessageEvent.Instance.SendMessage("Game_Event_Game_Operate_Result", sendData);
    }

    /// <summary>
    /// RoomID is kept until the next share id arrives and is sent with Game_Event_Game_End.
    /// </summary>
    void OnShareServerID(CmdBaofang.CMD_S_ShareServerID cmd)
    {
        m_GameData.RoomID = cmd.dwShareServerID;
    }


    /// <summary>
    /// Uses the CmdHuapai layout for every type and only relays it; GameData's cang lists are not
    /// changed here.
    /// </summary>
    void CmdGameCangInfo(byte[] data)
    {
        data = CmdStruct.PolishingStruct(data, CmdHuapai.CMD_CANG_INFO.Size);
        CmdHuapai.CMD_CANG_INFO cmd = new CmdHuapai.CMD_CANG_INFO();
        cmd.Init(data);
        Log4netHelper.GetLogger().WriteLog(cmd.ToString());
        MessageEvent.Instance.SendMessage("Game_Event_Game_Cang_Info", cmd);
    }

    void CmdGameEnd(byte[] data)
    {
        // Clears the already-hu flag. The hand and counters stay as they are until InitData next
        // runs.
        m_GameData.m_IsAreadyHu = false;
        object cmd = null;
        if (Global.CurGameType == GameType.SDRSBG)
        {
            data = CmdStruct.PolishingStruct(data, CmdHuapaiSBG.CMD_S_GameEnd.Size);
            CmdHuapaiSBG.CMD_S_GameEnd gameEnd = new CmdHuapaiSBG.CMD_S_GameEnd();
            gameEnd.Init(data);
            cmd = gameEnd;
            Log4netHelper.GetLogger().WriteLog(gameEnd.ToString());
        }
        else if (Global.CurGameType == GameType.FLS)
        {
            // FLS bookkeeping for hu count and cards is reset to zeroed arrays at game end.
            CmdFls.CMD_S_GameEnd gameEnd = new CmdFls.CMD_S_GameEnd();
            gameEnd.Init(data);
            cmd = gameEnd;

            m_GameData.m_HuCount = new byte[3];
            m_GameData.m_HuCard = new byte[6 * 6];
            Log4netHelper.GetLogger().WriteLog(gameEnd.ToString());
        }
        else
        {
            data = CmdStruct.PolishingStruct(data, CmdHuapai.CMD_S_GameEnd.Size);
            CmdHuapai.CMD_S_GameEnd gameEnd = new CmdHuapai.CMD_S_GameEnd();
            gameEnd.Init(data);
            cmd = gameEnd;
            Log4netHelper.GetLogger().WriteLog(gameEnd.ToString());
        }
        
        // Round info is requested before the end event is sent.
        SocketManage.Instance.SendCmd(SocketCode.GameServer, 404, 52);
        // Views receive [end struct, RoomID, TablePlayers], in that order.
        MessageEvent.Instance.SendMessage("Game_Event_Game_End", new ArrayList() { cmd, m_GameData.RoomID, m_GameData.TablePlayers });
    }
    /// <summary>
    /// Only logs and forwards the FLS check-data struct.
    /// </summary>
    void CmdCheckDataResult(CmdFls.CMD_S_CheckData cmd)
    {
        Debug.LogWarning("接收到校验返回");
        MessageEvent.Instance.SendMessage("Game_Event_Game_Check_Data", cmd);
    }

#region 发送命令相关

    //发送藏牌刷新

    void SendCangInfo()
    {
        // A header-only request, sent for every type except FLS.
        if (Global.CurGameType != GameType.FLS)
        {
            SocketManage.Instance.SendCmd(SocketCode.GameServer, CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_CANG_INFO);
        }
    }

    /// <summary>
    /// A header-only frame command; the same method serves both ready events in Execute.
    /// </summary>
    void SendReadyCmd()
    {
        SocketManage.Instance.SendCmd(SocketCode.GameServer, CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_USER_READY);
    }
    /// <summary>
    /// A header-only frame command that cancels ready.
    /// </summary>
    void SendCancelReadyCmd()
    {
        SocketManage.Instance.SendCmd(SocketCode.GameServer, CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_USER_CANCEL_READY);
    }
    /// <summary>
    /// A header-only frame command to start the game.
    /// </summary>
    void SendStartCmd()
    {
        SocketManage.Instance.SendCmd(SocketCode.GameServer, CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_HOST_START_GAME);
    }
    /// <summary>
    /// A header-only user command asking to stand up.
    /// </summary>
    void SendStandupCmd()
    {
        SocketManage.Instance.SendCmd(SocketCode.GameServer, CmdGame.MDM_GR_USER, CmdGame.SUB_GR_USER_STANDUP_REQ);
    }

    /// <summary>
    /// A header-only user command; Execute sends it on the ready timeout.
    /// </summary>
    void SendLeaveGameCmd()
    {

        SocketManage.Instance.SendCmd(SocketCode.GameServer, CmdGame.MDM_GR_USER, CmdGame.SUB_GR_USER_LEFT_GAME_REQ);
    }

    /// <summary>
    /// Builds the table info request sent from Start and on Game_Event_Send_GetScene, which
    /// CmdGameUserCard uses after a failed hand check.
    /// </summary>
    void SendGetScene()
    {
        CMD_GF_Info cmd = new CMD_GF_Info();
        // Lookon is set to 0 and the device identifier comes from
        // Device.GetDeviceUniqueIdentifier.
        cmd.bAllowLookon = 0;
        cmd.szComputerID = Device.GetDeviceUniqueIdentifier();
        // Sends the MD5Tool.Encrypt result of the stored password, read directly from DataManager.
        cmd.szPass = MD5Tool.Encrypt(DataManager.Instance.UserData.password);
        SocketManage.Instance.SendData(SocketCode.GameServer, CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_INFO, cmd.ToArray());
    }

    /// <summary>
    /// Each request echoes the last received m_Identifier. value is cast to byte, so 300 would be
    /// sent as 44.
    /// </summary>
    public void SendOutCard(int value)
    {
        // FLS uses its own out-card layout and sends only the out-card request.
        if (Global.CurGameType == GameType.FLS)
        {
            CmdFls.CMD_C_OutCard cmd = new CmdFls.CMD_C_OutCard();
            cmd.cbCardData = (byte)value;
            cmd.dwIdentifier = m_GameData.m_Identifier;
            Log4netHelper.GetLogger().WriteLog(cmd.ToString());
            SocketManage.Instance.SendData(SocketCode.GameServer, CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_OUT_CARD, cmd.ToArray());
        }
        else
        {
            // Other types use the CmdHuapai layout.
            CmdHuapai.CMD_C_OutCard cmd = new CmdHuapai.CMD_C_OutCard();
            cmd.cbCardData = (byte)value;
            cmd.dwIdentifier = m_GameData.m_Identifier;
            Log4netHelper.GetLogger().WriteLog(cmd.ToString());
            
            UnityEngine.Debug.LogWarning("--------cmd.cbCardData :"+ cmd.cbCardData + ",, cmd.dwIdentifier:"+ cmd.dwIdentifier);
            SocketManage.Instance.SendData(SocketCode.GameServer, CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_OUT_CARD, cmd.ToArray());
            // A header-only MDM_GF_GAME command with sub 5 follows the out-card request for types
            // other than FLS.
            SocketManage.Instance.SendCmd(SocketCode.GameServer, CmdFrame.MDM_GF_GAME, 5);
        }
       

    }

    /// <summary>
    /// Chooses between a cang request and an operate request from the current status. In any other
    /// status (free, fan jing, or 0 after a reset) nothing is sent.
    /// </summary>
    void SendOperate(int opCode, byte value, byte LaiZiCount, byte LZReplace)
    {
        Debug.LogWarning("发送操作 opCode = " + opCode + ",value = "+ value + ",状态 = "+m_GameData.GameStatus);
        switch (m_GameData.GameStatus)
        {
            case CmdHuapai.GS_HP_CANG:
                SendOperateCang(opCode, value, LaiZiCount, LZReplace);
                break;
            case CmdHuapai.GS_HP_PLAY:
                SendOperateCard(opCode, value, LaiZiCount, LZReplace);
                break;
        }

    }
    /// <summary>
    /// Builds the operate request for the current layout and sends it with SUB_C_OPERATE_CARD.
    /// </summary>
    void SendOperateCard(int opCode, byte value, byte LaiZiCount, byte LZReplace)
    {
        // Only SDRSBG sends the laizi fields: bFourToFive 0, the laizi count, and LZReplace
        // converted from value to index.
        if (Global.CurGameType == GameType.SDRSBG)
        {
            CmdHuapaiSBG.CMD_C_OperateCard cmd = new CmdHuapaiSBG.CMD_C_OperateCard
            {
                cbOperateCode = (byte)opCode,
                cbOperateCard = value,
                bFourToFive = 0,
                cbLaiZiCount = LaiZiCount,
                cbLZReplace = GameLogic.SwitchValue2Index(LZReplace),
                dwIdentifier = m_GameData.m_Identifier,
            };
            Log4netHelper.GetLogger().WriteLog(cmd.ToString());
            SocketManage.Instance.SendData(SocketCode.GameServer, CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_OPERATE_CARD, cmd.ToArray());
        }
        else if (Global.CurGameType == GameType.FLS)
        {
            CmdFls.CMD_C_OperateCard cmd = new CmdFls.CMD_C_OperateCard
            {
                cbOperateCode = (byte)opCode,
                cbOperateCard = value,
                dwIdentifier = m_GameData.m_Identifier
            };
            Log4netHelper.GetLogger().WriteLog(cmd.ToString());
            SocketManage.Instance.SendData(SocketCode.GameServer, CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_OPERATE_CARD, cmd.ToArray());
        }
        else
        {
            // The default layout sends only code, card and identifier; LaiZiCount and LZReplace
            // are ignored.
            CmdHuapai.CMD_C_OperateCard cmd = new CmdHuapai.CMD_C_OperateCard
            {
                cbOperateCode = (byte)opCode,
                cbOperateCard = value,
                dwIdentifier = m_GameData.m_Identifier
            };
            Log4netHelper.GetLogger().WriteLog(cmd.ToString());
            SocketManage.Instance.SendData(SocketCode.GameServer, CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_OPERATE_CARD, cmd.ToArray());
        }

    }
    /// <summary>
    /// Same shape as SendOperateCard but sent with SUB_C_CANG_CARD during the cang phase.
    /// </summary>
    void SendOperateCang(int opCode, byte value, byte LaiZiCount, byte LZReplace)
    {
        // As with operate requests, only SDRSBG sends the laizi fields.
        if (Global.CurGameType == GameType.SDRSBG)
        {
            CmdHuapaiSBG.CMD_C_CangCard cmd = new CmdHuapaiSBG.CMD_C_CangCard
            {
                cbOperateCode = (byte)opCode,
                cbOperateCard = value,
                bFourToFive = 0,
                cbLaiZiCount = LaiZiCount,
                cbLZReplace = GameLogic.SwitchValue2Index(LZReplace),
                dwIdentifier = m_GameData.m_Identifier,
            };
            Log4netHelper.GetLogger().WriteLog(cmd.ToString());
            SocketManage.Instance.SendData(SocketCode.GameServer, CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_CANG_CARD, cmd.ToArray());
        }
        else if (Global.CurGameType == GameType.FLS)
        {
            CmdFls.CMD_C_CangCard cmd = new CmdFls.CMD_C_CangCard
            {
                cbOperateCode = (byte)opCode,
                cbOperateCard = value,
                dwIdentifier = m_GameData.m_Identifier
            };
            Log4netHelper.GetLogger().WriteLog(cmd.ToString());
            SocketManage.Instance.SendData(SocketCode.GameServer, CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_CANG_CARD, cmd.ToArray());
        }
        else
        {
            CmdHuapai.CMD_C_CangCard cmd = new CmdHuapai.CMD_C_CangCard
            {
                cbOperateCode = (byte)opCode,
                cbOperateCard = value,
                dwIdentifier = m_GameData.m_Identifier
            };
            Log4netHelper.GetLogger().WriteLog(cmd.ToString());
            SocketManage.Instance.SendData(SocketCode.GameServer, CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_CANG_CARD, cmd.ToArray());
        }

    }


#endregion

    /// <summary>
    /// Returns the GameData array itself. InitTablePlayers assigns a new array at each start and
    /// scene, so a reference held from an earlier call stops tracking GameData.
    /// </summary>
    public TablePlayer[] GetTablePlayer()
    {
        return m_GameData.TablePlayers;
    }



    /// <summary>
    /// Returns the shared GameData instance, not a copy.
    /// </summary>
    public GameData GetGameData()
    {
        return m_GameData;
    }

    /// <summary>
    /// Converts the card value to an index and returns GameData.CardCount for that index.
    /// </summary>
    public int GetCardCount(byte value)
    {
        return m_GameData.CardCount(GameLogic.SwitchValue2Index(value));
    }
}
