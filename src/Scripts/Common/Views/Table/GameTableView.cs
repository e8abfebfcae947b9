/*
 * Drives the card-table screen for three rule families chosen by Global.CurGameType: FLS, SDRSBG,
 * and the rest, which use CmdHuapai commands. Awake registers the m_Messages names with
 * MessageEvent, and Execute routes each message to a handler that casts the body to the command
 * class of the current game. The handlers rebuild the local hand in the named CardGroup_N objects
 * and fill the per-seat out-card and operate areas. They open OperatePanel or HuOperatePanel when
 * the server offers the local chair an action. State shared between handlers lives in
 * DataManager's GameData (GameStatus, ActionMask, ActionCard, PlayerWareaItem, meChairID) and in
 * this view's BackUser, FLS_Cur_SendCard and Chi/Dui/Cang lists, which feed the FLS end panel.
 * Server chairs are mapped to screen positions with GameLogic.GetPlayerNum before any area array
 * is indexed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using log4net;

/// <summary>
/// 游戏房间页面
/// </summary>
public class GameTableView : MonoBehaviour, DFICommand
{
    [SerializeField]
    private GameObject m_BtnMenu;           //菜单按钮
    [SerializeField]
    private GameObject m_MenuPanel;         //菜单面板
    [SerializeField]
    private GameObject m_BtnMenuExit;       //菜单退出按钮
    /// <summary>
    /// Hand-card groups. Element 0 is where both hand-drawing methods create every new card before
    /// moving it elsewhere, and its parent is the root for the selection and out-card broadcasts.
    /// Loops that take played or claimed cards out of the hand walk these groups in array order, so
    /// the first group holding a match gives up the card.
    /// </summary>
    [SerializeField]
    private GameObject[] m_CardGroups;      //10个牌区域
    [SerializeField]
    private GameObject m_BtnReady;          //准备按钮
    [SerializeField]
    private GameObject m_BtnOutCard;        //出牌按钮
    [SerializeField]
    private GameObject m_BtnShare;          //分享按钮
    [SerializeField]
    private GameObject m_BtnDismiss;        //解散按钮
    [SerializeField]
    private GameObject m_SetDismiss;        //解散按钮
    [SerializeField]
    private GameObject m_TableBtnGroup;      //准备按钮组
    /// <summary>
    /// Indexed by screen position from GameLogic.GetPlayerNum, not by server chair. Each child is
    /// an OutCard instance, and the last child is the most recently played card; OutCardAreaAddCard
    /// and OutCardAreaRemoceCard both rely on that ordering.
    /// </summary>
    [SerializeField]
    private GameObject[] m_OutCardAreas;    //出牌区域
    /// <summary>
    /// Per screen position. A freshly played card is placed here at 1.5 scale and stays enlarged
    /// until the next animated play shrinks it back and repositions its grid.
    /// </summary>
    [SerializeField]
    private GameObject[] m_OutCardLocations;    //出牌播放动画的位置
    /// <summary>
    /// UIGrid per screen position holding OperateAreaCards instances. InitWareaCards empties these
    /// grids together with GameData.PlayerWareaItem, so the visible weaves and the per-chair
    /// dictionary start each round in step.
    /// </summary>
    [SerializeField]
    private UIGrid[] m_OperateCardAreas;    //操作牌区域
    [SerializeField]
    private Transform[] m_OutCardOrigin;    //发牌出牌动画开始位置
    /// <summary>
    /// Anchors for the temporary operation icon that PlayOperatedAnim spawns, indexed by screen
    /// position.
    /// </summary>
    [SerializeField]
    private Transform[] m_OperateAnimLocation;   //操作动画展示的位置
    [SerializeField]
    private UISprite ui_TableLogo;   //游戏类型
    [SerializeField]
    private UILabel ui_Tooltip;
    /// <summary>
    /// Its parent object is shown or hidden as a unit by the round-data and game-end handlers;
    /// OnCardDecr writes the text and never shows a value below 0.
    /// </summary>
    [SerializeField]
    private UILabel lb_CardCount;   //剩下可摸的扑克数量
    [SerializeField]
    private GameObject ui_TableBG;//桌子背景
    /// <summary>
    /// Last card value sent to the local player in FLS, written by the send-card and send-cang-card
    /// messages. The cang and shunmao notify handlers later show it in the hu panel, so those
    /// prompts depend on a send message having arrived first.
    /// </summary>
    private byte FLS_Cur_SendCard;
    /// <summary>
    /// Set when the round data reports FLS rule type 2 or 3. The game-end branch of Execute then
    /// resets GameStatus to 0 and hides the card counter.
    /// </summary>
    private bool m_isFanJing = false;
    /// <summary>
    /// Server chair of the banker, written on each start-cang and start-play message.
    /// OnGameCangResult compares it with the current and local chairs to decide who is told to play
    /// first.
    /// </summary>
    private int m_BackUser;
    [SerializeField]
    private GameObject ui_OperateTip;
    [SerializeField]
    private UILabel ui_OperateTipLabel;
    /// <summary>
    /// Keeps the FLS start-cang command received while the stored FLSGameType string is 当阳翻精.
    /// </summary>
    private CmdFls.CMD_S_GameStartCang flsCmd;
    /// <summary>
    /// 庄家玩家
    /// </summary>
    public int BackUser
    {
        get { return m_BackUser; }
        set { m_BackUser = value; }
    }
    /// <summary>
    /// 提示语
    /// </summary>
    public string Tooltip
    {
        get { return ui_Tooltip.text; }
        set
        {
            // Stopping the running tween and resetting the scale first means a new prompt never
            // inherits a half-finished 3x zoom from the previous text.
            iTween.Stop(ui_Tooltip.gameObject);
            ui_Tooltip.transform.localScale = Vector3.one;
            ui_Tooltip.text = value;
            // Only these three prompts, which ask the local player to act, get the zoom; every
            // other text stays at scale 1.
            if (value.Equals("请操作") || value.Equals("请藏牌") || value.Equals("请出牌"))
            {
                // iTween delivers oncomplete by calling InitTooltip by name on this gameObject, so
                // the private method must keep that exact name. It snaps the label back to scale 1
                // after the 2-second zoom.
                iTween.ScaleTo(ui_Tooltip.gameObject,
                    iTween.Hash(
                        "islocal", true,
                    "scale", new Vector3(3.0f, 3.0f, 3.0f),
                    "time", 2.0f,
                    "oncomplete", "InitTooltip",
                    "oncompletetarget", gameObject));
            }
        }
    }
    private void InitTooltip()
    {
        ui_Tooltip.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Each assignment is a self-hiding flash: the banner is activated, given the text and zoomed
    /// to 3x over 2 seconds. iTween then calls HideOperateTip by name, which deactivates the banner
    /// again.
    /// </summary>
    public string OperateTipLabel
    {
        get { return ui_OperateTipLabel.text; }
        set
        {
            ui_OperateTip.SetActive(true);
            iTween.Stop(ui_Tooltip.gameObject);
            ui_OperateTip.transform.localScale = Vector3.one;
            ui_OperateTipLabel.text = value;
            iTween.ScaleTo(ui_OperateTip.gameObject, iTween.Hash("islocal", true, "scale", new Vector3(3.0f, 3.0f, 3.0f), "time", 2.0f, "oncomplete", "HideOperateTip", "oncompletetarget", gameObject));
        }
    }

    private void HideOperateTip()
    {
        ui_OperateTip.SetActive(false);
    }
    /// <summary>
    /// Shared game state from DataManager. It must be assigned in Awake before InitWareaCards runs,
    /// because InitWareaCards writes its PlayerWareaItem array.
    /// </summary>
    private GameData m_GameData;
    private UserData m_UserData;

    /// <summary>
    /// 动态信息方法
    /// </summary>
    private string[] m_Messages = new string[]{
				"Game_User_Status",                     //  用户状态
				"Game_Event_Game_Status",               //  游戏状态
                "Game_Event_Game_Scene",                //  游戏场景
				"Game_Event_Game_Start_Play",           //  游戏开始
                "Game_Event_Game_Start_Cang",           //  游戏开始藏牌
				"Game_Event_Game_Out_Card",             //  游戏出牌
				"Game_Event_CardGroup_Remove_Card",     //  游戏移除牌
				"Game_Event_Game_Send_Card",            //  游戏发牌
				"Game_Event_Game_Operate_Notify",       //  游戏操作提示
                "Game_Event_Game_Operate_Cang",         //  游戏操作藏牌
                "Game_Event_Game_Operate_Result",       //  游戏操作结果
				"Game_Event_Game_User_Card",            //  游戏玩家牌列表
				"Game_Event_Game_Cang_Result",          //  藏牌结果
				"Game_Event_Game_Ready",                //  游戏准备开始
				"Game_Event_Game_End",                  //  游戏结束
				"Game_Event_OnClick_Dissmision",        //  点击发起解散请求
                "Game_Event_Tips",                      //  提示观察者选择出牌
                "MDM_GF_GAME_SUB_S_CANG_NOTIFY",        //  游戏操作提示
                "MDM_GF_GAME_SUB_S_SHUNMAO_NOTIFY",        //  游戏操作提示
                "MDM_GF_GAME_SUB_S_GAME_STARTCANG",         //  游戏操作提示
                "MDM_GF_GAME_SUB_S_SHARE_SERVER_ID",        //  游戏规则服务器回复ID
                "Game_Event_Game_Card_Decr",                //  当服务器发送牌数-1到游戏中，界面响应减去牌
                "Game_Event_Game_Send_Cang_Card",           //  子服务器发送暗毛牌值到游戏界面
                "Game_Event_GameEnd_Show_Panel",            //  游戏结束界面显示
                "Game_Event_NewGold_Anim_Call_Back",        //  新的精牌界面回调
                "MDM_GF_GAME_SUB_S_GAME_START_FANJING",     //  当阳趴翻精开始游戏
                "Game_Event_Game_ReSet_HandCard",           //  重置客户端的手牌（用于翻精牌的情况）
                "Game_Event_Game_Check_Data", //当阳趴中途玩家断线重连而来的玩家校验该玩家牌的正确性
                "Game_Event_User_Select_Card",              //凤凰剩边 选中牌      
                "Game_Event_Change_Current_Action_User",    //凤凰剩遍 玩家出牌
                "MDM_GF_GAME_SUB_S_ROUND_DATA",             //当前总局游戏数据
                "Game_Event_On_HaiDiHu_Notify",             //海底胡回调
                "Game_Event_Game_Hu_Result_Notify",          //>胡牌结果回调
    };

    #region Monobehavio API
    // 初始化
    void Awake()
    {
        // GameData is fetched before anything else because InitWareaCards below rebuilds
        // GameData.PlayerWareaItem.
        m_GameData = DataManager.Instance.GameData;
        m_UserData = DataManager.Instance.UserData;
        // The same array is removed again in OnDestroy. A name added to m_Messages therefore also
        // needs a matching case in Execute to have any effect.
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
        // Clears any operate-area children left in the scene and creates one empty weave
        // dictionary per seat before any message can add weaves.
        InitWareaCards();
    }

    // 设置成员属性
    void Start()
    {
        // UIInit instantiates the GameInfoPanel and requests round info; BindEvent then wires the
        // buttons, so no button handler exists before Start has run.
        UIInit();
        BindEvent();

        // On channel 1 the share button is hidden while Global.ServerContral is below
        // Define.ClientContral; in every other case it keeps its scene state.
        if (Define.ChannelID == 1 && Global.ServerContral < Define.ClientContral)
        {
            m_BtnShare.SetActive(false);
        }
        // Applies the background texture chosen in PlayerPrefs.
        SetTableBG();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {

    }

    // 脚本销毁
    void OnDestroy()
    {
        // Unregisters the names registered in Awake. BaoFangManager.m_RoomID is reset to 0, which
        // BtnShareClick treats as "no room to share".
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
        BaoFangManager.m_RoomID = 0;
    }

    /// <summary>
    /// 接收动态消息
    /// </summary>
    /// <param name="message">官发命令</param>
    public void Execute(Message message)
    {
        // Routes by message name. The body's type depends on both the name and Global.CurGameType,
        // so each handler casts to the current game's command class; a body of another type makes
        // the direct cast throw InvalidCastException.
        switch (message.Name)
        {
            case "Game_User_Status":            //  用户状态
                OnUserStatus((CMD_GR_UserStatus)message.Body);
                break;
            case "Game_Event_Game_Scene":       //  游戏场景
                OnGameScene(message.Body);
                break;
            case "Game_Event_Game_Start_Play":           //  游戏开始游玩
                OnGameStartPlay(message.Body);
                break;
            case "Game_Event_Game_Start_Cang":           //  游戏开始藏牌
                #region 游戏开始藏牌
                // SBG start-cang: the hu item is copied field by field into a
                // CmdHuapai.CMD_HuCardItem so the shared hu-panel code can cast it to that type.
                // cbLZReplace is not part of the copy and is passed as a separate argument.
                if (Global.CurGameType == GameType.SDRSBG)
                {
                    CmdHuapaiSBG.CMD_S_GameStartCang c = (CmdHuapaiSBG.CMD_S_GameStartCang)message.Body;
                    CmdHuapai.CMD_HuCardItem huCardItem = new CmdHuapai.CMD_HuCardItem()
                    {
                        cbCenterCard = c.HuCardItem.cbCenterCard,
                        cbGoldCard = c.HuCardItem.cbGoldCard,
                        cbHuaCardCount = c.HuCardItem.cbHuaCardCount,
                        cbHuPoint = c.HuCardItem.cbHuPoint,
                        cbHuScore = c.HuCardItem.cbHuScore,
                        cbWeaveKind = c.HuCardItem.cbWeaveKind,
                        cbYaKou = c.HuCardItem.cbYaKou,
                    };
                    BackUser = c.wBankerUser;
                    OnGameStartCang(c.cbCardData, c.cbFirstCurrentAction, c.wFirstCurrentUser, huCardItem, c.HuCardItem.cbLZReplace);
                }
                else if (Global.CurGameType == GameType.FLS)
                {
                    //当阳趴精牌翻出来的时候
                    string flsType = PlayerPrefs.GetString("FLSGameType");
                    // Both branches make the same calls in the same order; the 当阳翻精 branch also
                    // keeps the command in flsCmd. Any other stored FLSGameType string takes the
                    // second branch.
                    if (flsType.Equals("当阳翻精"))
                    {

                        CmdFls.CMD_S_GameStartCang c = (CmdFls.CMD_S_GameStartCang)message.Body;
                        flsCmd = c;
                        OnGameStartCang(c.cbCardData, c.cbCurrentAction, c.wCurrentUser, c.HuCardItem);
                        BackUser = c.wBankerUser;
                    }
                    else
                    {
                        CmdFls.CMD_S_GameStartCang c = (CmdFls.CMD_S_GameStartCang)message.Body;
                        OnGameStartCang(c.cbCardData, c.cbCurrentAction, c.wCurrentUser, c.HuCardItem);
                        BackUser = c.wBankerUser;
                    }
                }
                else
                {
                    CmdHuapai.CMD_S_GameStartCang c = (CmdHuapai.CMD_S_GameStartCang)message.Body;
                    OnGameStartCang(c.cbCardData, c.cbFirstCurrentAction, c.wFirstCurrentUser, c.HuCardItem);
                    BackUser = c.wBankerUser;
                }
                #endregion
                break;
            case "Game_Event_Game_End":

                // isHaveGameEnd is raised before the coroutine starts. The coroutine pauses 1.7
                // seconds before showing the end panel, so the FLS fan-jing reset below runs
                // first.
                DataManager.Instance.isHaveGameEnd = true;
                StartCoroutine(OnGameEnd((ArrayList)message.Body));
                // For FLS under the fan-jing rule types, the status goes back to 0 (ready) and the
                // remaining-card counter is hidden, in the same frame the end message arrives.
                if (Global.CurGameType == GameType.FLS && m_isFanJing == true)
                {
                    m_GameData.GameStatus = 0;
                    lb_CardCount.transform.parent.gameObject.SetActive(false);
                }
                break;
            case "Game_Event_Game_Ready":               //  游戏准备
                OnGameReady();
                break;
            case "Game_Event_Game_Out_Card":            //  游戏出牌
                OnGameOutCard((CmdHuapai.CMD_S_OutCard)message.Body);
                break;
            case "Game_Event_Game_Send_Card":           //  游戏发牌
                OnGameSendCard(message.Body);
                break;
            case "Game_Event_Game_Cang_Result":         //  藏牌
                OnGameCangResult(message.Body);
                break;
            case "Game_Event_Game_Operate_Notify":      //  游戏操作通知
                OnGameOperateNotify(message.Body);
                break;
            //子服务器发送藏牌操作通知
            case "MDM_GF_GAME_SUB_S_CANG_NOTIFY":
                #region 庄家藏牌通知
                // Cang and shunmao notifies arrive as raw bytes and are parsed here with Init,
                // unlike most events, whose body is already a command object.
                CmdFls.CMD_S_CangNotify cangNotifyCmd = new CmdFls.CMD_S_CangNotify();
                cangNotifyCmd.Init((byte[])message.Body);
                OnGameCangOperateNotify(cangNotifyCmd);
                #endregion
                break;

            // 顺毛操作通知
            case "MDM_GF_GAME_SUB_S_SHUNMAO_NOTIFY":
                #region
                CmdFls.CMD_S_ShunMaoNotify shunMaoNotifyCmd = new CmdFls.CMD_S_ShunMaoNotify();
                shunMaoNotifyCmd.Init((byte[])message.Body);
                OnGameShunMaoOperateNotify(shunMaoNotifyCmd);
                #endregion
                break;

            case "Game_Event_Game_Operate_Cang":        //  游戏藏牌操作
                // The body is the action mask as a byte. ShowOperatePanel reuses an open
                // OperatePanel, so these cang options are added to whatever panel is already
                // showing.
                OnGameOperateCang(ShowOperatePanel(), (byte)message.Body);
                break;
            case "Game_Event_Game_Operate_Result":      //  游戏操作结果
                OnGameOperateResult((ArrayList)message.Body);
                break;
            case "Game_Event_Game_User_Card":           //  游戏玩家牌
                OnGameUserCard((CmdHuapai.CMD_S_UserCard)message.Body);
                break;
            case "Game_Event_Tips":                     //  游戏玩家协作提示
                OnEvnetTips((string)message.Body);
                break;
            case "Game_Event_OnClick_Dissmision":
                OnDismiss();
                break;
            case "Game_Event_CardGroup_Remove_Card":    //  移除卡片组的牌
                break;
            // Parses the all-rounds-end command and clears GameData.UseStatusExit; none of the
            // parsed fields are read here.
            case "MDM_GF_GAME_SUB_S_ALL_GAME_ROUNDS_END":   //  宝房游戏结束
                CmdBaofang.CMD_S_AllGameRoundsEnd end = new CmdBaofang.CMD_S_AllGameRoundsEnd();
                end.Init((byte[])message.Body);
                m_GameData.UseStatusExit = false;
                break;
            case "MDM_GF_GAME_SUB_S_SHARE_SERVER_ID":
                {
                    #region 分享ID服务器回复
                    CmdBaofang.CMD_S_ShareServerID data = new CmdBaofang.CMD_S_ShareServerID();
                    data.Init((byte[])message.Body);
                    string shareServerID = data.dwShareServerID.ToString();
                    // Takes the 5th and 6th decimal digits of the share server ID as a two-digit
                    // number. For example, ID 1234567 gives "56", and 56 % 8 = 0 leaves the logo
                    // unchanged. An ID with fewer than six digits makes the string indexer throw
                    // IndexOutOfRangeException.
                    int type = int.Parse(shareServerID[4].ToString() + shareServerID[5].ToString());
                    // Remainders 1 to 3 pick the logo sprite and store the GameName that
                    // BtnShareClick later reads from PlayerPrefs; other remainders keep the
                    // current sprite and name.
                    switch (type % 8)
                    {
                        case 0://花牌645
                            break;
                        case 1://三精
                            ui_TableLogo.spriteName = "table_logo_3a";
                            PlayerPrefs.SetString("GameName", "三精");
                            break;
                        case 2://五精
                            ui_TableLogo.spriteName = "table_logo_5a";
                            PlayerPrefs.SetString("GameName", "五精");
                            break;
                        case 3://双别扛
                            ui_TableLogo.spriteName = "table_logo_sbg";
                            PlayerPrefs.SetString("GameName", "双别杠");
                            break;
                        default:
                            break;
                    }
                    // The logo becomes fully visible whatever the remainder was.
                    ui_TableLogo.alpha = 1;
                    #endregion
                }
                break;
            case "Game_Event_Game_Status":
                OnGameStatus((int)message.Body);
                break;
            case "Game_Event_Game_Card_Decr":       //  当服务器发送牌数-1到游戏中，界面响应减去牌
                OnCardDecr((int)message.Body);
                break;
            case "Game_Event_Game_Send_Cang_Card":  //  子服务器发送暗毛牌值到游戏界面
                {
                    // Only FLS uses this message. The card is kept so a later cang or shunmao hu
                    // prompt can show it.
                    if (Global.CurGameType == GameType.FLS)
                    {
                        CmdFls.CMD_S_SendCangCard data = (CmdFls.CMD_S_SendCangCard)message.Body;
                        FLS_Cur_SendCard = data.cbCardData;
                    }
                }
                break;
            case "MDM_GF_GAME_SUB_S_GAME_START_FANJING"://当阳趴翻精牌进来

                // A fan-jing start in FLS hides the ready and table button group, as the other
                // start paths do.
                m_TableBtnGroup.SetActive(false);
                break;

            case "Game_Event_Game_ReSet_HandCard":          //收到重置自己手牌消息
                #region 重置客户端手牌
                // Hand groups receive ClearHandCardGroup through BroadcastMessage on the
                // CardGroups object. If that object can't be found, the clear is skipped and the
                // redraw below still runs on top of the remaining cards.
                GameObject cardgroups = GameObject.Find("CardGroups");

                // 移除客户端手牌
                if (null != cardgroups)
                {
                    cardgroups.BroadcastMessage("ClearHandCardGroup");
                }
                // The hand is redrawn from GameData.UserCards, so that list must already hold the
                // reset hand when this message arrives.
                Debug.LogWarning("DrawFLSPlayerHandCards");
                // 重绘手牌
                DrawFLSPlayerHandCards(m_GameData.UserCards.ToArray());
                #endregion
                break;

            case "Game_Event_Game_Check_Data"://当阳趴中途玩家断线重连而来的玩家校验该玩家牌的正确性
                #region
                // The server's verdict is applied by OnCheckDataResult, which rebuilds the areas
                // it flags.
                CmdFls.CMD_S_CheckData checkDataCmd = (CmdFls.CMD_S_CheckData)message.Body;
                OnCheckDataResult(checkDataCmd);
                #endregion
                break;

            case "Game_Event_User_Select_Card"://当选中手牌的时候
                #region
                // The out-card button appears only while the local chair is the current action
                // user and Global.IsBtnOutCard is set. After a play, OnUserOutCard sets the action
                // user to 65535, which stops later selections from showing it again. Exceptions
                // thrown by the broadcast receivers are swallowed.
                if (Game.Instance.CurrentActionUser == m_GameData.meChairID && Global.IsBtnOutCard == true)//自己可出牌。
                {
                    m_BtnOutCard.SetActive(true);
                    try
                    {
                        m_CardGroups[0].transform.parent.BroadcastMessage("OnSelectCard", (GameObject)message.Body);
                    }
                    catch (Exception)
                    {
                    }
                }
                #endregion
                break;

            case "Game_Event_Change_Current_Action_User":
                #region
                // When the turn passes to another chair, the out-card button is hidden and the
                // hand groups are told to drop their selection highlight.
                if (Game.Instance.CurrentActionUser != m_GameData.meChairID)//不属于自己出牌的时候
                {
                    m_BtnOutCard.SetActive(false);
                    try
                    {
                        m_CardGroups[0].transform.parent.BroadcastMessage("HideSelectCard");
                    }
                    catch (Exception)
                    {
                    }
                }
                #endregion
                break;

            case "MDM_GF_GAME_SUB_S_ROUND_DATA"://游戏局数据

                // For FLS rule types 2 and 3, the counter is shown only if the status is already
                // 101 or 102 (cang or play) and m_isFanJing is set. Other FLS rules and all other
                // games show the counter at once.
                CmdBaofang.CMD_S_InviteRoundData roundData = new CmdBaofang.CMD_S_InviteRoundData();
                roundData.Init((byte[])message.Body);

                if (Global.CurGameType != GameType.FLS)
                {
                    lb_CardCount.transform.parent.gameObject.SetActive(true);
                }
                else
                {
                    if (roundData.RuleType == 2 || roundData.RuleType == 3)
                    {
                        m_isFanJing = true;
                        if (m_GameData.GameStatus == 101 || m_GameData.GameStatus == 102)
                        {
                            lb_CardCount.transform.parent.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        lb_CardCount.transform.parent.gameObject.SetActive(true);
                    }
                }
                break;
            case "Game_Event_On_HaiDiHu_Notify":            //海底胡回调
                CmdHuapai.CMD_S_HaiDiCard haidiCard = (CmdHuapai.CMD_S_HaiDiCard)message.Body;
                OnHaiDiHuNotify(haidiCard);
                break;
            case "Game_Event_Game_Hu_Result_Notify":        //胡牌结果回调
                CmdFls.CMD_S_HuReusltNotify huResultNotify = (CmdFls.CMD_S_HuReusltNotify)message.Body;
                OnHuResultNotify(huResultNotify);
                break;
            default:
                break;
        }


    }
    #endregion

    #region 接收消息处理
    private void OnUserStatus(CMD_GR_UserStatus status)
    {
        // Only status 3 is acted on, and only to hide the ready button when the chair is the local
        // one; statuses 0, 1 and others are ignored.
        switch (status.cbUserStatus)
        {
            case 3:
                OnUserReady(status.wChairID);
                break;
            case 0: break;
            case 1: break;
            default: break;
        }
    }
    private void OnUserReady(int chair)
    {
        if (m_GameData.meChairID == chair)
        {
            m_BtnReady.SetActive(false);
        }
    }
    /// <summary>
    /// 游戏开始时发牌
    /// </summary>
    /// <param name="data"></param>
    private void OnGameStart(byte[] data)
    {

    }
    /// <summary>
    /// 发牌动画
    /// </summary>
    void OnSendCard()
    {
    }
    /// <summary>
    /// 游戏结束
    /// </summary>
    /// <param name="data">信息</param>
    private IEnumerator OnGameEnd(ArrayList data)
    {
        // Both operate panels are closed before the 1.7-second pause, so no choice panel stays
        // open behind the end view.
        HideOperatePanel();
        HideHuOperatePanel();
        yield return new WaitForSeconds(1.7f);
        if (Global.CurGameType == GameType.FLS)
        {
            // data holds the end command at index 0, a uint at 1 and the TablePlayer array at 2.
            // The FLS view also receives this round's chi, dui and cang lists and the hand groups.
            GameObject panel = ShowFLSGameEndPanel();
            panel.GetComponent<FLSGameEndView>().SetGameEndInfo(data[0], (uint)data[1], ChiList, DuiList, CangList,m_CardGroups, (TablePlayer[])data[2]);

        }
        else
        {
            GameObject panel = ShowGameEndPanel();
            panel.GetComponent<HuaPaiGameEndView>().SetGameEndInfo(data[0], (uint)data[1], (TablePlayer[])data[2]);

        }
        // Winner and provider come from the end command of the current game type, so data[0] must
        // be that type or the cast throws.
        ushort winner = 0;
        ushort provider = 0;
        if (Global.CurGameType == GameType.SDRSBG)
        {
            CmdHuapaiSBG.CMD_S_GameEnd g = (CmdHuapaiSBG.CMD_S_GameEnd)data[0];
            winner = g.wWinner;
            provider = g.wProvideUser;
        }
        else if (Global.CurGameType == GameType.FLS)
        {
            CmdFls.CMD_S_GameEnd g = (CmdFls.CMD_S_GameEnd)data[0];
            winner = g.wWinner;
            provider = g.wProvideUser;
        }
        else
        {
            CmdHuapai.CMD_S_GameEnd g = (CmdHuapai.CMD_S_GameEnd)data[0];
            winner = g.wWinner;
            provider = g.wProvideUser;
        }

        // Winner equal to provider (and not 65535), e.g. both 1, plays zimo in the winner's voice.
        // Both 65535 plays huangpai in the local player's voice. A real winner different from the
        // provider plays hu. SDRSDZ games play none of these.
        if (Global.CurGameType != GameType.SDRSDZ)
        {
            if (winner == provider && winner != 65535)
            {
                PlayEventSound(GetPlayerGender(winner), "zimo");
            }
            if (winner == 65535 && provider == 65535)
            {
                PlayEventSound(GetPlayerGender(m_GameData.meChairID), "huangpai");
            }
            if (winner != provider && winner != 65535)
            {
                PlayEventSound(GetPlayerGender(winner), "hu");
            }
        }
    }

    /// <summary>
    /// 重置游戏
    /// </summary>
    private void OnGameReady()
    {
        #region 移除扑克
        // Destroys every played card on the table. InitWareaCards then empties the operate areas
        // and recreates the per-seat weave dictionaries.
        foreach (var item in m_OutCardAreas)
        {
            GameObject[] cards = Utils.GetChildsGameObject(item.transform);
            foreach (var card in cards)
            {
                NGUITools.Destroy(card);
            }
        }
        InitWareaCards();
        foreach (var item in m_OperateCardAreas)
        {
            GameObject[] cards = Utils.GetChildsGameObject(item.transform);
            foreach (var card in cards)
            {
                NGUITools.Destroy(card);
            }
        }



        // The FLS claim lists are cleared so the next end panel sees only that round's chi, dui
        // and cang cards.
        ChiList.Clear();
        DuiList.Clear();
        CangList.Clear();
        #endregion
    }
    /// <summary>
    /// 游戏准备按钮点击
    /// </summary>
    private void OnReadyClick()
    {
        MessageEvent.Instance.SendMessage("Game_Event_Ready_Click", null);
    }

    /// <summary>
    /// 游戏退出按钮点击
    /// </summary>
    private void OnExitClick()
    {
    }

    /// <summary>
    /// 游戏换桌按钮点击
    /// </summary>
    private void OnChangeTableClick()
    {
    }
    /// <summary>
    /// 当前游戏状态 0.准备 ，101.藏牌 ，102.游玩
    /// </summary>
    /// <param name="data"></param>
    private void OnGameScene(object data)
    {
        // Branches on the status already stored in GameData, not on the body. The body must match
        // that status and game type: 103 carries CmdFls.CMD_S_StatusFanJing, 101 a cang status and
        // 102 a play status.
        switch (m_GameData.GameStatus)
        {
            case 0:
                m_TableBtnGroup.SetActive(true);
                MessageEvent.Instance.SendMessage("Game_Event_Game_Ready", false);
                break;
            case 103:
                m_TableBtnGroup.SetActive(false);
                CmdFls.CMD_S_StatusFanJing g = (CmdFls.CMD_S_StatusFanJing)data;

                // The fan-jing list is banker, current user and fan-jing card, in that order, for
                // the receiver of Game_Event_Game_Start_Fanjing.
                ArrayList list = new ArrayList();
                list.Add(g.wBankerUser);
                list.Add(g.wCurrentUser);
                list.Add(g.cbFanJingCard);
                GameInfoPanelManager.FanJinCard = g.cbFanJingCard;
                    MessageEvent.Instance.SendMessage("Game_Event_Game_Start_Fanjing", list);
                
                break;
            case 101:
                if (Global.CurGameType == GameType.SDRSBG)
                {
                    CmdHuapaiSBG.CMD_S_StatusCang a = (CmdHuapaiSBG.CMD_S_StatusCang)data;
                    CmdHuapai.CMD_HuCardItem huCardItem = new CmdHuapai.CMD_HuCardItem()
                    {
                        cbCenterCard = a.HuCardItem.cbCenterCard,
                        cbGoldCard = a.HuCardItem.cbGoldCard,
                        cbHuaCardCount = a.HuCardItem.cbHuaCardCount,
                        cbHuPoint = a.HuCardItem.cbHuPoint,
                        cbHuScore = a.HuCardItem.cbHuScore,
                        cbWeaveKind = a.HuCardItem.cbWeaveKind,
                        cbYaKou = a.HuCardItem.cbYaKou,
                    };
                    OnSceneCang(a.cbCardData, a.cbFirstCurrentAction, a.wFirstCurrentUser, huCardItem, a.HuCardItem.cbLZReplace);
                }
                else if (Global.CurGameType == GameType.FLS)
                {
                    //当阳碰
                    CmdFls.CMD_S_StatusCang a = (CmdFls.CMD_S_StatusCang)data;
                    UnityEngine.Debug.LogWarning("-----翻的精牌1：" + a.HuCardItem.cbGoldCard);
                    // Only a non-zero gold card is stored in PlayerPrefs and GameInfoPanelManager
                    // and announced for the gold-card animation.
                    if (a.HuCardItem.cbGoldCard != 0)
                    {
                        GameInfoPanelManager.FanJinCard = a.HuCardItem.cbGoldCard;
                        PlayerPrefs.SetInt("GoldCard", a.HuCardItem.cbGoldCard);
                            MessageEvent.Instance.SendMessage("Game_Event_NewGold_Anim_Call_Back", a.HuCardItem.cbGoldCard);
                    }

                    // Rebuilds the hand from per-index counts: indices 0–7 map to value i+1, 8–15
                    // to i+9, and 16–23 to i+17. For example, index 0 gives 1, index 8 gives 17
                    // and index 16 gives 33. The hand then takes the first cbUserCardCount entries
                    // for the local chair; if the counts add up to fewer cards, the copy loop
                    // throws.
                    byte[] cards = new byte[a.cbUserCardCount[m_GameData.meChairID]];
                    List<byte> cardlist = new List<byte>();
                    for (int i = 0; i < 24; i++)
                    {
                        if (a.cbCardIndex[i] != 0)
                        {
                            for (int j = 0; j < a.cbCardIndex[i]; ++j)
                            {
                                byte value = 0;
                                if (i <= 7)
                                {
                                    value = (byte)(i + 1);
                                }
                                else if (i >= 16)
                                {
                                    value = (byte)(i + 17);
                                }
                                else
                                {
                                    value = (byte)(i + 9);
                                }
                                cardlist.Add(value);
                            }
                        }
                    }
                    for (int i = 0; i < cards.Length; i++)
                    {
                        cards[i] = cardlist[i];
                    }
                    // Operate areas are emptied before RecoverWeave so a reconnect does not stack
                    // restored weaves on top of old ones.
                    InitWareaCards();
                    RecoverWeave(a.WeaveItemArray, a.cbWeaveItemCount);
                    OnSceneCang(cards, a.cbCurrentAction, a.wCurrentUser, a.HuCardItem);

                    //当阳趴翻精牌中途进来的玩家
                    MessageEvent.Instance.SendMessage("Game_Event_New_Gold_Gold_Card", a.HuCardItem.cbGoldCard);


                    //游戏局结束后重新进入房间显示翻精阶段的次数
                    ArrayList paramList = new ArrayList();
                    // The hu-count update receives the tiao mao count first and its card second.
                    paramList.Add(a.cbTiaoMaoCount);
                    paramList.Add(a.cbTiaoMaoCard);
                    MessageEvent.Instance.SendMessage("Game_Event_Status_UpData_Hu_Count", paramList);

                }
                else
                {
                    CmdHuapai.CMD_S_StatusCang a = (CmdHuapai.CMD_S_StatusCang)data;
                    OnSceneCang(a.cbCardData, a.cbFirstCurrentAction, a.wFirstCurrentUser, a.HuCardItem);
                }
                break;
            case 102:
                {
                    Dictionary<int, int> huacardCount = m_GameData.GetHuaCardCount(null);
                    if (Global.CurGameType == GameType.SDRSBG)
                    {
                        CmdHuapaiSBG.CMD_S_StatusPlay a = (CmdHuapaiSBG.CMD_S_StatusPlay)data;
                        // SBG weave centres are converted with SwitchValue2Index because
                        // RecoverWeave hands cbCenterCard to WareaItemAdd as the card index; the
                        // other fields are copied unchanged.
                        CmdHuapai.CMD_WeaveItem[] WeaveItemArray = new CmdHuapai.CMD_WeaveItem[a.WeaveItemArray.Length];
                        for (int i = 0; i < a.WeaveItemArray.Length; i++)
                        {
                            WeaveItemArray[i] = new CmdHuapai.CMD_WeaveItem()
                            {
                                cbCenterCard = GameLogic.SwitchValue2Index(a.WeaveItemArray[i].cbCenterCard),
                                cbHuaCardCount = a.WeaveItemArray[i].cbHuaCardCount,
                                cbPublicCard = a.WeaveItemArray[i].cbPublicCard,
                                cbWeaveKind = a.WeaveItemArray[i].cbWeaveKind,
                                wProvideUser = a.WeaveItemArray[i].wProvideUser,
                            };
                        }
                        CmdHuapai.CMD_HuCardItem huCardItem = new CmdHuapai.CMD_HuCardItem()
                        {
                            cbCenterCard = a.HuCardItem.cbCenterCard,
                            cbGoldCard = a.HuCardItem.cbGoldCard,
                            cbHuaCardCount = a.HuCardItem.cbHuaCardCount,
                            cbHuPoint = a.HuCardItem.cbHuPoint,
                            cbHuScore = a.HuCardItem.cbHuScore,
                            cbWeaveKind = a.HuCardItem.cbWeaveKind,
                            cbYaKou = a.HuCardItem.cbYaKou,
                        };
                        // SBG passes both cbLReplace and the hu item's cbLZReplace. The second is
                        // the one OnScenePlay gives to the non-FLS hu panel.
                        OnScenePlay(a.wCurrentUser, a.cbCardData, a.cbDiscardCount, a.cbDiscardCard, a.cbWeaveCount, WeaveItemArray, a.cbOutCardData,
    a.wOutCardUser, a.cbActionMask, a.cbActionCard, huCardItem, a.cbLReplace, a.HuCardItem.cbLZReplace, bisShowGiveUp: true);
                    }
                    else if (Global.CurGameType == GameType.FLS)
                    {
                        CmdFls.CMD_S_StatusPlay a = (CmdFls.CMD_S_StatusPlay)data;
                        // The FLS play status sends index counts, and HandCardIndex2Value expands
                        // them into a value array sized by the local chair's card count.
                        byte[] cards = GameLogic.HandCardIndex2Value(a.cbCardIndex, a.cbUserCardCount[m_GameData.meChairID]);
                        UnityEngine.Debug.LogWarning("-----翻的精牌：" + a.HuCardItem.cbGoldCard);
                        if (a.HuCardItem.cbGoldCard != 0)
                        {
                            GameInfoPanelManager.FanJinCard = a.HuCardItem.cbGoldCard;
                            PlayerPrefs.SetInt("GoldCard", a.HuCardItem.cbGoldCard);
                                      
                             MessageEvent.Instance.SendMessage("Game_Event_NewGold_Anim_Call_Back", a.HuCardItem.cbGoldCard); 
                        }
                        ArrayList paramList = new ArrayList();
                        paramList.Add(a.cbTiaoMaoCount);
                        paramList.Add(a.cbTianMaoCard);
                        MessageEvent.Instance.SendMessage("Game_Event_Status_UpData_Hu_Count", paramList);

                        //当阳趴翻精牌中途进来的玩家
                        MessageEvent.Instance.SendMessage("Game_Event_New_Gold_Gold_Card", a.HuCardItem.cbGoldCard);
                        // FLS passes the server's bShowGiveUpHu flag, while the other games always
                        // pass true.
                        OnScenePlay(a.wCurrentUser, cards, a.cbDiscardCount, a.cbDiscardCard, a.cbWeaveCount,
    a.WeaveItemArray, a.cbOutCardData, a.wOutCardUser, a.cbActionMask, a.cbActionCard, a.HuCardItem, bisShowGiveUp: a.bShowGiveUpHu);
                    }
                    else
                    {
                        CmdHuapai.CMD_S_StatusPlay a = (CmdHuapai.CMD_S_StatusPlay)data;

                        OnScenePlay(a.wCurrentUser, a.cbCardData, a.cbDiscardCount, a.cbDiscardCard, a.cbWeaveCount, a.WeaveItemArray, a.cbOutCardData,
a.wOutCardUser, a.cbActionMask, a.cbActionCard, a.HuCardItem, bisShowGiveUp: true);
                    }
                }
                break;
            default: break;
        }
    }
    private void OnSceneCang(byte[] cbCardData, byte cbFirstCurrentAction, ushort wFirstCurrentUser, object huCardItem, byte[] cbLReplace = null)
    {
        // Unlike OnScenePlay, this does not call InitWareaCards; the FLS caller empties the
        // operate areas itself before restoring weaves.
        UnityEngine.Debug.LogWarning("OnSceneCang 藏牌场景 cbFirstCurrentAction = " + cbFirstCurrentAction);
        SortCard(ref cbCardData);
        ClearHandCards();
        if (Global.CurGameType == GameType.FLS)
        {
            DrawFLSPlayerHandCards(cbCardData);
        }
        else
        {
            DrawPlayerHandCards(cbCardData);
        }
        m_TableBtnGroup.SetActive(false);
        // A prompt opens only when an action exists and it belongs to the local chair. Hu takes
        // priority over si or wu cang choices in the same mask.
        if (cbFirstCurrentAction != GameLogic.WIK_NULL && wFirstCurrentUser == m_GameData.meChairID)
        {
            if ((cbFirstCurrentAction & GameLogic.WIK_CHI_HU) != 0)
            {
                //显示胡牌界面
                if (Global.CurGameType == GameType.FLS)
                {
                    m_GameData.ActionMask = (byte)(cbFirstCurrentAction - GameLogic.FWIK_CHIHU);
                }
                else
                {
                    // Non-FLS games clear bit 7 with & 127, so 0x85 is stored as 0x05; FLS
                    // subtracts its own hu constant instead.
                    m_GameData.ActionMask = (byte)(cbFirstCurrentAction & 127);
                }
                m_GameData.ActionCard = (byte)0;
                GameObject panel = ShowHuOperatePanel();
                if (Global.CurGameType == GameType.FLS)
                {
                    panel.GetComponent<HuOperatePanelView>().FLSSet((CmdFls.tagHuCardItem)huCardItem, cbCardData[1], false, true);
                }
                else
                {
                    panel.GetComponent<HuOperatePanelView>().Set(255, (CmdHuapai.CMD_HuCardItem)huCardItem, cbLReplace);
                }
            }
            else if ((cbFirstCurrentAction & GameLogic.WIK_SI_CANG) != 0 || (cbFirstCurrentAction & GameLogic.WIK_WU_CANG) != 0)
            {
                OnGameOperateCang(ShowOperatePanel(), cbFirstCurrentAction);
            }
        }
        // The banner is shown on every cang scene, whether or not the local chair has an action.
        OperateTipLabel = "清统清藏";
    }

    /// <summary>
    /// 游戏状态
    /// </summary>
    /// <param name="status"></param>
    private void OnGameStatus(int status)
    {
        // Only status 0 shows the ready button; other statuses leave it as it is.
        if (status == 0)
        {
            m_BtnReady.SetActive(true);
        }
    }
    /// <summary>
    /// 减少牌数量
    /// </summary>
    /// <param name="cardCount"></param>
    private void OnCardDecr(int cardCount)
    {
        // The last-cards banner flashes on every decrement at or below 6 unless Xueliu is 2. The
        // count is clamped, so -1 is displayed as 0.
        if (cardCount <= 6 && GameInfoPanelManager.Instance.Xueliu != 2)
        {
            OperateTipLabel = "最后三张海底捞";
        }
        if (cardCount <= 0)
        {
            cardCount = 0;
        }
        lb_CardCount.text = cardCount.ToString();
    }
    /// <summary>
    /// 游戏发牌
    /// </summary>
    /// <param name="data"></param>
    private void OnGameSendCard(object data)
    {
        // Pulls the mask, current user and hu item out of the game-specific command. SBG's hu item
        // is rebuilt as a CmdHuapai item, as in the start-cang handler. FLS also records the sent
        // card, the shunmao card and the give-up flag.
        byte ActionMask;
        ushort wCurrentUser;
        object HuCardItem;

        byte cbShunMaoValue = 0;
        byte[] lzReplace = null;
        byte cbCardData = 0;

        bool bisShowGiveUpHu = false;  //是否显示过手
        if (Global.CurGameType == GameType.SDRSBG)
        {
            CmdHuapaiSBG.CMD_S_SendCard g = (CmdHuapaiSBG.CMD_S_SendCard)data;
            ActionMask = g.cbActionMask;
            wCurrentUser = g.wCurrentUser;
            HuCardItem = new CmdHuapai.CMD_HuCardItem()
            {
                cbCenterCard = g.HuCardItem.cbCenterCard,
                cbGoldCard = g.HuCardItem.cbGoldCard,
                cbHuaCardCount = g.HuCardItem.cbHuaCardCount,
                cbHuPoint = g.HuCardItem.cbHuPoint,
                cbHuScore = g.HuCardItem.cbHuScore,
                cbWeaveKind = g.HuCardItem.cbWeaveKind,
                cbYaKou = g.HuCardItem.cbYaKou,
            };
            lzReplace = g.HuCardItem.cbLZReplace;


        }
        else if (Global.CurGameType == GameType.FLS)
        {


            //如果顺毛操作面板没有消除的坎毛操作通知是不会显示出来，顺毛那边判断的时候会找不到操作面板。
            if (GameObject.Find("OperatePanel") != null)
            {
                NGUITools.Destroy(GameObject.Find("OperatePanel"));
            }
            CmdFls.CMD_S_SendCard g = (CmdFls.CMD_S_SendCard)data;
            ActionMask = g.cbActionMask;
            wCurrentUser = g.wCurrentUser;
            HuCardItem = g.HuCardItem;
            cbCardData = g.cbCardData;
            cbShunMaoValue = g.cbShunMaoCardData;
            FLS_Cur_SendCard = g.cbCardData;
            bisShowGiveUpHu = g.bShowGiveUpHu;

            // Exact mask values 64 and 2 pass "hu" and "mao" to PlayFLSOperateSound with the
            // current user's gender; masks with other bit combinations pass nothing here.
            if (ActionMask == 64)
            {
                PlayFLSOperateSound(GetPlayerGender(wCurrentUser), "hu");
            }
            if (ActionMask == 2)
            {
                PlayFLSOperateSound(GetPlayerGender(wCurrentUser), "mao");
            }
        }
        else
        {
            CmdHuapai.CMD_S_SendCard g = (CmdHuapai.CMD_S_SendCard)data;
            ActionMask = g.cbActionMask;
            wCurrentUser = g.wCurrentUser;
            HuCardItem = g.HuCardItem;
        }
        // Prompts open only for the local chair with a non-null mask. A hu bit leads to the hu
        // panel; otherwise the si/wu cang and shunmao options are collected in the single
        // OperatePanel.
        if (ActionMask != GameLogic.WIK_NULL && wCurrentUser == m_GameData.meChairID)
        {
            if ((ActionMask & GameLogic.WIK_CHI_HU) != 0)
            {
                if (Global.CurGameType == GameType.FLS)
                {
                    m_GameData.ActionMask = (byte)(ActionMask - GameLogic.FWIK_CHIHU);
                    // For FLS, when the mask also carries shunmao, ActionCard becomes the shunmao
                    // card from the command; otherwise ActionCard keeps whatever value it already
                    // had.
                    if ((ActionMask & GameLogic.FWIK_SUNMAO) != 0)
                    {
                        m_GameData.ActionCard = cbShunMaoValue;
                    }
                }
                else
                {
                    m_GameData.ActionMask = (byte)(ActionMask & 127);
                }
                //显示胡牌界面
                GameObject panel = ShowHuOperatePanel();
                if (Global.CurGameType == GameType.FLS)
                {
                    panel.GetComponent<HuOperatePanelView>().FLSSet((CmdFls.tagHuCardItem)HuCardItem, cbCardData, true, bisShowGiveUpHu);
                }
                else
                {
                    panel.GetComponent<HuOperatePanelView>().Set(255, (CmdHuapai.CMD_HuCardItem)HuCardItem, lzReplace, true);
                }

            }
            else
            {
                // 显示操作界面
                if ((ActionMask & GameLogic.WIK_SI_CANG) != 0 || ((ActionMask & GameLogic.WIK_WU_CANG) != 0))
                {
                    GameObject panel = ShowOperatePanel();
                    OnGameOperateCang(panel, ActionMask);
                    // When gan-ta weaves are available, they are added as extra wu-cang options
                    // and the method returns before any tooltip is set, leaving the previous
                    // prompt on screen.
                    List<CmdHuapai.CMD_WeaveItem> listWeave = m_GameData.AnalyzeGanTa();
                    if (listWeave != null && listWeave.Count > 0)
                    {
                        ShowGanTaOpearteCardGroup(listWeave, panel);
                        return;
                    }
                }
                if ((ActionMask & GameLogic.FWIK_SUNMAO) != 0 && Global.CurGameType == GameType.FLS)
                {
                    // 显示操作界面
                    GameObject panel = ShowOperatePanel();
                    OnGameOperateShunMao(panel, ActionMask, cbShunMaoValue);
                }
            }
            Tooltip = "请操作";
        }

        if (ActionMask == GameLogic.WIK_NULL && wCurrentUser == m_GameData.meChairID)
        {
            Tooltip = "请出牌";
        }
        else
        {
            Tooltip = "请等待其他玩家操作";
        }
    }

    /// <summary>
    /// 游戏中出牌
    /// </summary>
    /// <param name="cmd">游戏命令</param>
    private void OnGameOutCard(CmdHuapai.CMD_S_OutCard cmd)
    {
        // 其他玩家打牌
        if (cmd.wOutCardUser != m_GameData.meChairID)
        {
            // Another player's card is animated into that player's out area; the local hand is not
            // touched.
            OutCardAreaAddCard(cmd.wOutCardUser, cmd.cbOutCardData, true);
            Tooltip = "请等待其他玩家操作";
        }
        else       //  自己打牌，将牌从自己的手牌中移除
        {
            // CurrentOutCard is the card object the local player chose. If its value matches the
            // server's, that exact object is removed; otherwise the first hand card with the
            // server's value is removed, searching the groups in array order. When CurrentOutCard
            // is null, the hand is left as is and only the out area gains the card.
            if (m_GameData.CurrentOutCard != null)
            {
                // 服务器返回出牌等于当前出的牌，弹回原位
                if (m_GameData.CurrentOutCard.GetComponent<Card>().Value == cmd.cbOutCardData)
                {
                    Transform parent = m_GameData.CurrentOutCard.transform.parent;
                    parent.GetComponent<CardGroupView>().RemoveCard(m_GameData.CurrentOutCard, true, true);
                }
                else   // 找到服务端返回出牌的值，弹回去
                {
                    bool isFind = false;
                    foreach (GameObject item in m_CardGroups)
                    {
                        for (int i = 0; i < item.transform.childCount; i++)
                        {
                            Transform childTransform = item.transform.GetChild(i);
                            if (childTransform != null && childTransform.GetComponent<Card>().Value == cmd.cbOutCardData)
                            {
                                item.GetComponent<CardGroupView>().RemoveCard(childTransform.gameObject, true, true);
                                isFind = true;
                                break;
                            }
                        }
                        if (isFind)
                        {
                            break;
                        }
                    }
                }
                // After a removal, the loose card in CardGroup_9 is merged into a matching group
                // using the rule set of the current game.
                if (Global.CurGameType == GameType.FLS)
                {
                    SortHandCard();
                }
                else
                {
                    HuaPaiSortHandCard();
                }

            }
            OnUserOutCard(cmd.cbOutCardData);
        }
        // FLS voices the raw card value; other games voice the card index from SwitchValue2Index.
        if (Global.CurGameType == GameType.FLS)
        {
            PlayFLSCardSound(GetPlayerGender(cmd.wOutCardUser), cmd.cbOutCardData);
        }
        if (Global.CurGameType != GameType.FLS)
        {
            PlayCardSound(GetPlayerGender(cmd.wOutCardUser), GameLogic.SwitchValue2Index(cmd.cbOutCardData));
        }
    }

    //校验客户端中的手牌数量是否真确
    /// <summary> 
    /// 比较本地与服务器的牌数量，不一致时请求校验
    /// param name="cardcount" 所有玩家的手牌数，操作区数量和掉漆牌数量
    /// </summary>  
    private void CheckUserCardValue(byte[] cardcount)
    {
        // cardcount holds three bytes per server chair starting at i*3: hand, operate and out
        // counts, in the order of the summary. It needs at least nine bytes because three chairs
        // are read.
        byte[] zero = new byte[3];
        byte[] first = new byte[3];
        byte[] second = new byte[3];


        int zeroPos = 0;
        int firstPos = 0;
        int secondPos = 0;

        // The chair whose GetPlayerNum is 0 fills zero, 1 fills first, and any other value fills
        // second. This way the local area at position i is compared with the chair shown in that
        // position.
        for (int i = 0; i < 3; i++)
        {
            int num = GameLogic.GetPlayerNum((ushort)i);
            if (num == 0)
            {
                zeroPos = i;
                for (int j = 0; j < 3; j++)
                {
                    zero[j] = cardcount[i * 3 + j];
                }
            }
            else if (num == 1)
            {
                firstPos = i;
                for (int j = 0; j < 3; j++)
                {
                    first[j] = cardcount[i * 3 + j];
                }
            }
            else
            {
                secondPos = i;
                for (int j = 0; j < 3; j++)
                {
                    second[j] = cardcount[i * 3 + j];
                }
            }
        }
        for (int i = 0; i < 3; i++)
        {
            Transform outCardArea = m_OutCardAreas[i].transform;
            Transform wareaItem = m_OperateCardAreas[i].transform;

            // Each mismatch sends its own request: type 2 when the out-area child count differs
            // from byte 2, type 1 when the operate-area count differs from byte 1. For example, 5
            // local out cards against 6 from the server sends (chair, 2, 5).
            if (i == 0)
            {
                Debug.LogWarning("0本地的掉漆扑克数量：" + outCardArea.childCount + ",服务器传的掉漆扑克数量：" + zero[2]);
                if (outCardArea.childCount != zero[2])
                {
                    SendCheckDataCmd(zeroPos, 2, outCardArea.childCount);
                }

                if (wareaItem.childCount != zero[1])
                {
                    SendCheckDataCmd(zeroPos, 1, outCardArea.childCount);
                }
            }
            if (i == 1)
            {
                Debug.LogWarning("1本地的掉漆扑克数量：" + outCardArea.childCount + ",服务器传的掉漆扑克数量：" + first[2]);
                if (outCardArea.childCount != first[2])
                {
                    SendCheckDataCmd(firstPos, 2, outCardArea.childCount);
                }
                if (wareaItem.childCount != first[1])
                {
                    SendCheckDataCmd(firstPos, 1, outCardArea.childCount);
                }
            }
            if (i == 2)
            {
                Debug.LogWarning("2本地的掉漆扑克数量：" + outCardArea.childCount + ",服务器传的掉漆扑克数量：" + second[2]);
                if (outCardArea.childCount != second[2])
                {
                    SendCheckDataCmd(secondPos, 2, outCardArea.childCount);
                }
                if (wareaItem.childCount != second[1])
                {
                    SendCheckDataCmd(secondPos, 1, outCardArea.childCount);
                }
            }

        }

    }

    private void SendCheckDataCmd(int chair, int type, int errorcount)
    {
        //错误的数量
        Debug.LogWarning("---请求校验数据chair：" + chair + ",type:" + type + ",errorcount:" + errorcount);
        // Chair, type and count are narrowed to byte, so values above 255 wrap. The request goes
        // to the game server with main and sub codes 400 and 6.
        CmdFls.CMD_C_CheckData cmd = new CmdFls.CMD_C_CheckData();
        cmd.wCheckUser = (byte)chair;//wCheckUser 需要客户端校验的玩家
        cmd.wCheckType = (byte)type; //预留，检查的类型  0:手牌 1:操作牌   2：出牌
        cmd.cbCkeckErrorCount = (byte)errorcount;
        SocketManage.Instance.SendData(SocketCode.GameServer,
                                    400,
                                    6,
                                  cmd.ToArray(), true);
    }

    private void OnCheckDataResult(CmdFls.CMD_S_CheckData cmd)
    {
        // Any other value names the chair whose area must be rebuilt from the data in this reply.
        if (cmd.wCheckUser == 65535)
        {
            return;//表示数据正确的情况
        }

        Debug.LogWarning("---wCheckUser:" + cmd.wCheckUser + ",wCheckType:" + cmd.wCheckType);
        int submituser = cmd.wCheckUser;
        // The returned chair is mapped to a screen position before its area is rebuilt. Type 1
        // rebuilds the operate cards from the weave list; type 2 rebuilds the played cards from
        // cbDisCardData without animation.
        int num = GameLogic.GetPlayerNum(cmd.wCheckUser);
        if (cmd.wCheckType == 1)
        {
            while (m_OperateCardAreas[num].transform.childCount != 0)
            {
                NGUITools.Destroy(m_OperateCardAreas[num].transform.GetChild(0));
            }
            RecoverWeave(cmd.WeaveItemArray, cmd.cbWeaveItemCount);
        }
        if (cmd.wCheckType == 2)
        {

            while (m_OutCardAreas[num].transform.childCount != 0)
            {
                NGUITools.Destroy(m_OutCardAreas[num].transform.GetChild(0));
            }

            //重新添加，更新新添加的卡牌
            for (int i = 0; i < cmd.cbDisCardCount[submituser]; i++)
            {
                Debug.LogWarning("添加掉漆扑克的列表：" + cmd.cbDisCardData[i]);
                OutCardAreaAddCard(submituser, cmd.cbDisCardData[i]);
            }
        }
    }
    /// <summary>
    /// 玩家打出自己的牌
    /// </summary>
    /// <param name="value">，打出牌值</param>
    private void OnUserOutCard(byte value)
    {
        // Setting CurrentActionUser to 65535 after the local play keeps the select-card case in
        // Execute from showing the out-card button again until a new action user is set.
        if (Game.Instance.CurrentActionUser == m_GameData.meChairID)
        {
            Tooltip = "请等待其他玩家操作";
            Game.Instance.CurrentActionUser = 65535;
        }
        OutCardAreaAddCard(m_GameData.meChairID, value, true);
    }



    /// <summary>
    /// 玩家操作操作区添加牌，碰、坎、胡等
    /// </summary>
    /// <param name="opUser">操作玩家</param>
    /// <param name="opCode">操作码</param>
    /// <param name="index">扑克序列值</param>
    /// <param name="huaCardCount">花牌</param>
    private void WareaItemAdd(ushort opUser, int opCode, byte index, int huaCardCount, bool playAnim = true)
    {
        // Areas are indexed by screen position, while GameData.PlayerWareaItem is indexed by
        // server chair. That is why opUser keys the dictionary and playerNum picks the grid.
        int playerNum = GameLogic.GetPlayerNum(opUser);
        //判断并移除掉漆扑克
        if (Global.CurGameType == GameType.FLS && opCode == GameLogic.FWIK_CANG)
        {
            // An FLS cang on an index first destroys the operate cards already showing that index
            // in this seat, so the new cang replaces them instead of sitting beside them.
            for (int i = 0; i < m_OperateCardAreas[playerNum].transform.childCount; i++)
            {
                if (m_OperateCardAreas[playerNum].transform.GetChild(i).GetComponent<OperateAreaCardsView>().Index == index)
                {
                    byte value = m_OperateCardAreas[playerNum].transform.GetChild(i).GetComponent<OperateAreaCardsView>().Value;
                    NGUITools.Destroy(m_OperateCardAreas[playerNum].transform.GetChild(i).gameObject);
                }
            }
        }
        // A new OperateAreaCards instance is made at 2.5 scale for every call, and the grid is
        // repositioned at once so it joins the row.
        GameObject card = Resources.Load<GameObject>("Prefabs/UI/Game/OperateAreaCards");
        card = NGUITools.AddChild(m_OperateCardAreas[playerNum].gameObject, card);
        card.transform.localScale = new Vector3(2.5f, 2.5f, 1.0f);
        card.GetComponent<OperateAreaCardsView>().Set(opCode, index, huaCardCount);
        m_OperateCardAreas[playerNum].repositionNow = true;
        m_OperateCardAreas[playerNum].Reposition();
        // 判断字典里是否存在牌，
        if (!m_GameData.PlayerWareaItem[opUser].ContainsKey(index))
        {
            // Only the first weave recorded for an index is stored. A later operation on the same
            // index draws a new card but leaves the dictionary entry, including its m_GameObject,
            // unchanged.
            m_GameData.PlayerWareaItem[opUser].Add(
                index,
                new WareaItem() { m_Card = index, m_OperateCode = opCode, m_GameObject = card });
        }
        // Restore paths pass playAnim false so a reconnect does not replay an icon for every
        // stored weave.
        if (playAnim)
            PlayOperatedAnim(playerNum, opCode);
    }
    /// <summary>
    /// 打出的牌
    /// </summary>
    /// <param name="svrChair">服务端座位</param>
    /// <param name="value">扑克值</param>
    private void OutCardAreaAddCard(int svrChair, byte value, bool playAnim = false)
    {
        // 打出牌
        int playerNum = GameLogic.GetPlayerNum((ushort)svrChair);
        // With animation, the newest card of every seat is first shrunk back to scale 1 and its
        // grid repositioned, so only the card being added now stands out at 1.5.
        if (playAnim)
        {
            // 上次出的牌动画结束
            foreach (var item in m_OutCardAreas)
            {
                if (item.transform.childCount <= 0)
                {
                    continue;
                }
                Transform lastOutCard = item.transform.GetChild(item.transform.childCount - 1);
                if (null != lastOutCard)
                {
                    lastOutCard.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    item.GetComponent<UIGrid>().repositionNow = true;
                    item.GetComponent<UIGrid>().Reposition();
                }
            }
        }
        GameObject card = Resources.Load<GameObject>("Prefabs/UI/Game/OutCard");
        card = NGUITools.AddChild(m_OutCardAreas[playerNum], card);
        OutCard outCard = card.GetComponent<OutCard>();
        outCard.Card.EnableTouch(false);
        outCard.Card.Value = value;
        // Depth grows with the child count plus 2, so each later card in a seat draws above the
        // earlier ones; the fourth card, for example, gets depth 6.
        outCard.Depth = m_OutCardAreas[playerNum].transform.childCount + 2;
        // 播放动画
        if (playAnim)
        {
            card.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            card.transform.position = m_OutCardLocations[playerNum].transform.position;
            iTween.MoveTo(card,
                iTween.Hash("position", m_OutCardLocations[playerNum].transform.position,
                "time", 0.05f));
        }
        else
        {
            // Without animation, the card is laid out in its grid straight away; the restore paths
            // use this.
            card.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_OutCardAreas[playerNum].GetComponent<UIGrid>().repositionNow = true;
            m_OutCardAreas[playerNum].GetComponent<UIGrid>().Reposition();
        }
    }
    /// <summary>
    /// 出牌区移除牌
    /// </summary>
    /// <param name="svrChair">服务器座位号</param>
    /// <param name="value">被移除的牌值</param>
    private void OutCardAreaRemoceCard(int svrChair, byte value)
    {
        int playerNum = GameLogic.GetPlayerNum((ushort)svrChair);
        // Only the newest card of the provider's area is checked. It is destroyed if its value
        // matches; nothing happens when the area is empty or the newest card has another value.
        if (m_OutCardAreas[playerNum].transform.childCount < 1)
        {
            return;
        }
        if (m_OutCardAreas[playerNum].transform.GetChild(m_OutCardAreas[playerNum].transform.childCount - 1) == null)
        {
            return;
        }
        GameObject card = m_OutCardAreas[playerNum].transform.GetChild(m_OutCardAreas[playerNum].transform.childCount - 1).gameObject;
        if (card != null)
        {
            if (card.GetComponent<OutCard>().Card.Value == value)
            {
                NGUITools.Destroy(card);
            }
        }
    }
    /// <summary>
    /// 操作通知
    /// </summary>
    /// <param name="data"></param>
    private void OnGameOperateNotify(object data)
    {
        // Collects mask, action card, hu item and resume user from the game-specific notify, then
        // opens at most one kind of prompt for the local player.
        byte ActionMask;
        byte cbActionCard;
        object HuCardItem;
        ushort wResumeUser;
        byte[] lzReplace = null;
        bool bisShowGiveUpHu = false;//是否显示过手
        if (Global.CurGameType == GameType.SDRSBG)
        {
            CmdHuapaiSBG.CMD_S_OperateNotify g = (CmdHuapaiSBG.CMD_S_OperateNotify)data;
            ActionMask = g.cbActionMask;
            cbActionCard = g.cbActionCard;
            wResumeUser = g.wResumeUser;
            HuCardItem = new CmdHuapai.CMD_HuCardItem()
            {
                cbCenterCard = g.HuCardItem.cbCenterCard,
                cbGoldCard = g.HuCardItem.cbGoldCard,
                cbHuaCardCount = g.HuCardItem.cbHuaCardCount,
                cbHuPoint = g.HuCardItem.cbHuPoint,
                cbHuScore = g.HuCardItem.cbHuScore,
                cbWeaveKind = g.HuCardItem.cbWeaveKind,
                cbYaKou = g.HuCardItem.cbYaKou,
            };
            lzReplace = g.HuCardItem.cbLZReplace;
        }
        else if (Global.CurGameType == GameType.FLS)
        {
            CmdFls.CMD_S_OperateNotify g = (CmdFls.CMD_S_OperateNotify)data;
            ActionMask = g.cbActionMask;
            cbActionCard = g.cbActionCard;
            HuCardItem = g.HuCardItem;
            // FLS notifies carry no resume user, so 0 is what ends up in GameData.ActionResumeUser
            // for them.
            wResumeUser = 0;
            bisShowGiveUpHu = g.bShowGiveUpHu;
        }
        else
        {
            CmdHuapai.CMD_S_OperateNotify g = (CmdHuapai.CMD_S_OperateNotify)data;
            ActionMask = g.cbActionMask;
            cbActionCard = g.cbActionCard;
            HuCardItem = g.HuCardItem;
            wResumeUser = g.wResumeUser;
        }

        // A null mask returns before any panel or tooltip change.
        if (ActionMask == GameLogic.WIK_NULL)
        {
            return;
        }

        // Order of checks: hu first, then claims on the discarded card (dui, san zhao, si zhao,
        // FLS chi), then cang, gan-ta and shunmao. Exactly one of these three branches runs per
        // notify.
        if ((ActionMask & GameLogic.WIK_CHI_HU) != 0)
        {
            if (Global.CurGameType == GameType.FLS)
            {
                m_GameData.ActionMask = (byte)(ActionMask - GameLogic.FWIK_CHIHU);
            }
            else
            {
                m_GameData.ActionMask = (byte)(ActionMask & 127);
            }
             
            Debug.LogWarning("----操作提示：" + m_GameData.ActionMask + ",,,cbActionMask:" + ActionMask);
            // The hu branch stores the claimed card and resume user in GameData before opening a
            // fresh HuOperatePanel.
            m_GameData.ActionCard = cbActionCard;
            m_GameData.ActionResumeUser = wResumeUser;
            GameObject panel = ShowHuOperatePanel();
            if (Global.CurGameType == GameType.FLS)
            {
                panel.GetComponent<HuOperatePanelView>().FLSSet((CmdFls.tagHuCardItem)HuCardItem, cbActionCard, false, bisShowGiveUpHu);

            }
            else
            {
                panel.GetComponent<HuOperatePanelView>().Set(cbActionCard, (CmdHuapai.CMD_HuCardItem)HuCardItem, lzReplace);
            }
        }
        else if ((ActionMask & GameLogic.WIK_DUI) != 0 || (ActionMask & GameLogic.WIK_SAN_ZHAO) != 0 || (ActionMask & GameLogic.WIK_SI_ZHAO) != 0 || (ActionMask & GameLogic.FWIK_CHI) != 0)
        {
            // 显示操作界面
            GameObject panel = ShowOperatePanel();
            // 当前出牌花牌数量
            int curHuaCardCount = m_GameData.GetHuaCardCount(cbActionCard);
            // The operate panel gets the full mask, the claimed card, and the count of matching
            // hua cards from GameData.GetHuaCardCount.
            panel.GetComponent<OperatePanelView>().SetOperateCardGroup(ActionMask, cbActionCard, curHuaCardCount);
        }

        else
        {
            // 显示操作界面
            if ((ActionMask & GameLogic.WIK_SI_CANG) != 0 || ((ActionMask & GameLogic.WIK_WU_CANG) != 0))
            {
                GameObject panel = ShowOperatePanel();
                OnGameOperateCang(panel, ActionMask);
                // As in OnGameSendCard, available gan-ta weaves become extra options and the early
                // return skips the tooltip below.
                List<CmdHuapai.CMD_WeaveItem> listWeave = m_GameData.AnalyzeGanTa();
                if (listWeave != null && listWeave.Count > 0)
                {
                    ShowGanTaOpearteCardGroup(listWeave, panel);
                    return;
                }
            }
            if ((ActionMask & GameLogic.FWIK_SUNMAO) != 0 && Global.CurGameType == GameType.FLS)
            {
                // 显示操作界面
                GameObject panel = ShowOperatePanel();
                OnGameOperateShunMao(panel, ActionMask, cbActionCard);
            }
        }
        Tooltip = "请操作";
    }

    /// <summary>
    /// 藏牌主页收到的消息
    /// </summary>
    /// <param name="data"></param>
    private void OnGameCangOperateNotify(object data)
    {
        CmdFls.CMD_S_CangNotify cangCmd = (CmdFls.CMD_S_CangNotify)data;
        // Stores the command's identifier in GameData and makes the named chair the current action
        // user before deciding whether the local player gets a prompt.
        m_GameData.m_Identifier = cangCmd.dwIdentifier;

        Log4netHelper.GetLogger().WriteLog(cangCmd.ToString());
        // 操作码
        byte ActionMask = cangCmd.cbCurrentAction;
        CmdFls.tagHuCardItem HuCardItem = cangCmd.HuCardItem;
        Game.Instance.CurrentActionUser = cangCmd.wCurrentUser;

        Debug.LogWarning("藏牌操作提示：user = " + cangCmd.wCurrentUser + ",action = " + cangCmd.cbCurrentAction);
        if (cangCmd.wCurrentUser == m_GameData.meChairID)
        {
            if (cangCmd.cbCurrentAction != GameLogic.WIK_NULL)
            {

                if ((ActionMask & GameLogic.WIK_CHI_HU) != 0)
                {
                    // The hu bit is removed with a literal 64. The panel shows FLS_Cur_SendCard,
                    // so it relies on the last send message.
                    m_GameData.ActionMask = (byte)(ActionMask - 64);

                    GameObject panelHu = ShowHuOperatePanel();
                    panelHu.GetComponent<HuOperatePanelView>().FLSSet(HuCardItem, FLS_Cur_SendCard, false, true);


                }
                else
                {
                    // Offering a cang choice puts GameData back into status 101, the hiding phase.
                    m_GameData.GameStatus = 101;

                    GameObject panel = ShowOperatePanel();
                    OnGameOperateCang(panel, ActionMask);
                    List<CmdHuapai.CMD_WeaveItem> listWeave = m_GameData.AnalyzeGanTa();
                    if (listWeave != null && listWeave.Count > 0)
                    {
                        ShowGanTaOpearteCardGroup(listWeave, panel);
                        return;
                    }
                }
            }
            else
            {
                Tooltip = "请出牌";
            }
        }
        else
        {
            Tooltip = "等待其他玩家操作";
        }
    }

    /// <summary>
    /// 顺毛操作通知
    /// </summary>
    /// <param name="data"></param>
    private void OnGameShunMaoOperateNotify(object data)
    {
        CmdFls.CMD_S_ShunMaoNotify shunMaoCmd = (CmdFls.CMD_S_ShunMaoNotify)data;
        // Same flow as OnGameCangOperateNotify, except that GameStatus is left unchanged for the
        // non-hu choice.
        m_GameData.m_Identifier = shunMaoCmd.dwIdentifier;

        Log4netHelper.GetLogger().WriteLog(shunMaoCmd.ToString());
        // 操作码
        byte ActionMask = shunMaoCmd.cbCurrentAction;
        CmdFls.tagHuCardItem HuCardItem = shunMaoCmd.HuCardItem;
        Game.Instance.CurrentActionUser = shunMaoCmd.wCurrentUser;

        Debug.LogWarning("顺毛操作提示：user = " + shunMaoCmd.wCurrentUser + ",action = " + shunMaoCmd.cbCurrentAction);
        if (shunMaoCmd.wCurrentUser == m_GameData.meChairID)
        {
            if (shunMaoCmd.cbCurrentAction != GameLogic.WIK_NULL)
            {

                if ((ActionMask & GameLogic.WIK_CHI_HU) != 0)
                {
                    m_GameData.ActionMask = (byte)(ActionMask - 64);

                    GameObject panelHu = ShowHuOperatePanel();
                    panelHu.GetComponent<HuOperatePanelView>().FLSSet(HuCardItem, FLS_Cur_SendCard, false, true);


                }

                else
                {
                    GameObject panel = ShowOperatePanel();
                    OnGameOperateCang(panel, ActionMask);
                    List<CmdHuapai.CMD_WeaveItem> listWeave = m_GameData.AnalyzeGanTa();
                    if (listWeave != null && listWeave.Count > 0)
                    {
                        ShowGanTaOpearteCardGroup(listWeave, panel);
                        return;
                    }
                }
            }
            else
            {
                Tooltip = "请出牌";
            }

        }
        else
        {
            Tooltip = "等待其他玩家操作";
        }
    }

    //顺毛操作
    private void OnGameOperateShunMao(GameObject panel, byte actionMask, byte card)
    {
        // The mask argument is not consulted: one shunmao option for the card is added, with a hua
        // count of 0.
        panel.GetComponent<OperatePanelView>().SetOperateCardGroup(GameLogic.FWIK_SUNMAO, card, 0);

    }
    /// <summary>
    /// 游戏中，玩家进行藏牌操作
    /// </summary>
    /// <param name="panel"></param>
    /// <param name="actionMask"></param>
    private void OnGameOperateCang(GameObject panel, byte actionMask)
    {
        // Each analysis result is an array whose element 0 is a card index, converted to a value
        // for display, and whose element 1 is passed through to the panel. One panel option is
        // added per result, with si cang options first. When neither analysis finds anything, the
        // panel gets no new options.
        List<byte[]> SiCangList = new List<byte[]>();
        List<byte[]> WuCangList = new List<byte[]>();

        if ((actionMask & GameLogic.WIK_SI_CANG) != 0)
        {
            SiCangList = m_GameData.AnalyzeSiCang();
            Debug.LogWarning("SiCang.count = " + SiCangList.Count);
        }
        if ((actionMask & GameLogic.WIK_WU_CANG) != 0)
        {
            WuCangList = m_GameData.AnalyzeWuCang();
        }

        if ((SiCangList != null && SiCangList.Count > 0) || (WuCangList != null && WuCangList.Count > 0))
        {
            if (SiCangList != null && SiCangList.Count > 0)
            {
                foreach (var item in SiCangList)
                {
                    byte value = GameLogic.SwitchIndex2Value(item[0]);
                    int huaCardCount = m_GameData.GetHuaCardCount(value);
                    Debug.LogWarning("添加藏牌操作选项 value = " + value);
                    panel.GetComponent<OperatePanelView>()
                        .SetOperateCardGroup(GameLogic.WIK_SI_CANG, value, huaCardCount, item[1],
                        GameLogic.Switch2HuaCard(value));
                }
            }

            if (WuCangList != null && WuCangList.Count > 0)
            {
                foreach (var item in WuCangList)
                {
                    byte value = GameLogic.SwitchIndex2Value(item[0]);
                    int huaCardCount = m_GameData.GetHuaCardCount(value);
                    panel.GetComponent<OperatePanelView>()
                        .SetOperateCardGroup(GameLogic.WIK_WU_CANG, value, huaCardCount, item[1],
                        GameLogic.Switch2HuaCard(value));
                }
            }
        }
    }

    /// <summary>
    /// 游戏玩家进行操作
    /// </summary>
    /// <param name="data">操作数据</param>
    private void OnGameOperateResult(ArrayList data)
    {
        // data[0] is the game-specific operate result and data[1] a bool marking a gan-ta. Both
        // must be present and of the right type, or the casts throw.
        ushort wOperateUser;
        byte cbOperateCode;
        byte cbOperateCard;
        ushort wProvidUser;
        byte cbHuaCardCount;
        byte cbCurrentAction = 0;
        byte[] lzReplace = null;
        if (Global.CurGameType == GameType.SDRSBG)
        {
            // 拿到操作数据
            CmdHuapaiSBG.CMD_S_OperateResult g = (CmdHuapaiSBG.CMD_S_OperateResult)data[0];
            wOperateUser = g.wOperateUser;
            cbOperateCode = g.cbOperateCode;
            cbOperateCard = g.cbOperateCard;
            wProvidUser = g.wProvideUser;
            cbHuaCardCount = g.cbHuaCardCount;
        }
        else if (Global.CurGameType == GameType.FLS)
        {

            CmdFls.CMD_S_OperateResult g = (CmdFls.CMD_S_OperateResult)data[0];
            wOperateUser = g.wOperateUser;
            cbOperateCode = g.cbOperateCode;

            cbOperateCard = g.cbOperateCard;
            wProvidUser = g.wProvideUser;
            cbHuaCardCount = 0;
            cbCurrentAction = g.cbCurrentAction;


            //添加出牌列表
            if (cbOperateCard != 0)
            {
                // A zero operate card is not recorded. Otherwise the card is appended to the
                // operator's list in DuiList or ChiList, or in CangList for both kai mao and cang;
                // a list is created on its first use.
                if (cbOperateCode == GameLogic.FWIK_DUI)
                {
                    if (DuiList.ContainsKey(wOperateUser))
                    {
                        DuiList[wOperateUser].Add(cbOperateCard);
                    }
                    else
                    {
                        DuiList.Add(wOperateUser, new ArrayList() { cbOperateCard });
                    }
                }
                if (cbOperateCode == GameLogic.FWIK_CHI)
                {
                    if (ChiList.ContainsKey(wOperateUser))
                    {
                        ChiList[wOperateUser].Add(cbOperateCard);
                    }
                    else
                    {
                        ChiList.Add(wOperateUser, new ArrayList() { cbOperateCard });
                    }
                }
                if (cbOperateCode == GameLogic.FWIK_KAIMAO || cbOperateCode == GameLogic.FWIK_CANG)
                {
                    if (CangList.ContainsKey(wOperateUser))
                    {
                        CangList[wOperateUser].Add(cbOperateCard);
                    }
                    else
                    {
                        CangList.Add(wOperateUser, new ArrayList() { cbOperateCard });
                    }
                }
            }

            // Exact operate codes 8, 32 and 64 pass "chi", "dui" and "hu" to PlayFLSOperateSound.
            if (cbOperateCode == 8)
            {
                PlayFLSOperateSound(GetPlayerGender(wOperateUser), "chi");
            }
            if (cbOperateCode == 32)
            {
                PlayFLSOperateSound(GetPlayerGender(wOperateUser), "dui");
            }
            if (cbOperateCode == 64)
            {
                PlayFLSOperateSound(GetPlayerGender(wOperateUser), "hu");
            }
        }
        else
        {
            // 拿到操作数据
            CmdHuapai.CMD_S_OperateResult g = (CmdHuapai.CMD_S_OperateResult)data[0];
            wOperateUser = g.wOperateUser;
            cbOperateCode = g.cbOperateCode;
            cbOperateCard = g.cbOperateCard;
            wProvidUser = g.wProvideUser;
            cbHuaCardCount = g.cbHuaCardCount;
        }
        // Tells apart a gan-ta upgrade from an ordinary wu cang with the same operate code.
        bool isGanTa = (bool)data[1];

        // A plain si or wu cang animates its icon here. A gan-ta wu cang is animated below with
        // the gan-ta icon instead; the inner isGanTa test only matters for si cang, which the
        // outer condition lets through either way.
        int playerNum = GameLogic.GetPlayerNum(wOperateUser);
        // 藏牌播放动画
        if (cbOperateCode == GameLogic.WIK_SI_CANG || (cbOperateCode == GameLogic.WIK_WU_CANG && !isGanTa))
        {
            if (!isGanTa)
            {
                PlayOperatedAnim(playerNum, cbOperateCode);
            }
        }
        // Everything below works with the card index, not the raw value.
        byte cbCardValue = GameLogic.SwitchValue2Index(cbOperateCard);

        // A gan-ta wu cang upgrades an existing san zhao weave in place: its view is reset to the
        // wu cang code, with 2 hua cards for indices 0, 2, 4, 6 and 8 and 0 for any other index.
        // In non-FLS games no new weave card is added for it.
        if (isGanTa && cbOperateCode == GameLogic.WIK_WU_CANG)
        {
            if (m_GameData.PlayerWareaItem[wOperateUser].ContainsKey(cbCardValue))
            {
                WareaItem wi = m_GameData.PlayerWareaItem[wOperateUser][cbCardValue];
                if (wi.m_OperateCode == GameLogic.WIK_SAN_ZHAO)
                {
                    int huaCardCount = 0;
                    if (cbCardValue == 0 || cbCardValue == 2 || cbCardValue == 4 || cbCardValue == 6 || cbCardValue == 8)
                    {
                        huaCardCount = 2;
                    }
                    wi.m_GameObject.GetComponent<OperateAreaCardsView>().Reset(cbOperateCode, cbCardValue, huaCardCount);
                }
            }
            PlayOperatedAnim(playerNum, cbOperateCode, true);
        }

        // 打牌玩家显示操作结果
        if (Global.CurGameType != GameType.FLS)
        {
            // Non-FLS games add an operate card here only for claims, never for si or wu cang. The
            // claimed card is also taken off the provider's out area when it is still the newest
            // one there.
            if (cbOperateCode != GameLogic.WIK_SI_CANG && cbOperateCode != GameLogic.WIK_WU_CANG && cbOperateCode != GameLogic.WIK_NULL)
            {
                WareaItemAdd(wOperateUser, cbOperateCode, cbCardValue, cbHuaCardCount);
                HideOperatePanel();
                OutCardAreaRemoceCard(wProvidUser, cbOperateCard);
            }
        }
        else
        {
            // FLS adds an operate card for every non-null code, cang included, but only non-cang
            // claims take the card back from the provider's out area.
            if (cbOperateCode != GameLogic.WIK_NULL)
            {
                WareaItemAdd(wOperateUser, cbOperateCode, cbCardValue, cbHuaCardCount);
                HideOperatePanel();
                if (cbOperateCode != GameLogic.WIK_SI_CANG && cbOperateCode != GameLogic.WIK_WU_CANG)
                {
                    OutCardAreaRemoceCard(wProvidUser, cbOperateCard);
                }

            }
        }

        // 玩家藏牌，将藏牌移到指定的牌组
        if (Global.CurGameType != GameType.FLS && wOperateUser == m_GameData.meChairID)
        {
            // && binds tighter than ||, so a si cang is always gathered into one group, while a wu
            // cang is gathered only when it is not a gan-ta.
            if (cbOperateCode == GameLogic.WIK_SI_CANG || cbOperateCode == GameLogic.WIK_WU_CANG && !isGanTa)
            {
                ClassifyCang(cbCardValue);
            }
        }
        // 玩家杠牌，移除手牌中的杠牌
        if (wOperateUser == m_GameData.meChairID)
        {
            // number is how many cards of the operated index leave the hand: dui 2, san zhao 3,
            // FLS shunmao 3, si zhao 4, FLS si cang 4, and a non-FLS gan-ta wu cang 1. Other codes
            // remove nothing here.
            int number = 0;
            if (cbOperateCode == GameLogic.WIK_DUI)
            {
                number = 2;
            }
            if (cbOperateCode == GameLogic.WIK_SAN_ZHAO)
            {
                number = 3;
            }
            if (cbOperateCode == GameLogic.FWIK_SUNMAO && Global.CurGameType == GameType.FLS)
            {
                number = 3;
            }
            if (cbOperateCode == GameLogic.WIK_SI_ZHAO)
            {
                number = 4;
            }
            if (Global.CurGameType == GameType.FLS && cbOperateCode == GameLogic.WIK_SI_CANG)
            {
                number = 4;
            }
            if (cbOperateCode == GameLogic.WIK_WU_CANG && isGanTa && Global.CurGameType != GameType.FLS)
            {
                number = 1;
            }
            if (Global.CurGameType == GameType.FLS && cbOperateCode == GameLogic.FWIK_CHI)
            {

                byte index1;
                byte index2;
                // FLS chi removes one card of each of the other two colours of the claimed index,
                // 16 apart. For example, index 5 removes 21 and 37, index 21 removes 5 and 37, and
                // index 37 removes 21 and 5.
                if (cbCardValue < 16)
                {
                    index1 = (byte)(cbCardValue + 16);
                    index2 = (byte)(cbCardValue + 32);
                }
                else if (cbCardValue > 32)
                {
                    index1 = (byte)(cbCardValue - 16);
                    index2 = (byte)(cbCardValue - 32);
                }
                else
                {
                    index1 = (byte)(cbCardValue - 16);
                    index2 = (byte)(cbCardValue + 16);

                }
                // Matches are collected first and removed afterwards, so RemoveCard never changes
                // a child list while it is being walked. Each colour stops after its first match.
                List<KeyValuePair<CardGroupView, GameObject>> needrecover = new List<KeyValuePair<CardGroupView, GameObject>>();
                int num1 = 1;
                foreach (var item in m_CardGroups)
                {
                    if (num1 <= 0)
                    {
                        break;
                    }
                    for (int i = 0; i < item.transform.childCount; i++)
                    {
                        if (num1 <= 0)
                        {
                            break;
                        }
                        GameObject card = item.transform.GetChild(i).gameObject;
                        if (card.GetComponent<Card>().Index == index1)
                        {
                            needrecover.Add(new KeyValuePair<CardGroupView, GameObject>(item.GetComponent<CardGroupView>(), card));
                            num1--;
                        }
                    }
                }

                int num2 = 1;
                foreach (var item in m_CardGroups) {
                    if (num2 <= 0) {
                        break;
                    }
                    for (int i = 0; i < item.transform.childCount; i++) {
                        if (num2 <= 0) {
                            break;
                        }
                        GameObject card = item.transform.GetChild(i).gameObject;
                        if (card.GetComponent<Card>().Index == index2) {
                            needrecover.Add(new KeyValuePair<CardGroupView, GameObject>(item.GetComponent<CardGroupView>(), card));
                            num2--;
                        }
                    }
                }
                foreach (var re in needrecover) {
                    re.Key.RemoveCard(re.Value, true, true);
                }
                needrecover = null;

            }            //当阳趴牌
            else if (number > 0)
            {
                // Hua versions of the index (GameLogic.IsHuaCard) are taken first. The second pass
                // fills the remaining count with plain ones, so a dui with one hua and two plain
                // copies in hand removes the hua copy and one plain copy.
                List<KeyValuePair<CardGroupView, GameObject>> needrecover = new List<KeyValuePair<CardGroupView, GameObject>>();
                foreach (var item in m_CardGroups)
                {
                    if (number <= 0)
                    {
                        break;
                    }
                    for (int i = 0; i < item.transform.childCount; i++)
                    {
                        if (number <= 0)
                        {
                            break;
                        }
                        GameObject card = item.transform.GetChild(i).gameObject;
                        if (card.GetComponent<Card>().Index == cbCardValue && GameLogic.IsHuaCard(card.GetComponent<Card>().Value))
                        {
                            needrecover.Add(new KeyValuePair<CardGroupView, GameObject>(item.GetComponent<CardGroupView>(), card));
                            number--;
                        }
                    }
                }
                // Runs only if the hua pass left part of number unfilled; it uses the same
                // collect-then-remove order.
                foreach (var item in m_CardGroups)
                {
                    if (number <= 0)
                    {
                        break;
                    }
                    for (int i = 0; i < item.transform.childCount; i++)
                    {
                        if (number <= 0)
                        {
                            break;
                        }
                        GameObject card = item.transform.GetChild(i).gameObject;
                        if (card.GetComponent<Card>().Index == cbCardValue && !GameLogic.IsHuaCard(card.GetComponent<Card>().Value))
                        {
                            needrecover.Add(new KeyValuePair<CardGroupView, GameObject>(item.GetComponent<CardGroupView>(), card));
                            number--;
                        }
                    }
                }
                foreach (var re in needrecover)
                {
                    re.Key.RemoveCard(re.Value, true, true);
                }
                needrecover = null;
            }
        }

        //显示桌面提示
        if (wOperateUser == m_GameData.meChairID)
        {
            // When the local player passed (null code), the prompt depends on GameData.ActionMask
            // as last stored. A cang offer, or a card the player provided themselves, means it is
            // their turn to play; otherwise they wait.
            if (cbOperateCode == GameLogic.WIK_NULL)
            {
                if ((m_GameData.ActionMask & GameLogic.WIK_SI_CANG) != 0 || (m_GameData.ActionMask & GameLogic.WIK_WU_CANG) != 0)
                {
                    Tooltip = "请出牌";
                }
                else
                {
                    if (wProvidUser == m_GameData.meChairID)
                    {
                        Tooltip = "请出牌";
                    }
                    else
                    {
                        Tooltip = "请等待其他玩家出牌";
                    }
                }
            }
            else if (cbOperateCode == GameLogic.WIK_DUI || (cbOperateCode == GameLogic.FWIK_CHI && Global.CurGameType == GameType.FLS))
            {
                Tooltip = "请出牌";
            }
            else if (cbOperateCode == GameLogic.FWIK_SUNMAO && Global.CurGameType == GameType.FLS)
            {
                // After a shunmao, the player is asked to operate again when the result carries a
                // further action; otherwise they are asked to play.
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
            Tooltip = "请等待其他玩家出牌";
        }

        // 声音
        PlayOperateSound(GetPlayerGender(wOperateUser), cbOperateCode, isGanTa);
        //玩家的胡牌数量
        if (Global.CurGameType == GameType.FLS)
        {
            // FLS hu counts are refreshed with [operator, card, code, 2]; OnGameCangResult sends
            // the same shape with 1 as the last entry.
            ArrayList paramList = new ArrayList();
            paramList.Add(wOperateUser);
            paramList.Add(cbOperateCard);
            paramList.Add(cbOperateCode);
            paramList.Add(2);
            MessageEvent.Instance.SendMessage("Game_Event_UpDate_Hu_Count", paramList);
        }
    }

    /// <summary>
    /// 玩家牌
    /// </summary>
    private void OnGameUserCard(CmdHuapai.CMD_S_UserCard cmd)
    {
        // 服务端手牌
        List<byte> serverCard = new List<byte>(cmd.cbCardData);
        // 客户端手牌
        List<byte> clientCard = new List<byte>();
        // Each group's log line is written after its cards are appended to the shared clientCard
        // list. A line therefore lists every card collected so far, not just that group's cards.
        List<string> clientCardGroupStrings = new List<string>();

        // 收集各区域的手牌
        foreach (var item in m_CardGroups)
        {
            for (int i = 0; i < item.transform.childCount; i++)
            {
                GameObject card = item.transform.GetChild(i).gameObject;
                clientCard.Add(card.GetComponent<Card>().Value);
            }
            clientCardGroupStrings.Add(string.Format("{0} : {1}", item.name, Utils.Array2String(clientCard.ToArray())));
        }

        // Zero entries are dropped from both sides, then both lists are sorted, so only the
        // multiset of values is compared: server {5,3,0} and client {3,5} hash the same.
        serverCard.RemoveAll(card => { return card == 0; });
        clientCard.RemoveAll(card => { return card == 0; });

        //手牌排序
        serverCard.Sort();
        clientCard.Sort();
        // 比较服务端手牌和客户端手牌   
        string serverCardMD5 = MD5Tool.Encrypt(serverCard.ToArray());
        string clientCardMD5 = MD5Tool.Encrypt(clientCard.ToArray());
        // On any difference, the per-group dump is logged and the game-server socket is closed.
        if (!serverCardMD5.Equals(clientCardMD5))
        {
            clientCardGroupStrings.Add("------- GameTableView --- CloseSocket--------");
            foreach (var item in clientCardGroupStrings)
            {
                Log4netHelper.GetLogger().WriteLog(item);
            }
            SocketManage.Instance.CloseSoket(SocketCode.GameServer);
        }
    }

    private void OnHaiDiHuNotify(CmdHuapai.CMD_S_HaiDiCard cmd) //海底胡回调
    {
        UnityEngine.Debug.LogWarning("海底胡玩家：" + cmd.wChairID);
        // GetParentLoc gives the anchor for the chair; with no anchor, the animation is skipped.
        GameObject tip = GameInfoPanelManager.Instance.GetParentLoc(cmd.wChairID);
        if (null == tip)
        {
            return;
        }
        GameObject go = Resources.Load("Prefabs/UI/Anima/HaiDiHuAnim") as GameObject;
        go = NGUITools.AddChild(tip, go);
        iTween.ScaleFrom(go, new Vector3(0.5f, 0.5f, 0.5f), 1.4f);
    }

    private void OnHuResultNotify(CmdFls.CMD_S_HuReusltNotify cmd)   //胡牌结果回调
    {

        // The local chair is taken from GetPlayerChair(0), and a positive score at that chair
        // counts as the local player having won; any other result leaves the hand alone.
        int mechair = GameLogic.GetPlayerChair(0);

        UnityEngine.Debug.LogWarning("--胡牌玩家：" + cmd.wWinner + ", score = " + cmd.lGameScore[cmd.wWinner] + ", mechair = " + mechair);

        //是自己胡牌
        if (cmd.lGameScore[mechair] > 0)
        {

            m_GameData.m_IsAreadyHu = true;
            //自己胡牌，不用更改牌
            byte[] mecards = new byte[cmd.cbCardCount[mechair]];
            // That chair's cards start at 26 * chair in cbCardData. Chair 2, for example, copies
            // cbCardCount[2] bytes from offset 52; the copy is sorted and replaces the drawn hand.
            Array.Copy(cmd.cbCardData, 26 * mechair, mecards, 0, cmd.cbCardCount[mechair]);
            SortCard(ref mecards);
            ClearHandCards();
            DrawFLSPlayerHandCards(mecards);

        }
    }
    /// <summary>
    /// 事件提示语
    /// </summary>
    /// <param name="str"></param>
    private void OnEvnetTips(string str)
    {
        Tooltip = str;
    }
    /// <summary>
    /// 恢复打出牌
    /// </summary>
    /// <param name="count">打出牌数量</param>
    /// <param name="cards">打出牌序列值</param>
    private void RecoverOutCard(byte[] count, byte[] cards)
    {
        // Every out area is emptied and unused assets are released before the played cards are
        // laid out again.
        foreach (var item in m_OutCardAreas)
        {
            if (item.transform.childCount > 0)
            {
                GameObject[] gorecover = new GameObject[item.transform.childCount];

                for (int i = 0; i < item.transform.childCount; i++)
                {
                    gorecover[i] = item.transform.GetChild(i).gameObject;
                }
                foreach (var go in gorecover)
                {
                    NGUITools.Destroy(go);
                }
                Resources.UnloadUnusedAssets();
            }
        }
        // count holds one entry per server chair, and i is passed on as that chair. Chair i's
        // cards use a stride of 20 in FLS and 34 otherwise, so FLS chair 1, card 3 is cards[23].
        for (int i = 0; i < count.Length; ++i)
        {
            for (int j = 0; j < count[i]; ++j)
            {
                byte value = 0;
                if (Global.CurGameType == GameType.FLS)
                {
                    value = cards[i * 20 + j];
                }
                else
                {
                    value = cards[i * 34 + j];
                }
                OutCardAreaAddCard(i, value);
            }
        }
    }

    /// <summary>
    /// 恢复操作牌
    /// </summary>
    /// <param name="weaveItemArray"></param>
    /// <param name="cbWeaveCount"></param>
    private void RecoverWeave(object weaveItemArray, byte[] cbWeaveCount)
    {
        // cbWeaveCount holds one entry per server chair. Chair i's weaves start at i*8 for
        // CmdHuapai and i*6 for FLS, so chair 2's second weave is item 17 or 13. FLS weaves are
        // drawn with 0 hua cards, and no restored weave plays an animation.
        if (Global.CurGameType != GameType.FLS)
        {
            CmdHuapai.CMD_WeaveItem[] serverWeaveItem = (CmdHuapai.CMD_WeaveItem[])weaveItemArray;
            for (int i = 0; i < cbWeaveCount.Length; ++i)
            {
                for (int j = 0; j < cbWeaveCount[i]; ++j)
                {
                    CmdHuapai.CMD_WeaveItem item = serverWeaveItem[i * 8 + j];
                    Debug.LogWarning("item.cbCenterCard = " + item.cbCenterCard);
                    WareaItemAdd((ushort)i, item.cbWeaveKind, (byte)item.cbCenterCard, item.cbHuaCardCount, false);
                }
            }
        }
        else
        {
            CmdFls.tagWeaveItem[] serverWeaveItem = (CmdFls.tagWeaveItem[])weaveItemArray;
            for (int i = 0; i < cbWeaveCount.Length; ++i)
            {
                for (int j = 0; j < cbWeaveCount[i]; ++j)
                {
                    CmdFls.tagWeaveItem item = serverWeaveItem[i * 6 + j];
                    WareaItemAdd((ushort)i, item.cbWeaveKind, (byte)item.cbCenterCard, 0, false);
                }
            }
        }
    }
    /// <summary>
    /// 初始化操作牌
    /// </summary>
    private void InitWareaCards()
    {
        // Children are copied to an array before being destroyed, so the loop does not depend on
        // how destruction changes the child list.
        foreach (var item in m_OperateCardAreas)
        {
            if (item.transform.childCount > 0)
            {
                GameObject[] gorecover = new GameObject[item.transform.childCount];

                for (int i = 0; i < item.transform.childCount; i++)
                {
                    gorecover[i] = item.transform.GetChild(i).gameObject;
                }
                foreach (var go in gorecover)
                {
                    NGUITools.Destroy(go);
                }
                Resources.UnloadUnusedAssets();
            }
        }
        // A new array with one dictionary per seat, sized by GameLogic.GetGamePlayerCount,
        // replaces the old one, so weaves from an earlier round can no longer be found.
        m_GameData.PlayerWareaItem = new Dictionary<byte, WareaItem>[GameLogic.GetGamePlayerCount()];
        for (int i = 0; i < m_GameData.PlayerWareaItem.Length; ++i)
        {
            m_GameData.PlayerWareaItem[i] = new Dictionary<byte, WareaItem>();
        }
    }

    /// <summary>
    /// 游戏开始藏牌
    /// </summary>
    /// <param name="cbCardData">牌值列表</param>
    /// <param name="cbFirstCurrentAction">操作码</param>
    /// <param name="wFirstCurrentUser">操作玩家</param>
    /// <param name="huCardItem">胡牌相关信息</param>
    private void OnGameStartCang(byte[] cbCardData, byte cbFirstCurrentAction, ushort wFirstCurrentUser, object HuCardItem, byte[] cbLZReplace = null)
    {
        Debug.LogWarning("--OnGameStartCang--" + cbFirstCurrentAction);
        string handCard = string.Empty;
        for (int i = 0; i < cbCardData.Length; i++)
        {
            handCard += cbCardData[i];
            handCard += ",";
        }
        // 胡牌信息
        object _huCardItem;
        // For FLS, the gold card from the hu item is stored in PlayerPrefs, set on
        // GameInfoPanelManager and announced before the hand is drawn.
        if (Global.CurGameType == GameType.FLS)
        {
            _huCardItem = (CmdFls.tagHuCardItem)HuCardItem;
            CmdFls.tagHuCardItem huCardItem = (CmdFls.tagHuCardItem)HuCardItem;

            PlayerPrefs.SetInt("GoldCard", huCardItem.cbGoldCard);
            GameInfoPanelManager.FanJinCard = huCardItem.cbGoldCard;
                 MessageEvent.Instance.SendMessage("Game_Event_New_Gold_Gold_Card", huCardItem.cbGoldCard);
            
        }
        else
        {
            _huCardItem = (CmdHuapai.CMD_HuCardItem)HuCardItem;
        }

        // Weave state is reset, and the hand is sorted in place before it is drawn.
        InitWareaCards();
        SortCard(ref cbCardData);
        if (Global.CurGameType == GameType.FLS)
        {
            DrawFLSPlayerHandCards(cbCardData);
        }
        else
        {
            DrawPlayerHandCards(cbCardData);
        }
        m_TableBtnGroup.SetActive(false);


        Debug.LogWarning("--OnGameStartCang 绘制完成--");
        // Same decision as OnSceneCang: the hu panel when the hu bit is set, otherwise the cang
        // options, and only for the local chair with a non-null action.
        if (cbFirstCurrentAction != GameLogic.WIK_NULL && m_GameData.meChairID == wFirstCurrentUser)
        {
            if ((cbFirstCurrentAction & GameLogic.WIK_CHI_HU) != 0)
            {
                //胡的时候只显示胡的种类
                if (Global.CurGameType == GameType.FLS)
                {
                    m_GameData.ActionMask = (byte)(cbFirstCurrentAction - GameLogic.FWIK_CHIHU);
                }
                else
                {
                    m_GameData.ActionMask = (byte)(cbFirstCurrentAction & 127);
                }
                m_GameData.ActionCard = (byte)0;
                GameObject panel = ShowHuOperatePanel();
                if (Global.CurGameType == GameType.FLS)
                {
                    panel.GetComponent<HuOperatePanelView>().FLSSet((CmdFls.tagHuCardItem)_huCardItem, cbCardData[1], false, true);
                }
                else
                {
                    panel.GetComponent<HuOperatePanelView>().Set(255, (CmdHuapai.CMD_HuCardItem)_huCardItem, cbLZReplace);
                }
            }
            else
            {
                OnGameOperateCang(ShowOperatePanel(), cbFirstCurrentAction);
            }
        }
        // The tooltip depends only on whether the local chair acts first, even when it has no
        // action to take.
        if (wFirstCurrentUser == m_GameData.meChairID)
        {
            Tooltip = "请藏牌";
        }
        else
        {
            Tooltip = "等待其他玩家藏牌";
        }
        OperateTipLabel = "清统清藏";
    }

    /// <summary>
    /// Per server chair of the operator, the cards claimed by chi, dui and cang (including kai mao)
    /// in FLS. They are filled by the operate- and cang-result handlers, passed to FLSGameEndView
    /// and cleared in OnGameReady.
    /// </summary>
    public Dictionary<int, ArrayList> ChiList = new Dictionary<int, ArrayList>();
    public Dictionary<int, ArrayList> DuiList = new Dictionary<int, ArrayList>();
    public Dictionary<int, ArrayList> CangList = new Dictionary<int, ArrayList>();

    /// <summary>
    /// 藏牌结果
    /// </summary>
    /// <param name="data">藏牌结果数据</param>
    private void OnGameCangResult(object data)
    {
        // Collects the operator, code, card, next action and hu item from the game-specific
        // result, then updates the areas, the hand and the next prompt.
        ushort wOperateUser;
        byte cbOperateCode;
        byte cbOperateCard;
        byte cbCurrentAction;
        ushort wCurrentUser;
        object huCardItem;
        byte[] lzReplace = null;
        if (Global.CurGameType == GameType.SDRSBG)
        {
            CmdHuapaiSBG.CMD_S_CangResult g = (CmdHuapaiSBG.CMD_S_CangResult)data;
            wOperateUser = g.wOperateUser;
            cbOperateCode = g.cbOperateCode;
            cbOperateCard = g.cbOperateCard;
            cbCurrentAction = g.cbCurrentAction;
            wCurrentUser = g.wCurrentUser;
            huCardItem = new CmdHuapai.CMD_HuCardItem()
            {
                cbCenterCard = g.HuCardItem.cbCenterCard,
                cbGoldCard = g.HuCardItem.cbGoldCard,
                cbHuaCardCount = g.HuCardItem.cbHuaCardCount,
                cbHuPoint = g.HuCardItem.cbHuPoint,
                cbHuScore = g.HuCardItem.cbHuScore,
                cbWeaveKind = g.HuCardItem.cbWeaveKind,
                cbYaKou = g.HuCardItem.cbYaKou,
            };
            lzReplace = g.HuCardItem.cbLZReplace;
        }
        else if (Global.CurGameType == GameType.FLS)
        {
            CmdFls.CMD_S_CangResult g = (CmdFls.CMD_S_CangResult)data;
            wOperateUser = g.wOperateUser;
            cbOperateCode = g.cbOperateCode;
            cbOperateCard = g.cbOperateCard;
            cbCurrentAction = 0;
            wCurrentUser = g.wOperateUser;
            huCardItem = null;
            Debug.LogWarning("---- 藏牌玩家 wOperateUser = " + wOperateUser + ",cbOperateCode = " + cbOperateCode + ",cbOperateCard = " + cbOperateCard +",wProvideUser = " + g.wProvideUser);
            // FLS results carry no next action: cbCurrentAction is 0 and the current user is the
            // operator. The prompt block below therefore never runs for FLS, and the null hu item
            // is never cast.
            if (cbOperateCard != 0)
            {
                if (CangList.ContainsKey(wOperateUser))
                {
                    CangList[wOperateUser].Add(cbOperateCard);
                }
                else
                {
                    CangList.Add(wOperateUser, new ArrayList() { cbOperateCard });
                }
            }

            // 声音
            PlayFLSOperateSound(GetPlayerGender(wOperateUser), "kaimao");
        }
        else
        {
            CmdHuapai.CMD_S_CangResult g = (CmdHuapai.CMD_S_CangResult)data;
            wOperateUser = g.wOperateUser;
            cbOperateCode = g.cbOperateCode;
            cbOperateCard = g.cbOperateCard;
            cbCurrentAction = g.cbCurrentAction;
            wCurrentUser = g.wCurrentUser;
            huCardItem = g.HuCardItem;

            Debug.LogWarning("------藏牌结果：" + wOperateUser + ",wCurrentUser:" + wCurrentUser);
        }
        int playeNum = GameLogic.GetPlayerNum(wOperateUser);
        // The icon and voice play for every seat's cang result, before any hand change.
        PlayOperatedAnim(playeNum, cbOperateCode);
        PlayOperateSound(GetPlayerGender(wOperateUser), cbOperateCode, false);
        if (Global.CurGameType == GameType.FLS)
        {
            WareaItemAdd(wOperateUser, cbOperateCode, cbOperateCard, 0);
            if (wOperateUser == m_GameData.meChairID)
            {
                // 三种颜色的牌
                List<KeyValuePair<CardGroupView, GameObject>> needrecover = new List<KeyValuePair<CardGroupView, GameObject>>();
                // Removes up to four hand cards whose Index equals the raw operate card, walking
                // the groups in array order and removing only after the walk.
                int number = 4;
                foreach (var item in m_CardGroups)
                {
                    if (number <= 0)
                    {
                        break;
                    }
                    for (int i = 0; i < item.transform.childCount; i++)
                    {
                        if (number <= 0)
                        {
                            break;
                        }
                        GameObject card = item.transform.GetChild(i).gameObject;
                        if (card.GetComponent<Card>().Index == cbOperateCard)
                        {
                            needrecover.Add(new KeyValuePair<CardGroupView, GameObject>(item.GetComponent<CardGroupView>(), card));
                            --number;
                        }
                    }
                }
                foreach (var re in needrecover)
                {
                    re.Key.RemoveCard(re.Value, true, true);
                }
                needrecover = null;
            }
        }
        else
        {
            if (wOperateUser == m_GameData.meChairID)
            {
                // For the local player, non-FLS cang cards of the index are gathered into a single
                // hand group.
                if (cbOperateCode == GameLogic.WIK_SI_CANG || cbOperateCode == GameLogic.WIK_WU_CANG)
                {
                    ClassifyCang(GameLogic.SwitchValue2Index(cbOperateCard));
                }
            }
        }

        // A further action for the local chair opens the cang options, the hu panel, or both when
        // the mask carries both.
        if (cbCurrentAction != GameLogic.WIK_NULL && wCurrentUser == m_GameData.meChairID)
        {
            if ((cbCurrentAction & GameLogic.WIK_SI_CANG) != 0 || (cbCurrentAction & GameLogic.WIK_WU_CANG) != 0)
            {
                OnGameOperateCang(ShowOperatePanel(), cbCurrentAction);
            }
            if ((cbCurrentAction & GameLogic.WIK_CHI_HU) != 0)
            {
                if (Global.CurGameType == GameType.FLS)
                {
                    m_GameData.ActionMask = (byte)(cbCurrentAction - GameLogic.FWIK_CHIHU);
                }
                else
                {
                    m_GameData.ActionMask = (byte)(cbCurrentAction & 127);
                }

                m_GameData.ActionCard = (byte)0;
                GameObject panel = ShowHuOperatePanel();
                if (Global.CurGameType == GameType.FLS)
                {

                    panel.GetComponent<HuOperatePanelView>().FLSSet((CmdFls.tagHuCardItem)huCardItem, cbOperateCard, false, true);
                }
                else
                {
                    panel.GetComponent<HuOperatePanelView>().Set(cbOperateCard, (CmdHuapai.CMD_HuCardItem)huCardItem, lzReplace);
                }
            }
        }
        if (Global.CurGameType == GameType.FLS)
        {
            // The hu-count update has the same shape as in OnGameOperateResult, with 1 in place of
            // 2 as the last entry.
            ArrayList paramList = new ArrayList();
            paramList.Add(wOperateUser);
            paramList.Add(cbOperateCard);
            paramList.Add(cbOperateCode);
            paramList.Add(1);
            MessageEvent.Instance.SendMessage("Game_Event_UpDate_Hu_Count", paramList);
        }
        // For the local chair with no further action, the banker is told to play first and anyone
        // else waits. For other chairs with no action, the local player is told to play if they
        // are the banker.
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
                Tooltip = "等待其他玩家藏牌";
            }
        }
    }
    /// <summary>
    /// 游戏开始游玩
    /// </summary>
    /// <param name="data"></param>
    private void OnGameStartPlay(object data)
    {
        Debug.LogWarning("--OnGameStartPlay--");
        // Weave state is reset and the ready group hidden before the hand for play is drawn.
        InitWareaCards();
        m_TableBtnGroup.SetActive(false);
        if (Global.CurGameType == GameType.FLS)
        {
            CmdFls.CMD_S_GameStartPlay g = (CmdFls.CMD_S_GameStartPlay)data;
            // Sorting with ref on the command's cbCardData reorders the command's own array before
            // it is drawn.
            SortCard(ref g.cbCardData);
            DrawFLSPlayerHandCards(g.cbCardData);

            //翻出来的精牌
            PlayerPrefs.SetInt("GoldCard", g.cbGoldCard);
            GameInfoPanelManager.FanJinCard = g.cbGoldCard;
                MessageEvent.Instance.SendMessage("Game_Event_New_Gold_Gold_Card", g.cbGoldCard);
            

            if (g.wCurrentUser != m_GameData.meChairID)
            {
                Tooltip = "等待其他玩家出牌";
            }
            else
            {
                Tooltip = "请出牌";
            }
            BackUser = g.wBankerUser;
        }
        else
        {
            CmdHuapai.CMD_S_GameStartPlay g = (CmdHuapai.CMD_S_GameStartPlay)data;
            SortCard(ref g.cbCardData);
            DrawPlayerHandCards(g.cbCardData);
            if (g.wCurrentUser != m_GameData.meChairID)
            {
                Tooltip = "等待其他玩家出牌";
            }
            else
            {
                Tooltip = "请出牌";
            }
            Debug.LogWarning("--OnGameStartPlay 绘制完成--");

            string cardStr = string.Empty;
            for (int i = 0; i < g.cbCardData.Length; i++)
            {
                cardStr += g.cbCardData[i];
                cardStr += ",";
            }

            BackUser = g.wBankerUser;
        }
    }

    private void OnScenePlay(ushort wCurrentUser, byte[] cbCardData, byte[] cbDiscardCount, byte[] cbDiscardCard, byte[] cbWeaveCount, object WeaveItemArray, byte cbOutCardData, ushort wOutCardUser, byte cbActionMask,
        byte cbActionCard, object HuCardItem, byte[] cbLReplace = null, byte[] HuCardItem_cbLReplace = null, bool bisShowGiveUp = true)
    {
        Debug.LogWarning("OnScenePlay 游戏场景 cbFirstCurrentAction = " + cbActionMask);
        // Restore order: weave state and hand are cleared first, then the hand, the played cards
        // and the weaves are rebuilt.
        InitWareaCards();
        SortCard(ref cbCardData);
        ClearHandCards();
        if (Global.CurGameType == GameType.FLS)
        {
            DrawFLSPlayerHandCards(cbCardData);
        }
        else
        {
            DrawPlayerHandCards(cbCardData);
        }
        m_TableBtnGroup.SetActive(false);
        //恢复打出牌
        RecoverOutCard(cbDiscardCount, cbDiscardCard);
        RecoverWeave(WeaveItemArray, cbWeaveCount);
        // The last played card still on the table is added to its player's area without animation.
        if (cbOutCardData != 0)
        {
            OutCardAreaAddCard(wOutCardUser, cbOutCardData);
        }
        //如果动作码等于0
        if (cbActionMask == GameLogic.WIK_NULL)
        {
            Tooltip = "请出牌";
        }
        else
        {
            // The hu branch stores the claimed card and uses the out-card user as the resume user.
            // The non-FLS panel receives HuCardItem_cbLReplace.
            if ((cbActionMask & GameLogic.WIK_CHI_HU) != 0)
            {
                if (Global.CurGameType == GameType.FLS)
                {
                    m_GameData.ActionMask = (byte)(cbActionMask - GameLogic.FWIK_CHIHU);
                }
                else
                {
                    m_GameData.ActionMask = (byte)(cbActionMask & 127);
                }
                m_GameData.ActionCard = cbActionCard;
                m_GameData.ActionResumeUser = wOutCardUser;
                GameObject panel = ShowHuOperatePanel();
                if (Global.CurGameType != GameType.FLS)
                {
                    panel.GetComponent<HuOperatePanelView>().Set(cbActionCard, (CmdHuapai.CMD_HuCardItem)HuCardItem, HuCardItem_cbLReplace);
                }
                else
                {
                    panel.GetComponent<HuOperatePanelView>().FLSSet((CmdFls.tagHuCardItem)HuCardItem, cbActionCard, false, bisShowGiveUp);
                }
            }
            else
            {
                // A mask with si cang lists its cang options. A wu-cang-only mask lists wu cang
                // options only if the analysis finds any, and then appends gan-ta options. Any
                // other mask becomes claim options on cbActionCard.
                if ((cbActionMask & GameLogic.WIK_SI_CANG) != 0)
                {
                    OnGameOperateCang(ShowOperatePanel(), cbActionMask);
                }
                else if ((cbActionMask & GameLogic.WIK_WU_CANG) != 0)
                {
                    GameObject panel = ShowOperatePanel();
                    // Checked before OnGameOperateCang so that a wu cang mask with nothing to hide
                    // adds no wu cang entries.
                    List<byte[]> listWuCang = m_GameData.AnalyzeWuCang();
                    if (listWuCang != null && listWuCang.Count > 0)
                    {
                        OnGameOperateCang(panel, cbActionMask);
                    }
                    List<CmdHuapai.CMD_WeaveItem> listWeave = m_GameData.AnalyzeGanTa();
                    if (listWeave != null && listWeave.Count > 0)
                    {
                        ShowGanTaOpearteCardGroup(listWeave, panel);
                    }
                }
                else
                {
                    // 当前出牌花牌数量
                    int curHuaCardCount = m_GameData.GetHuaCardCount(cbActionCard);
                    GameObject panel = ShowOperatePanel();
                    panel.GetComponent<OperatePanelView>().SetOperateCardGroup(cbActionMask, cbActionCard, curHuaCardCount);
                }

                //添加开毛的桌面提示
                if ((cbActionMask & GameLogic.FWIK_SUNMAO) != 0 && Global.CurGameType == GameType.FLS)
                {
                    // A shunmao option joins the same OperatePanel, because ShowOperatePanel
                    // returns the panel opened above.
                    GameObject panel = ShowOperatePanel();
                    OnGameOperateShunMao(panel, cbActionMask, cbActionCard);
                }
            }
        }
        // The last assignment wins: a pending action or the local player's turn shows the play
        // prompt, and every other case shows the wait prompt.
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
    /// 对牌进行排序
    /// </summary>
    /// <param name="cardData"></param>
    private void SortCard(ref byte[] cardData)
    {
        // Array.Sort reorders the array in place, so the caller's array object itself ends up
        // sorted in the order set by CardValueComparer.
        Array.Sort(cardData, new CardValueComparer());
    }

    /// <summary>
    /// 画玩家手牌
    /// </summary>
    /// <param name="cards"></param>
    private void DrawPlayerHandCards(byte[] cards)
    {
        Dictionary<byte, ArrayList> groupByIndex = new Dictionary<byte, ArrayList>();
        // Every non-zero value is first created in m_CardGroups[0] and put in a bucket by its
        // Card.Index; zero values are skipped.
        for (int i = 0; i < cards.Length; ++i)
        {
            byte value = cards[i];
            if (value == 0)
            {
                continue;
            }
            GameObject card = m_CardGroups[0].GetComponent<CardGroupView>().AddCard(value);
            if (groupByIndex.ContainsKey(card.GetComponent<Card>().Index))
            {
                groupByIndex[card.GetComponent<Card>().Index].Add(card);
            }
            else
            {
                groupByIndex.Add(card.GetComponent<Card>().Index, new ArrayList() { card });
            }
        }
        Dictionary<byte, ArrayList> groups = new Dictionary<byte, ArrayList>();
        byte count = 0;
        // Indices with three or more cards become groups of their own. The keys are copied into a
        // list so that removing from groupByIndex inside the loop is allowed.
        List<byte> keys = new List<byte>(groupByIndex.Keys);
        foreach (var key in keys)
        {
            if (groupByIndex[key].Count >= 3)
            {
                groups.Add(count, groupByIndex[key]);
                ++count;
                groupByIndex.Remove(key);
            }
        }
        // Each row names three indices that are grouped together when all three are still present.
        // Every present index has at least one card, so total is always at least 3 at that point.
        // An index already taken by the step above makes its row fail.
        byte[,] assist = {
            { 12,13,14 },
            { 18,19,20 },
            { 10,11,0 },
            { 2, 16, 17 },
            { 7,8,21 },
            { 6,9,15 }
        };
        for (int i = 0; i < 6; ++i)
        {
            if (groupByIndex.ContainsKey(assist[i, 0]) && groupByIndex.ContainsKey(assist[i, 1]) && groupByIndex.ContainsKey(assist[i, 2]))
            {
                int total = groupByIndex[assist[i, 0]].Count + groupByIndex[assist[i, 1]].Count + groupByIndex[assist[i, 2]].Count;

                if (total >= 3)
                {
                    groups.Add(count, groupByIndex[assist[i, 0]]);
                    groups[count].AddRange(groupByIndex[assist[i, 1]]);
                    groups[count].AddRange(groupByIndex[assist[i, 2]]);
                    ++count;
                    groupByIndex.Remove(assist[i, 0]);
                    groupByIndex.Remove(assist[i, 1]);
                    groupByIndex.Remove(assist[i, 2]);
                }
            }
        }
        // Leftover indices are packed in key order into the current group, which closes once it
        // holds more than 4 cards. For example, leftovers of 2, 2 and 1 cards close after the
        // third (5 cards), and the next leftover starts a new group.
        keys = new List<byte>(groupByIndex.Keys);
        int _count = 0;
        foreach (var key in keys)
        {
            if (groups.ContainsKey(count))
            {
                groups[count].AddRange(groupByIndex[key]);
            }
            else
            {
                groups.Add(count, groupByIndex[key]);
            }
            _count += groupByIndex[key].Count;
            if (_count > 4)
            {
                ++count;
                _count = 0;
            }
        }
        // Group key k goes to CardGroup_(k+1) for keys up to 9. From key 10 on, the name is
        // CardGroup_k, so keys 9 and 10 both land in CardGroup_10. Each card is added to its
        // target without arranging and then removed from CardGroup_1's view.
        keys = new List<byte>(groups.Keys);
        CardGroupView pcg = GameObject.Find("CardGroup_1").GetComponent<CardGroupView>();
        foreach (var key in keys)
        {
            string name = "CardGroup_";
            if (key + 1 > 10)
            {
                name += key;
            }
            else
            {
                name += key + 1;
            }
            CardGroupView anchor = GameObject.Find(name).GetComponent<CardGroupView>();
            foreach (GameObject card in groups[key])
            {
                if (card != null)
                {
                    anchor.AddCard(card, false);
                    pcg.RemoveCard(card, false, false);
                }
            }
        }
        groups = null;
        groupByIndex = null;
        // Arranging is left to the Game_Event_Arrange_All_Card_Group_ message, sent once at the
        // end.
        MessageEvent.Instance.SendMessage("Game_Event_Arrange_All_Card_Group_", null);
    }

    private void DrawFLSPlayerHandCards(byte[] cards)
    {
        // Same pipeline as DrawPlayerHandCards under FLS rules, where indices 16 apart are the
        // same card in its three colours.
        Dictionary<byte, ArrayList> groupByIndex = new Dictionary<byte, ArrayList>();
        for (int i = 0; i < cards.Length; ++i)
        {
            byte value = cards[i];
            if (value == 0)
            {
                continue;
            }
            GameObject card = m_CardGroups[0].GetComponent<CardGroupView>().AddCard(value);
            if (groupByIndex.ContainsKey(card.GetComponent<Card>().Index))
            {
                groupByIndex[card.GetComponent<Card>().Index].Add(card);
            }
            else
            {
                groupByIndex.Add(card.GetComponent<Card>().Index, new ArrayList() { card });
            }
        }
        Dictionary<byte, ArrayList> groups = new Dictionary<byte, ArrayList>();
        byte count = 0;
        List<byte> keys = new List<byte>(groupByIndex.Keys);
        foreach (var key in keys)
        {
            if (groupByIndex[key].Count >= 3)
            {
                groups.Add(count, groupByIndex[key]);
                ++count;
                groupByIndex.Remove(key);
            }
        }
        // Each row is one card in its three colours (value, +16, +32); when all three are present,
        // they form one group.
        byte[,] assist = {
            { 1,17,33 },
            { 2,18,34 },
            { 3,19,35 },
            { 7,23,39 },
            { 8,24,40 },
            { 4,20,36 },
            { 5,21,37 },
            { 6,22,38 }
       
        };
        for (int i = 0; i < 8; ++i)
        {
            if (groupByIndex.ContainsKey(assist[i, 0]) && groupByIndex.ContainsKey(assist[i, 1]) && groupByIndex.ContainsKey(assist[i, 2]))
            {
                int total = groupByIndex[assist[i, 0]].Count + groupByIndex[assist[i, 1]].Count + groupByIndex[assist[i, 2]].Count;
                if (total >= 3)
                {
                    groups.Add(count, groupByIndex[assist[i, 0]]);
                    groups[count].AddRange(groupByIndex[assist[i, 1]]);
                    groups[count].AddRange(groupByIndex[assist[i, 2]]);
                    ++count;
                    groupByIndex.Remove(assist[i, 0]);
                    groupByIndex.Remove(assist[i, 1]);
                    groupByIndex.Remove(assist[i, 2]);
                }
            }
        }
        // Then any two colours of the same card that are still present form a pair group. Rows are
        // tried in order, so once 1 and 17 are grouped, the rows with 1 or 17 no longer match and
        // 33 stays for the later steps.
        byte[,] assis2 = {
            { 1,17 },{ 17,33 },{ 1,33 },
            { 2,18 },{ 18,34 },{ 2,34 },
            { 3,19 },{ 19,35 },{ 3,35 },
            { 7,23 },{ 23,39 },{ 7,39 },
            { 8,24 },{ 24,40 },{ 8,40 },
            { 4,20 },{ 20,36 },{ 4,36 },
            { 5,21 },{ 21,37 },{ 5,37 },
            { 6,22 },{ 22,38 },{ 6,38 } };
        for (int i = 0; i < 24; ++i)
        {
            
            if (groupByIndex.ContainsKey(assis2[i, 0]) && groupByIndex.ContainsKey(assis2[i, 1]))
            {
                int total = groupByIndex[assis2[i, 0]].Count  + groupByIndex[assis2[i, 1]].Count;
                if (total >= 2)
                {
                    groups.Add(count, groupByIndex[assis2[i, 0]]);
                    groups[count].AddRange(groupByIndex[assis2[i, 1]]);
                    ++count;
                    groupByIndex.Remove(assis2[i, 0]);
                    groupByIndex.Remove(assis2[i, 1]);
                }
            }
        }
        // Any single index left with exactly two cards becomes its own group.
        keys = new List<byte>(groupByIndex.Keys);
        foreach (var key in keys)
        {
            if(groupByIndex[key].Count==2)
            {
                groups.Add(count, groupByIndex[key]);
                ++count;
                groupByIndex.Remove(key);
            }
        }
      

        // Leftovers are packed as in the non-FLS version, but a group closes once it exceeds 3
        // cards.
        keys = new List<byte>(groupByIndex.Keys);
        int _count = 0;
        foreach (var key in keys)
        {
            if (groups.ContainsKey(count))
            {
                groups[count].AddRange(groupByIndex[key]);
            }
            else
            {
                groups.Add(count, groupByIndex[key]);
            }
            _count += groupByIndex[key].Count;
            if (_count > 3)
            {
                ++count;
                _count = 0;
            }
        }

        keys = new List<byte>(groups.Keys);
        CardGroupView pcg = GameObject.Find("CardGroup_1").GetComponent<CardGroupView>();
        foreach (var key in keys)
        {
            string name = "CardGroup_";
            if (key + 1 > 10)
            {
                name += key;
            }
            else
            {
                name += key + 1;
            }
            CardGroupView anchor = GameObject.Find(name).GetComponent<CardGroupView>();
            foreach (GameObject card in groups[key])
            {
                if (card != null)
                {
                    anchor.AddCard(card, false);
                    pcg.RemoveCard(card, false, false);
                }
            }
        }
        groups = null;
        groupByIndex = null;
        MessageEvent.Instance.SendMessage("Game_Event_Arrange_All_Card_Group_", null);
    }
    /// <summary>
    /// 清除玩家的牌值
    /// </summary>
    private void ClearHandCards()
    {
        foreach (var item in m_CardGroups)
        {
            if (item.transform.childCount > 0)
            {
                // Children are copied out first and destroyed from the copy, then unused assets
                // are released; the groups themselves stay in place, empty.
                GameObject[] gorecover = new GameObject[item.transform.childCount];

                for (int i = 0; i < item.transform.childCount; i++)
                {
                    gorecover[i] = item.transform.GetChild(i).gameObject;
                }
                for (int i = 0; i < gorecover.Length; i++)
                {
                    NGUITools.Destroy(gorecover[i]);
                    gorecover[i] = null;
                }
                Resources.UnloadUnusedAssets();
            }
        }
    }

    /// <summary>
    /// 整理藏牌，只会有一个位置
    /// </summary>
    /// <param name="index"></param>
    private void ClassifyCang(byte index)
    {
        // Gathers every hand card of one index into the group that already holds most of them.
        GameObject biggest = null;
        List<GameObject> little = new List<GameObject>();

        List<List<GameObject>> buff = new List<List<GameObject>>();
        //先寻找所有存放索引的组，并计算出现而在哪个组最多
        foreach (var item in m_CardGroups)
        {
            List<GameObject> same = item.GetComponent<CardGroupView>().GetCards(index);
            if (same != null && same.Count > 0)
            {
                little.Add(item);
                buff.Add(same);
            }
        }

        // 计算出现次数
        if (buff != null && buff.Count > 0)
        {
            // The strict > keeps the first group on ties. For example, groups holding 1, 3 and 3
            // cards pick the second group, and the others' cards move there.
            int max = 0;
            for (int i = 0; i < little.Count; ++i)
            {
                if (buff[i].Count > buff[max].Count)
                {
                    max = i;
                }
            }
            biggest = little[max];
        }

        // 将其他组移植到最大组
        if (biggest != null && buff != null && buff.Count > 0)
        {
            foreach (var item in buff)
            {
                foreach (var card in item)
                {
                    // Every matching card, including those already in the chosen group, is removed
                    // from its current view and added to the chosen one. It is then reparented and
                    // marked so NGUI re-checks which panel it belongs to.
                    card.transform.parent.GetComponent<CardGroupView>().RemoveCard(card, false, false);
                    biggest.GetComponent<CardGroupView>().AddCard(card, false);
                    card.transform.parent = biggest.transform;
                    NGUITools.MarkParentAsChanged(card);
                }
            }
            // Every group that held a match is rearranged, the chosen one included.
            foreach (var item in little)
            {
                item.GetComponent<CardGroupView>().Arrange(false);
            }
        }
    }
    /// <summary>
    /// 绑定页面事件
    /// </summary>
    private void BindEvent()
    {
        // Each listener is assigned with =, replacing any earlier handler. Both dismiss buttons
        // share BtnDismissClick.
        if (m_SetDismiss != null)
        {
            UIEventListener.Get(m_SetDismiss).onClick = BtnDismissClick;
        }
        if (m_BtnMenu != null)
        {
            UIEventListener.Get(m_BtnMenu).onClick = BtnMenuClick;
        }
        if (m_BtnMenuExit != null)
        {
            UIEventListener.Get(m_BtnMenuExit).onClick = MenuExitClick;
        }
        if (m_BtnDismiss != null)
        {
            UIEventListener.Get(m_BtnDismiss).onClick = BtnDismissClick;
        }
        if (m_BtnReady != null)
        {
            UIEventListener.Get(m_BtnReady).onClick = BtnReadyCliek;
        }
        if (m_BtnShare != null)
        {
            UIEventListener.Get(m_BtnShare).onClick = BtnShareClick;
        }
        // m_BtnOutCard is the only button without a null check, so it must be assigned in the
        // scene.
        UIEventListener.Get(m_BtnOutCard).onClick = BtnOutCardOnClick;
    }

    /// <summary>
    /// UI 初始化
    /// </summary>
    private void UIInit()
    {
        if (m_GameData.meChairID == 0)
        {

        }
        GameObject panel = Resources.Load<GameObject>("Prefabs/UI/Game/GameInfoPanel");
        // The instance is renamed GameInfoPanel after creation so other code can find it by that
        // name.
        panel = NGUITools.AddChild(GameObject.Find("UI Root"), panel);
        panel.name = "GameInfoPanel";
        // Asks for the round info whose reply (the round-data message) decides whether the card
        // counter is shown.
        MessageEvent.Instance.SendMessage("MDM_GF_GAME_SUB_C_GET_ROUND_INFO", null);
    }
    /// <summary>
    /// 显示操作面板
    /// </summary>
    /// <param name="panel"></param>
    public GameObject ShowOperatePanel()
    {
        // Returns the open OperatePanel when one is found by name, so several calls while one
        // message is handled add options to the same panel; HideOperatePanel destroys it.
        GameObject panel = GameObject.Find("OperatePanel");
        if (panel != null)
        {
            return panel;
        }
        GameObject prefab = Resources.Load<GameObject>("Prefabs/UI/Game/OperatePanel");
        prefab = NGUITools.AddChild(GameObject.Find("UI Root"), prefab);
        prefab.name = "OperatePanel";
        return prefab;
    }
    /// <summary>
    /// 当阳趴游戏结束界面显示
    /// </summary>
    public GameObject ShowFLSGameEndPanel()
    {
        // The FLS end view is created under UI Root and renamed GameEndView; the caller fills it
        // in.
        GameObject prefab = Resources.Load("Prefabs/UI/Game/GameEndView") as GameObject;
        prefab = NGUITools.AddChild(GameObject.Find("UI Root"), prefab);
        prefab.name = "GameEndView";
        return prefab;
    }

    /// <summary>
    /// 游戏结束界面显示
    /// </summary>
    /// <param name="panel"></param>
    public GameObject ShowGameEndPanel()
    {
        GameObject prefab = Resources.Load<GameObject>("Prefabs/UI/Game/HPGameEndView");
        prefab = NGUITools.AddChild(GameObject.Find("UI Root"), prefab);
        prefab.name = "GameEndPanel";
        return prefab;
    }
    /// <summary>
    /// 显示自己的胡界面
    /// </summary>
    /// <param name="panel"></param>
    public GameObject ShowHuOperatePanel()
    {
        // Unlike ShowOperatePanel, this never reuses an instance: each call adds another
        // HuOperatePanel, and HideHuOperatePanel destroys only the one GameObject.Find returns.
        GameObject prefab = Resources.Load<GameObject>("Prefabs/UI/Game/HuOperatePanel");
        prefab = NGUITools.AddChild(GameObject.Find("UI Root"), prefab);
        prefab.name = "HuOperatePanel";
        return prefab;
    }
    /// <summary>
    /// 隐藏自己的胡界面
    /// </summary>
    public void HideHuOperatePanel()
    {
        // Destroys the first HuOperatePanel found by name, if any.
        GameObject panel = GameObject.Find("HuOperatePanel");
        if (panel != null)
        {
            NGUITools.Destroy(panel);
        }
    }

    private void ShowGanTaOpearteCardGroup(List<CmdHuapai.CMD_WeaveItem> items, GameObject panel)
    {
        foreach (var item in items)
        {

            // cbCenterCard is an index here and is turned back into a value for the panel. Indices
            // 0, 2, 4, 6 and 8 carry 2 hua cards, the same rule OnGameOperateResult applies when a
            // gan-ta upgrades a weave.
            byte value = item.cbCenterCard;

            int huaCardCount = 0;
            if (value == 0 || value == 2 || value == 4 || value == 6 || value == 8)
            {
                huaCardCount = 2;
            }
            panel.GetComponent<OperatePanelView>().SetOperateCardGroup(GameLogic.WIK_WU_CANG, GameLogic.SwitchIndex2Value((byte)value), huaCardCount, 0, 0, true);
        }
    }

    /// <summary>
    /// 隐藏操作面板
    /// </summary>
    /// <param name="panel"></param>
    public void HideOperatePanel()
    {
        GameObject panel = GameObject.Find("OperatePanel");
        // The bool conversion of a Unity object is false both for null and for an object that has
        // already been destroyed.
        if ((bool)panel)
        {
            NGUITools.Destroy(panel);
        }
    }
    /// <summary>
    /// 菜单按钮点击
    /// </summary>
    /// <param name="go"></param>
    private void BtnMenuClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        // Opening the menu swaps the menu button for the exit button; MenuExitClick reverses all
        // three states.
        m_MenuPanel.SetActive(true);
        m_BtnMenu.SetActive(false);
        m_BtnMenuExit.SetActive(true);
    }
    /// <summary>
    /// 退出菜单点击
    /// </summary>
    /// <param name="go"></param>
    private void MenuExitClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        m_MenuPanel.SetActive(false);
        m_BtnMenu.SetActive(true);
        m_BtnMenuExit.SetActive(false);
    }

    /// <summary>
    /// 解散按钮点击
    /// </summary>
    /// <param name="btn"></param>
    private void BtnDismissClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        // The click is turned into Game_Event_OnClick_Dissmision, which Execute maps to OnDismiss.
        MessageEvent.Instance.SendMessage("Game_Event_OnClick_Dissmision", null);
    }

    /// <summary>
    /// 游戏过程中点击解散按钮
    /// </summary>
    private void OnDismiss()
    {
        // The chair matters only while the status is 0. Chair 0 sends 404/56; another chair sends
        // 202/103 while BaoFangManager.m_CurRound is 1 or less, and 404/56 after that. Any
        // non-zero status sends 404/56, so chair 2 in round 3 at status 0 also sends 404/56.
        if (m_GameData.GameStatus == 0)
        {
            // 解散房间
            if (m_GameData.meChairID == 0)
            {
                SocketManage.Instance.SendCmd(SocketCode.GameServer, 404, 56, true);
            }
            // 玩家解散
            else
            {
                if (BaoFangManager.m_CurRound <= 1)
                {
                    SocketManage.Instance.SendCmd(SocketCode.GameServer, 202, 103, true);
                }
                else
                {
                    SocketManage.Instance.SendCmd(SocketCode.GameServer, 404, 56, true);
                }
            }
        }
        else
        {
            SocketManage.Instance.SendCmd(SocketCode.GameServer, 404, 56, true);
        }
    }
    /// <summary>
    /// 游戏准备按钮点击
    /// </summary>
    /// <param name="go"></param>
    private void BtnReadyCliek(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        MessageEvent.Instance.SendMessage("Game_Event_User_Ready", null);
    }


    /// <summary>
    /// 分享按钮点击
    /// </summary>
    /// <param name="btn"></param>
    private void BtnShareClick(GameObject btn)
    {
        SoundManager.Instance.PlayButtonSound();
        // Room id 0, the value OnDestroy leaves behind, means there is nothing to share.
        if (BaoFangManager.m_RoomID == 0)
        {
            return;
        }

        string gengeStr = string.Empty;
        int userCount = GetSitUserCount();
        // With 1 to 3 seated players, a shortfall note such as 2缺1 (for two players) is built; 3
        // players give 3缺0, and 0 or 4 or more give none.
        if (userCount > 0 && userCount < 4)
        {
            gengeStr = userCount + "缺" + (3 - userCount);
        }

        string url = "http://share.example/hpclub/index.html";
        // The title uses the note right away; the club check below clears it only for the
        // description.
        string shareTitle = "来这玩花牌 房号" + BaoFangManager.m_RoomID + " (点击即可进入房间) " + gengeStr;
        string shareDes = string.Empty;
        int jushu = 4;

        string maokanStr = string.Empty;
        string jiangfenStr = string.Empty;
        string gameRuleStr = string.Empty;
        string gameXuangduanStr = string.Empty;
        string caozuoStr = string.Empty;
        string fangpaoStr = string.Empty;
        // The initial 4 is replaced by the stored All_Round value, which PlayerPrefs.GetInt
        // returns as 0 when the key is missing.
        jushu = PlayerPrefs.GetInt("All_Round");

        if (PlayerPrefs.GetInt("MaoKan") == 2)
        {
            maokanStr = "【不带坎不带毛】";
        }
        if (PlayerPrefs.GetInt("MaoKan") == 1)
        {
            maokanStr = "【带坎带毛】";
        }
        // A base score of 0 leaves the score tag out.
        jiangfenStr = GameInfoPanelManager.Instance.BaseSore == 0 ? String.Empty : "【底分" + GameInfoPanelManager.Instance.BaseSore + "】";

        if (GameInfoPanelManager.Instance.OneTree == 2)
        {
            gameRuleStr += "【一棵树】";
        }
        if (GameInfoPanelManager.Instance.TwoSentence == 2)
        {
            gameRuleStr += "【两圆句】";
        }
        if (GameInfoPanelManager.Instance.ZiMoDaiHong == 2)
        {
            gameRuleStr += "【自摸带红】";
        }
        if (GameInfoPanelManager.Instance.Xueliu == 2)
        {
            gameRuleStr += "【血流玩法】";
        }
        // 计分方式
        gameRuleStr += GameInfoPanelManager.Instance.ScoreType == 3 ? "【根计分】" : "【胡计分】";

        if (GameInfoPanelManager.Instance.CheAnMao == 2)
        {
            caozuoStr += "【扯暗毛】";
        }
        if (GameInfoPanelManager.Instance.ChaTing == 2)
        {
            caozuoStr += "【查硬听】";
        }
        if (GameInfoPanelManager.Instance.ChaTing == 3)
        {
            caozuoStr += "【查软听】";
        }
        if (GameInfoPanelManager.Instance.TieMao == 2)
        {
            caozuoStr += " 【贴毛加分】 ";
        }
        if (GameInfoPanelManager.Instance.YiChangBaoChong == 2)
        {
            caozuoStr += "【包铳】";
        }
        if (GameInfoPanelManager.Instance.HuLimiteScore == 1)
        {
            caozuoStr += "【二十一胡】";
        }
        if (GameInfoPanelManager.Instance.HuLimiteScore == 2)
        {
            caozuoStr += "【三十一胡】";
        }

        // 放炮方式
        if (GameInfoPanelManager.Instance.FangPaoType == 2)
        {
            fangpaoStr = "【包铳】";
        }
        if (GameInfoPanelManager.Instance.FangPaoType == 1)
        {
            fangpaoStr = "【陪铳】";
        }
        if (GameInfoPanelManager.Instance.FangPaoType == 3)
        {
            fangpaoStr = "【半边铳】";
        }
        // 设置规则
        string xuangduanStr = string.Empty;
        xuangduanStr += "【" + jushu + " 局】";
        if (GameInfoPanelManager.Instance.GanTa == 1)
        {
            xuangduanStr += " 【赶踏胡】";
        }
        if (GameInfoPanelManager.Instance.GanTa == 2)
        {
            xuangduanStr += " 【赶踏不胡】";
        }
        if (GameInfoPanelManager.Instance.ZhuJingJianBan == 2)
        {
            xuangduanStr += " 【桌面精不算主精】";
        }
        if (GameInfoPanelManager.Instance.ScoreType == 2)
        {
            xuangduanStr += " 【胡计分】";
        }
        if (GameInfoPanelManager.Instance.ScoreType == 1)
        {
            xuangduanStr += " 【坡计分】";
        }
        if (GameInfoPanelManager.Instance.m_HPBaoChong == 2)
        {
            xuangduanStr += " 【包铳】 ";
        }
        if (GameInfoPanelManager.Instance.m_YiKanJing == 1)//--一坎精分享文案
        {
            xuangduanStr += "【不加精】";
        }
        if (GameInfoPanelManager.Instance.m_YiKanJing == 2)
        {
            xuangduanStr += "【加一坎精】";
        }
        if (GameInfoPanelManager.Instance.m_YiKanJing == 3)
        {
            xuangduanStr += "【加两底花】";
        }
        string Clubinfo = string.Empty;
        bool shareVerify = false;
        // A club room adds the club name and room number and shares with verify false. A non-club
        // room drops the shortfall note and the club text and shares with verify true.
        if (GameInfoPanelManager.Instance.m_ClubID != 0)
        {
            Clubinfo = "【俱乐部:" + GameInfoPanelManager.Instance.m_ClubName + "】" + "【房号:" + BaoFangManager.m_RoomID + "】";
            shareVerify = false;
        }
        else
        {
            gengeStr = string.Empty;
            Clubinfo = string.Empty;
            shareVerify = true;
        }

        // FLS descriptions list the FLS game type, round count, and the mao/kan, base score, rule
        // and operation tags. Other games use the GameName stored by the share-ID handler, with
        // the option, base score and fang pao tags.
        if (Global.CurGameType == GameType.FLS)
        {
            string gameType = PlayerPrefs.GetString("FLSGameType");
            shareDes = Clubinfo + "【" + gameType + "】" + "【" + jushu + "局】" + gengeStr + maokanStr + jiangfenStr + gameRuleStr + caozuoStr;
        }
        else
        {
            shareDes = Clubinfo + "【" + PlayerPrefs.GetString("GameName") + "】" + gengeStr + xuangduanStr + jiangfenStr + fangpaoStr;
        }
        shareDes += "速度来战";
        Debug.LogWarning("分享的des:" + shareDes);
        // The room id travels both in the title and as its own string argument.
        Wechat.Share(url, shareTitle, shareDes, BaoFangManager.m_RoomID.ToString(), shareVerify);

    }
    /// <summary>
    /// 有效玩家数量，不处理观察者数量
    /// </summary>
    /// <returns></returns>
    private int GetSitUserCount()
    {
        // Counts the occupied chairs of the local table up to ChairCount; a missing table gives 0.
        int count = 0;
        GameTable curTable = RoomManager.Instance.GetTable(m_GameData.meTableID);
        if (curTable == null)
        {
            return 0;
        }
        for (int i = 0; i < curTable.ChairCount; i++)
        {
            int playeNum = GameLogic.GetPlayerNum((ushort)i);
            GamePlayer user = curTable.GetPlayer(i);
            if (user != null)
            {
                ++count;
            }
        }
        return count;
    }
    /// <summary>
    /// 出牌按钮点击
    /// </summary>
    /// <param name="btn"></param>
    private void BtnOutCardOnClick(GameObject btn)
    {
        SoundManager.Instance.PlayButtonSound();
        // Resetting the scale before ScaleFrom makes each click replay the same pop from half size
        // over 0.8 seconds.
        btn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        iTween.ScaleFrom(btn, new Vector3(0.5f, 0.5f, 0.5f), 0.8f);
        try
        {
            // The hand groups handle the actual play; any exception from a receiver is swallowed.
            m_CardGroups[0].transform.parent.BroadcastMessage("OnBtnOutCardClick");
        }
        catch
        {

        }
    }
    /// <summary>
    /// 获取玩家的性别
    /// </summary>
    /// <param name="gender"></param>
    private GameGender GetPlayerGender(int svrChair)
    {
        try
        {
            // Casts the stored gender byte. Any exception, such as a chair outside TablePlayers or
            // a null entry, is logged and FEMALE is returned, so callers always get a voice.
            return (GameGender)(m_GameData.TablePlayers[svrChair].cbGender);
        }
        catch (Exception e)
        {
            Log4netHelper.GetLogger().WriteLog("GetPlayerGender:" + e.Message);
            return GameGender.FEMALE;
        }
    }
    /// <summary>
    /// 玩法事件声音
    /// </summary>
    /// <param name="gender"></param>
    /// <param name="ev"></param>
    private void PlayEventSound(GameGender gender, string ev)
    {
        // Builds Table/<Boy|Girl>/<event>, e.g. Table/Boy/zimo; a gender that matches neither case
        // leaves out the folder, giving Table/zimo.
        string buffer = "Table/";
        switch (gender)
        {
            case GameGender.MALE:
                {
                    buffer += "Boy/";
                }
                break;
            case GameGender.FEMALE:
                {
                    buffer += "Girl/";
                }
                break;
            default:
                break;
        }
        buffer += ev.ToString();
        SoundManager.Instance.PlaySound(buffer);
    }
    /// <summary>
    /// 牌声音
    /// </summary>
    /// <param name="gender"></param>
    /// <param name="index"></param>
    private void PlayCardSound(GameGender gender, byte index)
    {
        // Builds Card/<Boy|Girl>/<index>, so a female player and index 12 give Card/Girl/12.
        string buffer = "Card/";
        switch (gender)
        {
            case GameGender.MALE:
                {
                    buffer += "Boy/";
                }
                break;
            case GameGender.FEMALE:
                {
                    buffer += "Girl/";
                }
                break;
            default:
                break;
        }
        buffer += index.ToString();
        SoundManager.Instance.PlaySound(buffer);
    }
    /// <summary>
    /// 操作声音
    /// </summary>
    /// <param name="gender"></param>
    private void PlayOperateSound(GameGender gender, int op, bool isGanTa)
    {
        // A gan-ta always uses ganta. Otherwise the suffix depends on code and game type, so a
        // male FLS dui gives Table/Boy/flsdui; a code with no match plays the bare gender folder
        // path.
        string buffer = "Table/";
        switch (gender)
        {
            case GameGender.MALE:
                {
                    buffer += "Boy/";
                }
                break;
            case GameGender.FEMALE:
                {
                    buffer += "Girl/";
                }
                break;
            default:
                break;
        }
        // The checks below are independent ifs, so codes that share a value would append more than
        // one suffix.
        if (isGanTa)
        {
            buffer += "ganta";
        }
        else
        {
            if (op == GameLogic.WIK_DUI) //对牌
            {
                buffer += Global.CurGameType != GameType.FLS ? "dui" : "flsdui";
            }
            if (op == GameLogic.WIK_SAN_ZHAO)
            {
                buffer += Global.CurGameType != GameType.FLS ? "zhao" : "mao";
            }
            if (op == GameLogic.WIK_SI_ZHAO)//开饭
            {
                buffer += "kaifan";
            }
            if (op == GameLogic.WIK_CHI)//吃
            {
                buffer += "chi";
            }
            if (op == GameLogic.WIK_SI_CANG || op == GameLogic.WIK_WU_CANG)
            {
                buffer += Global.CurGameType != GameType.FLS ? "tong" : "mao";
            }
        }
        SoundManager.Instance.PlaySound(buffer);
    }
    /// <summary>
    /// 播放当阳碰的牌的声音
    /// </summary>
    /// <param name="gender"></param>
    /// <param name="CardVale"></param>
    private void PlayFLSCardSound(GameGender gender, byte CardVale)
    {
        // Builds Card/FLS/<gender>/<value>, so value 33 for a male player gives Card/FLS/Boy/33.
        string buffer = "Card/FLS/";
        switch (gender)
        {
            case GameGender.MALE:
                {
                    buffer += "Boy/";
                }
                break;
            case GameGender.FEMALE:
                {
                    buffer += "Girl/";
                }
                break;
            default:
                break;
        }

        buffer += CardVale;
        SoundManager.Instance.PlaySound(buffer);
    }

    //播放放炮的声音
    private void PlayFLSOperateSound(GameGender gender, string OperateString)
    {
        // Builds Card/FLS/<gender>/<operation>, e.g. Card/FLS/Girl/chi for a female chi.
        string buffer = "Card/FLS/";
        switch (gender)
        {
            case GameGender.MALE:
                {
                    buffer += "Boy/";
                }
                break;
            case GameGender.FEMALE:
                {
                    buffer += "Girl/";
                }
                break;
            default:
                break;
        }
        buffer += OperateString;
    }
    /// <summary>
    /// 出牌动画
    /// </summary>
    /// <param name="origin">出牌开始位置</param>
    private void PlayOutCardAnim(int chair, GameObject card)
    {
        GameObject startPos = m_OperateAnimLocation[chair].gameObject;
        card.transform.localPosition = startPos.transform.position;
        iTween.MoveTo(card, iTween.Hash("", m_OutCardLocations[chair].transform.localPosition, "time", 1.0f));
    }
    /// <summary>
    /// 操作动画
    /// </summary>
    /// <param name="opCode"></param>
    private void PlayOperatedAnim(int chair, int opCode, bool isGanTa = false)
    {
        // A null code shows no icon.
        if (opCode == GameLogic.WIK_NULL)
        {
            return;
        }
        GameObject startPos = m_OperateAnimLocation[chair].gameObject;
        // Atlas and sprite are set on the loaded prefab before NGUITools.AddChild copies it under
        // the seat anchor, so the copy shows the chosen icon; with isGanTa, the gan-ta icon is
        // used whatever the code.
        GameObject attach = Resources.Load<GameObject>("Prefabs/UI/Common/CommonSprite");
        UIAtlas atlas = Resources.Load<UIAtlas>("Prefabs/Atlas/SDR");
        UISprite sp = attach.GetComponent<UISprite>();
        sp.atlas = atlas;
        if (isGanTa)
        {
            sp.spriteName = "op_icon_ganta";
        }
        else
        {
            // The sprite checks are independent ifs, so when codes share a value the later match
            // decides. FLS shows the kai mao icon for san zhao, si cang and shunmao.
            if (opCode == GameLogic.WIK_DUI) //对牌
            {
                sp.spriteName = "op_icon_dui";
            }
            if (opCode == GameLogic.FWIK_CHI && Global.CurGameType == GameType.FLS)
            {
                sp.spriteName = "op_icon_chi";
            }
            if (opCode == GameLogic.FWIK_SUNMAO && Global.CurGameType == GameType.FLS)
            {
                sp.spriteName = "op_icon_kaimao";
            }
            if (opCode == GameLogic.WIK_SAN_ZHAO)
            {
                sp.spriteName = Global.CurGameType == GameType.FLS ? "op_icon_kaimao" : "op_icon_zhao";
            }
            if (opCode == GameLogic.WIK_SI_ZHAO)
            {
                sp.spriteName = "op_icon_kaifang";
            }
            if (opCode == GameLogic.WIK_SI_CANG)
            {
                sp.spriteName = Global.CurGameType == GameType.FLS ? "op_icon_kaimao" : "op_icon_sicang";
            }
            if (opCode == GameLogic.WIK_WU_CANG)
            {
                sp.spriteName = "op_icon_wucang";
            }
        }
        attach = NGUITools.AddChild(startPos, attach);
        // After the 1-second zoom to 3x, iTween calls HideAnim on this object with the icon
        // instance as its parameter, and HideAnim destroys it.
        Hashtable param = iTween.Hash(
            "scale", new Vector3(3.0f, 3.0f, 3.0f), "islocal", true, "time", 1.0f,
            "oncomplete", "HideAnim", "oncompletetarget", gameObject, "oncompleteparams", attach);
        iTween.ScaleTo(attach, param);
    }
    /// <summary>
    /// 隐藏动画
    /// </summary>
    public void HideAnim(GameObject go)
    {
        // Public because iTween invokes it by name as the oncomplete target of PlayOperatedAnim.
        NGUITools.Destroy(go);
    }

    //验牌
    public static int FindUserOperateCardCount(int Chair)
    {
        // Counts a chair's operate cards straight from the scene. With a Game instance, it reads
        // child num of OperateAreas, where num is the chair's screen position; otherwise it reads
        // the UIGrid<n> object named from BackGameManager.getUserChair.
        if (Game.Instance != null)
        {
            int num = GameLogic.GetPlayerNum((ushort)Chair);
            // 操作界面
            GameObject operatePanel = GameObject.Find("OperateAreas").transform.GetChild(num).gameObject;
            return operatePanel.transform.childCount;
        }
        else
        {
            int userNum = BackGameManager.Instance.getUserChair(Chair);
            Transform operatePanel = GameObject.Find("UIGrid" + userNum).transform;
            return operatePanel.childCount;

        }

    }

    /// <summary>
    /// 手牌排序
    /// </summary>
    private void SortHandCard()
    {
        //判断最后一张牌是什么 
        GameObject cardgroup_10 = GameObject.Find("CardGroup_9");//最后一张牌的区域
        // With no CardGroup_9 in the scene there is nothing to place.
        if (cardgroup_10 == null)
        {
            return;
        }
        GameObject cardobject = null;
        int value = 0;
        // The loop keeps overwriting cardobject, so it ends on the last child of CardGroup_9; with
        // no children it stays null and the method returns.
        if (cardgroup_10.transform.childCount > 0)
        {
            for (int i = 0; i < cardgroup_10.transform.childCount; i++)
            {
                cardobject = cardgroup_10.transform.GetChild(i).gameObject;
                value = cardobject.GetComponent<Card>().Value;
            }
        }
        if (cardobject == null)
        {
            return;
        }
        //塞给相同花色的区域，并删除最后一个区域的牌
        for (int i = 1; i < 9; i++)
        {
            // Groups 1 to 8 are searched for a card that is the same index in any colour. Value 21
            // matches 5, 21 or 37, and value 40 matches 8, 24 or 40. On a match, the card moves to
            // that group and CardGroup_9 is rearranged.
            string name = "CardGroup_";
            name += i;
            CardGroupView last = GameObject.Find("CardGroup_9").GetComponent<CardGroupView>();
            GameObject winobject = GameObject.Find(name);
            for (int j = 0; j < winobject.transform.childCount; j++)
            {
                GameObject card = winobject.transform.GetChild(j).gameObject;
                if (value < 16)
                {
                    if (card.GetComponent<Card>().Value == value || card.GetComponent<Card>().Value == value + 16 || card.GetComponent<Card>().Value == value + 32)
                    {
                        CardGroupView other = GameObject.Find(name).GetComponent<CardGroupView>();
                        other.AddCard(cardobject, true);
                        last.RemoveCard(cardobject, false, false);
                        last.Arrange(false);
                        break;
                    }


                }
                else if (value > 32)
                {
                    if (card.GetComponent<Card>().Value == value || card.GetComponent<Card>().Value == value - 16 || card.GetComponent<Card>().Value == value - 32)
                    {

                        CardGroupView other = GameObject.Find(name).GetComponent<CardGroupView>();
                        other.AddCard(cardobject, true);
                        last.RemoveCard(cardobject, false, false);
                        last.Arrange(false);
                        break;
                    }

                }
                else
                {
                    if (card.GetComponent<Card>().Value == value || card.GetComponent<Card>().Value == value - 16 || card.GetComponent<Card>().Value == value + 16)
                    {

                        CardGroupView other = GameObject.Find(name).GetComponent<CardGroupView>();
                        other.AddCard(cardobject, true);
                        last.RemoveCard(cardobject, false, false);
                        last.Arrange(false);
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 花牌手牌排序
    /// </summary>
    private void HuaPaiSortHandCard()
    {
        //判断最后一张牌是什么 
        GameObject cardgroup_10 = GameObject.Find("CardGroup_9");//最后一张牌的区域
        // Same placement as SortHandCard, but each value has its own list of related values that
        // the target group must contain.
        if (cardgroup_10 == null)
        {
            return;
        }
        GameObject cardobject = null;
        int value = 0;
        if (cardgroup_10.transform.childCount > 0)
        {
            for (int i = 0; i < cardgroup_10.transform.childCount; i++)
            {
                cardobject = cardgroup_10.transform.GetChild(i).gameObject;
                value = cardobject.GetComponent<Card>().Value;
            }
        }
        if (cardobject == null)
        {
            Debug.LogWarning("最后一区没有pai");
            return;
        }
        //塞给相同花色的区域，并删除最后一个区域的牌
        bool isclicksort = false;
        // Branches are checked top to bottom, so a value is handled by the first branch that lists
        // it; the whole search ends at the first group that accepts the card.
        for (int i = 1; i < 9; i++)
        {
            string name = "CardGroup_";
            name += i;
            CardGroupView last = GameObject.Find("CardGroup_9").GetComponent<CardGroupView>();
            GameObject winobject = GameObject.Find(name);
            for (int j = 0; j < winobject.transform.childCount; j++)
            {
                GameObject card = winobject.transform.GetChild(j).gameObject;
                byte cardvalue = card.GetComponent<Card>().Value;

                // For example, value 33 joins the first group among 1 to 8 that holds a 33, 34, 1
                // or 17.
                if (value == 33 || value == 34)
                {
                    if (cardvalue == 33 || cardvalue == 34 || cardvalue == 1 || cardvalue == 17)
                    {
                        Debug.LogWarning("找到可以组成句子的父类1：" + name);
                        CommonSortCard(name, cardobject, last);
                        isclicksort = true;
                        break;
                    }
                }
                else if (value == 35 || value == 36 || value == 37)
                {
                    if (cardvalue == 35 || cardvalue == 36 || cardvalue == 37)
                    {
                        Debug.LogWarning("找到可以组成句子的父类2：" + name);
                        CommonSortCard(name, cardobject, last);
                        isclicksort = true;
                        break;
                    }
                }
                else if (value == 39 || value == 40 || value == 3 || value == 19)
                {
                    if (cardvalue == 39 || cardvalue == 40 || cardvalue == 3 || cardvalue == 19)
                    {
                        Debug.LogWarning("找到可以组成句子的父类3：" + name);
                        CommonSortCard(name, cardobject, last);
                        isclicksort = true;
                        break;
                    }
                }
                else if (value == 41 || value == 42 || value == 43)
                {
                    if (cardvalue == 41 || cardvalue == 42 || cardvalue == 43)
                    {
                        Debug.LogWarning("找到可以组成句子的父类4：" + name);
                        CommonSortCard(name, cardobject, last);
                        isclicksort = true;
                        break;
                    }
                }
                else if (value == 38)
                {
                    if (cardvalue == 7 || cardvalue == 23 || cardvalue == 10)
                    {
                        Debug.LogWarning("找到可以组成句子的父类5：" + name);
                        CommonSortCard(name, cardobject, last);
                        isclicksort = true;
                        break;
                    }
                }
                else if (value == 44)
                {
                    if (cardvalue == 8 || cardvalue == 9 || cardvalue == 25)
                    {
                        Debug.LogWarning("找到可以组成句子的父类6：" + name);
                        CommonSortCard(name, cardobject, last);
                        isclicksort = true;
                        break;
                    }
                }
                else if (value == 1 || value == 17)
                {
                    if (cardvalue == value || cardvalue == 33 || cardvalue == 34 || cardvalue == 2 || cardvalue == 3)
                    {
                        Debug.LogWarning("找到可以组成句子的父类7：" + name);
                        CommonSortCard(name, cardobject, last);
                        isclicksort = true;
                        break;
                    }
                }
                else if (value == 3 || value == 19)
                {
                    if (cardvalue == value || cardvalue == 2 || cardvalue == 4 || cardvalue == 5 || cardvalue == 21 || cardvalue == 1 || cardvalue == 17)
                    {
                        Debug.LogWarning("找到可以组成句子的父类8：" + name);
                        CommonSortCard(name, cardobject, last);
                        isclicksort = true;
                        break;
                    }
                }
                else if (value == 5 || value == 21)
                {
                    if (cardvalue == value || cardvalue == 6 || cardvalue == 4 || cardvalue == 3 || cardvalue == 19)
                    {
                        Debug.LogWarning("找到可以组成句子的父类9：" + name);
                        CommonSortCard(name, cardobject, last);
                        isclicksort = true;
                        break;
                    }
                }
                else if (value == 7 || value == 23)
                {
                    if (cardvalue == value || cardvalue == 10 || cardvalue == 38)
                    {
                        Debug.LogWarning("找到可以组成句子的父类10：" + name);
                        CommonSortCard(name, cardobject, last);
                        isclicksort = true;
                        break;
                    }
                }
                else if (value == 9 || value == 25)
                {
                    if (cardvalue == value || cardvalue == 8 || cardvalue == 44)
                    {
                        Debug.LogWarning("找到可以组成句子的父类11：" + name);
                        CommonSortCard(name, cardobject, last);
                        isclicksort = true;
                        break;
                    }
                }

            }
            // The flag carries the inner break out to the group loop, so the card is placed at
            // most once.
            if (isclicksort)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Moves the card into the named group, arranging that group, removes it from the source view
    /// without arranging, then rearranges the source.
    /// </summary>
    void CommonSortCard(string groupname, GameObject Parent, CardGroupView View)
    {
        CardGroupView other = GameObject.Find(groupname).GetComponent<CardGroupView>();
        other.AddCard(Parent, true);
        View.RemoveCard(Parent, false, false);
        View.Arrange(false);
    }
    /// <summary>
    /// 剩余牌数
    /// </summary>
    /// <param name="count"></param>
    private void OnCardCount(int count)
    {
        // Same clamp as OnCardDecr: negative counts show as 0.
        if (count <= 0)
        {
            count = 0;
        }
        lb_CardCount.text = count.ToString();
    }



    public void SetTableBG()
    {
        // The background index comes from PlayerPrefs TableBG, which is 0 when unset; index 2
        // loads Sprites/Texture/Club/bg/table_bg_2.
        int i = PlayerPrefs.GetInt("TableBG");
        string bglogonName = "table_bg_" + i;
        Debug.LogWarning("-------------bgName:" + bglogonName);
        // Resources.Load returns null for a missing texture, and that null is assigned to the
        // UITexture as is.
        Texture bg = Resources.Load("Sprites/Texture/Club/bg/" + bglogonName) as Texture;
        ui_TableBG.GetComponent<UITexture>().mainTexture = bg;
        int icon = 333;
        if (Global.CurGameType == GameType.SDR3A)
        { icon = 301; }
        if (Global.CurGameType == GameType.SDR5A)
        { icon = 333; }
        if (Global.CurGameType == GameType.FLS)
        { icon = 300; }
        string tableIconName = "table_icon_" + icon + "_" + i;
    }
    #endregion
}
