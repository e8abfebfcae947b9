/*
 * Runs the card table screen. Awake subscribes to the names in m_Messages, and Execute sends each
 * incoming message to a handler. The handlers redraw the local hand groups, other seats' hands,
 * discard areas and meld grids, switch the ready, start, out-card and cancel-trustee buttons, and
 * fill one shared OperatePanel with the choices that an action mask allows. State shared between
 * handlers lives in DataManager's GameData (chair id, game status, action mask, per-player meld
 * dictionaries) and in the local fields m_PlayerStatu, m_HavePlayed and BackUser, which later
 * decide prompts, the cancel-ready button and whether dismiss sends exit or disband. Many steps
 * branch on Global.CurGameType, so FLS and SDRSDZ group and remove cards differently from the
 * other types. Awake must run before any handler, because it builds the meld dictionaries the
 * handlers index, and OnDestroy removes the subscriptions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;

/// <summary>
/// 游戏牌桌界面
/// </summary>
public class SDZGameTableView : MonoBehaviour, DFICommand
{
    #region 序列化字段

    /// <summary>
    /// 11个牌区域
    /// </summary>
    [SerializeField]
    private GameObject[] m_CardGroups;

    /// <summary>
    /// 2-12牌区域
    /// </summary>
    [SerializeField]
    private GameObject[] m_HandCardGroups;

    /// <summary>
    /// 准备按钮
    /// </summary>
    [SerializeField]
    private GameObject m_BtnReady;

    /// <summary>
    /// 取消准备按钮
    /// </summary>
    [SerializeField]
    private GameObject m_BtnCancelReady;

    /// <summary>
    /// 开始普通游戏按钮
    /// </summary>
    [SerializeField]
    private GameObject m_BtnStart;

    /// <summary>
    /// 出牌按钮
    /// </summary>
    [SerializeField]
    private GameObject m_BtnOutCard;

    /// <summary>
    /// 分享按钮
    /// </summary>
    [SerializeField]
    private GameObject m_BtnShare;

    /// <summary>
    /// 解散按钮
    /// </summary>
    [SerializeField]
    private GameObject m_BtnDismiss;

    /// <summary>
    /// 空桌子按钮组
    /// </summary>
    [SerializeField]
    private GameObject m_TableBtnGroup;

    /// <summary>
    /// 4方出牌的区域
    /// </summary>
    [SerializeField]
    GameObject[] m_OutCardAreas;

    /// <summary>
    /// 出牌动画中的位置
    /// </summary>
    [SerializeField]
    GameObject[] m_OutCardLocations;

    /// <summary>
    /// 组合操作牌的区域
    /// </summary>
    [SerializeField]
    UIGrid[] m_OperateCardAreas;

    /// <summary>
    /// 4家出牌的起点
    /// </summary>
    [SerializeField]
    Transform[] m_OutCardOrigin;

    /// <summary>
    /// 操作动画出现的位置
    /// </summary>
    [SerializeField]
    Transform[] m_OperateAnimLocation;

    /// <summary>
    /// 桌子标志
    /// </summary>
    [SerializeField]
    private UISprite ui_TableLogo;

    /// <summary>
    /// 提示
    /// </summary>
    [SerializeField]
    private UILabel ui_Tooltip;

    /// <summary>
    /// 牌出牌计数
    /// </summary>
    [SerializeField]
    UILabel lb_CardCount;

    /// <summary>
    /// 牌数计数按钮
    /// </summary>
    [SerializeField]
    private GameObject m_BtnCardCount;

    /// <summary>
    /// 牌数计数面板
    /// </summary>
    [SerializeField]
    private GameObject m_CardCountPanel;

    public GameObject[] m_CardCountMap;

    /// <summary>
    /// 发牌动画容器
    /// </summary>
    public GameObject SendCardContain;

    public GameObject[] SendCardAnimPosition;

    /// <summary>
    /// 总结算按钮
    /// </summary>
    public GameObject ui_BtnAllRound;

    /// <summary>
    /// 取消托管按钮
    /// </summary>
    public GameObject btn_CancelTrustee;

    /// <summary>
    /// 操作提示界面
    /// </summary>
    [SerializeField]
    private GameObject ui_OperateTip;

    /// <summary>
    /// 操作时的提示语
    /// </summary>
    [SerializeField]
    private UILabel ui_OperateTipLabel;

    #endregion

    #region 非序列化成员

    private byte FLS_Cur_SendCard;

    /// <summary>
    /// The round-data message sets this to true when the game type is FLS and the rule type is 2 or
    /// 3. No method in this class sets it back to false.
    /// </summary>
    private bool m_isFanJing;

    /// <summary>
    /// 总结算数据
    /// </summary>
    private ArrayList allRoundEnd;

    /// <summary>
    /// Banker chair taken from the start-play and start-cang messages. OnGameCangResult compares it
    /// with the current user to choose between the play-a-card and wait prompts.
    /// </summary>
    private int m_BackUser;

    /// <summary>
    /// 手牌
    /// </summary>
    private byte[] HandCard;

    /// <summary>
    /// Assigned in Awake, so Instance returns whichever table view woke most recently.
    /// </summary>
    private static SDZGameTableView _instance;

    private CmdFls.CMD_S_GameStartCang flsCmd;

    /// <summary>
    /// 游戏数据
    /// </summary>
    private GameData m_GameData;

    /// <summary>
    /// 用户数据
    /// </summary>
    private UserData m_UserData;

    /// <summary>
    /// These three lists are cleared together on every table reset in OnGameReady. Each is keyed by
    /// an int and holds an ArrayList.
    /// </summary>
    public Dictionary<int, ArrayList> ChiList = new Dictionary<int, ArrayList>();
    public Dictionary<int, ArrayList> DuiList = new Dictionary<int, ArrayList>();
    public Dictionary<int, ArrayList> CangList = new Dictionary<int, ArrayList>();

    /// <summary>
    /// 订阅消息
    /// </summary>
    private string[] m_Messages = { "Game_User_Status",
                                    "Game_Event_Game_Status",
                                    "Game_Event_Game_Scene",
                                    "Game_Event_Game_Start_Play",
                                    "Game_Event_Game_Start_Cang",                        
                                    "Game_Event_Game_Out_Card",
                                    "Game_Event_CardGroup_Remove_Card",
                                    "Game_Event_Game_Send_Card",
                                    "Game_Event_Game_Operate_Notify",
                                    "Game_Event_Game_Operate_Cang",
                                    "Game_Event_Game_Operate_Result",
                                    "Game_Event_Game_User_Card",
                                    "Game_Event_Game_Cang_Result",
                                    "Game_Event_Game_Ready",
                                    "Game_Event_Game_End",
                                    "Game_Event_OnClick_Dissmision",
                                    "Game_Event_Tips", 
                                    "MDM_GF_GAME_SUB_S_CANG_NOTIFY",
                                    "MDM_GF_GAME_SUB_S_SHUNMAO_NOTIFY",
                                    "MDM_GF_GAME_SUB_S_GAME_STARTCANG",
                                    "MDM_GF_GAME_SUB_S_SHARE_SERVER_ID",
                                "Game_Event_Game_Card_Decr",
                                "Game_Event_Game_Send_Cang_Card",
                                "Game_Event_GameEnd_Show_Panel",
                                "Game_Event_NewGold_Anim_Call_Back",
                                "MDM_GF_GAME_SUB_S_GAME_START_FANJING",
                                "Game_Event_Game_ReSet_HandCard",
                                "Game_Event_Game_Check_Data",//增加数据校验消息
                                "Game_Event_User_Select_Card",//玩家选择了手牌
                                "Game_Event_Change_Current_Action_User",//切换出牌玩家
                                "MDM_GF_GAME_SUB_S_ROUND_DATA",
                                "Game_Event_On_HaiDiHu_Notify",
                                "Game_Event_Game_Ready_Start",
                                "Game_Event_Game_Hu_Result",
                                "Game_Event_Show_SDZ_HandCard",
                                "All_Rounds_Panel",
                                "Game_Event_Game_User_Trustee"};
    #endregion

    /// <summary>
    /// Holds the banker chair. The two start paths write it, and OnGameCangResult reads it to build
    /// the prompt after each cang result.
    /// </summary>
    public int BackUser
    {
        get { return m_BackUser; }
        set { m_BackUser = value; }
    }

    public static SDZGameTableView Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Assigning a prompt resets the label first, and only the three action prompts get a short
    /// animation. Reading it returns the label text unchanged.
    /// </summary>
    public string Tooltip
    {
        get
        {
            return ui_Tooltip.text;
        }
        set
        {
            // Stopping any running tween before resetting the scale means an older tween cannot
            // later overwrite the scale chosen for the new text.
            iTween.Stop(ui_Tooltip.gameObject);
            ui_Tooltip.transform.localScale = Vector3.one;
            ui_Tooltip.text = value;

             // The tween runs only for the three action prompts ("please operate", "please cang",
             // "please play a card"). It scales to 1 over 0.2s and calls InitTooltip when done.
             // Any other text, including string.Empty, just replaces the label. A null value
             // throws here, because Equals is called on it.
             if (value.Equals("请操作")||value.Equals("请藏牌")||value.Equals("请出牌") )
            {
                iTween.ScaleTo(ui_Tooltip.gameObject, iTween.Hash("islocal",true,"scale", new Vector3(1f, 1f, 1f), "time",0.2f,"oncomplete","InitTooltip","oncompletetarget",this.gameObject));
            }
        }
    }

    /// <summary>
    /// Completion callback named in the Tooltip tween hash. iTween calls it on this.gameObject by
    /// name, so renaming it breaks the callback.
    /// </summary>
    private void InitTooltip()
    {
        ui_Tooltip.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Each assignment shows the operate tip once. The tip grows and then hides itself, so callers
    /// never hide it by hand.
    /// </summary>
    public string OperateTipLabel {
        get { return ui_OperateTipLabel.text; }
        set
        {
            ui_OperateTip.SetActive(true);
            iTween.Stop(ui_Tooltip.gameObject);
            ui_OperateTip.transform.localScale = Vector3.one;
            ui_OperateTipLabel.text = value;
            // The tip starts at scale 1 and grows to 3 over two seconds. HideOperateTip then
            // deactivates it, so a second assignment inside those two seconds restarts the tip
            // from scale 1.
            iTween.ScaleTo(ui_OperateTip.gameObject, iTween.Hash("islocal", true, "scale", new Vector3(3f, 3f, 3f), "time", 2f, "oncomplete", "HideOperateTip", "oncompletetarget", this.gameObject));
        }
    }

    /// <summary>
    /// iTween completion target for OperateTipLabel, found by name on this.gameObject.
    /// </summary>
    private void HideOperateTip()
    {
        ui_OperateTip.SetActive(false);
    }

    #region MonoBehaviour event

    /// <summary>
    /// Awake runs before Start and before any subscribed message can be handled. The handlers rely
    /// on m_GameData and on the PlayerWareaItem dictionaries that InitWareaCards builds here.
    /// </summary>
    void Awake()
    {
        //游戏数据
        m_GameData = DataManager.Instance.GameData;

        //用户数据
        m_UserData = DataManager.Instance.UserData;

        //订阅消息
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);

        // The instance is published before InitWareaCards runs, so other components can reach it
        // as soon as Awake starts.
        _instance = this;
        //初始化区域
        InitWareaCards();
    }

    /// <summary>
    /// 在实例化前初始化一些数据
    /// </summary>
    void Start()
    {
        // UIInit creates the GameInfoPanel and requests round info before the buttons are bound.
        // GameInfoPanelManager.Instance, which OnUserReady and BtnShareClick read, comes from that
        // panel.
        UIInit();
        BindEvent();

        // When the channel id is 1 and the server control value is lower than the client's, the
        // share button is hidden for the life of this view.
        if (Define.ChannelID == 1 && Global.ServerContral < Define.ClientContral)
        {
            m_BtnShare.SetActive(false);
        }
    }

    void Update()
    {
    }

    void OnGUI()
    {

    }

    void OnDestroy()
    {
        //取消消息订阅
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
        // Zeroing the room id makes BtnShareClick return early until a new room id is set.
        BaoFangManager.m_RoomID = 0;
    }

    #endregion

    #region DFICommand

    /// <summary>
    /// 消息接收
    /// </summary>
    /// <param name="message">消息体</param>
    public void Execute(Message message)
    {
        // Dispatches on message.Name. Each case casts Body to the type that message carries, so a
        // Body of another type throws InvalidCastException inside Execute. Names with no case fall
        // to default and are ignored.
        switch (message.Name)
        {
            case "Game_User_Status":
                OnUserStatus((CMD_GR_UserStatus)message.Body);
                break;
            case "Game_Event_Game_Scene":
                OnGameScene(message.Body);
                break;
            // Both start messages reset the table first through OnGameReady. They then hide the
            // cancel-ready, start and cancel-trustee buttons and show the card-count button before
            // the new hand is dealt.
            case "Game_Event_Game_Start_Play":
                Debug.LogWarning("-----------------Game_Event_Game_Start_Play--------------");
                OnGameReady();
                m_BtnCancelReady.SetActive(false);
                m_BtnCardCount.SetActive(true);
                m_BtnStart.SetActive(false);
                btn_CancelTrustee.SetActive(false);
                OnGameStartPlay(message.Body);
                break;
            case "Game_Event_Game_Start_Cang":
                Debug.LogWarning("-----------------Game_Event_Game_Start_Cang--------------");
                OnGameReady();
                m_BtnCancelReady.SetActive(false);
                m_BtnCardCount.SetActive(true);
                m_BtnStart.SetActive(false);
                btn_CancelTrustee.SetActive(false);
                // The start-cang packet supplies the hand, the first action mask, the first actor
                // and the hu item, and OnGameStartCang passes these on to ShowHandCard.
                CmdHuapai.CMD_S_GameStartCang cang = (CmdHuapai.CMD_S_GameStartCang)message.Body;
                OnGameStartCang(cang, cang.cbCardData, cang.cbFirstCurrentAction, cang.wFirstCurrentUser, cang.HuCardItem);
                // The banker is stored after the start call. ShowHandCard draws later, and only
                // OnGameCangResult reads BackUser.
                BackUser = cang.wBankerUser;
                break;
            // The game-end case clears the table in two stages. OnGameEnd removes the panels at
            // once and shows the end panel after 1.7s. The lines that follow run immediately: game
            // status becomes 0, m_PlayerStatu is reset, the prompt is emptied and any open
            // OperatePanel is destroyed.
            case "Game_Event_Game_End":
                m_BtnCardCount.SetActive(false);
                btn_CancelTrustee.SetActive(false);
                DataManager.Instance.isHaveGameEnd = true;
                StartCoroutine(OnGameEnd((ArrayList)message.Body));
                m_GameData.GameStatus = 0;
                SendCardContain.SetActive(false);
                // Resetting the player status to 0 lets OnDismiss and OnUserReady treat this
                // client as not yet playing until the next start sets it again.
                m_PlayerStatu = 0;
                Tooltip = string.Empty;
                if (GameObject.Find("OperatePanel") != null)
                {
                    NGUITools.Destroy(GameObject.Find("OperatePanel"));
                }
                break;
            case "Game_Event_Game_Ready":
                OnGameReady();
                break;
            case "Game_Event_Game_Out_Card":
                OnGameOutCard((CmdHuapai.CMD_S_OutCard)message.Body);
                break;
            case "Game_Event_Game_Send_Card":
                // A dealt card means play has started, so a start button that is still visible is
                // hidden before the deal is handled.
                if (m_BtnStart.activeSelf)
                {
                    m_BtnStart.SetActive(false);
                }
                OnGameSendCard(message.Body);
                break;
            case "Game_Event_Game_Cang_Result":
                OnGameCangResult(message.Body);
                break;
            case "Game_Event_Game_Operate_Notify":
                OnGameOperateNotify(message.Body);
                break;
            case "Game_Event_Game_Operate_Cang":
                // Body is a boxed byte action mask. ShowOperatePanel returns the existing panel or
                // creates one, and the cang options are added to it.
                OnGameOperateCang(ShowOperatePanel(), (byte)message.Body);
                break;
            case "Game_Event_Game_Operate_Result":
                OnGameOperateResult((ArrayList)message.Body);
                break;
            case "Game_Event_Game_User_Card":
                OnGameUserCard((CmdHuapai.CMD_S_UserCard)message.Body);
                break;
            case "Game_Event_Tips":
                OnEvnetTips((string)message.Body);
                break;
            case "Game_Event_OnClick_Dissmision":
                OnDismiss();
                break;
            // This case exists only so the message is accepted; it has no effect here.
            case "Game_Event_CardGroup_Remove_Card":
                break;
            // Parses the all-rounds-end packet, and its only effect here is clearing
            // UseStatusExit.
            case "MDM_GF_GAME_SUB_S_ALL_GAME_ROUNDS_END":
                CmdBaofang.CMD_S_AllGameRoundsEnd AllGameRoundsEnd = new CmdBaofang.CMD_S_AllGameRoundsEnd();
                AllGameRoundsEnd.Init((byte[])message.Body);
                m_GameData.UseStatusExit = false;
                break;
            // The share server id is read as a decimal string, and its characters at indexes 4 and
            // 5 form a two-digit number. For example, "100012345" gives "1" and "2", which is 12.
            case "MDM_GF_GAME_SUB_S_SHARE_SERVER_ID":
                CmdBaofang.CMD_S_ShareServerID CardLayout = new CmdBaofang.CMD_S_ShareServerID();
                CardLayout.Init((byte[])message.Body);
                string str = CardLayout.dwShareServerID.ToString();
                // The id needs at least six digits, or indexing str throws. The mod-8 remainder
                // picks the logo and the GameName preference: 12 % 8 = 4 stores only a name and
                // keeps the current logo.
                int state = int.Parse((str[4].ToString()) + (str[5].ToString()));
                switch (state % 8)
                {
                    case 0:
                        break;
                    case 1:
                        ui_TableLogo.spriteName = "table_logo_3a";
                        PlayerPrefs.SetString("GameName", "三精");
                        break;
                    case 2:
                        ui_TableLogo.spriteName = "table_logo_5a";
                        PlayerPrefs.SetString("GameName", "五精");
                        break;
                    case 3:
                        ui_TableLogo.spriteName = "table_logo_sbg";
                        PlayerPrefs.SetString("GameName", "双别杠");
                        break;
                    case 4:
                        PlayerPrefs.SetString("GameName", "耍刁子");
                        break;
                    default:
                        break;
                }

                // The logo is made visible for every remainder, including 0 and values above 4,
                // which leave the sprite unchanged.
                ui_TableLogo.alpha = 1;
                break;

            case "Game_Event_Game_Status":
                OnGameStatus((int)message.Body);
                break;
            case "Game_Event_Game_Card_Decr":
                OnCardDecr((int)message.Body);
                break;
            // The ClearHandCardGroup broadcast is sent only if the CardGroups object is found. The
            // local hand is then rebuilt from GameData.UserCards using the FLS grouping, whatever
            // the game type.
            case "Game_Event_Game_ReSet_HandCard":
                GameObject CardGroups = GameObject.Find("CardGroups");
                if (CardGroups != null)
                {
                    CardGroups.BroadcastMessage("ClearHandCardGroup");
                }
                Debug.LogWarning("DrawFLSPlayerHandCards");
                DrawFLSPlayerHandCards(m_GameData.UserCards.ToArray());
                break;
            case "Game_Event_Game_Check_Data":
                OnCheckDataResult((CmdFls.CMD_S_CheckData)message.Body);
                break;
            // The out-card button appears only when it is this client's turn and
            // Global.IsBtnOutCard allows it. The selected card object is then broadcast to every
            // child under the first group's parent. A failing receiver is logged as a warning and
            // not rethrown.
            case "Game_Event_User_Select_Card":
                //当选择操作封锅的时候，显示出牌按钮
                if (Game.Instance.CurrentActionUser == m_GameData.meChairID && Global.IsBtnOutCard)
                {
                    m_BtnOutCard.SetActive(true);

                    try
                    {
                        //给每个卡片组进行广播
                        m_CardGroups[0].transform.parent.BroadcastMessage("OnSelectCard", (GameObject)message.Body);

                    }
                    catch (Exception ex)
                    {
                        Debug.LogWarning(ex.Message);
                    }
                }

                break;
            // Once the current actor is another chair, the out-card button hides. Selection
            // highlights are cleared only when the first group still holds cards.
            case "Game_Event_Change_Current_Action_User":
                //当切换出牌玩家的时候隐藏出牌按钮
                if (Game.Instance.CurrentActionUser != m_GameData.meChairID)
                {
                    m_BtnOutCard.SetActive(false);

                    try
                    {
                        if (m_CardGroups[0].transform.childCount != 0)
                        {
                            //给每个卡片组进行广播
                            m_CardGroups[0].transform.parent.BroadcastMessage("HideSelectCard");
                        }
                    }
                    catch (Exception ex)
                    {
                        Debug.LogWarning(ex.Message);
                    }
                }
                break;
            // The round-data packet is parsed before the game-type check, so non-FLS games pay for
            // the parse and then ignore the result.
            case "MDM_GF_GAME_SUB_S_ROUND_DATA":

                CmdBaofang.CMD_S_InviteRoundData inite_data = new CmdBaofang.CMD_S_InviteRoundData();
                inite_data.Init((byte[])(message.Body));
                if (Global.CurGameType != GameType.FLS)
                {
                    break;
                }
                if (inite_data.RuleType == 2 || inite_data.RuleType == 3)
                {
                    m_isFanJing = true;
                }

                break;
            case "Game_Event_On_HaiDiHu_Notify":
                OnHaiDiHuNotify((CmdHuapai.CMD_S_HaiDiCard)message.Body);
                break;
            case "Game_Event_Game_Ready_Start":
                m_BtnStart.SetActive(true);
                break;
            case "Game_Event_Game_Hu_Result":
                CmdHuapai.CMD_S_HuResult hu_result = (CmdHuapai.CMD_S_HuResult)message.Body;
                OnHuResult(hu_result);
                break;
            // Stores the all-rounds result for BtnAllRoundEndOnClick before that button can be
            // pressed, and swaps the ready button for the total-result button.
            case "All_Rounds_Panel":
                if (GameObject.Find("OperatePanel") != null)
                {
                    NGUITools.Destroy(GameObject.Find("OperatePanel"));
                }
                ui_BtnAllRound.SetActive(true);
                m_BtnReady.SetActive(false);
                allRoundEnd = (ArrayList)message.Body;
                break;
            // Body holds one trustee flag per server chair. GetPlayerChair(0) gives this client's
            // server chair, and its flag alone toggles the cancel-trustee button.
            case "Game_Event_Game_User_Trustee":
                bool[] userTrustee = (bool[])message.Body;
                // If this client's chair is outside the flag array, the index throws before either
                // branch runs.
                if (userTrustee[GameLogic.GetPlayerChair(0)])
                {
                    btn_CancelTrustee.SetActive(true);
                }
                else
                {
                    btn_CancelTrustee.SetActive(false);
                }
                break;
            default:
                break;
        }
    }
    #endregion

    #region GameView 方法
    /// <summary>
    /// 用户状态更新
    /// </summary>
    /// <param name="status"></param>
    private void OnUserStatus(CMD_GR_UserStatus status)
    {
        // Only the READY and SIT states change anything. NULL, FREE and unknown states leave the
        // buttons as they are.
        switch (status.cbUserStatus)
        {
            case CmdGlobal.US_READY:
                OnUserReady(status.wChairID);
                break;
            case CmdGlobal.US_NULL:
            case CmdGlobal.US_FREE:
                break;
            case CmdGlobal.US_SIT:
                // A SIT status shows the ready button only when the status belongs to the
                // logged-in user. Other players sitting down do not affect it.
                if (status.dwUserID == DataManager.Instance.UserData.userID && status.cbUserStatus == CmdGlobal.US_SIT)
                {
                    m_BtnReady.SetActive(true);
                    m_BtnCancelReady.SetActive(false);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Server-supplied player status for this client. It comes straight from free-scene and start
    /// packets, or is derived as 1 or 0 from whether a scene's card count is non-zero. A value of 0
    /// together with m_HavePlayed 0 makes OnDismiss send exit instead of disband.
    /// </summary>
    public byte m_PlayerStatu;
    /// <summary>
    /// This client's played flag, copied from free, cang, play and start packets. It is never
    /// derived locally.
    /// </summary>
    public byte m_HavePlayed;
    /// <summary>
    /// Reacts only to this client's own chair. The ready button hides, and cancel-ready appears
    /// only when GetPlayerNum maps the chair to 0 and m_PlayerStatu is 0.
    /// </summary>
    private void OnUserReady(ushort chair)
    {

        if (m_GameData.meChairID == chair)
        {
            Debug.LogWarning("---------------2:" + m_PlayerStatu);
            m_BtnReady.SetActive(false);
            // Server chair 0 gets cancel-ready only after round 1, while other chairs get it in
            // any round. For example, chair 0 in round 1 sees no cancel button, but chair 2 in
            // round 1 does.
            if (GameLogic.GetPlayerNum(chair) == 0 && m_PlayerStatu == 0)
            {
                if(chair == 0)
            {
                if(GameInfoPanelManager.Instance.Cure_Round >1)
                {
                    m_BtnCancelReady.SetActive(true);
                }
                
            }
            else
            {
                m_BtnCancelReady.SetActive(true);
            }
                
            }
        }

    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    /// <param name="data"></param>
    private void OnGameStart(byte[] data)
    {

    }

    /// <summary>
    /// 自己发牌
    /// </summary>
    private void OnSendCard()
    {

    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    /// <param name="data">服务器传下来的游戏胡牌消息</param>
    /// <returns>s</returns>
    private IEnumerator OnGameEnd(ArrayList data)
    {
        // Both operate panels are removed before the wait. This keeps stale choices from being
        // clicked during the 1.7s before the end panel appears.
        HideOperatePanel();
        HideHuOperatePanel();
        yield return new WaitForSeconds(1.7f);
        GameObject panel = ShowGameEndPanel();
        // data holds the end packet, a uint and the TablePlayer array at positions 0, 1 and 2.
        // SetInfo receives them as they are, so their order must match.
        panel.GetComponent<SDZGameEndView>().SetInfo(data[0], (uint)data[1], (TablePlayer[])data[2]);
        ushort wWinner, wProvideUser;
        // The winner and provider chairs are read from the packet type that matches
        // Global.CurGameType. A packet of another type makes the cast throw.
        if (Global.CurGameType == GameType.SDRSBG)
        {
            CmdHuapaiSBG.CMD_S_GameEnd gameEnd = (CmdHuapaiSBG.CMD_S_GameEnd)data[0];
            wWinner = gameEnd.wWinner;
            wProvideUser = gameEnd.wProvideUser;
        }
        else if (Global.CurGameType == GameType.FLS)
        {
            CmdFls.CMD_S_GameEnd gameEnd = (CmdFls.CMD_S_GameEnd)data[0];
            wWinner = gameEnd.wWinner;
            wProvideUser = gameEnd.wProvideUser;
        }
        else
        {
            CmdHuapai.CMD_S_GameEnd gameEnd = (CmdHuapai.CMD_S_GameEnd)data[0];
            wWinner = gameEnd.wWinner;
            wProvideUser = gameEnd.wProvideUser;
        }

    }


    /// <summary>
    /// 游戏重置桌子
    /// </summary>
    private void OnGameReady()
    {
        // Resets the table between rounds. It hides the end view, then destroys everything under
        // the discard areas, the discard animation spots and the meld grids. It also clears the
        // card counter, rebuilds the meld dictionaries, empties the hands of view seats 1-7 and
        // clears the three lists.
        Debug.LogWarning("OnGameReady()");
        if (SDZGameEndView.Instance != null)
        {
            SDZGameEndView.Instance.HideSelf();
        }
        //清理4方掉出去的牌
        foreach (GameObject go in m_OutCardAreas)
        {
            // The child objects are collected into an array before destruction, so destroying them
            // does not disturb the list being walked.
            GameObject[] outCardContainer = Utils.GetChildsGameObject(go.transform);
            foreach (GameObject tmp in outCardContainer)
            {
                NGUITools.Destroy(tmp);
            }
        }
        foreach (GameObject go in m_OutCardLocations)
        {
            GameObject[] outCardContainer = Utils.GetChildsGameObject(go.transform);
            foreach (GameObject tmp in outCardContainer)
            {
                NGUITools.Destroy(tmp);
            }
        }

        // The counter is cleared before InitWareaCards, so meld and discard counts restart from
        // zero along with the rebuilt PlayerWareaItem.
        CountCardPanel.Instance.Clear();
        InitWareaCards();
        foreach (UIGrid go in m_OperateCardAreas)
        {
            GameObject[] outCardContainer = Utils.GetChildsGameObject(go.transform);
            foreach (GameObject tmp in outCardContainer)
            {
                NGUITools.Destroy(tmp);
            }
        }
        // 清理手牌--1
        for (int i = 1; i < 8; i++)
        {
            // Only view seats 1 to 7 are cleared here, so m_HandCardGroups needs at least 8
            // entries. The local hand (seat 0) is cleared later by ClearHandCards() just before a
            // new deal is drawn.
            ClearHandCards(i);
        }
        ChiList.Clear();
        DuiList.Clear();
        CangList.Clear();
    }

    /// <summary>
    /// 点击准备按钮消息
    /// </summary>
    private void OnReadyClick()
    {
        MessageEvent.Instance.SendMessage("Game_Event_Ready_Click", null);
    }

    /// <summary>
    /// 退出
    /// </summary>
    private void OnExitClick()
    {
    }

    /// <summary>
    /// 换桌
    /// </summary>
    private void OnChangeTableClick()
    {
    }

    /// <summary>
    /// 断线重连场景
    /// </summary>
    /// <param name="data">游戏场景</param>
    private void OnGameScene(object data)
    {
        // Rebuilds the table after a reconnect. The packet type is chosen from
        // GameData.GameStatus: 0 is free, 101 is the cang phase and 102 is the play phase. Any
        // other status ignores the scene.
        switch (m_GameData.GameStatus)
        {
            case 0:
                // The free scene brings back the empty-table buttons and reads this client's
                // status and played flag by its server chair.
                CmdHuapai.CMD_S_StatusFree statusFree = (CmdHuapai.CMD_S_StatusFree)data;
                m_TableBtnGroup.SetActive(true);
                ushort myChair = GameLogic.GetPlayerChair(0);
                m_PlayerStatu = statusFree.cbPlayerStatu[myChair];
                m_HavePlayed = statusFree.cbHavePlayed[myChair];

                // A user who is already ready keeps the ready button hidden. Cancel-ready appears
                // only when their server status is 0.
                if (Global.UserStatu == CmdGlobal.US_READY)
                {
                    m_BtnReady.SetActive(false);
                    if (statusFree.cbPlayerStatu[myChair] == 0)
                    {
                        m_BtnCancelReady.SetActive(true);
                    }
                }
                MessageEvent.Instance.SendMessage("Game_Event_Game_Ready", false);
                break;
            case 101:
                // The cang scene only supplies the played flag; the player status is derived from
                // whether cards are still held.
                CmdHuapai.CMD_S_StatusCang statusCang = (CmdHuapai.CMD_S_StatusCang)data;
                m_HavePlayed = statusCang.cbHavePlayed[GameLogic.GetPlayerChair(0)];
                // The status is derived as 1 when the packet still reports cards and 0 otherwise.
                // For example, a card count of 13 gives 1.
                m_PlayerStatu = statusCang.cbCardCount == 0 ? (byte)0 : (byte)1;
                OnSceneCang(statusCang, statusCang.cbCardData, statusCang.cbFirstCurrentAction, statusCang.wFirstCurrentUser, statusCang.HuCardItem);
                break;
            case 102:
                // The deal-animation container is shown again so SendCardAnim has a parent when
                // the next card is dealt.
                SendCardContain.SetActive(true);
                Dictionary<int, int> HuaCardDic = m_GameData.GetHuaCardCount(null);
                CmdHuapai.CMD_S_StatusPlay statusPlay = (CmdHuapai.CMD_S_StatusPlay)data;
                m_PlayerStatu = statusPlay.cbCardCount == 0 ? (byte)0 : (byte)1;
                CountCardPanel.Instance.Clear();
                m_HavePlayed = statusPlay.cbHavePlayed[GameLogic.GetPlayerChair(0)];
                // Every part of the play-phase packet is unpacked here, and OnScenePlay redraws
                // hands, discards, melds and pending choices from it.
                OnScenePlay(statusPlay, statusPlay.wCurrentUser, statusPlay.cbCardData, statusPlay.cbDiscardCount, statusPlay.cbDiscardCard, statusPlay.cbWeaveCount, statusPlay.WeaveItemArray, statusPlay.cbOutCardData, statusPlay.wOutCardUser, statusPlay.cbActionMask, statusPlay.cbActionCard, statusPlay.HuCardItem);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 场景藏牌
    /// </summary>
    /// <param name="cbCardData"></param>
    /// <param name="cbFirstCurrentAction"></param>
    /// <param name="wFirstCurrentUser"></param>
    /// <param name="cbLReplace"></param>
    private void OnSceneCang(CmdHuapai.CMD_S_StatusCang cang, byte[] cbCardData, byte cbFirstCurrentAction, ushort wFirstCurrentUser, System.Object huCardItem, byte[] cbLReplace = null)
    {
        // Sorts and redraws the local hand (FLS grouping or the default layout) and hides the
        // empty-table buttons. The cang and hu choices are reopened only when this client is the
        // first actor with a non-null mask.
        Debug.LogWarning("OnSceneCang 藏牌场景 cbFirstCurrentAction = " + cbFirstCurrentAction);
        SortCard(ref cbCardData);
        SendCardContain.SetActive(true);
        ClearHandCards();
        // Only the FLS layout groups pairs. Other types use DrawPlayerHandCards, whose SDRSDZ
        // branch spreads cards one per group instead.
        if (Global.CurGameType == GameType.FLS)
        {
            DrawFLSPlayerHandCards(cbCardData);
        }
        else
        {
            DrawPlayerHandCards(cbCardData);
        }
        m_TableBtnGroup.SetActive(false);
        // Both conditions must hold. A mask meant for another chair never opens a panel on this
        // client.
        if (cbFirstCurrentAction != GameLogic.WIK_NULL && wFirstCurrentUser == m_GameData.meChairID)
        {
            if ((cbFirstCurrentAction & GameLogic.WIK_SI_CANG) != 0 || (cbFirstCurrentAction & GameLogic.WIK_WU_CANG) != 0)
            {
                OnGameOperateCang(ShowOperatePanel(), cbFirstCurrentAction);
                OperateTipLabel = "清统清藏";
            }
            if ((cbFirstCurrentAction & GameLogic.WIK_CHI_HU) != 0)
            {
                OperateTipLabel = "请操作";
                // Only the low seven bits of the mask are kept. For example, 0x88 becomes 0x08.
                // The same mask is shared through GameData with the operate panel and the pass
                // handling in OnGameOperateResult.
                m_GameData.ActionMask = (byte)(cbFirstCurrentAction & 0x7F);
                GameObject panel = ShowOperatePanel();
                int cardHuaCount = m_GameData.GetHuaCardCount(cang.HuCardItem.cbChiHuCard);
                Debug.LogWarning("----------cang.HuCardItem.cbChiHuCard:" + cang.HuCardItem.cbChiHuCard);
                panel.GetComponent<OperatePanelView>().SetOperateCardGroup(GameLogic.WIK_CHI_HU, cang.HuCardItem.cbChiHuCard, cardHuaCount);
            }
        }
    }

    /// <summary>
    /// 场景出牌
    /// </summary>
    /// <param name="cbCardData"></param>
    /// <param name="cbDiscardCount"></param>
    /// <param name="cbDiscardCard"></param>
    /// <param name="cbWeaveCount"></param>
    /// <param name="WeaveItemArray"></param>
    /// <param name="cbOutCardData"></param>
    /// <param name="wOutCardUser"></param>
    /// <param name="cbActionMask"></param>
    /// <param name="HuCardItem"></param>
    private void OnScenePlay(CmdHuapai.CMD_S_StatusPlay cmd, ushort wCurrentUser, byte[] cbCardData, byte[] cbDiscardCount, byte[] cbDiscardCard, byte[] cbWeaveCount, System.Object WeaveItemArray, byte cbOutCardData, ushort wOutCardUser, byte cbActionMask, byte cbActionCard, System.Object HuCardItem, byte[] cbLReplace = null, byte[] HuCardItem_cbLReplace = null)
    {
        // Redraws a play-phase reconnect in this order: meld data is cleared, then hands for all
        // eight view seats, discards, melds and the last played card, then the pending choices and
        // prompt.
        Debug.LogWarning("OnScenePlay 游戏场景 cbFirstCurrentAction = " + cbActionMask);
        InitWareaCards();
        SortCard(ref cbCardData);
        ClearHandCards();
        // Walks the eight view seats. Each one is mapped to its server chair, emptied, and given a
        // hu tag and its visible cards when the packet reports any for that chair.
        for (int i = 0; i < 8; i++)
        {
            ushort chair = GameLogic.GetPlayerChair(i);
            ClearHandCards(i);

            if (cmd.cbAllCardCount[chair] > 0)
            {
                MessageEvent.Instance.SendMessage("Game_Event_Game_Show_HuTag", i);
                // cbAllCardData reserves 36 slots per server chair. For example, chair 2 with 5
                // cards reads indexes 72 to 76.
                byte[] OtherHandCard = new byte[cmd.cbAllCardCount[chair]];
                for (int j = 0; j < OtherHandCard.Length; j++)
                {
                    OtherHandCard[j] = cmd.cbAllCardData[chair * 36 + j];
                }
                DrawPlayerHandCards(OtherHandCard, i);
            }

        }
        // The local hand comes from cbCardData. For seat 0 the loop above calls the overload that
        // returns at once, so this call is the one that draws the local hand.
        DrawPlayerHandCards(cbCardData);

        m_TableBtnGroup.SetActive(false);
        // Discards and melds are rebuilt without animation. RecoverOutCard clears every discard
        // area before refilling it.
        RecoverOutCard(cbDiscardCount, cbDiscardCard);
        RecoverWeave(WeaveItemArray, cbWeaveCount);
        // A played card that has not been claimed yet goes back into its player's discard area. A
        // value of 0 means there is none.
        if (cbOutCardData != 0)
        {
            OutCardAreaAddCard(wOutCardUser, cbOutCardData);
        }
        //没有可执行操作的时候不显示操作面板
        if (cbActionMask != GameLogic.WIK_NULL)
        {
            // Dui, san-zhao or si-zhao opens the panel with just that card. Otherwise cang choices
            // are offered first, and a hu choice may be added to the same panel.
            if (((cbActionMask & GameLogic.WIK_DUI) != 0) || ((cbActionMask & GameLogic.WIK_SAN_ZHAO) != 0) || ((cbActionMask & GameLogic.WIK_SI_ZHAO) != 0))
            {
                GameObject panel = ShowOperatePanel();
                int cardHuaCount = m_GameData.GetHuaCardCount(cbActionCard);
                panel.GetComponent<OperatePanelView>().SetOperateCardGroup(cbActionMask, cbActionCard, cardHuaCount);
            }
            else
            {

                //处理藏牌
                if ((cbActionMask & GameLogic.WIK_SI_CANG) != 0)
                {
                    // SI_CANG is checked before WU_CANG. When SI_CANG is present, the wu-cang and
                    // gan-ta analyses are skipped.
                    OnGameOperateCang(ShowOperatePanel(), cbActionMask);
                }
                else if ((cbActionMask & GameLogic.WIK_WU_CANG) != 0)
                {
                    // The panel is created even if neither analysis finds anything, so an empty
                    // panel can be shown.
                    GameObject panel = ShowOperatePanel();
                    // The wu-cang options are added only if the analysis returns at least one
                    // group. OnGameOperateCang then runs its own analyses again.
                    List<byte[]> list = m_GameData.AnalyzeWuCang();
                    if (list != null && list.Count > 0)
                    {
                        OnGameOperateCang(panel, cbActionMask);
                    }

                    // Gan-ta groups are added after any wu-cang options on the same panel.
                    List<CmdHuapai.CMD_WeaveItem> ganTa = m_GameData.AnalyzeGanTa();
                    if (ganTa != null && ganTa.Count > 0)
                    {
                        ShowGanTaOpearteCardGroup(ganTa, panel);
                    }
                }
                //胡牌
                if ((cbActionMask & GameLogic.WIK_CHI_HU) != 0)
                {
                    // The hua count is computed from the action card, but the option shows the hu
                    // item's card.
                    int cardHuaCount = m_GameData.GetHuaCardCount(cbActionCard);
                    GameObject panel = ShowOperatePanel();
                    panel.GetComponent<OperatePanelView>().SetOperateCardGroup(cbActionMask, cmd.HuCardItem.cbChiHuCard, cardHuaCount);
                }
            }
        }
        // Any pending action, or this client's turn, shows the play-a-card prompt. Everything else
        // shows a waiting prompt.
        if (cbActionMask != GameLogic.WIK_NULL || wCurrentUser == m_GameData.meChairID)
        {
            Tooltip = "请出牌";
        }
        else
        {
            Tooltip = "等待其他玩家";
        }
    }

    /// <summary>
    /// 游戏开始出牌
    /// </summary>
    private void OnGameStartPlay(System.Object data)
    {
        // Starts a play-phase deal. The hand is sorted and kept, and the deal animation is created
        // at (0, 208) under UI Root. ShowHandCard then draws the hand after a delay that depends
        // on the number of players.
        Debug.LogWarning("--OnGameStartPlay--");
        InitWareaCards();
        m_TableBtnGroup.SetActive(false);
        CmdHuapai.CMD_S_GameStartPlay start = (CmdHuapai.CMD_S_GameStartPlay)data;
        SortCard(ref start.cbCardData);
        HandCard = start.cbCardData;

        // The prefab is loaded on each call, and every start adds a new animation view.
        GameObject CardSendler = (GameObject)Resources.Load("Prefabs/UI/Game/SDZ/SendCarderView");
        CardSendler = NGUITools.AddChild(GameObject.Find("UI Root"), CardSendler);
        CardSendler.transform.localPosition = new Vector3(0, 208, 0);
        StartCoroutine(CardSendler.GetComponent<CardSendler>().SetAnimStart());
        string CurPlaner = string.Empty;
        if (start.wCurrentUser != m_GameData.meChairID)
        {
            CurPlaner = "等待其他玩家出牌";
        }
        else
        {
            CurPlaner = "请出牌";
        }
        // The prompt is worked out now but shown only when the delayed coroutine draws the hand.
        StartCoroutine(ShowHandCard(start.cbCardData, CurPlaner));
        //烂藏需要
        m_PlayerStatu = start.cbPlayerStatu[GameLogic.GetPlayerChair(0)];
        // The status and played flag are read by this client's server chair. OnDismiss and
        // OnUserReady use them later.
        m_HavePlayed = start.cbHavePlayed[GameLogic.GetPlayerChair(0)];

        Debug.LogWarning("--OnGameStartPlay 绘制完成--");

        string data_chongdu = string.Empty;
        for (int i = 0; i < start.cbCardData.Length; i++)
        {
            data_chongdu += start.cbCardData[i];
            data_chongdu += ",";
        }
        BackUser = start.wBankerUser;
    }
    /// <summary>
    /// 游戏开始藏牌
    /// </summary>
    private void OnGameStartCang(CmdHuapai.CMD_S_GameStartCang cmd, byte[] cbCardData, byte cbFirstCurrentAction, ushort wFirstCurrentUser, System.Object HuCardItem, byte[] cbLZReplace = null)
    {
        // Same deal sequence as OnGameStartPlay, but the first action mask, first actor and hu
        // card go to ShowHandCard, which opens the matching choices after the hand is drawn.
        Debug.LogWarning("--OnGameStartCang--" + cbFirstCurrentAction);
        m_PlayerStatu = cmd.cbPlayerStatu[GameLogic.GetPlayerChair(0)];
        m_HavePlayed = cmd.cbHavePlayed[GameLogic.GetPlayerChair(0)];
        string data_chongdu = string.Empty;
        for (int i = 0; i < cbCardData.Length; i++)
        {
            data_chongdu += cbCardData[i];
            data_chongdu += ",";
        }

        // The cast throws when HuCardItem is not a CMD_HuCardItem, so this also checks the
        // argument's type.
        CmdHuapai.CMD_HuCardItem cardItem = (CmdHuapai.CMD_HuCardItem)HuCardItem;

        InitWareaCards();
        SortCard(ref cbCardData);
        HandCard = cbCardData;
        // The cards were sorted in place just above, so the coroutine draws this sorted array,
        // which is the same array the packet holds.
        GameObject CardSendler = (GameObject)Resources.Load("Prefabs/UI/Game/SDZ/SendCarderView");
        CardSendler = NGUITools.AddChild(GameObject.Find("UI Root"), CardSendler);
        CardSendler.transform.localPosition = new Vector3(0, 208, 0);
        StartCoroutine(CardSendler.GetComponent<CardSendler>().SetAnimStart());
        string CurPlaner = string.Empty;
        if (wFirstCurrentUser == m_GameData.meChairID)
        {
            CurPlaner = "请操作";
        }
        else
        {
            CurPlaner = "等待其他玩家操作";
        }
        // Because this string is empty, ShowHandCard skips the operate tip.
        string str = string.Empty;
        // The hu card is read from the packet's own HuCardItem, not from the object-typed
        // parameter.
        StartCoroutine(ShowHandCard(cbCardData, CurPlaner, str, cbFirstCurrentAction, wFirstCurrentUser,cmd.HuCardItem.cbChiHuCard));

        m_TableBtnGroup.SetActive(false);
        Debug.LogWarning("--OnGameStartCang 绘制完成--");
    }

    /// <summary>
    /// 游戏藏牌结果
    /// </summary>
    /// <param name="data">游戏藏牌结果</param>
    private void OnGameCangResult(System.Object data)
    {
        // Handles a cang result in order. It plays the operator's animation and voice, regroups
        // this client's own cang cards, offers the next cang or hu to the current user when that
        // is this client, and finally picks the prompt.
        CmdHuapai.CMD_S_CangResult result = (CmdHuapai.CMD_S_CangResult)data;
        ushort wOperateUser = result.wOperateUser; byte cbOperateCode = result.cbOperateCode;
        byte cbOperateCard = result.cbOperateCard; byte cbCurrentAction = result.cbCurrentAction; ushort wCurrentUser = result.wCurrentUser; byte[] LReplace = null;
        object HuCardItem = result.HuCardItem;

        Debug.LogWarning("------藏牌结果：" + wOperateUser + ",wCurrentUser:" + wCurrentUser + "cbOperateCode:" + cbOperateCode + "cbCurrentAction:" + cbCurrentAction);

        // Animations are placed by view seat, while voices look up gender by server chair.
        int svrChair = GameLogic.GetPlayerNum(wOperateUser);
        PlayOperatedAnim(svrChair, cbOperateCode);
        PlayOperateSound(GetPlayerGender(wOperateUser), cbOperateCode, false);
        // Only this client's own cang moves cards locally. Other players' cards are not drawn as
        // movable groups.
        if (wOperateUser == m_GameData.meChairID)
        {
            if (cbOperateCode == GameLogic.WIK_SI_CANG || cbOperateCode == GameLogic.WIK_WU_CANG)
            {
                // ClassifyCang needs a card index, so the operated card value is converted first.
                ClassifyCang(GameLogic.SwitchValue2Index(cbOperateCard));
            }
        }
        // If this client is the next actor, its next cang and hu choices go onto one shared panel.
        if (cbCurrentAction != GameLogic.WIK_NULL && wCurrentUser == m_GameData.meChairID)
        {
            if ((cbCurrentAction & GameLogic.WIK_SI_CANG) != 0 || (cbCurrentAction & GameLogic.WIK_WU_CANG) != 0)
            {
                OnGameOperateCang(ShowOperatePanel(), cbCurrentAction);
            }
            if ((cbCurrentAction & GameLogic.WIK_CHI_HU) != 0)
            {
                // The low seven bits are kept, as in the scene and send paths, so the panel and
                // later pass handling see the same mask.
                m_GameData.ActionMask = (byte)(cbCurrentAction & 0x7F);
                GameObject panel = ShowOperatePanel();
                int cardHuaCount = m_GameData.GetHuaCardCount(result.HuCardItem.cbChiHuCard);
                Debug.LogWarning("cmd.HuCardItem.cbChiHuCard = " + result.HuCardItem.cbChiHuCard);
                panel.GetComponent<OperatePanelView>().SetOperateCardGroup(GameLogic.WIK_CHI_HU, result.HuCardItem.cbChiHuCard, cardHuaCount);
            }
        }
        // When this client's own result included hu, the prompt is left as it was.
        if ((cbOperateCode & GameLogic.WIK_CHI_HU) != 0 && wOperateUser == m_GameData.meChairID)
        {
            return;
        }

        // For this client's own turn with no action, the banker gets the play-a-card prompt and
        // anyone else the wait prompt. With a pending action the prompt asks for a cang.
        if (wCurrentUser == m_GameData.meChairID)
        {
            if (cbCurrentAction == GameLogic.WIK_NULL && BackUser == wCurrentUser)
            {
                Tooltip = "请出牌";
            }
            else if (cbCurrentAction == GameLogic.WIK_NULL && BackUser != wCurrentUser)
            {
                Tooltip = "请等待其他玩家出牌";
            }
            else
            {
                Tooltip = "请藏牌";
            }
        }
        else
        {
            // For another player's turn with no action, the wait prompt is replaced by play-a-card
            // when this client is the banker. A pending action shows the general waiting prompt.
            if (cbCurrentAction == GameLogic.WIK_NULL)
            {
                Tooltip = "等待其他玩家出牌";
                if (BackUser == m_GameData.meChairID)
                {
                    Tooltip = "请出牌";
                }
            }
            else
            {
                Tooltip = "等待其他玩家";
            }
        }
    }

    /// <summary>
    /// Status 0 only shows the ready button. Any other status sets up the ready, cancel-ready and
    /// card-count buttons from the global user state.
    /// </summary>
    private void OnGameStatus(int status)
    {
        // The free status shows ready without clearing cancel-ready, so a cancel-ready button
        // shown earlier stays visible.
        if (status == 0)
        {
            m_BtnReady.SetActive(true);
        }
        else
        {
            m_BtnReady.SetActive(false);
            if (Global.UserStatu == CmdGlobal.US_SIT)
            {
                m_BtnReady.SetActive(true);
            }
            else if (Global.UserStatu == CmdGlobal.US_READY && GameLogic.GetPlayerChair(0) != 0)
            {
                m_BtnCancelReady.SetActive(true);
            }
            m_BtnCardCount.SetActive(true);

        }
    }

    /// <summary>
    /// Shows the number of cards left in the card-count label.
    /// </summary>
    private void OnCardDecr(int cardCount)
    {
        // Negative counts are clamped to 0, so -3 shows "0".
        if (cardCount <= 0)
        {
            cardCount = 0;
        }

        lb_CardCount.text = cardCount.ToString();
    }

    /// <summary>
    /// 游戏发牌
    /// </summary>
    /// <param name="data">发牌数据</param>
    private void OnGameSendCard(object data)
    {
        // A dealt card closes any panel still open from the previous action before new choices are
        // added.
        if (GameObject.Find("OperatePanel") != null)
        {
            NGUITools.Destroy(GameObject.Find("OperatePanel"));
        }
        CmdHuapai.CMD_S_SendCard send = (CmdHuapai.CMD_S_SendCard)data;
        byte cbActionMask = send.cbActionMask; ushort wCurrentUser = send.wCurrentUser; byte[] cbLReplace = null;
        object HuCardItem = send.HuCardItem;
        byte cbLeftCardData = 0;
        // The deal animation plays toward the current user for every dealt card, whoever receives
        // it.
        this.SendCardAnim(wCurrentUser);
        // Choices open only when the mask is non-null and the card went to this client. Cang
        // options are built first, then gan-ta, then hu.
        if (cbActionMask != GameLogic.WIK_NULL && wCurrentUser == m_GameData.meChairID)
        {
            if ((cbActionMask & GameLogic.WIK_SI_CANG) != 0 || (cbActionMask & GameLogic.WIK_WU_CANG) != 0)
            {
                GameObject panel = ShowOperatePanel();
                OnGameOperateCang(panel, cbActionMask);
                List<CmdHuapai.CMD_WeaveItem> ganTa = m_GameData.AnalyzeGanTa();

                if (ganTa != null && ganTa.Count > 0)
                {
                    ShowGanTaOpearteCardGroup(ganTa, panel);
                    // When a gan-ta is possible, this return skips the hu option, the "please
                    // operate" prompt and the delayed prompt below, so the tooltip keeps its
                    // previous text.
                    return;
                }
            }
            // The hu option goes onto the panel already used for cang, because ShowOperatePanel
            // returns the existing panel.
            if ((cbActionMask & GameLogic.WIK_CHI_HU) != 0)
            {
                m_GameData.ActionMask = (byte)(cbActionMask & 0x7F);
                GameObject panel = ShowOperatePanel();
                int cardHuaCount = m_GameData.GetHuaCardCount(send.HuCardItem.cbChiHuCard);
                panel.GetComponent<OperatePanelView>().SetOperateCardGroup(GameLogic.WIK_CHI_HU, send.HuCardItem.cbChiHuCard, cardHuaCount);
            }
            Tooltip = "请操作";
        }
        string curStr = string.Empty;
        // Any non-null mask, or another user's turn, picks the waiting text. It is applied 0.6s
        // later, after the prompt set above.
        if (cbActionMask == GameLogic.WIK_NULL && wCurrentUser == m_GameData.meChairID)
        {
            curStr = "请出牌";
        }
        else
        {
            curStr = "请等待其他玩家操作";
        }
        // The delay gives the deal animation time before the prompt changes.
        StartCoroutine(SendCardTip(curStr));
    }

    /// <summary>
    /// Sets the prompt after a fixed 0.6s. A prompt set by another handler in that window is
    /// overwritten.
    /// </summary>
    private IEnumerator SendCardTip(string des)
    {
        yield return new WaitForSeconds(0.6f);
        Tooltip = des;
    }

    /// <summary>
    /// 游戏出牌
    /// </summary>
    /// <param name="cmd">出牌数据</param>
    private void OnGameOutCard(CmdHuapai.CMD_S_OutCard cmd)
    {
        // A card played by any player first closes an open operate panel. Another player's card
        // goes into their discard area with animation. This client's own card is removed from the
        // hand and then added to its discard area.
        if (GameObject.Find("OperatePanel") != null)
        {
            NGUITools.Destroy(GameObject.Find("OperatePanel"));
        }
        Debug.LogWarning("用户出牌 user = " + cmd.wOutCardUser + ",card = " + cmd.cbOutCardData + ",meChairID:" + m_GameData.meChairID);


        // A card played by another player is only added to the table; the local hand is not
        // touched.
        if (cmd.wOutCardUser != m_GameData.meChairID)
        {
            OutCardAreaAddCard(cmd.wOutCardUser, cmd.cbOutCardData, true);
            Tooltip = "请等待其他玩家操作";
        }
        else
        {
            Debug.LogWarning("----------cmd.cbOutCardData:" + cmd.cbOutCardData);
            // CurrentOutCard is the card this client selected. When its value matches the
            // server's, that exact object is removed, not just any card with the same value.
            if (m_GameData.CurrentOutCard != null)
            {
                // If CurrentOutCard has no Card component, this line throws.
                if (m_GameData.CurrentOutCard.GetComponent<Card>().Value == cmd.cbOutCardData)
                {
                    Debug.LogWarning("牌值相同 直接删除");
                    Transform parent = m_GameData.CurrentOutCard.transform.parent;
                    parent.GetComponent<CardGroupView>().RemoveCard(m_GameData.CurrentOutCard, true, true);
                }
                else
                {
                    Debug.LogWarning("牌值不同 从手牌中删除");
                    // When the values differ, the first card with the server's value is removed,
                    // searching groups in array order and children in order.
                    bool tagFind = false;
                    foreach (GameObject groupGo in m_CardGroups)
                    {
                        for (int i = 0; i < groupGo.transform.childCount; i++)
                        {
                            Transform tran = groupGo.transform.GetChild(i);
                            if (tran != null && tran.GetComponent<Card>().Value == cmd.cbOutCardData)
                            {
                                groupGo.GetComponent<CardGroupView>().RemoveCard(tran.gameObject, true, true);
                                tagFind = true;
                                break;
                            }
                        }

                        if (tagFind) { break; }
                    }
                }
                // The last group is re-sorted only when a selected card existed. The branch
                // without a selection does not re-sort.
                HuaPaiSortHandCard();

            }
            else
            {
                Debug.LogWarning("牌值不同 从手牌中删除");
                bool tagFind = false;
                foreach (GameObject groupGo in m_CardGroups)
                {
                    for (int i = 0; i < groupGo.transform.childCount; i++)
                    {
                        Transform tran = groupGo.transform.GetChild(i);
                        if (tran != null && tran.GetComponent<Card>().Value == cmd.cbOutCardData)
                        {
                            groupGo.GetComponent<CardGroupView>().RemoveCard(tran.gameObject, true, true);
                            tagFind = true;
                            break;
                        }
                    }

                    if (tagFind) { break; }

                }
            }

            // OnUserOutCard clears the current actor before the card is added to this client's
            // discard area with animation.
            OnUserOutCard(cmd.cbOutCardData);
        }

        //处理出牌声音
        PlayCardSound(GetPlayerGender(cmd.wOutCardUser), GameLogic.SwitchValue2Index(cmd.cbOutCardData));
    }
    /// <summary>
    /// 数据校验消息处理，此处将掉落的牌归纳到对应用户的牌区中
    /// </summary>
    /// <param name="cmd"></param>
    private void OnCheckDataResult(CmdFls.CMD_S_CheckData cmd)
    {
        // A check user of 65535 ends processing straight away.
        if (cmd.wCheckUser == 65535) { return; }

        Debug.LogWarning("---wCheckUser:" + cmd.wCheckUser + ",wCheckType:" + cmd.wCheckType);
        int meCHair = (int)cmd.wCheckUser;

        // Grids and discard areas are indexed by view seat, while the discard count array is
        // indexed by the server chair.
        int svrChair = GameLogic.GetPlayerNum(cmd.wCheckUser);
        // Check type 1 rebuilds melds: the checked player's meld grid is emptied and RecoverWeave
        // re-adds from the packet's weave arrays.
        if (1 == cmd.wCheckType)
        {
            while (m_OperateCardAreas[svrChair].transform.childCount != 0)
            {
                NGUITools.Destroy(m_OperateCardAreas[svrChair].transform.GetChild(0));
            }
            RecoverWeave(cmd.WeaveItemArray, cmd.cbWeaveItemCount);
        }

        // Check type 2 rebuilds the checked player's discard area from the packet. Each card is
        // added without animation and counted.
        if (2 == cmd.wCheckType)
        {
            while (m_OutCardAreas[svrChair].transform.childCount != 0)
            {
                NGUITools.Destroy(m_OutCardAreas[svrChair].transform.GetChild(0));
            }
            // The discard values are read from the start of cbDisCardData, and the number taken is
            // the checked chair's count.
            for (int i = 0; i < cmd.cbDisCardCount[meCHair]; i++)
            {
                Debug.LogWarning("添加掉漆扑克的列表：" + cmd.cbDisCardData[i]);
                OutCardAreaAddCard(meCHair, cmd.cbDisCardData[i]);
            }
        }
    }

    /// <summary>
    /// 玩家出牌
    /// </summary>
    /// <param name="value">出牌的值</param>
    private void OnUserOutCard(byte value)
    {
        // Resetting the actor to INVALID_CHAIR makes later select-card messages skip the out-card
        // button until the turn changes.
        if (Game.Instance.CurrentActionUser == m_GameData.meChairID)
        {
            Tooltip = "请等待其他玩家操作";
            // Nothing else in this class writes the current action user.
            Game.Instance.CurrentActionUser = Template.INVALID_CHAIR;
        }

        // Animated adds leave the newest card parked at its animation spot until the next animated
        // add moves it into the grid.
        OutCardAreaAddCard(m_GameData.meChairID, value, true);
    }

    /// <summary>
    /// 组合操作区域添加牌
    /// </summary>
    /// <param name="opUser">操作用户</param>
    /// <param name="opCode">用户执行的操作</param>
    /// <param name="index">牌索引</param>
    private void WareaItemAdd(ushort opUser, int opCode, byte index, int huaCardCount, bool playAnim = true)
    {
        // Adds one meld to a player's meld grid by view seat. For FLS cang the old meld with that
        // index is removed first. The item is then counted, recorded in PlayerWareaItem if its
        // index is new, and animated unless playAnim is false, as it is on reconnect.
        Debug.LogWarning("WareaItemAdd() index = " + index);
        int svrChair = GameLogic.GetPlayerNum(opUser);

        // The FLS cang replaces an existing meld with the same index, so the same card does not
        // show twice in the grid.
        if (Global.CurGameType == GameType.FLS)
        {
            if (opCode == GameLogic.FWIK_CANG)
            {
                Debug.LogWarning("----拔毛牌索引：" + index);
                // Every child with the matching index is destroyed, not just the first one found.
                for (int i = 0; i < m_OperateCardAreas[svrChair].transform.childCount; i++)
                {
                    if (m_OperateCardAreas[svrChair].transform.GetChild(i).GetComponent<OperateAreaCardsView>().Index == index)
                    {
                        Debug.LogWarning("----删除牌索引 拔毛牌索引：" + index);
                        byte tmp = m_OperateCardAreas[svrChair].transform.GetChild(i).GetComponent<OperateAreaCardsView>().Value;
                        NGUITools.Destroy(m_OperateCardAreas[svrChair].transform.GetChild(i).gameObject);
                    }

                }

            }
        }

        // Each call loads and adds a new meld item. The grid is repositioned now so the new item
        // is laid out in the same frame.
        GameObject cardsItem = Resources.Load<GameObject>("Prefabs/UI/Game/SDZOperateAreaCards");
        cardsItem = NGUITools.AddChild(m_OperateCardAreas[svrChair].gameObject, cardsItem);
        cardsItem.GetComponent<OperateAreaCardsView>().Set(opCode, index, huaCardCount);

        // Setting repositionNow and calling Reposition right away makes the grid lay out at once
        // instead of waiting for its next update.
        m_OperateCardAreas[svrChair].repositionNow = true;
        m_OperateCardAreas[svrChair].Reposition();

        //计数器增加
        CountCardPanel.Instance.AddChilds(index, opCode, huaCardCount);

        // Only the first meld per card index is recorded. A later meld with the same index leaves
        // the old entry, which OnGameOperateResult reads to upgrade a san-zhao in place.
        if (!m_GameData.PlayerWareaItem[opUser].ContainsKey(index))
        {
            m_GameData.PlayerWareaItem[opUser].Add(index, new WareaItem() { m_Card = index, m_OperateCode = opCode, m_GameObject = cardsItem });
        }

        // Reconnect rebuilds pass false, so restored melds show no icon.
        if (playAnim)
        {
            PlayOperatedAnim(svrChair, opCode);
        }
    }

    /// <summary>
    /// 玩家出牌区域添加牌
    /// </summary>
    /// <param name="svrChair">出牌用户</param>
    /// <param name="value">出牌值</param>
    private void OutCardAreaAddCard(int svrChair, byte value, bool playAnim = false)
    {
        // Adds a card to a discard area. The parameter is a server chair, and svrIndex is the view
        // slot it maps to.
        int svrIndex = GameLogic.GetPlayerNum((ushort)svrChair);
        // Before a new animated card, the newest card in every area is scaled back to 1 and its
        // grid laid out again, so the previous animated card does not stay enlarged.
        if (playAnim)
        {
            foreach (GameObject go in m_OutCardAreas)
            {
                if (go.transform.childCount > 0)
                {
                    Transform t = go.transform.GetChild(go.transform.childCount - 1);
                    if (t != null)
                    {
                        t.transform.localScale = new Vector3(1f, 1f, 1f);
                        go.GetComponent<UIGrid>().repositionNow = true;
                        go.GetComponent<UIGrid>().Reposition();
                    }
                }
            }
        }

        //将最后一张牌重新挪回出牌区域
        if (playAnim)
        {
            // A card still parked at an animation location is reparented into the matching discard
            // area, so each area has at most one card outside its grid at a time.
            for (int i = 0; i < m_OutCardLocations.Length; i++)//每个孩子是cardgroup
            {
                if (m_OutCardLocations[i].transform.childCount > 0)
                {
                    Transform t = m_OutCardLocations[i].transform.GetChild(m_OutCardLocations[i].transform.childCount - 1);
                    t.transform.parent = m_OutCardAreas[i].transform;
                    t.transform.localScale = new Vector3(1f, 1f, 1f);
                    m_OutCardAreas[i].GetComponent<UIGrid>().repositionNow = true;
                    m_OutCardAreas[i].GetComponent<UIGrid>().Reposition();
                }
            }
        }

        // The prefab is loaded and added on every call, and the card is made non-interactive so it
        // cannot be picked from the discard area.
        GameObject outCard = Resources.Load<GameObject>("Prefabs/UI/Game/OutCard");
        outCard = NGUITools.AddChild(m_OutCardAreas[svrIndex], outCard);

        OutCard card = outCard.GetComponent<OutCard>();
        card.Card.EnableTouch(false);
        card.Card.Value = value;

        // Every card shown in a discard area is counted. OutCardAreaRemoceCard removes it from the
        // counter again.
        CountCardPanel.Instance.AddChild(value);

        // Animated cards appear at 1.5x at the animation location and stay parented there. The
        // MoveTo targets the position the card already has.
        if (playAnim)
        {
            // The 1.5 scale lasts until the next animated add or a table reset.
            outCard.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            //从杀牌的位置移动
            outCard.transform.position = m_OutCardLocations[svrIndex].transform.position;

            // Reparenting to the location keeps the card out of the grid, so Reposition does not
            // pull it into line.
            outCard.transform.parent = m_OutCardLocations[svrIndex].transform;
            iTween.MoveTo(outCard, iTween.Hash("position", m_OutCardLocations[svrIndex].transform.position, "time", 0.05f));
        }
        else
        {
            // Cards added without animation go straight into the grid at normal size and are laid
            // out at once.
            outCard.transform.localScale = new Vector3(1f, 1f, 1f);
            m_OutCardAreas[svrIndex].GetComponent<UIGrid>().repositionNow = true;
            m_OutCardAreas[svrIndex].GetComponent<UIGrid>().Reposition();

        }
    }

    /// <summary>
    /// 删除出牌
    /// </summary>
    private void OutCardAreaRemoceCard(int svrChair, byte value)
    {
        // The counter is decremented before any check, so it drops even when no card is destroyed.
        Debug.LogWarning("删除出牌 Chair = " + svrChair + ",value = " + value);
        // The counter and the table can differ when the newest card's value does not match.
        CountCardPanel.Instance.DeleteChild(value);
        int svrIndex = GameLogic.GetPlayerNum((ushort)svrChair);
        // An empty area returns; nothing is removed.
        if (m_OutCardAreas[svrIndex].transform.childCount < 1)
        {
            return;
        }

        if (m_OutCardAreas[svrIndex].transform.GetChild(m_OutCardAreas[svrIndex].transform.childCount - 1) == null)
        {
            return;
        }

        GameObject card = m_OutCardAreas[svrIndex].transform.GetChild(m_OutCardAreas[svrIndex].transform.childCount - 1).gameObject;

        // Only the newest card in the area is destroyed, and only when its value matches.
        if (card != null && card.GetComponent<OutCard>().Card.Value == value)
        {
            NGUITools.Destroy(card);
        }
    }

    /// <summary>
    /// 游戏Action执行通知
    /// </summary>
    /// <param name="data">数据</param>
    private void OnGameOperateNotify(object data)
    {
        // Opens the operate panel for a claimable card that has been played: dui, zhao, si-zhao,
        // FLS chi or hu.
        CmdHuapai.CMD_S_OperateNotify notify = (CmdHuapai.CMD_S_OperateNotify)data;
        byte cbActionMask = notify.cbActionMask; byte[] cbLReplace = null;
        object HuCardItem = notify.HuCardItem;
        byte cbActionCard = notify.cbActionCard;
        ushort wResumeUser = notify.wResumeUser;

        // A null mask returns before the prompt changes.
        if (cbActionMask == GameLogic.WIK_NULL)
        {
            return;
        }

        // A mask with only cang bits matches none of these, so the prompt changes without a panel
        // opening.
        if (((cbActionMask & GameLogic.WIK_DUI) != 0) ||
            ((cbActionMask & GameLogic.WIK_SAN_ZHAO) != 0) ||
            ((cbActionMask & GameLogic.WIK_SI_ZHAO) != 0) ||
            ((cbActionMask & GameLogic.FWIK_CHI) != 0) ||
            ((cbActionMask & GameLogic.WIK_CHI_HU) != 0))
        {
            GameObject panel = ShowOperatePanel();
            int cardHuaCount = m_GameData.GetHuaCardCount(cbActionCard);
            panel.GetComponent<OperatePanelView>().SetOperateCardGroup(cbActionMask, cbActionCard, cardHuaCount);
        }

        //提示信息
        Tooltip = "请操作";
    }

    /// <summary>
    /// 处理组成藏牌操作
    /// </summary>
    /// <param name="panel"></param>
    /// <param name="actionMask"></param>
    private void OnGameOperateCang(GameObject panel, byte actionMask)
    {
        // The lists start empty, so a mask without the matching bit contributes nothing. An
        // analysis that returns null is checked below.
        List<byte[]> siCang = new List<byte[]>();
        List<byte[]> wuCang = new List<byte[]>();
        // Each analysis returns byte pairs: byte 0 is a card index and byte 1 goes to the panel as
        // it is.
        if ((actionMask & GameLogic.WIK_SI_CANG) != 0)
        {
            siCang = m_GameData.AnalyzeSiCang();
        }
        if ((actionMask & GameLogic.WIK_WU_CANG) != 0)
        {
            wuCang = m_GameData.AnalyzeWuCang();
        }

        // The panel is filled only if at least one group was found; it is not hidden when nothing
        // was found.
        if ((siCang != null && siCang.Count > 0) || (wuCang != null && wuCang.Count > 0))
        {
            if (siCang != null && siCang.Count > 0)
            {
                foreach (byte[] bytes in siCang)
                {
                    // The index is turned into a card value before the hua count and hua card are
                    // looked up, because both take values.
                    byte value = GameLogic.SwitchIndex2Value(bytes[0]);
                    int count = m_GameData.GetHuaCardCount(value);
                    Debug.LogWarning("添加藏牌操作选项 value = " + value);
                    panel.GetComponent<OperatePanelView>().SetOperateCardGroup(GameLogic.WIK_SI_CANG, value, count, bytes[1], GameLogic.Switch2HuaCard(value));
                }
            }
            if (wuCang != null && wuCang.Count > 0)
            {
                foreach (byte[] bytes in wuCang)
                {
                    byte value = GameLogic.SwitchIndex2Value(bytes[0]);
                    int count = m_GameData.GetHuaCardCount(value);
                    panel.GetComponent<OperatePanelView>().SetOperateCardGroup(GameLogic.WIK_WU_CANG, value, count, bytes[1], GameLogic.Switch2HuaCard(value));
                }
            }
        }
    }

    /// <summary>
    /// 游戏动作执行结果
    /// </summary>
    /// <param name="data">动作执行结果</param>
    private void OnGameOperateResult(ArrayList data)
    {
        // Applies a meld or cang result. It plays the animation, upgrades gan-ta melds, moves the
        // claimed card from the provider's discard area into a new meld, removes the used cards
        // from this client's hand, and then sets the prompt, sound and FLS hu count.
        CmdHuapai.CMD_S_OperateResult result = (CmdHuapai.CMD_S_OperateResult)data[0];
        ushort wOperateUser = result.wOperateUser; byte cbOperateCode = result.cbOperateCode;
        byte cbOperateCard = result.cbOperateCard; ushort wProvideUser = result.wProvideUser;
        byte cbHuaCardCount = result.cbHuaCardCount; byte cbCurrentAction = 0; byte[] LReplace = null;

        // data[1] is a boxed bool telling whether this result is a gan-ta. The cast throws if
        // another type is passed.
        bool isGanTa = (bool)data[1];

        // svrChair is the operator's view seat, used for the animation location.
        int svrChair = GameLogic.GetPlayerNum(wOperateUser);
        // A non-gan-ta cang plays its icon here. A gan-ta plays the gan-ta icon further down.
        if ((cbOperateCode == GameLogic.WIK_SI_CANG || (cbOperateCode == GameLogic.WIK_WU_CANG && !isGanTa)))
        {
            if (!isGanTa)
            {
                PlayOperatedAnim(svrChair, cbOperateCode);
            }
        }
        // Meld records and hand cards are matched by index, so the operated value is converted
        // once here.
        byte cardIndex = GameLogic.SwitchValue2Index(cbOperateCard);


        // A gan-ta upgrades an existing san-zhao meld of the same index in place, with no new meld
        // item added.
        if (isGanTa && (cbOperateCode == GameLogic.WIK_WU_CANG))
        {
            if (m_GameData.PlayerWareaItem[wOperateUser].ContainsKey(cardIndex))
            {
                WareaItem item = m_GameData.PlayerWareaItem[wOperateUser][cardIndex];
                if (item.m_OperateCode == GameLogic.WIK_SAN_ZHAO)
                {
                    int realCount = 0;
                    // Indexes 0, 2, 4, 6 and 8 show a count of 2 and all others 0.
                    // ShowGanTaOpearteCardGroup uses the same rule.
                    if (cardIndex == 0 || cardIndex == 2 || cardIndex == 4 || cardIndex == 6 || cardIndex == 8)
                    {
                        realCount = 2;
                    }
                    item.m_GameObject.GetComponent<OperateAreaCardsView>().Reset(cbOperateCode, cardIndex, realCount);
                }
            }
            // The gan-ta icon plays even when no recorded meld was found.
            PlayOperatedAnim(svrChair, cbOperateCode, true);
        }

        // Only results that are not cang and not a pass take the card from the provider's discard
        // area and add a new meld. A pass or cang leaves the discard areas and any open panel as
        // they are.
        if (cbOperateCode != GameLogic.WIK_SI_CANG && cbOperateCode != GameLogic.WIK_WU_CANG && cbOperateCode != GameLogic.WIK_NULL)
        {
            OutCardAreaRemoceCard(wProvideUser, cbOperateCard);
            WareaItemAdd(wOperateUser, cbOperateCode, cardIndex, cbHuaCardCount);
            HideOperatePanel();
        }



        // Outside FLS, this client's own cang, or a non-gan-ta wu-cang, pulls all cards of that
        // index into the first hand group.
        if (Global.CurGameType != GameType.FLS)
        {
            if ((wOperateUser == m_GameData.meChairID))
            {
                if ((cbOperateCode == GameLogic.WIK_SI_CANG || (cbOperateCode == GameLogic.WIK_WU_CANG && !isGanTa)))
                {
                    ClassifyCang(cardIndex);
                }
            }
        }

        // Logs the code, card and operator before the hand is changed, to help trace desyncs.
        Debug.LogWarning("------操作结果 code:" + cbOperateCode + ",card:" + cbOperateCard + "wOperateUser:" + wOperateUser);
        //通知牌桌扑克删除
        if (wOperateUser == m_GameData.meChairID)
        {
            //移除牌区的牌
            int removeCount = 0;

            // Number of hand cards each meld uses: dui 2, san-zhao 3, FLS sunmao 3, si-zhao 4, FLS
            // si-cang 4, and 1 for a non-FLS gan-ta wu-cang. Later checks overwrite earlier ones,
            // and other codes leave 0, which removes nothing.
            if (cbOperateCode == GameLogic.WIK_DUI)
            {
                removeCount = 2;
            }
            if (cbOperateCode == GameLogic.WIK_SAN_ZHAO)
            {
                removeCount = 3;
            }
            if (cbOperateCode == GameLogic.FWIK_SUNMAO && Global.CurGameType == GameType.FLS)
            {
                removeCount = 3;
            }
            if (cbOperateCode == GameLogic.WIK_SI_ZHAO)
            {
                removeCount = 4;
            }
            // Non-FLS si-cang removes no hand cards. Those cards were regrouped by ClassifyCang
            // instead.
            if (Global.CurGameType == GameType.FLS && (cbOperateCode == GameLogic.WIK_SI_CANG))
            {
                removeCount = 4;
            }
            // A gan-ta adds one card to an existing san-zhao, so only one hand card goes.
            if (cbOperateCode == GameLogic.WIK_WU_CANG && isGanTa && Global.CurGameType != GameType.FLS)
            {
                removeCount = 1;
            }
            // FLS chi removes one card of each of two partner indexes, each 16 apart from the
            // operated index. Other chi-like codes fall through to the removeCount path.
            if (Global.CurGameType == GameType.FLS && cbOperateCode == GameLogic.FWIK_CHI)
            {
                byte valueLeft;
                byte valueRight;
                // Below 16 the partners are +16 and +32, above 32 they are -16 and -32, and
                // otherwise -16 and +16. For example, index 5 removes 21 and 37, and index 20
                // removes 4 and 36.
                if (cardIndex < 16)
                {
                    valueLeft = (byte)(cardIndex + 16);
                    valueRight = (byte)(cardIndex + 32);
                }
                else if (cardIndex > 32)
                {
                    valueLeft = (byte)(cardIndex - 16);
                    valueRight = (byte)(cardIndex - 32);
                }
                else
                {
                    valueLeft = (byte)(cardIndex - 16);
                    valueRight = (byte)(cardIndex + 16);
                }

                // Cards are collected first and removed afterwards, so removal does not change the
                // child lists while they are being walked.
                List<KeyValuePair<CardGroupView, GameObject>> removeList = new List<KeyValuePair<CardGroupView, GameObject>>();
                int tagCount = 1;
                foreach (GameObject go in m_CardGroups)
                {
                    if (tagCount <= 0) { break; }
                    for (int i = 0; i < go.transform.childCount; i++)
                    {
                        if (tagCount <= 0) { break; }
                        GameObject card = go.transform.GetChild(i).gameObject;
                        if (card.GetComponent<Card>().Index == valueLeft)
                        {
                            removeList.Add(new KeyValuePair<CardGroupView, GameObject>(go.GetComponent<CardGroupView>(), card));
                            tagCount--;
                        }
                    }
                }
                // The counter is reset so exactly one right-partner card is collected, separately
                // from the left one.
                tagCount = 1;
                foreach (GameObject go in m_CardGroups)
                {
                    if (tagCount <= 0) { break; }
                    for (int i = 0; i < go.transform.childCount; i++)
                    {
                        if (tagCount <= 0) { break; }
                        GameObject card = go.transform.GetChild(i).gameObject;
                        if (card.GetComponent<Card>().Index == valueRight)
                        {
                            removeList.Add(new KeyValuePair<CardGroupView, GameObject>(go.GetComponent<CardGroupView>(), card));
                            tagCount--;
                        }
                    }
                }

                // The chi removal calls RemoveCard with its default arguments, unlike the path
                // below.
                foreach (KeyValuePair<CardGroupView, GameObject> kv in removeList)
                {
                    kv.Key.RemoveCard(kv.Value);
                }
                removeList = null;

            }
            else if (removeCount > 0)
            {
                // Takes the first removeCount cards with the operated index, in group and child
                // order. Fewer matches remove fewer cards without error.
                List<KeyValuePair<CardGroupView, GameObject>> removeList = new List<KeyValuePair<CardGroupView, GameObject>>();
                foreach (GameObject go in m_CardGroups)
                {
                    if (removeCount <= 0) { break; }
                    for (int i = 0; i < go.transform.childCount; i++)
                    {
                        if (removeCount <= 0) { break; }
                        GameObject card = go.transform.GetChild(i).gameObject;
                        if (card.GetComponent<Card>().Index == cardIndex)
                        {
                            removeList.Add(new KeyValuePair<CardGroupView, GameObject>(go.GetComponent<CardGroupView>(), card));
                            removeCount--;
                        }
                    }
                }

                // Both boolean arguments are true here, as in the out-card removal, unlike the chi
                // path above.
                foreach (KeyValuePair<CardGroupView, GameObject> kv in removeList)
                {
                    kv.Key.RemoveCard(kv.Value, true, true);
                }
                removeList = null;
            }

        }
        //整理手牌区域
        if (wOperateUser == m_GameData.meChairID)
        {
            // After this client passes, a recorded cang mask or the fact that this client provided
            // the card gives the play-a-card prompt. Otherwise the client waits.
            if (cbOperateCode == GameLogic.WIK_NULL)
            {
                //提示信息
                if ((m_GameData.ActionMask & GameLogic.WIK_SI_CANG) != 0 || (m_GameData.ActionMask & GameLogic.WIK_WU_CANG) != 0)
                {
                    Tooltip = "请出牌";
                }
                else if (wProvideUser == m_GameData.meChairID)
                {
                    Tooltip = "请出牌";
                }
                else
                {
                    Tooltip = "请等待其他玩家出牌";
                }
            }
            else if (cbOperateCode == GameLogic.WIK_DUI || (Global.CurGameType == GameType.FLS && (cbOperateCode == GameLogic.FWIK_CHI)))
            {
                // After a dui or an FLS chi this client must play next.
                Tooltip = "请出牌";

            }
            else if (cbOperateCode == GameLogic.FWIK_SUNMAO && Global.CurGameType == GameType.FLS)
            {
                // The sunmao prompt depends on cbCurrentAction, which this method sets to 0 and
                // never assigns again.
                if (cbCurrentAction != GameLogic.WIK_NULL)
                {
                    Tooltip = "请操作";
                }
                else
                {
                    Tooltip = "请出牌";

                }
            }
        }
        else
        {
            // Results for other operators always show the waiting prompt, whatever they did.
            Tooltip = "请等待其他玩家出牌";
        }
        //处理操作声音
        PlayOperateSound(GetPlayerGender(wOperateUser), cbOperateCode, isGanTa);
        //更新headView上的胡牌计数
        if (Global.CurGameType == GameType.FLS)
        {
            // For FLS the head view's hu count is sent the operator, the card, the code and a
            // trailing 2, in that order.
            System.Collections.ArrayList tempAry = new System.Collections.ArrayList();
            tempAry.Add(wOperateUser);
            tempAry.Add(cbOperateCard);
            tempAry.Add(cbOperateCode);
            tempAry.Add(2);
            MessageEvent.Instance.SendMessage("Game_Event_UpDate_Hu_Count", tempAry);
        }
    }

    /// <summary>
    /// 游戏胡牌结果
    /// </summary>
    /// <param name="result">胡牌结果</param>
    private void OnHuResult(CmdHuapai.CMD_S_HuResult result)
    {
        // If someone else provided the card, it is taken from the provider's discard area. The
        // winner's hand is then sorted and redrawn at their seat, followed by score animations and
        // the win sound.
        int svrChair = GameLogic.GetPlayerNum(result.wWinner);
        // On a self-drawn win the provider is the winner, so no discard is removed.
        if (result.wWinner != result.wProvideUser)
        {
            OutCardAreaRemoceCard(result.wProvideUser, result.cbChiHuCard);
        }

        // Each server chair has 36 slots in cbCardData. For example, winner chair 1 with 5 cards
        // reads indexes 36 to 40. A winner of 65535 gives an empty array.
        byte[] cbCardData = new byte[result.wWinner != 65535 ? result.cbCardCount[result.wWinner] : 0];
        for (int i = 0; i < cbCardData.Length; i++)
        {
            cbCardData[i] = result.cbCardData[result.wWinner * 36 + i];
        }


        // Sorting in place changes only this local copy, not the packet's arrays.
        SortCard(ref cbCardData);
        ClearHandCards(svrChair);

        GameLogic.ShowCardInfo("胡牌玩家手牌：", cbCardData);


        // View seat 0 redraws the local groups. Any other seat draws with the seat overload, which
        // returns early for 0.
        if (svrChair == 0)
        {
            DrawPlayerHandCards(cbCardData);
        }
        else
        {
            DrawPlayerHandCards(cbCardData, svrChair);
        }

        //胡牌
        ArrayList tmp = new ArrayList();
        // The provider, the winner and the score array are sent in this order for the hu score
        // display.
        tmp.Add(result.wProvideUser);
        tmp.Add(result.wWinner);
        tmp.Add(result.lGameScore);
        MessageEvent.Instance.SendMessage("Game_Event_Show_SDZ_Hu_Score", tmp);


        // The hu effect is placed at the winner's view-seat anim location.
        AddHuResult(svrChair);
        // lGameScore is indexed by server chair. Each non-zero score shows at that chair's view
        // seat, so a zero-score player gets no animation.
        for (int i = 0; i < result.lGameScore.Length; i++)
        {
            if (result.lGameScore[i] != 0)
            {
                int svrIndex = GameLogic.GetPlayerNum((ushort)i);
                AddHuScoreAnim((int)result.lGameScore[i], m_OperateAnimLocation[svrIndex].gameObject);
            }
        }

        // The self-drawn and claimed-win sounds exclude each other, and neither plays for a winner
        // of 65535.
        if (result.wWinner == result.wProvideUser && result.wWinner != 65535)
        {
            PlayEventSound(GetPlayerGender(result.wWinner), "zimo");
        }
        if (result.wWinner != result.wProvideUser && result.wWinner != 65535)
        {
            PlayEventSound(GetPlayerGender(result.wWinner), "hu");
        }
    }

    /// <summary>
    /// 显示胡牌特效
    /// </summary>
    /// <param name="player">座位</param>
    void AddHuResult(int player)
    {
        // Loads the hu effect and adds it under the seat's anim location. Nothing here removes it.
        Debug.LogWarning("--------------胡牌动画");
        GameObject go = (GameObject)Resources.Load("Prefabs/UI/Game/SDZ/sdzHuAnim");
        go = NGUITools.AddChild(m_OperateAnimLocation[player].gameObject, go);
    }
    /// <summary>
    /// 显示分数动画
    /// </summary>
    /// <param name="score"></param>
    /// <param name="parent"></param>
    void AddHuScoreAnim(int score, GameObject parent)
    {
        // The score item prefab is added under the given parent, which sets the score text.
        GameObject go = (GameObject)Resources.Load("Prefabs/UI/Game/SDZ/sdzHuItem");
        go = NGUITools.AddChild(parent, go);
        go.GetComponent<sdzHuItem>().SetSdzScore(score);
    }

    /// <summary>
    /// 同步服务器下来的手牌
    /// </summary>
    /// <param name="cmd"></param>
    private void OnGameUserCard(CmdHuapai.CMD_S_UserCard cmd)
    {
        //服务器手牌
        List<byte> cbCardDataList = new List<byte>(cmd.cbCardData);
        //客户端手牌
        List<byte> cbCardDataListClient = new List<byte>();
        //记录日志
        List<string> Logs = new List<string>();
        // Compares the server's hand with the cards in all local groups. Zeros are dropped from
        // both and both are sorted, so only the multiset of values counts. Any difference in their
        // MD5 digests logs the group contents and closes the game socket.
        foreach (GameObject go in m_CardGroups)
        {
            for (int i = 0; i < go.transform.childCount; i++)
            {
                GameObject card = go.transform.GetChild(i).gameObject;
                cbCardDataListClient.Add(card.GetComponent<Card>().Value);
            }

            // Each log line holds the client list built up to that group, not only that group's
            // own cards.
            Logs.Add(string.Format("{0} : {1}", go.name, Utils.Array2String(cbCardDataListClient.ToArray())));

        }
        // Empty slots (value 0) are removed from both lists, so padding in the server array does
        // not count as a difference.
        cbCardDataList.RemoveAll(card => card == 0);
        cbCardDataListClient.RemoveAll(card => card == 0);
        //排序
        cbCardDataList.Sort();
        // With both lists sorted, the same cards held in different groups give equal digests.
        cbCardDataListClient.Sort();

        string service = " 服务器:";
        for (int i = 0; i < cbCardDataList.Count; i++)
        {
            service = service + cbCardDataList[i] + ",";
        }

        string client = " 客户端:";
        for (int i = 0; i < cbCardDataListClient.Count; i++)
        {
            client = client + cbCardDataListClient[i];
        }

        // Any difference, even one extra card, ends the connection. The logs are written before
        // closing so they survive the disconnect.
        if (!MD5Tool.Encrypt(cbCardDataList.ToArray()).Equals(MD5Tool.Encrypt(cbCardDataListClient.ToArray())))
        {
            Debug.LogError("手牌校验出错 断开连接" + service + client);
            Logs.Add("------- GameTableView --- CloseSocket--------");
            foreach (string log in Logs)
            {
                Log4netHelper.GetLogger().WriteLog(log);
            }

            //退出游戏
            SocketManage.Instance.CloseSoket(SocketCode.GameServer); //强制退出
        }
    }
    #endregion

    /// <summary>
    /// 来端Socket的事件
    /// </summary>
    /// <param name="str">描述</param>
    private void OnEvnetTips(string str)
    {
        // Shows socket event text as the prompt, using the Tooltip rules.
        Tooltip = str;
    }

    /// <summary>
    /// 海底胡通知
    /// </summary>
    private void OnHaiDiHuNotify(CmdHuapai.CMD_S_HaiDiCard cmd)
    {
        // Plays the haidi hu animation at the player's info panel location. A chair with no panel
        // location is ignored.
        Debug.LogWarning("海底胡玩家：" + cmd.wChairID);
        // GameInfoPanelManager takes the server chair as given.
        GameObject parent = GameInfoPanelManager.Instance.GetParentLoc(cmd.wChairID);
        if (parent == null)
        {
            return;
        }

        // The animation is loaded, added and grown from half size over 1.4s. Nothing here removes
        // it.
        GameObject go = (GameObject)Resources.Load("Prefabs/UI/Anima/HaiDiHuAnim");
        go = NGUITools.AddChild(parent, go);
        iTween.ScaleFrom(go, new Vector3(0.5f, 0.5f, 0.5f), 1.4f);

    }
    #region 重连恢复
    /// <summary>
    /// 恢复出牌
    /// </summary>
    /// <param name="count"></param>
    /// <param name="cards"></param>
    void RecoverOutCard(byte[] count, byte[] cards)
    {

        // Every discard area is emptied before refilling, so calling this twice does not double
        // the cards.
        foreach (GameObject go in m_OutCardAreas)//清楚每个座位上的出牌
        {
            if (go.transform.childCount > 0)
            {
                GameObject[] outCards = new GameObject[go.transform.childCount];
                for (int i = 0; i < go.transform.childCount; i++)
                {
                    outCards[i] = go.transform.GetChild(i).gameObject;
                }

                foreach (GameObject t in outCards)
                {
                    NGUITools.Destroy(t);
                }
                // Unloading runs once for each area that had children.
                Resources.UnloadUnusedAssets();
            }
        }
        // count is indexed by server chair, and the card array is flat with 20 slots per chair in
        // FLS and 34 otherwise. For example, the third card of non-FLS chair 2 is cards[70].
        for (int svrChair = 0; svrChair < count.Length; svrChair++)
        {
            for (int index = 0; index < count[svrChair]; index++)
            {
                byte value = 0;
                // A packet laid out for one game type and read as the other picks cards from the
                // wrong slots without any error.
                if (Global.CurGameType == GameType.FLS)
                {
                    value = cards[svrChair * 20 + index];
                }
                else
                {
                    value = cards[svrChair * 34 + index];
                }

                OutCardAreaAddCard(svrChair, value);
            }
        }
    }

    /// <summary>
    /// 恢复组合区
    /// </summary>
    /// <param name="weaveItemArray"></param>
    /// <param name="cbWeaveCount"></param>
    private void RecoverWeave(System.Object weaveItemArray, byte[] cbWeaveCount)
    {

        // Weave arrays have 8 slots per chair for non-FLS games and 6 for FLS. For example,
        // non-FLS chair 1's third meld is cmd[10]. FLS melds get a hua count of 0.
        if (Global.CurGameType != GameType.FLS)
        {
            CmdHuapai.CMD_WeaveItem[] cmd = (CmdHuapai.CMD_WeaveItem[])weaveItemArray;
            for (int i = 0; i < cbWeaveCount.Length; i++)
            {
                for (int j = 0; j < cbWeaveCount[i]; j++)
                {
                    // The chair loop index is passed to WareaItemAdd as a server chair, and no
                    // animation plays.
                    CmdHuapai.CMD_WeaveItem tmp = cmd[i * 8 + j];
                    WareaItemAdd((ushort)i, tmp.cbWeaveKind, tmp.cbCenterCard, tmp.cbHuaCardCount, false);
                }
            }
        }
        else
        {
            // The cast throws if the weave array type does not match the current game type.
            CmdFls.tagWeaveItem[] cmd = (CmdFls.tagWeaveItem[])weaveItemArray;
            for (int i = 0; i < cbWeaveCount.Length; i++)
            {
                for (int j = 0; j < cbWeaveCount[i]; j++)
                {
                    CmdFls.tagWeaveItem tmp = cmd[i * 6 + j];
                    WareaItemAdd((ushort)i, tmp.cbWeaveKind, tmp.cbCenterCard, 0, false);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Destroys every meld item and replaces PlayerWareaItem with one empty dictionary per game
    /// player, dropping all recorded melds. Awake, OnGameReady, the start handlers and OnScenePlay
    /// call it.
    /// </summary>
    private void InitWareaCards()
    {
        // The child objects are copied out first so destroying them does not disturb the list
        // being walked.
        foreach (UIGrid go in m_OperateCardAreas)
        {
            if (go.transform.childCount > 0)
            {
                GameObject[] childs = new GameObject[go.transform.childCount];
                for (int i = 0; i < go.transform.childCount; i++)
                {
                    childs[i] = go.transform.GetChild(i).gameObject;
                }

                foreach (GameObject g in childs)
                {
                    NGUITools.Destroy(g);
                }
                Resources.UnloadUnusedAssets();
            }
        }

        // The array size follows GetGamePlayerCount, so PlayerWareaItem[opUser] throws for a chair
        // at or beyond that count.
        m_GameData.PlayerWareaItem = new Dictionary<byte, WareaItem>[GameLogic.GetGamePlayerCount()];
        for (int p = 0; p < m_GameData.PlayerWareaItem.Length; p++)
        {
            m_GameData.PlayerWareaItem[p] = new Dictionary<byte, WareaItem>();
        }
    }

    /// <summary>
    /// Sorts in place with CardValueComparer. The caller's array, which may be a packet field or
    /// HandCard, is reordered.
    /// </summary>
    private void SortCard(ref byte[] cardData)
    {
        Array.Sort(cardData, new CardValueComparer());
    }

    private static Dictionary<string, int> hs;
    /// <summary>
    /// 将手牌绘制到界面上
    /// </summary>
    /// <param name="cards">手牌数据</param>
    private void DrawPlayerHandCards(byte[] cards)
    {
        // Draws the local hand. Every non-zero card is added to group 0 and bucketed by card
        // index. Buckets are then given numbered groups in this order: each index with three or
        // more copies, each table triple with all three indexes present, then leftovers packed
        // together. SDRSDZ instead spreads cards one per group. An arrange event is sent at the
        // end.
        GameLogic.ShowCardInfo("手牌:", cards);

        // Maps a card index to the card objects with that index, built from the groups the cards
        // were added to.
        Dictionary<byte, ArrayList> dic = new Dictionary<byte, ArrayList>();

        // Zero values are skipped, so padding in the array creates no cards.
        for (int i = 0; i < cards.Length; i++)
        {
            if (cards[i] == 0)
            {
                continue;
            }

            // New cards always land in group 0 first, and the grouping below moves them out.
            GameObject card = m_CardGroups[0].GetComponent<CardGroupView>().AddCard(cards[i], false);
            if (dic.ContainsKey(card.GetComponent<Card>().Index))
            {
                dic[card.GetComponent<Card>().Index].Add(card);
            }
            else
            {
                dic.Add(card.GetComponent<Card>().Index, new ArrayList() { card });
            }
        }

        // Maps a group number from 0 up to the card objects that will share that group.
        Dictionary<byte, ArrayList> dicNew = new Dictionary<byte, ArrayList>();
        byte index = 0;

        //归纳掏牌
        List<byte> keys = new List<byte>(dic.Keys);

        // Dictionary enumeration order decides which bucket gets the lower group number.
        foreach (byte key in keys)
        {
            // Three or more copies of one index take a whole group. For example, four cards of one
            // index become group 0.
            if (dic[key].Count >= 3)
            {
                dicNew.Add(index, dic[key]);
                index++;
                dic.Remove(key);
            }
        }

        //花牌进行匹配归纳
        //归纳句子 正着的话 1 2 3这种 倒着反过来
        byte[,] hlist = new byte[,]{   {12,13,14},
                                        {18,19,20}, 
                                        {10,11,0},
                                        {2,16,17},
                                        {7,8,21 },
                                        {6,9,15 }
                                    };

        // A table row is grouped only when all three of its indexes are still in the hand. Their
        // buckets, whatever their size, then share one group.
        for (int i = 0; i < 6; i++)
        {
            if (dic.ContainsKey(hlist[i, 0]) && dic.ContainsKey(hlist[i, 1]) && dic.ContainsKey(hlist[i, 2]))
            {
                // Each present bucket holds at least one card, so the total is at least 3 whenever
                // the presence check passes.
                int count = dic[hlist[i, 0]].Count + dic[hlist[i, 1]].Count + dic[hlist[i, 2]].Count;

                if (count >= 3)
                {
                    dicNew.Add(index, dic[hlist[i, 0]]);
                    dicNew[index].AddRange(dic[hlist[i, 1]]);
                    dicNew[index].AddRange(dic[hlist[i, 2]]);
                    index++;
                    dic.Remove(hlist[i, 0]);
                    dic.Remove(hlist[i, 1]);
                    dic.Remove(hlist[i, 2]);
                }
            }
        }

        //未归类的归类
        keys = new List<byte>(dic.Keys);

        // Running card total of the leftover group being filled.
        int count1 = 0;

        // Leftover buckets are packed into one group until it holds more than four cards, then a
        // new group starts. For example, buckets of 2, 2 and 1 reach totals 2, 4 and 5, so all
        // five cards share one group.
        foreach (byte key in keys)
        {
            if (dicNew.ContainsKey(index))
            {
                dicNew[index].AddRange(dic[key]);
            }
            else
            {
                dicNew.Add(index, dic[key]);
            }

            // The total is checked after adding, so a group can end with up to four cards plus the
            // whole last bucket added.
            count1 += dic[key].Count;
            if (count1 > 4)
            {
                index++;
                count1 = 0;
            }
        }

        keys = new List<byte>(dicNew.Keys);

        // SDRSDZ ignores the bucketing. For each other group, the first child of group 0 is moved
        // there while group 0 holds more than one card, so group 0 always keeps at least one.
        if (Global.CurGameType == GameType.SDRSDZ)
        {
            //遍历每个区域 从1区依次取出一张牌放到其余各区
            for (int i = 1; i < m_CardGroups.Length; i++)
            {
                // Group 0's child list shrinks with each move, so each pass takes the current
                // first child.
                CardGroupView cardGroup1 = m_CardGroups[0].GetComponent<CardGroupView>();
                CardGroupView cardGroup2 = m_CardGroups[i].GetComponent<CardGroupView>();
                if (m_CardGroups[0].transform.childCount > 1)
                {

                    GameObject cardGameObj = m_CardGroups[0].transform.GetChild(0).gameObject;
                    cardGroup2.AddCard(cardGameObj, false);
                    cardGroup1.RemoveCard(cardGameObj, false, false);
                }
            }
        }
        else
        {
            // Keys 0 to 9 map to CardGroup_1 to CardGroup_10, and key 10 or more keeps its own
            // number. So key 9 and key 10 both map to CardGroup_10, and key 11 maps to
            // CardGroup_11.
            foreach (byte key in keys)
            {
                string keyName = "CardGroup_";
                if (key + 1 > 10)
                {
                    keyName += key;
                }
                else
                {
                    keyName += (key + 1);
                }

                // Groups are looked up by name, so a missing group name throws a null reference.
                CardGroupView cardGroup1 = GameObject.Find("CardGroup_1").GetComponent<CardGroupView>();
                CardGroupView cardGroup2 = GameObject.Find(keyName).GetComponent<CardGroupView>();
                foreach (GameObject card in dicNew[key])
                {
                    if (card != null)
                    {
                        cardGroup2.AddCard(card, false);
                        cardGroup1.RemoveCard(card, false, false);

                    }
                }
            }
        }

        // The arrange event is sent once, after all moves, so each group lays out its final
        // contents.
        dicNew = null; dic = null;
        MessageEvent.Instance.SendMessage("Game_Event_Arrange_All_Card_Group_", null);
    }

    /// <summary>
    /// 将手牌绘制到界面上
    /// </summary>
    /// <param name="cards">手牌数据</param>
    private void DrawPlayerHandCards(byte[] cards, int player)
    {
        // Draws another player's visible hand. View seat 0 returns at once. Every value, including
        // 0, becomes a non-interactive card in that seat's hand group and is counted, and then the
        // grid is laid out.
        if (player == 0)
        {
            return;
        }
        for (int i = 0; i < cards.Length; i++)
        {
            // The prefab is loaded and added once per card.
            GameObject outCard = Resources.Load<GameObject>("Prefabs/UI/Game/OutCard");
            outCard = NGUITools.AddChild(m_HandCardGroups[player], outCard);

            OutCard card = outCard.GetComponent<OutCard>();
            card.Card.EnableTouch(false);
            Debug.LogWarning("cards[i] = " + cards[i]);
            card.Card.Value = cards[i];

            // Cards shown in other seats' hands are counted the same way as discards.
            CountCardPanel.Instance.AddChild(cards[i]);
        }

        m_HandCardGroups[player].GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// 将手牌绘制到界面上
    /// </summary>
    /// <param name="cards">手牌数据</param>
    private void DrawFLSPlayerHandCards(byte[] cards)
    {
        // FLS grouping. Buckets are filled as in DrawPlayerHandCards, then grouped in this order:
        // three or more copies of one index, FLS triples, listed index pairs, remaining buckets of
        // exactly two cards, then leftovers. A leftover group closes once it holds more than three
        // cards.
        Dictionary<byte, ArrayList> dic = new Dictionary<byte, ArrayList>();

        for (int i = 0; i < cards.Length; i++)
        {

            // Zero values are skipped, so empty slots create no cards.
            if (cards[i] == 0)
            {
                continue;
            }

            // New cards land in group 0 and are moved out below.
            GameObject card = m_CardGroups[0].GetComponent<CardGroupView>().AddCard(cards[i], false);
            if (dic.ContainsKey(card.GetComponent<Card>().Index))
            {
                dic[card.GetComponent<Card>().Index].Add(card);
            }
            else
            {
                dic.Add(card.GetComponent<Card>().Index, new ArrayList() { card });
            }
        }

        Dictionary<byte, ArrayList> dicNew = new Dictionary<byte, ArrayList>();
        byte index = 0;

        //归纳掏毛牌
        List<byte> keys = new List<byte>(dic.Keys);

        // Buckets of three or more copies are grouped first, so the triple and pair steps see only
        // smaller buckets.
        foreach (byte key in keys)
        {
            if (dic[key].Count >= 3)
            {
                dicNew.Add(index, dic[key]);
                index++;
                dic.Remove(key);
            }
        }

        //花牌进行匹配归纳
        //归纳句子 正着的话 1 2 3这种 倒着反过来
        byte[,] hlist = new byte[,]{{1,17,33},
                                     {2,18,34},
                                     {3,19,35},
                                      {7,23,39},
                                     {8,24,40},
                                     {4,20,36},
                                     {5,21,37},
                                     {6,22,38}
                                    };

        // All three indexes of a row must still be present, after the copy step has removed its
        // buckets.
        for (int i = 0; i < 8; i++)
        {
            if (dic.ContainsKey(hlist[i, 0]) && dic.ContainsKey(hlist[i, 1]) && dic.ContainsKey(hlist[i, 2]))
            {
                int count = dic[hlist[i, 0]].Count + dic[hlist[i, 1]].Count + dic[hlist[i, 2]].Count;

                if (count >= 3)
                {
                    dicNew.Add(index, dic[hlist[i, 0]]);
                    dicNew[index].AddRange(dic[hlist[i, 1]]);
                    dicNew[index].AddRange(dic[hlist[i, 2]]);
                    index++;
                    dic.Remove(hlist[i, 0]);
                    dic.Remove(hlist[i, 1]);
                    dic.Remove(hlist[i, 2]);
                }
            }
        }

        //开始处理对牌
        byte[,] llist = new byte[,]{{1,17},
                                     {17,33},
                                     {1,33},
                                     {2,18},
                                     {18,34},
                                     {2,34},
                                     {3,19},
                                     {19,35},
                                     {3,35},
                                     {7,23},
                                     {23,39},
                                     {7,39},
                                     {8,24},
                                     {24,40},
                                     {8,40},
                                     {4,20},
                                     {20,36},
                                     {4,36},
                                     {5,21},
                                     {21,37},
                                     {5,37},
                                     {6,22},
                                     {22,38},
                                     {6,38}
                                     };

        // Pairs are tried in table order. A bucket already used by an earlier triple or pair is
        // gone, so any later row that names it is skipped.
        for (int i = 0; i < 24; i++)
        {
            // Both indexes must be present, and a pair of two single cards is enough.
            if (dic.ContainsKey(llist[i, 0]) && dic.ContainsKey(llist[i, 1]))
            {
                int count = dic[llist[i, 0]].Count + dic[llist[i, 1]].Count;
                if (count >= 2)
                {
                    dicNew.Add(index, dic[llist[i, 0]]);
                    dicNew[index].AddRange(dic[llist[i, 1]]);
                    index++;
                    dic.Remove(llist[i, 0]);
                    dic.Remove(llist[i, 1]);

                }
            }
        }


        // Any remaining bucket with exactly two cards of one index becomes its own group.
        keys = new List<byte>(dic.Keys);
        foreach (byte key in keys)
        {
            if (dic[key].Count == 2)
            {
                dicNew.Add(index, dic[key]);
                index++;
                dic.Remove(key);
            }
        }


        keys = new List<byte>(dic.Keys);

        // Running card total of the leftover group being filled.
        int count1 = 0;

        // Leftovers are packed until a group holds more than three cards. For example, four
        // single-card buckets reach totals 1, 2, 3 and 4, so all four share one group.
        foreach (byte key in keys)
        {
            if (dicNew.ContainsKey(index))
            {
                dicNew[index].AddRange(dic[key]);
            }
            else
            {
                dicNew.Add(index, dic[key]);
            }

            count1 += dic[key].Count;
            if (count1 > 3)
            {
                index++;
                count1 = 0;
            }
        }



        // The group numbers are mapped to names as in DrawPlayerHandCards, so keys 9 and 10 both
        // map to CardGroup_10.
        keys = new List<byte>(dicNew.Keys);

        // Group 1 is looked up once, by name, and all moved cards are taken from it.
        CardGroupView cardGroup1 = GameObject.Find("CardGroup_1").GetComponent<CardGroupView>();
        foreach (byte key in keys)
        {
            string keyName = "CardGroup_";
            if (key + 1 > 10)
            {
                keyName += key;
            }
            else
            {
                keyName += (key + 1);
            }


            CardGroupView cardGroup2 = GameObject.Find(keyName).GetComponent<CardGroupView>();
            foreach (GameObject card in dicNew[key])
            {
                if (card != null)
                {

                    cardGroup2.AddCard(card, false);
                    cardGroup1.RemoveCard(card, false, false);

                }
            }
        }


        dicNew = null; dic = null;
        // The arrange event is sent once, after every card has been moved.
        MessageEvent.Instance.SendMessage("Game_Event_Arrange_All_Card_Group_", null);
    }

    /// <summary>
    /// 清理手牌区域
    /// </summary>
    /// <param name="player">清理的椅子</param>
    private void ClearHandCards(int player = 0)
    {
        // Empties a hand area. Seat 0 empties all local hand groups, and any other seat empties
        // its m_HandCardGroups slot.
        GameObject[] childs;

        // Seat 0 means the local hand, which is spread across m_CardGroups and not held in one
        // grid.
        if (player == 0)
        {
            foreach (GameObject g in m_CardGroups)
            {
                if (g.transform.childCount > 0)
                {
                    // Children are copied out before destruction so the loop sees a fixed list.
                    childs = new GameObject[g.transform.childCount];
                    for (int i = 0; i < g.transform.childCount; i++)
                    {
                        childs[i] = g.transform.GetChild(i).gameObject;
                    }
                    for (int i = 0; i < childs.Length; i++)
                    {
                        NGUITools.Destroy(childs[i]);
                        childs[i] = null;
                    }
                    // Unloading runs once for each non-empty group.
                    Resources.UnloadUnusedAssets();
                }
            }
        }
        else
        {
            // Other seats use the view-seat index directly, so m_HandCardGroups must cover every
            // seat passed in.
            if (m_HandCardGroups[player].transform.childCount > 0)
            {
                childs = new GameObject[m_HandCardGroups[player].transform.childCount];
                for (int i = 0; i < m_HandCardGroups[player].transform.childCount; i++)
                {
                    childs[i] = m_HandCardGroups[player].transform.GetChild(i).gameObject;
                }
                for (int i = 0; i < childs.Length; i++)
                {
                    NGUITools.Destroy(childs[i]);
                    childs[i] = null;
                }
                Resources.UnloadUnusedAssets();
            }
        }
    }

    /// <summary>
    /// 藏牌分组
    /// </summary>
    /// <param name="index"></param>
    private void ClassifyCang(byte index)
    {
        // Collects the cards of one index from every local group and moves them all into group 0,
        // then rearranges the source groups and group 0.
        GameObject destGo = null;
        List<GameObject> srcGo = new List<GameObject>();
        List<List<GameObject>> cardsGo = new List<List<GameObject>>();

        //查找相关扑克
        foreach (GameObject go in m_CardGroups)
        {
            // Only groups that return a non-empty list are recorded. srcGo and cardsGo stay
            // aligned position by position.
            List<GameObject> cards = go.GetComponent<CardGroupView>().GetCards(index);
            if (cards != null && cards.Count > 0)
            {
                srcGo.Add(go);
                cardsGo.Add(cards);
            }
        }

        //寻找最大的一组
        if (cardsGo != null && cardsGo.Count > 0)
        {
            // The destination is always group 0, whichever group holds the most matching cards.
            int max = 0;
            for (int i = 0; i < srcGo.Count; i++)
            {
                if (cardsGo[i].Count > cardsGo[max].Count)
                {
                    max = i;
                }
            }
            destGo = m_CardGroups[0];
        }

        //分组
        if (destGo != null && cardsGo != null && cardsGo.Count > 0)
        {
            // Each card is removed from its current group's list, added to group 0, and then given
            // group 0 as its transform parent.
            foreach (List<GameObject> cards in cardsGo)
            {
                foreach (GameObject card in cards)
                {
                    // The card's parent is read before RemoveCard, so the group that actually
                    // holds the card drops it.
                    card.transform.parent.GetComponent<CardGroupView>().RemoveCard(card, false, false);
                    destGo.GetComponent<CardGroupView>().AddCard(card, false);
                    // The parent is set and NGUI is told it changed, so the widget redraws under
                    // its new panel.
                    card.transform.parent = destGo.transform;
                    NGUITools.MarkParentAsChanged(card);
                }
            }

            // Each source group, which may include group 0 itself, is laid out again after losing
            // cards.
            foreach (GameObject go in srcGo)
            {
                go.GetComponent<CardGroupView>().Arrange(false);
            }

            // Group 0 is laid out last, after all the cards have arrived.
            m_CardGroups[0].GetComponent<CardGroupView>().Arrange(false);
        }
    }

    /// <summary>
    /// 绑定按钮事件
    /// </summary>
    private void BindEvent()
    {
        // Optional buttons are bound only when assigned in the scene. The out-card and
        // cancel-trustee buttons are bound without a null check, so they must be assigned.
        if (m_BtnDismiss != null)
        {
            UIEventListener.Get(m_BtnDismiss).onClick = this.BtnDismissClick;
        }
        if (m_BtnReady != null)
        {
            UIEventListener.Get(m_BtnReady).onClick = this.BtnReadyCliek;
        }
        if (m_BtnShare != null)
        {
            UIEventListener.Get(m_BtnShare).onClick = this.BtnShareClick;
        }
        if (m_BtnStart != null)
        {
            UIEventListener.Get(m_BtnStart).onClick = this.BtnStartClick;
        }
        if (m_BtnCardCount != null)
        {
            UIEventListener.Get(m_BtnCardCount).onClick = this.BtnCardCountClick;
        }
        if (m_CardCountPanel != null)
        {
            UIEventListener.Get(m_CardCountPanel).onClick = this.BtnCardCountPanelClick;
        }

        if(m_BtnCancelReady != null)
        {
            UIEventListener.Get(m_BtnCancelReady).onClick = this.BtnCancelReadyClick;
        }

        if (ui_BtnAllRound != null)
        {
            UIEventListener.Get(ui_BtnAllRound).onClick = this.BtnAllRoundEndOnClick;
        }



        // Each binding replaces any earlier onClick handler on that button, because plain
        // assignment is used, not +=.
        UIEventListener.Get(m_BtnOutCard).onClick = BtnOutCardOnClick;
        //退出托管按钮
        UIEventListener.Get(btn_CancelTrustee).onClick = BtnCancelTrusteeOnClick;
    }

    /// <summary>
    /// 初始化UI
    /// </summary>
    private void UIInit()
    {
        // Adds the GameInfoPanel under UI Root, names it so it can be found by name, and asks for
        // the round info.
        GameObject go = Resources.Load<GameObject>("Prefabs/UI/Game/GameInfoPanel");
        go = NGUITools.AddChild(GameObject.Find("UI Root"), go);
        go.name = "GameInfoPanel";
        // The request goes out through the message bus after the panel exists, so the panel can
        // receive the reply.
        MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_C_GET_ROUND_INFO", null);
    }

    /// <summary>
    /// Returns the one operate panel. Repeated calls within one handler therefore add options to
    /// the same panel.
    /// </summary>
    public GameObject ShowOperatePanel()
    {
        // The panel is found by its object name, so any object named OperatePanel is reused.
        GameObject go = GameObject.Find("OperatePanel");
        if (null != go)
        {
            return go;
        }
        // The new panel is named OperatePanel so that later Find calls and HideOperatePanel locate
        // it.
        go = Resources.Load<GameObject>("Prefabs/UI/Game/SDZOperatePanel");
        go = NGUITools.AddChild(GameObject.Find("UI Root"), go);
        go.name = "OperatePanel";

        return go;
    }

    /// <summary>
    /// Loads, adds and names the FLS end panel. Each call adds another one.
    /// </summary>
    public GameObject ShowFLSGameEndPanel()
    {
        GameObject go = (GameObject)Resources.Load("Prefabs/UI/Game/GameEndView");
        go = NGUITools.AddChild(GameObject.Find("UI Root"), go);
        go.name = "GameEndView";
        return go;
    }

    /// <summary>
    /// Loads, adds and names the end panel used by OnGameEnd. Each call adds another one.
    /// </summary>
    public GameObject ShowGameEndPanel()
    {
        GameObject go = Resources.Load<GameObject>("Prefabs/UI/Game/SDZ/SDZGameEndView");
        go = NGUITools.AddChild(GameObject.Find("UI Root"), go);
        go.name = "GameEndPanel";
        return go;
    }

    /// <summary>
    /// Adds the hu operate panel under the name that HideHuOperatePanel looks for.
    /// </summary>
    public GameObject ShowHuOperatePanel()
    {
        GameObject go = Resources.Load<GameObject>("Prefabs/UI/Game/HuOperatePanel");
        go = NGUITools.AddChild(GameObject.Find("UI Root"), go);
        go.name = "HuOperatePanel";
        return go;
    }

    /// <summary>
    /// Destroys the hu operate panel when one exists under that name.
    /// </summary>
    public void HideHuOperatePanel()
    {
        GameObject go = GameObject.Find("HuOperatePanel");
        if (go != null)
        {
            NGUITools.Destroy(go);
        }
    }

    /// <summary>
    /// Adds one wu-cang option per gan-ta weave. centerCard is a card index, which is converted to
    /// a value for the panel.
    /// </summary>
    private void ShowGanTaOpearteCardGroup(List<CmdHuapai.CMD_WeaveItem> items, GameObject panel)
    {
        foreach (CmdHuapai.CMD_WeaveItem weaveItem in items)
        {
            byte centerCard = weaveItem.cbCenterCard;
            int realCount = 0;
            // Indexes 0, 2, 4, 6 and 8 show a count of 2 and all others 0, the same rule as the
            // meld upgrade in OnGameOperateResult.
            if (centerCard == 0 || centerCard == 2 || centerCard == 4 || centerCard == 6 || centerCard == 8)
            {
                realCount = 2;
            }

            // The two zero arguments and the final true are passed in the slots that the cang
            // options fill with byte 1 and a hua card.
            panel.GetComponent<OperatePanelView>().SetOperateCardGroup(GameLogic.WIK_WU_CANG, GameLogic.SwitchIndex2Value(centerCard), realCount, 0, 0, true);
        }
    }

    /// <summary>
    /// 隐藏操作界面
    /// </summary>
    public void HideOperatePanel()
    {
        // Destroys the panel found by name. Nothing happens when no panel is open.
        GameObject panel = GameObject.Find("OperatePanel");
        if (panel)
        {
            NGUITools.Destroy(panel);
        }
    }

    /// <summary>
    /// 菜单点击
    /// </summary>
    /// <param name="go">游戏对象</param>
    private void BtnMenuClick(GameObject go)
    {
    }

    /// <summary>
    /// 菜单退出点击
    /// </summary>
    /// <param name="go">游戏对象</param>
    private void MenuExitClick(GameObject go)
    {
    }

    /// <summary>
    /// 解散按钮
    /// </summary>
    /// <param name="go">游戏对象</param>
    private void BtnDismissClick(GameObject go)
    {
        // Plays the click sound and posts the dismiss message, which Execute routes back to
        // OnDismiss on this view.
        SoundManager.Instance.PlayButtonSound();
        MessageEvent.Instance.SendMessage("Game_Event_OnClick_Dissmision", null);
    }

    /// <summary>
    /// 发送请求解散
    /// </summary>
    private void OnDismiss()
    {
        // Chooses between exit and disband. In free status, server chair 0 always disbands.
        // Another chair that has not played (status and played flag both 0) is told to cancel
        // ready when ready outside round 1, and otherwise exits. Anyone who has played disbands.
        if (m_GameData.GameStatus == 0)
        {
            // meChairID 0 skips the ready check entirely.
            if (m_GameData.meChairID == 0)
            {
                SocketManage.Instance.SendCmd(SocketCode.GameServer, 404, 56);//解散
            }
            else
            {
                // Exit is offered only when both flags are 0. For example, status 1 or played 1
                // sends disband.
                if (m_PlayerStatu == 0 && m_HavePlayed == 0)
                {
                    Debug.LogWarning("--3--");
                    // In round 1 a ready player can exit without cancelling first.
                    if (Global.UserStatu == CmdGlobal.US_READY && BaoFangManager.m_CurRound != 1)
                    {
                        UIManage.Instance.ShowAlert(string.Empty, "退出请取消准备");
                    }
                    else
                    {
                        SocketManage.Instance.SendCmd(SocketCode.GameServer, 202, 103);//退出
                    }
                }
                else {
                    Debug.LogWarning("--4--");
                    SocketManage.Instance.SendCmd(SocketCode.GameServer, 404, 56);//解散
                }
            }
           
        }
        else
        {
            // During a game the same split applies, but the ready check ignores the round number.
            if (m_PlayerStatu == 0 && m_HavePlayed == 0)
            {
                // A ready player who has not played sees the alert and no command is sent.
                if (Global.UserStatu == CmdGlobal.US_READY)
                {
                    UIManage.Instance.ShowAlert(string.Empty, "退出请取消准备");
                }
                else
                {
                    SocketManage.Instance.SendCmd(SocketCode.GameServer, 202, 103);//退出
                }

            }
            else
            {
                Debug.LogWarning("--6--");
                SocketManage.Instance.SendCmd(SocketCode.GameServer, 404, 56);//解散
            }
        }

    }

    /// <summary>
    /// 准备按钮点击
    /// </summary>
    /// <param name="go">游戏对象</param>
    private void BtnReadyCliek(GameObject go)
    {
        // Plays the click sound and sends the ready event. In free status it also re-sends the
        // ready message locally, which this view handles by resetting the table through
        // OnGameReady.
        SoundManager.Instance.PlayButtonSound();
        MessageEvent.Instance.SendMessage("Game_Event_User_Ready", null);
        // The status is read through Game.Instance, not the cached m_GameData.
        if (Game.Instance.GetGameData().GameStatus == 0)
        {
            MessageEvent.Instance.SendMessage("Game_Event_Game_Ready", false);
        }
    }

    /// <summary>
    /// Plays the click sound and posts the cancel-ready event.
    /// </summary>
    private void BtnCancelReadyClick(GameObject go){
        SoundManager.Instance.PlayButtonSound();
        MessageEvent.Instance.SendMessage("Game_Event_Cancel_User_Ready",null);
    }

    /// <summary>
    /// 总结算面板
    /// </summary>
    /// <param name="go"></param>
    private void BtnAllRoundEndOnClick(GameObject go)
    {
        //显示总结算面板
        GameObject panel = UIManage.Instance.ShowPrefabs("Prefabs/UI/BaoFang/sdzAllGameEndView");
        // allRoundEnd is set by the All_Rounds_Panel case, which is also the only place that shows
        // this button.
        panel.GetComponent<sdzAllGameEndView>().SetSdzAllEnd(allRoundEnd);
    }

    /// <summary>
     /// 开始游戏按钮点击
     /// </summary>
     /// <param name="go">游戏对象</param>
    private void BtnStartClick(GameObject go)
    {
        // Plays the click sound and posts the start event. The start button itself is hidden by
        // the deal and start handlers.
        SoundManager.Instance.PlayButtonSound();
        MessageEvent.Instance.SendMessage("Game_Event_User_Start", null);
    }

    /// <summary>
    /// 牌数计数面板
    /// </summary>
    /// <param name="go"></param>
    private void BtnCardCountPanelClick(GameObject go)
    {
        // Clicking anywhere on the count panel closes it.
        m_CardCountPanel.SetActive(false);
    }

    /// <summary>
    /// 牌数计数
    /// </summary>
    /// <param name="go"></param>
    private void BtnCardCountClick(GameObject go)
    {
        // Opens the card-count panel; clicking the panel closes it again.
        m_CardCountPanel.SetActive(true);
    }

    /// <summary>
    /// 分享按钮
    /// </summary>
    /// <param name="btn"></param>
    private void BtnShareClick(GameObject btn)
    {
        // Builds the room invite and passes it to the platform share call. With no room id set
        // nothing is shared.
        SoundManager.Instance.PlayButtonSound();

        // OnDestroy sets the room id to 0, so a stale table view cannot share a closed room.
        if (BaoFangManager.m_RoomID == 0)
        {
            return;
        }


        string str = string.Empty;
        int userCount = GetSitUserCount();
        if (userCount > 0 && userCount < 4)
        {
            str = userCount + "缺" + (3 - userCount);
        }
        string imgUrl = "http://www.cardshare.example/357/sdrindex.html";
        string Title = "来这玩花牌 房号" + BaoFangManager.m_RoomID + " (点击即可进入房间)";

        string DescLi = "【耍刁子】 ";
        int round = 3;
        // The stored All_Round preference always replaces the default of 3, and PlayerPrefs.GetInt
        // returns 0 when the key is unset.
        round = PlayerPrefs.GetInt("All_Round");
        DescLi += "【" + round + "局】";
        // A value of 2 for either GameInfoPanel rule adds its tag to the description, and any
        // other value leaves it out.
        if (GameInfoPanelManager.Instance.m_DelRed == 2)
            DescLi += " 【去红牌 】 ";
        if (GameInfoPanelManager.Instance.m_MultHuUsers == 2)
            DescLi += "【一炮多响 】 ";
        DescLi += "速度来战";
        Debug.LogWarning("分享的des:" + DescLi);

        // The room id is passed both in the title and as its own argument.
        Wechat.Share(imgUrl, Title, DescLi, BaoFangManager.m_RoomID.ToString(), true);
    }

    /// <summary>
    /// Counts seated players as the non-null players over all of the table's chairs. If the table
    /// is not found, the count is 0.
    /// </summary>
    private int GetSitUserCount()
    {
        int userNum = 0;
        //判断凑房间
        GameTable table = RoomManager.Instance.GetTable(m_GameData.meTableID);
        // RoomManager may have no table for this id, and the method then returns 0.
        if (table == null)
        {
            return 0;
        }
        // Chairs run from 0 to ChairCount-1, and every non-null player counts once.
        for (int i = 0; i < table.ChairCount; i++)
        {
            int num = GameLogic.GetPlayerNum((ushort)i);
            //有人坐下
            GamePlayer player = table.GetPlayer(i);
            // Only a non-null player counts, whatever that player's state.
            if (player != null)
            {
                userNum++;
            }
        }
        return userNum;
    }

    /// <summary>
    /// 出牌按钮
    /// </summary>
    /// <param name="btn"></param>
    private void BtnOutCardOnClick(GameObject btn)
    {
        //此处去改变当前玩家的出牌状态
        SoundManager.Instance.PlayButtonSound();
        // The scale is reset first so ScaleFrom always animates from half size back to normal,
        // even on quick repeated clicks.
        btn.transform.localScale = Vector3.one;
        iTween.ScaleFrom(btn, new Vector3(0.5f, 0.5f, 0.5f), 0.8f);
        // The click is broadcast to every child under the hand groups' parent. Any exception is
        // swallowed and nothing is logged.
        try
        {
            //给每个卡片组进行广播
            m_CardGroups[0].transform.parent.BroadcastMessage("OnBtnOutCardClick");
        }
        catch
        {

        }

    }


    /// <summary>
    /// 取消托管
    /// </summary>
    /// <param name="btn"></param>
    private void BtnCancelTrusteeOnClick(GameObject btn)
    {
        // Asks the server to end trustee; the button itself is updated later by the trustee
        // message.
        SocketManage.Instance.SendCmd(SocketCode.GameServer, 400, 11);
    }
    #region 声音处理
    /// <summary>
    /// Looks up a gender by server chair for voice paths. A missing table player or an out-of-range
    /// chair is logged and falls back to FEMALE.
    /// </summary>
    private GameGender GetPlayerGender(int svrChair)
    {
        // A chair of 65535 takes the catch path, which logs and returns FEMALE.
        try
        {
            return (GameGender)m_GameData.TablePlayers[svrChair].cbGender;
        }
        catch (System.Exception ex)
        {
            // The catch writes to the log file and does not rethrow, so sounds still play with the
            // fallback voice.
            Log4netHelper.GetLogger().WriteLog("GetPlayerGender:" + ex.Message);
            return GameGender.FEMALE;
        }
    }

    /// <summary>
    /// 播放事件声音
    /// </summary>
    /// <param name="gender"></param>
    /// <param name="ev"></param>
    private void PlayEventSound(GameGender gender, string ev)
    {
        // Builds "Table/" plus a gender folder plus the event name. For example, MALE with "hu"
        // gives "Table/Boy/hu". A gender other than male or female adds no folder.
        string path = "Table/";
        switch (gender)
        {
            case GameGender.MALE:
                path += "Boy/";
                break;
            case GameGender.FEMALE:
                path += "Girl/";
                break;
            default:
                break;
        }
        // The event name is appended as it is, so it must match an existing sound asset.
        path += ev;
        SoundManager.Instance.PlaySound(path);
    }

    /// <summary>
    /// 播放出牌声音
    /// </summary>
    /// <param name="gender"></param>
    /// <param name="index"></param>
    private void PlayCardSound(GameGender gender, byte index)
    {
        // Builds "Card/" plus a gender folder plus the card index. For example, FEMALE with index
        // 5 gives "Card/Girl/5".
        string path = "Card/";
        switch (gender)
        {
            case GameGender.MALE:
                path += "Boy/";
                break;
            case GameGender.FEMALE:
                path += "Girl/";
                break;
            default:
                break;
        }
        // The numeric index itself becomes the asset name, so every index needs a matching sound.
        path += index.ToString();
        SoundManager.Instance.PlaySound(path);
    }

    /// <summary>
    /// 播放操作声音
    /// </summary>
    /// <param name="gender"></param>
    /// <param name="op"></param>
    private void PlayOperateSound(GameGender gender, int op,bool isGanTa)
    {
        // Builds the operate voice path. Gan-ta always uses "ganta". Otherwise each matching code
        // appends its name, with different names for FLS. For example, FLS MALE dui gives
        // "Table/Boy/flsdui".
        string path = "Table/";
        switch (gender)
        {
            case GameGender.MALE:
                path += "Boy/";
                break;
            case GameGender.FEMALE:
                path += "Girl/";
                break;
            default:
                break;
        }

        // Gan-ta overrides the operate code entirely.
        if (isGanTa)
        {
            path += "ganta";
        } 
        else
        {
            // A code that matches none of these, such as a pass, leaves the path ending in the
            // gender folder.
            if (op == GameLogic.WIK_DUI)
            {
                path += Global.CurGameType != GameType.FLS ? "dui" : "flsdui";
            }
            if (op == GameLogic.WIK_SAN_ZHAO)
            {
                path += Global.CurGameType != GameType.FLS ? "zhao" : "mao" ;
            }
            if (op == GameLogic.WIK_SI_ZHAO)
            {
                path += "kaifan";
            }
            if (op == GameLogic.WIK_CHI)
            {
                path += "chi";
            }
            // Both cang codes share one sound, "tong" outside FLS and "mao" in FLS.
            if (op == GameLogic.WIK_SI_CANG ||
                op == GameLogic.WIK_WU_CANG)
            {
                path += Global.CurGameType != GameType.FLS ? "tong" : "mao";
            }
        }

        // The path is played exactly as built, so an incomplete path is passed to SoundManager as
        // it is.
        SoundManager.Instance.PlaySound(path);
    }

    /// <summary>
    /// 播放出牌声音
    /// </summary>
    /// <param name="gender"></param>
    /// <param name="CardVale"></param>
    private void PlayFLSCardSound(GameGender gender, byte CardVale)
    {
        // FLS card sounds live under "Card/FLS/" plus a gender folder. For example, MALE with
        // value 12 gives "Card/FLS/Boy/12".
        string path = "Card/FLS/";
        switch (gender)
        {
            case GameGender.MALE:
                path += "Boy/";
                break;
            case GameGender.FEMALE:
                path += "Girl/";
                break;
            default:
                break;
        }
        // The card value, not the index, names the asset.
        path += CardVale;
        SoundManager.Instance.PlaySound(path);
    }

    /// <summary>
    /// 拼接操作声音路径
    /// </summary>
    /// <param name="gender"></param>
    /// <param name="OperateString"></param>
    private void PlayFLSOperateSound(GameGender gender, string OperateString)
    {
        string path = "Card/FLS/";
        switch (gender)
        {
            case GameGender.MALE:
                path += "Boy/";
                break;
            case GameGender.FEMALE:
                path += "Girl/";
                break;
            default:
                break;
        }
        path += OperateString;
    }
    #endregion

    #region 动画处理
    /// <summary>
    /// 播放出牌动画
    /// </summary>
    /// <param name="chair">哪个椅子</param>
    /// <param name="card">卡牌</param>
    private void PlayOutCardAnim(int chair, GameObject card)
    {
        GameObject parent = m_OperateAnimLocation[chair].gameObject;
        card.transform.localPosition = parent.transform.position;
        iTween.MoveTo(card, iTween.Hash("", m_OutCardLocations[chair].transform.localPosition, "time", 1f));
    }

    /// <summary>
    /// 播放操作动画
    /// </summary>
    /// <param name="chair">哪个椅子</param>
    /// <param name="opCode">操作码</param>
    private void PlayOperatedAnim(int chair, int opCode, bool isGanTa=false)
    {
        // A pass shows no icon.
        if (opCode == GameLogic.WIK_NULL)
        {
            return;
        }

        // Icons are placed at the seat's operate-anim location, so chair must be a view seat.
        GameObject parent = m_OperateAnimLocation[chair].gameObject;

        // The shared CommonSprite prefab is configured before it is copied. Because the settings
        // are made on the loaded prefab, a code matching none of the cases reuses the last icon
        // name set.
        GameObject tmp = Resources.Load<GameObject>("Prefabs/UI/Common/CommonSprite");
        UIAtlas Atla = Resources.Load<UIAtlas>("Prefabs/Atlas/SDR");
        UISprite sprite = tmp.GetComponent<UISprite>();
        // The atlas is set on every call so the prefab always uses the SDR atlas.
        sprite.atlas = Atla;
        if (isGanTa)
        {
            sprite.spriteName = "op_icon_ganta";
        }
        else
        {
            if (opCode == GameLogic.WIK_DUI)
            {
                sprite.spriteName = "op_icon_dui";
            }
            if (opCode == GameLogic.FWIK_CHI && Global.CurGameType == GameType.FLS)
            {
                sprite.spriteName = "op_icon_chi";
            }
            if (opCode == GameLogic.FWIK_SUNMAO && Global.CurGameType == GameType.FLS)
            {
                sprite.spriteName = "op_icon_kaimao";
            }
            if (opCode == GameLogic.WIK_SAN_ZHAO)
            {
                sprite.spriteName = Global.CurGameType == GameType.FLS ? "op_icon_kaimao" : "op_icon_zhao";
            }
            if (opCode == GameLogic.WIK_SI_ZHAO)
            {
                sprite.spriteName = "op_icon_kaifang";
            }
            if (opCode == GameLogic.WIK_SI_CANG)
            {
                sprite.spriteName = Global.CurGameType == GameType.FLS ? "op_icon_kaimao" : "op_icon_sicang"; 
            }

            if (opCode == GameLogic.WIK_WU_CANG)
            {
                sprite.spriteName = "op_icon_wucang";
            }
        }

        // The copy is added under the seat location after the sprite is configured, so it carries
        // the chosen icon.
        tmp = NGUITools.AddChild(parent, tmp);
        // The icon grows to 3x over one second. HideAnim then receives the copy through
        // oncompleteparams and destroys it.
        Hashtable ht = iTween.Hash("scale", new Vector3(3.0f, 3.0f, 3.0f), "islocal", true, "time", 1f, "oncomplete", "HideAnim", "oncompletetarget", this.gameObject, "oncompleteparams", tmp);
        iTween.ScaleTo(tmp, ht);
    }

    /// <summary>
    /// iTween completion callback found by name on this.gameObject. It destroys the animated icon
    /// passed as its parameter.
    /// </summary>
    public void HideAnim(GameObject go)
    {
        NGUITools.Destroy(go);
    }
    #endregion
    #region 静态接口
    /// <summary>
    /// 查找用户操作区域牌的数量
    /// </summary>
    /// <param name="Chair"></param>
    /// <returns></returns>
    public static int FindUserOperateCardCount(int Chair)
    {
        // Counts the meld items of a player. With a Game instance it counts children of the
        // operate area at the player's view seat. Otherwise BackGameManager's view picks UIGrid0
        // or UIGrid1, and any other view uses UIGrid2.
        if (Game.Instance != null)
        {
            // The chair is treated as a server chair and mapped to a view seat.
            int svrChair = GameLogic.GetPlayerNum((ushort)Chair);
            // The view seat is used as the child index of the OperateAreas object, so child order
            // must match seat order.
            GameObject item = GameObject.Find("OperateAreas").transform.GetChild(svrChair).gameObject;
            return item.transform.childCount;
        }
        else
        {
            // This branch runs only when Game.Instance is null.
            int view = BackGameManager.Instance.getUserChair(Chair);
            Transform tran = null;
            if (view == 0)
            {
                tran = GameObject.Find("UIGrid0").transform;
            }
            else if (view == 1)
            {
                tran = GameObject.Find("UIGrid1").transform;
            }
            else
            {
                tran = GameObject.Find("UIGrid2").transform;
            }
            return tran.childCount;
        }
    }
    #endregion

    #region 自动整理牌

    private void SortHandCard()
    {

        // Takes the last card of CardGroup_9 and moves it into the first of groups 1-8 holding a
        // card of the same value, or of a value 16 or 32 away within the 16-value blocks. For
        // example, value 5 matches 5, 21 or 37.
        GameObject last = GameObject.Find("CardGroup_9");
        if (last == null)
        {
            return;
        }


        GameObject targetGO = null;
        int value = 0;


        // The loop leaves targetGO and value set from the last child, so only the newest card is
        // placed.
        if (last.transform.childCount > 0)
        {

            for (int i = 0; i < last.transform.childCount; i++)
            {
                targetGO = last.transform.GetChild(i).gameObject;
                value = targetGO.GetComponent<Card>().Value;
            }
        }
        // An empty last group logs a warning and stops.
        if (targetGO == null)
        {
            Debug.LogWarning("最后一区没有pai");
            return;
        }

        // Groups 1 to 8 are searched in order. The break ends only the inner loop for that group.
        for (int i = 1; i < 9; i++)
        {
            string pai = "CardGroup_";

            pai += i;
            CardGroupView LasrCardView = GameObject.Find("CardGroup_9").GetComponent<CardGroupView>();


            GameObject mGameObject = GameObject.Find(pai);
            for (int j = 0; j < mGameObject.transform.childCount; j++)
            {
                GameObject go = mGameObject.transform.GetChild(j).gameObject;
                // Below 16 the card matches its own value and the values 16 and 32 higher.
                if (value < 16)
                {
                    if (go.GetComponent<Card>().Value == value || go.GetComponent<Card>().Value == value + 16 || go.GetComponent<Card>().Value == value + 32)
                    {
                        CardGroupView MyCardView = GameObject.Find(pai).GetComponent<CardGroupView>();
                        MyCardView.AddCard(targetGO, true);
                        LasrCardView.RemoveCard(targetGO, false, false);
                        LasrCardView.Arrange(false);//竖直行整理
                        break;
                    }
                }
                else if (value > 32)
                {
                    // Above 32 it matches its own value and the values 16 and 32 lower.
                    if (go.GetComponent<Card>().Value == value || go.GetComponent<Card>().Value == value - 16 || go.GetComponent<Card>().Value == value - 32)
                    {
                        CardGroupView MyCardView = GameObject.Find(pai).GetComponent<CardGroupView>();
                        MyCardView.AddCard(targetGO, true);
                        LasrCardView.RemoveCard(targetGO, false, false);
                        LasrCardView.Arrange(false);//竖直行整理
                        break;
                    }
                }
                else
                {
                    // From 16 to 32 it matches its own value and the values 16 lower and higher.
                    if (go.GetComponent<Card>().Value == value || go.GetComponent<Card>().Value == value - 16 || go.GetComponent<Card>().Value == value + 16)
                    {
                        CardGroupView MyCardView = GameObject.Find(pai).GetComponent<CardGroupView>();
                        MyCardView.AddCard(targetGO, true);
                        LasrCardView.RemoveCard(targetGO, false, false);
                        LasrCardView.Arrange(false);//竖直行整理
                        break;
                    }
                }
            }
        }
    }

    private void HuaPaiSortHandCard()
    {

        // Takes the last card of CardGroup_9 and moves it into the first group 1-8 (only 1-4 for
        // SDRSDZ) that holds a partner from the value-specific lists. The first match stops the
        // search, and a value with no list stays in group 9. SDRSDZ then fills empty groups 1-4
        // from group 9.
        GameObject last = GameObject.Find("CardGroup_9");
        if (last == null)
        {
            return;
        }


        GameObject targetGO = null;
        int value = 0;


        if (last.transform.childCount > 0)
        {

            for (int i = 0; i < last.transform.childCount; i++)
            {
                targetGO = last.transform.GetChild(i).gameObject;
                value = targetGO.GetComponent<Card>().Value;
            }
        }
        if (targetGO == null)
        {
            Debug.LogWarning("最后一区没有pai");
            return;
        }
        // Set on the first move so both loops stop and the card moves only once.
        bool tagFound = false;
        // Groups 1 to 8 are searched in order, and the lowest group holding a partner wins.
        for (int i = 1; i < 9; i++)
        {
            if (Global.CurGameType == GameType.SDRSDZ)
            {
                // For SDRSDZ, groups 5 to 8 are skipped.
                if (i > 4 && i != 9)
                {
                    continue;
                }
            }
            string pai = "CardGroup_";

            pai += i;
            CardGroupView LasrCardView = GameObject.Find("CardGroup_9").GetComponent<CardGroupView>();


            GameObject mGameObject = GameObject.Find(pai);
            for (int j = 0; j < mGameObject.transform.childCount; j++)
            {
                GameObject go = mGameObject.transform.GetChild(j).gameObject;
                // Each branch below checks the target's value against a fixed partner list. A
                // value covered by an earlier branch never reaches a later branch that also lists
                // it.
                byte goValue = go.GetComponent<Card>().Value;


                // Branches are tested top to bottom, and the first one whose value list contains
                // the card decides the partners.
                if (value == 33 || value == 34)
                {
                    if (goValue == 33 || goValue == 34 || goValue == 1 || goValue == 17)
                    {
                        Debug.LogWarning("找到可以组成句子的父类1：" + pai);
                        CommonSortCard(pai, targetGO, LasrCardView);
                        tagFound = true;
                        break;
                    }
                }
                else if (value == 35 || value == 36 || value == 37)
                {
                    if (goValue == 35 || goValue == 36 || goValue == 37)
                    {
                        Debug.LogWarning("找到可以组成句子的父类2：" + pai);
                        CommonSortCard(pai, targetGO, LasrCardView);
                        tagFound = true;
                        break;
                    }
                }
                else if (value == 39 || value == 40 || value == 3 || value == 19)
                {
                    if (goValue == 39 || goValue == 40 || goValue == 3 || goValue == 19)
                    {
                        Debug.LogWarning("找到可以组成句子的父类3：" + pai);
                        CommonSortCard(pai, targetGO, LasrCardView);
                        tagFound = true;
                        break;
                    }
                }
                else if (value == 41 || value == 42 || value == 43)
                {
                    if (goValue == 41 || goValue == 42 || goValue == 43)
                    {
                        Debug.LogWarning("找到可以组成句子的父类4：" + pai);
                        CommonSortCard(pai, targetGO, LasrCardView);
                        tagFound = true;
                        break;
                    }
                }
                else if (value == 38)
                {
                    if (goValue == 7 || goValue == 23 || goValue == 10)
                    {
                        Debug.LogWarning("找到可以组成句子的父类5：" + pai);
                        CommonSortCard(pai, targetGO, LasrCardView);
                        tagFound = true;
                        break;
                    }
                }
                else if (value == 44)
                {
                    if (goValue == 8 || goValue == 9 || goValue == 25)
                    {
                        Debug.LogWarning("找到可以组成句子的父类6：" + pai);
                        CommonSortCard(pai, targetGO, LasrCardView);
                        tagFound = true;
                        break;
                    }
                }
                else if (value == 1 || value == 17)
                {
                    if (goValue == value || goValue == 33 || goValue == 34 || goValue == 2 || goValue == 3)
                    {
                        Debug.LogWarning("找到可以组成句子的父类7：" + pai);
                        CommonSortCard(pai, targetGO, LasrCardView);
                        tagFound = true;
                        break;
                    }
                }
                else if (value == 3 || value == 19)
                {
                    if (goValue == value || goValue == 2 || goValue == 4 || goValue == 5 || goValue == 21 || goValue == 1 || goValue == 17)
                    {
                        Debug.LogWarning("找到可以组成句子的父类8：" + pai);
                        CommonSortCard(pai, targetGO, LasrCardView);
                        tagFound = true;
                        break;
                    }
                }
                else if (value == 5 || value == 21)
                {
                    if (goValue == value || goValue == 6 || goValue == 4 || goValue == 3 || goValue == 19)
                    {
                        Debug.LogWarning("找到可以组成句子的父类9：" + pai);
                        CommonSortCard(pai, targetGO, LasrCardView);
                        tagFound = true;
                        break;
                    }
                }
                else if (value == 7 || value == 23)
                {
                    if (goValue == value || goValue == 10 || goValue == 38)
                    {
                        Debug.LogWarning("找到可以组成句子的父类10：" + pai);
                        CommonSortCard(pai, targetGO, LasrCardView);
                        tagFound = true;
                        break;
                    }
                }
                else if (value == 9 || value == 25)
                {
                    if (goValue == value || goValue == 8 || goValue == 44)
                    {
                        Debug.LogWarning("找到可以组成句子的父类11：" + pai);
                        CommonSortCard(pai, targetGO, LasrCardView);
                        tagFound = true;
                        break;
                    }
                }
            }

            if (tagFound) { break; }
        }

        // For SDRSDZ, each empty group among 1-4 takes the first remaining card of group 9. The
        // pass repeats as many times as group 9 had cards, but moves stop once no group is empty
        // or group 9 is empty.
        if (Global.CurGameType == GameType.SDRSDZ)
        {
            GameObject card = GameObject.Find("CardGroup_9");
            CardGroupView card_9 = card.GetComponent<CardGroupView>();
            // The count is taken before any move, so it caps how many passes run.
            int card9ChildCount = card.transform.childCount;
            if (card != null && card9ChildCount > 0)
            {
                // The first pass already fills every empty group, so the later passes change
                // nothing.
                for (int i = 0; i < card9ChildCount; i++)
                {
                    if (card.transform.childCount > 0)
                    {
                        // Group names are built for groups 1 to 4 only, and a group not found is
                        // skipped.
                        for (int j = 1; j <= 4; j++)
                        {
                            string name = "CardGroup_" + (j);
                            GameObject go = GameObject.Find(name);
                            if (go != null && go.transform.childCount == 0 && card.transform.childCount > 0)
                            {
                                CommonSortCard(name, card.transform.GetChild(0).gameObject, card_9);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves one card into the named group, removes it from the source group and lays the source
    /// out again. The card goes through AddCard(…, true), unlike the other moves, which pass false.
    /// </summary>
    void CommonSortCard(string groupname, GameObject Parent, CardGroupView View)
    {
        CardGroupView LasrCardView = GameObject.Find(groupname).GetComponent<CardGroupView>();
        LasrCardView.AddCard(Parent, true);
        View.RemoveCard(Parent, false, false);
        View.Arrange(false);
    }

    #endregion

    /// <summary>
    /// Clamps negative counts to 0 before showing them, the same as OnCardDecr.
    /// </summary>
    private void OnCardCount(int count)
    {
        if (count <= 0)
        {
            count = 0;
        }
        lb_CardCount.text = count.ToString();
    }

    /// <summary>
    /// Waits for the deal animation, then redraws the local hand, sets the prompt and optional
    /// operate tip, and opens the first actor's choices. Cang comes first, gan-ta ends the
    /// coroutine early, and hu comes last.
    /// </summary>
    private IEnumerator ShowHandCard(byte[] HandCard, string des, string QingTongQingCang = "", byte cbFirstCurrentAction = 0, ushort wFirstCurrentUser = 0, byte cbChiHuCard = 0)
    {
        // The delay follows the player count: more than 6 players wait 3.9s, 4 to 6 wait 2.7s, and
        // fewer wait 1.7s.
        float time = 1.7f;
        if (Global.CurUserCount > 6)
        {
            time = 3.9f;
        }
        else if (Global.CurUserCount >= 4)
        {
            time = 2.7f;
        }

        // Cards are drawn only after the wait, so the hand does not appear while the deal
        // animation plays.
        yield return new WaitForSeconds(time);
        // The local groups are emptied right before drawing. The hand always uses the non-FLS
        // layout here.
        ClearHandCards();
        DrawPlayerHandCards(HandCard);
        Tooltip = des;
        // An empty string skips the operate tip. The start-cang path passes an empty string.
        if (QingTongQingCang != string.Empty)
        {
            OperateTipLabel = QingTongQingCang;
        }

        // Choices open only for this client as first actor with a non-null mask.
        if (cbFirstCurrentAction != GameLogic.WIK_NULL && m_GameData.meChairID == wFirstCurrentUser)
        {
            if ((cbFirstCurrentAction & GameLogic.WIK_SI_CANG) != 0 || (cbFirstCurrentAction & GameLogic.WIK_WU_CANG) != 0)
            {
                GameObject panel = ShowOperatePanel();
                OnGameOperateCang(panel, cbFirstCurrentAction);

                // Gan-ta groups are analysed after the cang options are added, and share the same
                // panel.
                List<CmdHuapai.CMD_WeaveItem> items = m_GameData.AnalyzeGanTa();
                if (items != null && items.Count > 0)
                {
                    //只可能存在一组扛塌操作
                    ShowGanTaOpearteCardGroup(items, panel);
                    // The early exit skips the hu option below when a gan-ta exists.
                    yield break;
                }
            }
            if ((cbFirstCurrentAction & GameLogic.WIK_CHI_HU) != 0)
            {
                // The low seven bits are kept, matching the other paths that store ActionMask.
                m_GameData.ActionMask = (byte)(cbFirstCurrentAction & 0x7F);
                GameObject panel = ShowOperatePanel();
                int cardHuaCount = m_GameData.GetHuaCardCount(cbChiHuCard);
                panel.GetComponent<OperatePanelView>().SetOperateCardGroup(GameLogic.WIK_CHI_HU, cbChiHuCard, cardHuaCount);
            }
        }
    }


    /// <summary>
    /// 发牌动画
    /// </summary>
    /// <param name="chair"></param>
    void SendCardAnim(int chair)
    {
        // Plays the deal animation toward one seat. The server chair is mapped to a view slot, and
        // a fixed start position is chosen for each slot from 0 to 7.
        Vector3 vec = Vector3.zero;
        // The receiving chair is converted to a view slot before the position is chosen.
        int view = GameLogic.GetPlayerChair((ushort)chair);
        GameObject go = (GameObject)Resources.Load("Prefabs/UI/Game/SDZ/SendCard");
        go = NGUITools.AddChild(SendCardContain, go);
        // The slots are checked separately, and a slot outside 0-7 keeps Vector3.zero.
        if (view == 7)
        {
            vec = new Vector3(-1031, -620, 0);

        }
        if (view == 6)
        {
            vec = new Vector3(-1031, -124, 0);

        }
        if (view == 5)
        {
            vec = new Vector3(-697, 265, 0);

        }
        if (view == 4)
        {
            vec = new Vector3(-44, 285, 0);

        }
        if (view == 3)
        {
            vec = new Vector3(675, 285, 0);

        }
        if (view == 2)
        {

            vec = new Vector3(1078, -122, 0);
        }
        if (view == 1)
        {
            vec = new Vector3(1078, -603, 0);

        }
        if (view == 0)
        {

            vec = new Vector3(462, -738, 0);
        }

        // The animation component receives only the start vector, and the SendCard object is added
        // under SendCardContain each time.
        go.GetComponent<SendCardAnim>().StartAnim(vec);
    }
}
