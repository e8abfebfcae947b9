/*
 * Runs the in-game info bar of a card table. Awake registers the component for a fixed list of
 * message names, and Execute routes each incoming Message to a handler by name. Server round data
 * becomes one rule-summary label plus a set of PlayerPrefs keys, and the rule flags are kept in
 * fields exposed as properties. Chat codes, emotions, voice notices and head-image clicks are
 * matched to a seat by scanning table chairs and adding a prefab under that seat's anchor; when
 * Global.CurGameType is SDRSDZ the scan covers 8 chairs, otherwise 3. The flipped-card flow runs
 * ShowFanJingAnim, then MoveGoldCard when the animation calls back, then ClearFanjingCard at game
 * end.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameInfoPanelManager : MonoBehaviour, DFICommand
{
    /// <summary>
    /// Inspector-wired references. Start attaches click handlers to m_BtnMenu, m_BtnMenuExit,
    /// m_BtnDissmis, m_BtnChat and m_BtnSetting, so each of these must be assigned in the scene.
    /// </summary>
    [SerializeField]
    private GameObject m_BtnMenu;
    [SerializeField]
    private GameObject m_MenuPanel;
    [SerializeField]
    private GameObject m_BtnMenuExit;
    [SerializeField]
    private GameObject m_BtnDissmis;
    [SerializeField]
    private GameObject m_BtnChat;
    [SerializeField]
    private GameObject m_BtnSetting;
    /// <summary>
    /// m_LbRoomID and m_LbRound are only read here, as UILabel text, by GetRoomID and GetRoundData;
    /// they must carry a UILabel component.
    /// </summary>
    [SerializeField]
    private GameObject m_LbRoomID;
    [SerializeField]
    private GameObject m_LbRound;
    /// <summary>
    /// ui_CardCount is written by OnCardDecr, ui_Timer by FixedUpdate and ui_Version by Start.
    /// </summary>
    [SerializeField]
    private UILabel ui_CardCount;
    [SerializeField]
    private UILabel ui_Timer;
    [SerializeField]
    private UILabel ui_ScoreKind;
    [SerializeField]
    private UILabel ui_Version;
    [SerializeField]
    private UILabel ui_BaseScore;
    [SerializeField]
    private UILabel ui_ZhuJinJianBan;
    /// <summary>
    /// FLSGoldCardValue must carry a Card component whose Value shows the flipped card.
    /// FLSGoldCardBG is switched on after the card moves into place, and ClearFanjingCard hides
    /// both objects.
    /// </summary>
    [SerializeField]
    private GameObject FLSGoldCard;
    [SerializeField]
    private GameObject FLSGoldCardValue;
    [SerializeField]
    private GameObject FLSGoldCardBG;
    /// <summary>
    /// Must carry a UILabel; GameRoundInfo replaces its whole text with the rule summary on every
    /// round data message.
    /// </summary>
    [SerializeField]
    private GameObject ui_TitleInfo1;


    /// <summary>
    /// Filled by GetClubInfo when Game_Event_Club_Info arrives; until then the name is empty and
    /// the ID is 0.
    /// </summary>
    public string m_ClubName = string.Empty;
    public uint m_ClubID = 0;

    /// <summary>
    /// Defaults of 1 and 4 hold until a round data message overwrites them. Cure_Round == 1 is one
    /// of the conditions that allow the player location view to open.
    /// </summary>
    public int Cure_Round = 1;
    public int All_Round = 4;

    /// <summary>
    /// Takes element 0 of the Game_Event_Game_Start_Fanjing payload. MoveGoldCard compares it with
    /// this client's chair to decide whether to send the follow-up command.
    /// </summary>
    private int m_Banker = 0;

    #region 字段
    /// <summary>
    /// Rule flags that stay 0 until round data arrives. GameRoundInfo adds a label only for
    /// specific values, mostly 2.
    /// </summary>
    private uint m_Onetree = 0;

    private uint m_TwoSentence = 0;

    private uint m_ZiMoDaiHong = 0;

    private uint m_FangPaoType = 0;

    private uint m_TieMao = 0;

    private uint m_ChaTing = 0;

    private uint m_CheAnMao = 0;

    /// <summary>
    /// Holds the raw SanShiHiHu value; it is only assigned on the FLS branch of GameRoundInfo.
    /// </summary>
    private uint m_HuLimiteScore = 0;

    /// <summary>
    /// 1房主支付 2平均支付
    /// </summary>
    private byte m_PayDiamondFrom = 0;

    private uint m_GanTa = 0;

    private uint m_ZhuJingJianBan = 0;

    private uint m_ScoreType = 0;

    private uint m_Xueliu = 0;

    /// <summary>
    /// Set from the share server ID message; the same number is also saved as the "roomid" string
    /// preference.
    /// </summary>
    private uint m_RoomID = 0;

    /// <summary>
    /// 底分
    /// </summary>
    private uint m_BaseScore = 1;

    /// <summary>
    /// Defaults to 1, so its label stays off until round data for an FLS game sets it to 2.
    /// </summary>
    private uint m_YiChangBaoChong = 1;

    /// <summary>
    /// Public flags set in GameRoundInfo. For m_DelRed, m_MultHuUsers and m_HPBaoChong a value of 2
    /// adds a label; for m_YiKanJing the values 1, 2 and 3 each pick a different label.
    /// </summary>
    public uint m_DelRed = 0;

    public uint m_MultHuUsers = 0;

    public uint m_YiKanJing = 0;

    public uint m_HPBaoChong = 0;

    /// <summary>
    /// 翻精的牌
    /// </summary>
    private static byte m_JinCard = 0;

    /// <summary>
    /// Reached only through the CurGame property; nothing in this component reads it.
    /// </summary>
    private string m_CurGame = string.Empty;
    #endregion


    /// <summary>
    /// 翻精的牌
    /// </summary>
    public static byte FanJinCard
    {
        // Backed by a static field, so the value is shared by every instance and outlives this
        // component. ShowFanjingCard reads it to set the card face.
        get { return m_JinCard; }
        set { m_JinCard = value; }
    }

    /// <summary>
    /// 当前游戏
    /// </summary>
    public string CurGame
    {
        get
        {
            return m_CurGame;
        }

        set
        {
            m_CurGame = value;
        }
    }

    /// <summary>
    ///  一棵树限制
    /// </summary>
    public uint OneTree
    {
        get
        {
            return m_Onetree;
        }

        set
        {
            m_Onetree = value;
        }
    }

    /// <summary>
    /// 两圆句限制
    /// </summary>
    public uint TwoSentence
    {
        get
        {
            return m_TwoSentence;
        }

        set
        {
            m_TwoSentence = value;
        }
    }


    /// <summary>
    /// 自摸带红
    /// </summary>
    public uint ZiMoDaiHong
    {
        get
        {
            return m_ZiMoDaiHong;
        }

        set
        {
            m_ZiMoDaiHong = value;
        }
    }

    /// <summary>
    /// After GameRoundInfo runs this holds the code its switch picks (1, 2 or 3), not the raw
    /// round.FangPaoType. A raw value that matches no case leaves the previous value in place.
    /// </summary>
    public uint FangPaoType
    {
        get
        {
            return m_FangPaoType;
        }

        set
        {
            m_FangPaoType = value;
        }
    }

    /// <summary>
    /// 底分
    /// </summary>
    public uint BaseSore
    {
        // Written by GameRoundInfo from round.dwBaseScore and then saved under the "BaseScore"
        // preference.
        get
        {
            return m_BaseScore;
        }

        set
        {
            m_BaseScore = value;
        }
    }

    /// <summary>
    /// 贴不贴毛
    /// </summary>
    public uint TieMao
    {
        get
        {
            return m_TieMao;
        }

        set
        {
            m_TieMao = value;
        }
    }

    /// <summary>
    /// 查没查硬听
    /// </summary>
    public uint ChaTing
    {
        get
        {
            return m_ChaTing;
        }

        set
        {
            m_ChaTing = value;
        }
    }

    /// <summary>
    /// 扯暗毛
    /// </summary>
    public uint CheAnMao
    {
        get
        {
            return m_CheAnMao;
        }

        set
        {
            m_CheAnMao = value;
        }
    }

    /// <summary>
    /// Only assigned when the current game type is FLS, so for other games it keeps its earlier
    /// value.
    /// </summary>
    public uint HuLimiteScore
    {
        get
        {
            return m_HuLimiteScore;
        }

        set
        {
            m_HuLimiteScore = value;
        }
    }

    /// <summary>
    /// 1房主支付 2平均支付
    /// </summary>
    public byte PayDiamondFrom
    {
        // Set from round.cbPayDiamondFrom and saved under the "PayDiamond" preference.
        get
        {
            return m_PayDiamondFrom;
        }

        set
        {
            m_PayDiamondFrom = value;
        }
    }

    /// <summary>
    /// Only assigned on the FLS path, and saved under the "BaoChong" preference there.
    /// </summary>
    public uint YiChangBaoChong
    {
        get
        {
            return m_YiChangBaoChong;
        }

        set
        {
            m_YiChangBaoChong = value;
        }
    }


    /// <summary>
    /// 赶塌不没胡
    /// </summary>
    public uint GanTa
    {
        get
        {
            return m_GanTa;
        }

        set
        {
            m_GanTa = value;
        }
    }

    /// <summary>
    /// 有没主精简板
    /// </summary>
    public uint ZhuJingJianBan
    {
        get
        {
            return m_ZhuJingJianBan;
        }

        set
        {
            m_ZhuJingJianBan = value;
        }
    }


    /// <summary>
    /// Holds the raw dwScoreType; the label in GameRoundInfo is chosen by casting the same value to
    /// CmdBaofang.ScoreType.
    /// </summary>
    public uint ScoreType
    {
        get
        {
            return m_ScoreType;
        }

        set
        {
            m_ScoreType = value;
        }
    }

    /// <summary>
    /// FLS only. A value of 2 adds a label, and the value is saved under "SaveXueLiuPlayToLocal".
    /// </summary>
    public uint Xueliu
    {
        get
        {
            return m_Xueliu;
        }

        set
        {
            m_Xueliu = value;
        }
    }
    // Use this for initialization
    void Start()
    {

        // Binds the NGUI click callbacks once. Each handler receives the clicked GameObject, which
        // the handlers here do not use.
        UIEventListener.Get(m_BtnMenu).onClick = BtnMenuClick;
        UIEventListener.Get(m_BtnMenuExit).onClick = MenuExitClick;

        UIEventListener.Get(m_BtnDissmis).onClick = DissmisOnClick;
        UIEventListener.Get(m_BtnChat).onClick = ChatOnClick;
        UIEventListener.Get(m_BtnSetting).onClick = SettingOnClick;
        this.ui_Version.text = "V " + Define.strVersion;
        // PlayerPrefs.GetInt returns 0 when the key is missing, so a fresh install leaves
        // Global.IsBtnOutCard false; only a stored 1 turns it on.
        if (PlayerPrefs.GetInt("OutCardType") == 1) {
            Global.IsBtnOutCard = true;
        }
        else {
            Global.IsBtnOutCard= false;
        }
        // At Start this still writes the field's default of 1 unless a round data message has
        // already set Cure_Round.
        PlayerPrefs.SetInt("Cur_Round", this.Cure_Round);

    }

    void OnGUI()
    {
    }

    void FixedUpdate()
    {
        // Refreshes the clock on every physics step in 24-hour form, for example 14:05.
        this.ui_Timer.text = System.DateTime.Now.ToString("HH:mm");
    }
    /// <summary>
    /// Assigned in Awake, so the most recent instance to wake is the one other scripts reach
    /// through Instance.
    /// </summary>
    private static GameInfoPanelManager _instance;

    public static GameInfoPanelManager Instance
    {
        get
        {
            return _instance;
        }
    }

  /// <summary>
  /// The same array is passed to RegMultiCmd and RemoveMultiCmd. A new case in Execute only
  /// receives messages if its name is also listed here.
  /// </summary>
  private   string[] m_Events = new string[]
        {
            "MDM_GF_GAME_SUB_S_ROUND_DATA",
            "MDM_GF_GAME_SUB_S_SHARE_SERVER_ID",
            "Get_User_Chat_Message",
            "Game_Event_Game_Card_Decr",
            "Game_Event_HeadImg_Click",
            "Game_Event_Show_UserChat",
            "MDM_GF_GAME_SUB_S_GAME_STARTPLAY",
            "MDM_GF_GAME_SUB_S_GAME_STARTCANG",
            "MDM_GF_FRAME_SUB_GF_SCENE",
            "Game_Event_Get_User_Position",
            "Game_Event_New_Gold_Gold_Card",

            "Game_Event_Game_Ready",
            "Game_Event_Game_Start_Fanjing",
            "Game_Event_NewGold_Anim_Call_Back",
            "Game_Event_Game_End",
            "Common_Event_Get_RoomdID_Cang_Icon_True",
            "Game_Event_Game_Hu_Result_Notify",
            "Game_Event_Club_Info",
            "MDM_GF_GAME_SUB_S_PLAYER_POSITION"
        };

    void Awake()
    {
        // Sets the singleton before registering, so a handler triggered by registration already
        // sees Instance.
        _instance = this;

        MessageEvent.Instance.RegMultiCmd(this, m_Events);
    }

    // 当删除此脚本对应的物体之前执行
    void OnDestroy()
    {
        // Unregisters the same names so the message hub no longer calls Execute on a destroyed
        // component.
        MessageEvent.Instance.RemoveMultiCmd(this, m_Events);
    }

    public void Execute(Message msg)
    {
        // Each case casts msg.Body to the type its sender is expected to use. A body of another
        // type throws InvalidCastException, and an unboxing cast needs the exact value type.
        switch (msg.Name)
        {
            // Cure_Round and All_Round are updated before GameRoundInfo runs, so anything that
            // reads them during the summary build sees the new round.
            case "MDM_GF_GAME_SUB_S_ROUND_DATA":
                //接受消息
                CmdBaofang.CMD_S_InviteRoundData round = new CmdBaofang.CMD_S_InviteRoundData();
                round.Init((byte[])msg.Body);
                Cure_Round = round.cbCurrentRound;
                All_Round = round.cbTotalRound;
                GameRoundInfo(round);
                break;
            case "MDM_GF_GAME_SUB_S_SHARE_SERVER_ID":
                CmdBaofang.CMD_S_ShareServerID cmdServerID = new CmdBaofang.CMD_S_ShareServerID();
                cmdServerID.Init((byte[])msg.Body);
                // The room ID is kept twice: as a string preference and as m_RoomID. Then the club
                // info request is sent with this ID, the current game type and the local user ID.
                PlayerPrefs.SetString("roomid", cmdServerID.dwShareServerID.ToString());
                this.m_RoomID = cmdServerID.dwShareServerID;
                SendUtilsPlatform.SendReqClubInfo(cmdServerID.dwShareServerID, System.Convert.ToUInt16(Global.CurGameType), DataManager.Instance.UserData.userID);
                break;
            case "Get_User_Chat_Message":
                UserChatMessage((CMD_GR_UserChat)msg.Body);
                break;
            case "Game_Event_Game_Card_Decr":
                OnCardDecr((int)msg.Body);
                break;
            case "Game_Event_HeadImg_Click":
                // SDRSDZ tables use the 8-chair lookup and the OperateAnimLocation anchors; every
                // other game uses the 3-chair lookup.
                if (Global.CurGameType == GameType.SDRSDZ)
                {
                    SDZAddUserInfoPanel((uint)msg.Body);
                }
                else 
                {
                    AddUserInfoPanel((uint)msg.Body);
                }
                break;
            case "Game_Event_Show_UserChat":
                if (Global.CurGameType == GameType.SDRSDZ)
                {
                    ShowSDZUserVoicePanel((string)msg.Body);
                }
                else
                {
                    ShowUserVoicePanel((string)msg.Body);
                }
                break;
            // Both start messages save the round counters and remove any open location view, so it
            // closes once play begins.
            case "MDM_GF_GAME_SUB_S_GAME_STARTPLAY":
            case "MDM_GF_GAME_SUB_S_GAME_STARTCANG":
                PlayerPrefs.SetInt("Cur_Round", this.Cure_Round);
                PlayerPrefs.SetInt("All_Round", All_Round);
                GameObject old = GameObject.Find("UserLocationView(Clone)");

                if (old != null)
                {
                    NGUITools.Destroy(old);
                }
                break;
            case "MDM_GF_FRAME_SUB_GF_SCENE":
                // The location view is only removed, and the round saved, when the reported game
                // status is non-zero.
                if (DataManager.Instance.GameData.GameStatus != 0)
                {
                    GameObject obj = GameObject.Find("UserLocationView(Clone)");
                    if (obj != null)
                    {
                        NGUITools.Destroy(obj);
                    }

                    PlayerPrefs.SetInt("Cur_Round", this.Cure_Round);
                }
                break;
            // Stores the new card in the static value and then redraws the card face from it.
            case "Game_Event_New_Gold_Gold_Card":
                FanJinCard = (byte)msg.Body;
                ShowFanjingCard();
                break;
            // Listed so the name is accepted, but no work is done for it.
            case "Game_Event_Game_Ready":
                break;
            // SDRSDZ tables never show the location view. Elsewhere it opens only on round 1, with
            // game status 0, and when no copy exists yet, so repeated position messages do not
            // stack views.
            case "MDM_GF_GAME_SUB_S_PLAYER_POSITION":
                if (Global.CurGameType == GameType.SDRSDZ)
                {
                    return;
                }
                if (this.Cure_Round == 1 && DataManager.Instance.GameData.GameStatus == 0 && GameObject.Find("UserLocationView(Clone)") == null)
                {
                    GameObject prefab = Resources.Load("Prefabs/UI/Game/UserLocationView") as GameObject;
                    prefab = NGUITools.AddChild(GameObject.Find("UI Root"), prefab);
                    prefab.GetComponent<UserLocationView>().GetUserDistance((byte[])msg.Body);
                    // The view is created but hidden when Global.ServerContral is below
                    // Define.ClientContral and Define.ChannelID is 1.
                    if (Global.ServerContral < Define.ClientContral && Define.ChannelID == 1)
                    {
                        prefab.SetActive(false);
                    }
                }
                break;
            case "Game_Event_Game_End":
                ClearFanjingCard();
                break;
            case "Game_Event_Game_Start_Fanjing":
                // The payload order is [element 0, element 1, card], unboxed as ushort, ushort and
                // byte. m_Banker takes element 0 while ShowFanJingAnim is given element 1.
                ArrayList arrGoldCard = (ArrayList)msg.Body;
                ushort FanUser = (ushort)arrGoldCard[0];
                ushort Banker = (ushort)arrGoldCard[1];
                byte FanCard = (byte)arrGoldCard[2];
                m_Banker = FanUser;
                FanJinCard = FanCard;
                FLSGoldCardValue.GetComponent<Card>().Value = FanCard;
                Debug.LogWarning("收到翻牌提示:" + FanJinCard);
                ShowFanJingAnim(Banker, FanCard);
                break;
            case "Game_Event_NewGold_Anim_Call_Back":
                MoveGoldCard((byte)msg.Body);
                break;
            // The body must already be a CMD_S_HuReusltNotify object, not raw bytes.
            case "Game_Event_Game_Hu_Result_Notify":
                CmdFls.CMD_S_HuReusltNotify notify = (CmdFls.CMD_S_HuReusltNotify)msg.Body;
                OnHuResultNotify(notify);
                break;
            case "Game_Event_Club_Info":
                GetClubInfo((tagGameClub)msg.Body);
                break;
        }
    }

    /// <summary>
    /// 显示剩余牌数量
    /// </summary>
    /// <param name="cardCount"></param>
    private void OnCardDecr(int cardCount)
    {
        // Appends the unit suffix to the count; for example, 36 becomes "36张".
        ui_CardCount.text = cardCount.ToString() + "张";
    }
    /// <summary>
    /// Builds the summary string piece by piece and saves each rule to PlayerPrefs, so other
    /// screens can read the table's rules back later.
    /// </summary>
    private void GameRoundInfo(CmdBaofang.CMD_S_InviteRoundData round)
    {
        PlayerPrefs.SetInt("All_Round", (int)round.cbTotalRound);


        string str = string.Empty;

        // Example: room 123456 in round 2 of 8 gives "  123456     2 / 8" before any rule labels
        // are added.
        str += "  " + round.dwRoomID + "  ";
        str += "   "+ round.cbCurrentRound + " / " + round.cbTotalRound;


        // For FLS the Po score type shows one label when RuleType is 3 and a different label
        // otherwise. Unlisted score types add nothing.
        switch ((CmdBaofang.ScoreType)round.dwScoreType)
        {
            case CmdBaofang.ScoreType.ScoreType_Hu:
                str += "   胡计分   ";
                break;
            case CmdBaofang.ScoreType.ScoreType_Po:
                if (Global.CurGameType == GameType.FLS)
                {
                    if (round.RuleType == 3)
                    {
                        str += "   根计分   ";
                    }
                    else
                    {
                        str += "   胡计分   ";
                    }
                }
                else
                {
                    str += "   坡计分   ";
                }                
                break;
        }

        // The preference stores 1 for yes, 2 for no and 0 for any other value, and only yes or no
        // adds a label.
        switch ((CmdBaofang.GanTaHuType)round.dwGanTa)
        {
            case CmdBaofang.GanTaHuType.GanTaHu_Yes:
                PlayerPrefs.SetInt("GanTa", 1);
                str += "   赶踏胡   ";
                break;
            case CmdBaofang.GanTaHuType.GanTaHu_No:
                PlayerPrefs.SetInt("GanTa", 2);
                str += "   赶踏不胡   ";
                break;
            default:
                PlayerPrefs.SetInt("GanTa", 0);
                break;
        }
        this.GanTa = round.dwGanTa;



        this.ScoreType = round.dwScoreType;
        // FangPaoType is saved raw here, before the switch below remaps the property to 1, 2 or 3.
        PlayerPrefs.SetInt("ScoreType", (int)round.dwScoreType);
        PlayerPrefs.SetInt("FangPaoType",(int)round.FangPaoType);
        switch ((CmdBaofang.FangPaoType)round.FangPaoType)
        {
            case CmdBaofang.FangPaoType.FangPaoType_TwoLoser:
                str += "   陪铳   ";
                FangPaoType = 1;
                break;
            case CmdBaofang.FangPaoType.FangPaoType_OneLoser:
                str += "   包铳   ";
                FangPaoType = 2;
                break;
            case CmdBaofang.FangPaoType.FangPaoType_OneAndTwoLoser:
                FangPaoType = 3;
                str += "   半边铳   ";
                break;
        }

        // The preference is 2 for TableGold_No and 1 in every other case, and only TableGold_No
        // adds a label.
        switch ((CmdBaofang.TableGoldType)round.dwZhuJinJianBan)
        {
            case CmdBaofang.TableGoldType.TableGold_No:
                PlayerPrefs.SetInt("ZhuJinJianBan", 2);
                str += "   桌面精不算主精   ";
                break;
            case CmdBaofang.TableGoldType.TableGold_Yes:
                PlayerPrefs.SetInt("ZhuJinJianBan", 1);
                break;
            default:
                PlayerPrefs.SetInt("ZhuJinJianBan", 1);
                break;
        }


        this.ZhuJingJianBan = round.dwZhuJinJianBan;
        this.BaseSore = round.dwBaseScore;
        this.m_HPBaoChong = round.dwHPBaoChong;
        this.m_YiKanJing = round.dwYiKanJing;
        Debug.LogWarning("-------4-----BaseSore:"+ BaseSore);
        // SDRSDZ summaries omit the base score, but the value is still stored and saved below.
        if (Global.CurGameType != GameType.SDRSDZ)
        {
            str += "   底分 " + round.dwBaseScore;
        }

        // The three values are checked separately, so at most one of these labels appears.
        if (this.m_YiKanJing == 1)
        {
            str += " 不加精 ";
        }
        if (this.m_YiKanJing == 2)
        {
            str += " 加一坎精 ";
        }
        if (this.m_YiKanJing == 3)
        {
            str += " 加两底花 ";
        }

        if (this.m_HPBaoChong == 2)
        {
            str += " 包铳 ";
        }
        


        this.PayDiamondFrom = round.cbPayDiamondFrom;
        this.m_DelRed = round.dwDelRedCard;
        this.m_MultHuUsers = round.dwMutiPlayerHu;
        if (this.m_DelRed == 2)
        {
            str += "   去红牌   ";
        }
        if (this.m_MultHuUsers == 2)
        {
            str += "   一炮多响   ";
        }

        Debug.LogWarning("------round.dwHPBaoChong:"+round.dwHPBaoChong+",round.dwYiKanJing:"+round.dwYiKanJing);

        // These preferences are written for every game type, whether or not a label was added.
        PlayerPrefs.SetInt("HPBaoChong",(int)round.dwHPBaoChong);
        PlayerPrefs.SetInt("HPJiaYiKanJing",(int)round.dwYiKanJing);
        PlayerPrefs.SetInt("QiRedCard",(int)round.dwDelRedCard);
        PlayerPrefs.SetInt("YiPaoDuoXiang",(int)round.dwMutiPlayerHu);
        PlayerPrefs.SetInt("BaseScore",(int)BaseSore);
        PlayerPrefs.SetInt("PayDiamond",(int)PayDiamondFrom);
        PlayerPrefs.SetInt("RoundCount",(int)round.cbTotalRound);
        PlayerPrefs.SetInt("FLSRoundCount",(int)round.cbTotalRound);
        // Everything in this block runs only for FLS, so the preferences it writes keep their
        // earlier values for other games.
        if (Global.CurGameType == GameType.FLS)
        {
            // No default case: an unlisted value writes no MaoKan preference and adds no label.
            switch ((CmdBaofang.DaiMaoDaiKanType)round.dwMaoKan)
            {
                case CmdBaofang.DaiMaoDaiKanType.DaiMaoDaiKan_No:
                    PlayerPrefs.SetInt("MaoKan",2);
                    str += "   不带坎不带毛   ";
                    break;
                case CmdBaofang.DaiMaoDaiKanType.DaiMaoDaiKan_Yes:
                    PlayerPrefs.SetInt("MaoKan",1);
                    str += "   带坎带毛   ";
                    break;
            }

            // Each known RuleType sets the TableLogo sprite and saves the game name twice. The
            // scene must contain an object named TableLogo with a UISprite, and only the YuanAn
            // rule also broadcasts a message.
            switch ((CmdBaofang.FLSGameType)round.RuleType)
            {
                case CmdBaofang.FLSGameType.YiChangOldGold:
                    GameObject.Find("TableLogo").GetComponent<UISprite>().spriteName = "yichangoldgold";
                    PlayerPrefs.SetString("FLSGameType", "宜昌老精");
                    PlayerPrefs.SetString("GameName", "宜昌老精");
                    break;
                case CmdBaofang.FLSGameType.DangYangFanGold:
                    GameObject.Find("TableLogo").GetComponent<UISprite>().spriteName = "table_logo_dangyang";
                    PlayerPrefs.SetString("FLSGameType", "当阳翻精");
                    PlayerPrefs.SetString("GameName", "当阳翻精");
                    break;
                case CmdBaofang.FLSGameType.YuanAnFanGold:
                    GameObject.Find("TableLogo").GetComponent<UISprite>().spriteName = "table_logo_yuanan";
                    PlayerPrefs.SetString("FLSGameType", "远安翻精");
                    PlayerPrefs.SetString("GameName", "远安翻精");
                    MessageEvent.Instance.SendMessage("Common_Event_Get_RoomdID_Cang_Icon_True", null);
                    break;
                case CmdBaofang.FLSGameType.ZiGuiOldGold:
                    GameObject.Find("TableLogo").GetComponent<UISprite>().spriteName = "ziguioldgold";
                    PlayerPrefs.SetString("FLSGameType", "秭归老精");
                    PlayerPrefs.SetString("GameName", "秭归老精");
                    break;
                case CmdBaofang.FLSGameType.XingShanOldGold:
                    GameObject.Find("TableLogo").GetComponent<UISprite>().spriteName = "xingshanoldgold";
                    PlayerPrefs.SetString("FLSGameType", "兴山老精");
                    PlayerPrefs.SetString("GameName", "兴山老精");
                    break;
            }

            // The limit label comes from SanShiHiHu when it matches 21 or 31. Otherwise it depends
            // on RuleType (2 gives 20, 3 gives 12, anything else 21) and the preference is saved
            // as 0.
            switch ((CmdBaofang.LimiteHuScoreType)round.SanShiHiHu)
            {
                case CmdBaofang.LimiteHuScoreType.LimiteHuCount_21:
                    PlayerPrefs.SetInt("SanShiYiHu", 1);
                    str += "   21胡   ";
                    break;
                case CmdBaofang.LimiteHuScoreType.LimiteHuCount_31:
                    str += "   31胡   ";
                    PlayerPrefs.SetInt("SanShiYiHu", 2);
                    break;
                default:
                    if (round.RuleType == 2)
                    {
                        str += "   20胡   ";
                    }
                    else if (round.RuleType == 3)
                    {
                        str += "   12胡   ";
                    }
                    else
                    {
                        str += "   21胡   ";
                    }
                    PlayerPrefs.SetInt("SanShiYiHu", 0);
                    break;
            }
            // Copies the FLS-only flags into their properties before the label checks below read
            // them through those properties.
            this.HuLimiteScore = round.SanShiHiHu;
            this.TieMao = round.dwTieMao;
            this.ChaTing = round.dwChaTing;
            this.CheAnMao = round.dwCheAnMao;
            this.YiChangBaoChong = round.dwBaoChong;
            this.OneTree = round.OnwTree;
            this.TwoSentence = round.TwoSentence;
            this.ZiMoDaiHong = round.ZiMoDaiHong;
            this.Xueliu = round.dwXueLiu;
            Debug.LogWarning("血流玩法 = "+Xueliu);
       
            PlayerPrefs.SetInt("BaoChong", (int)YiChangBaoChong);
            if (YiChangBaoChong == 2)
            {
               str += "  包铳  ";
            }
            if (CheAnMao == 2)
            {
                str += "   扯暗毛   ";
            }
            if (ChaTing == 2)
            {
                str += "   查硬听   ";
            }
            // ChaTing values 2 and 3 add different labels; since one value cannot be both, at most
            // one appears.
            if (ChaTing == 3)
            {
                str += "   查软听   ";
            }
            if (TieMao == 2)
            {
                str += "   贴毛   ";
            }
            if (OneTree == 2)
            {
                str += "   一棵树   ";
            }
            if (TwoSentence == 2)
            {
                str += "   两圆句   ";
            }
            if (ZiMoDaiHong == 2)
            {
                str += "   自摸带红   ";
            }
            if (Xueliu == 2)
            {
                str += "   血流玩法   ";
            }
            PlayerPrefs.SetInt("SaveChaTing", (int)ChaTing);
            PlayerPrefs.SetInt("SaveCheAnMao", (int)CheAnMao);
            PlayerPrefs.SetInt("SaveQiMao", (int)TieMao);
            PlayerPrefs.SetInt("SaveOneTreeToLocal", (int)OneTree);
            PlayerPrefs.SetInt("SaveTwoSentenceToLocal", (int)TwoSentence);
            PlayerPrefs.SetInt("SaveZiMoDaiHongToLocal", (int)ZiMoDaiHong);
            PlayerPrefs.SetInt("SaveXueLiuPlayToLocal", (int)Xueliu);
        }
        // The version is always the last part of the summary, the same text Start puts on
        // ui_Version.
        str += "    V " + Define.strVersion;
        ui_TitleInfo1.GetComponent<UILabel>().text = str;
    }
    private void GameInfo(CmdBaofang.CMD_S_InviteRoundData round)
    {

    }
    
    private void GetClubInfo(tagGameClub info)
    {
        // The club name arrives as platform-encoded bytes and is decoded into a string.
        m_ClubName = Utility.GetPlatfromEncodingString(info.szClubName);
        m_ClubID = info.dwClubID;
    }

    /// <summary>
    /// Opening the menu shows the panel and swaps the menu button for the exit button;
    /// MenuExitClick reverses all three settings.
    /// </summary>
    void BtnMenuClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        m_MenuPanel.SetActive(true);
        m_BtnMenu.SetActive(false);
        m_BtnMenuExit.SetActive(true);
    }
    void MenuExitClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        m_MenuPanel.SetActive(false);
        m_BtnMenu.SetActive(true);
        m_BtnMenuExit.SetActive(false);
    }

    void DissmisOnClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        // QuitGame is passed as the confirm callback and calls Application.Quit; the null fourth
        // argument is the other callback.
        UIManage.Instance.ShowMessageBox(string.Empty, "确定是否重启游戏？", QuitGame, null);
    }
    private void QuitGame(GameObject btn)
    {
        Debug.LogWarning("exut game");
        Application.Quit();
    }
    void ChatOnClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        // Each click loads and adds a new chat panel under UI Root.
        GameObject prefab = Resources.Load("Prefabs/UI/GameChat/GameChatPanel") as GameObject;
        prefab = NGUITools.AddChild(GameObject.Find("UI Root"), prefab);
    }
    void SettingOnClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        // Each click loads and adds a new settings panel under UI Root.
        GameObject prefab = Resources.Load("Prefabs/UI/Setting/SettingPanel") as GameObject;
        prefab = NGUITools.AddChild(GameObject.Find("UI Root"),prefab);
    }

    /// <summary>
    /// Returns the round label's text exactly as displayed.
    /// </summary>
    public string GetRoundData()
    {
        string str = m_LbRound.GetComponent<UILabel>().text;
        str = str.Replace("/", string.Empty);
        return m_LbRound.GetComponent<UILabel>().text;
    }
    /// <summary>
    /// Returns the room ID label's text exactly as displayed.
    /// </summary>
    public string GetRoomID()
    {
        return m_LbRoomID.GetComponent<UILabel>().text;
    }
    /// <summary>
    /// 接受聊天信息 并显示泡泡
    /// </summary>
    /// <param name="userChat"></param>
    private void UserChatMessage(CMD_GR_UserChat userChat)
    {
        // The message bytes are decoded first. The control text "startfanjing" is not shown; it
        // triggers the flip animation event and returns.
        string str = Utility.GetPlatfromEncodingString(userChat.szChatMessage);

        if (str == "startfanjing")
        {
            MessageEvent.Instance.SendMessage("Game_Event_Start_Fanjing_Anima",null);
            return;
        }
        // GetUserGender returns 0 when the sender is not found, so an unknown sender uses the male
        // phrase list.
        string[] strs = GetUserGender(userChat.dwSendUserID) == 0 ? GameChatPanelManager.easychat_male : GameChatPanelManager. easychat_female;//默认聊天
        
        string src = str;
        // A preset phrase arrives as a token such as "{3}", which replaces the text with strs[3]
        // and plays sound 3. Tokens {6} and {7} broadcast leave or back events and return without
        // a bubble. Unmatched text stays as sent.
        for (int i = 0; i < strs.Length; i++)
        {
            if (src == "{" + i.ToString() + "}")
            {
                src = strs[i];
                PlayChatSound(i, GetUserGender(userChat.dwSendUserID));

                if (i == 6)
                {
                    MessageEvent.Instance.SendMessage("Game_Event_User_Leave", userChat.dwSendUserID);
                    return;
                }
                if (i == 7)
                {
                    MessageEvent.Instance.SendMessage("Game_Event_User_Back", userChat.dwSendUserID);
                    return;
                }
                break;
            }
            else
            {
                src = str;
            }
        }

        //播放表情
        string emotion = string.Empty;
        emotion = str;
        // Tokens "{10}" to "{29}" are emotions; for example, "{12}" plays Emotion2 at the sender's
        // seat and returns before any bubble is made.
        for (int i = 10; i < 30; i++)
        {
            if (emotion == "{" + i.ToString() + "}")
            {
                if (Global.CurGameType == GameType.SDRSDZ)
                {
                    SDZPlayUserEmotion(userChat.dwSendUserID, i);
                }
                else
                {
                    PlayUserEmotion(userChat.dwSendUserID, i);
                }
                return;
            }
        }


        // The sender's seat is found by scanning chairs, and a chat bubble is added under that
        // seat's anchor. The text is passed through ChatBubbleManager.Instance rather than through
        // the added object.
        if (Global.CurGameType == GameType.SDRSDZ)
        {
            for (ushort i = 0; i < 8; i++)
            {
                GamePlayer player = RoomManager.Instance.GetTableChairPlayer(DataManager.Instance.GameData.meTableID, i);
                if (player != null && player.dwUserID == userChat.dwSendUserID)
                {
                    GameObject location = null;
                    location = SDZGetParentLoc(i);
                    // A missing anchor ends the whole method, so no bubble appears for that
                    // sender.
                    if (location == null)
                    {
                        return;
                    }
                    GameObject chat = Resources.Load("Prefabs/UI/GameChat/ChatBubble") as GameObject;
                    NGUITools.AddChild(location, chat);
                    ChatBubbleManager.Instance.SetInfo(src);
                }
            }
        }
        else
        {

            for (ushort i = 0; i < 3; i++)
            {
                GamePlayer player = RoomManager.Instance.GetTableChairPlayer(DataManager.Instance.GameData.meTableID, i);
                if (player != null && player.dwUserID == userChat.dwSendUserID)
                {
                    GameObject location = null;
                    location = this.GetParentLoc(i);
                    if (location == null)
                    {
                        return;
                    }
                    GameObject chat = Resources.Load("Prefabs/UI/GameChat/ChatBubble") as GameObject;
                    NGUITools.AddChild(location, chat);
                    ChatBubbleManager.Instance.SetInfo(src);
                }
            }
        }
    }
    /// <summary>
    /// 显示表情动画
    /// </summary>
    /// <param name="userid"></param>
    /// <param name="num"></param>
    private void PlayUserEmotion(uint userid,int num)
    {
        // The prefab index is num minus 10; for example, 15 loads Emotion5, which is added under
        // the matching seat's anchor.
        GameObject locaton = Resources.Load("Prefabs/UI/Anima/Emotion/Emotion" + (num - 10).ToString()) as GameObject;
        for (ushort i = 0; i < 3; i++)
        {
            GamePlayer player = RoomManager.Instance.GetTableChairPlayer(DataManager.Instance.GameData.meTableID, i);
            if (player != null && player.dwUserID == userid)
            {
                UnityEngine.GameObject parent = GetParentLoc(i);
                if (parent == null)
                {
                    return;
                }
                UnityEngine.GameObject prefab = Resources.Load("Prefabs/UI/GameChat/ChatBubble") as UnityEngine.GameObject;
                NGUITools.AddChild(parent, locaton);
            }
        }
    
    }
    private void SDZPlayUserEmotion(uint userid, int num) 
    {
        // Same as PlayUserEmotion but scans 8 chairs and places the emotion under the
        // OperateAnimLocation anchors.
        GameObject locaton = Resources.Load("Prefabs/UI/Anima/Emotion/Emotion" + (num - 10).ToString()) as GameObject;
        Debug.LogWarning("--------------Global.CurUserCount:" + Global.CurUserCount);
        for (ushort i = 0; i < 8; i++)
        {
            GamePlayer player = RoomManager.Instance.GetTableChairPlayer(DataManager.Instance.GameData.meTableID, i);
            if (player != null && player.dwUserID == userid)
            {
                UnityEngine.GameObject parent = SDZGetParentLoc(i);
                if (parent == null)
                {
                    return;
                }
                UnityEngine.GameObject prefab = Resources.Load("Prefabs/UI/GameChat/ChatBubble") as UnityEngine.GameObject;
                NGUITools.AddChild(parent, locaton);
            }
        }
    }

    /// <summary>
    /// 赋值给位置预设的挂载点
    /// </summary>
    /// <param name="ChairID"></param>
    /// <returns></returns>
    public UnityEngine.GameObject GetParentLoc(int ChairID)
    {
        // Needs the local player to be in RoomManager, since its record is read first.
        // GameLogic.GetPlayerNum maps the chair to a view position, and positions 0 to 2 map to
        // AnimPort/UserLoc0 to UserLoc2; any other value returns null.
        GamePlayer me = RoomManager.Instance.GetPlayer(DataManager.Instance.UserData.userID);
        int ownChairID = me.wChairID;
        int playerNum = GameLogic.GetPlayerNum((ushort)ChairID);
        UnityEngine.GameObject location = null;
        switch (playerNum)
        {
            case 0:
                location = UnityEngine.GameObject.Find("AnimPort/UserLoc0");
                break;
            case 1:
                location = UnityEngine.GameObject.Find("AnimPort/UserLoc1");
                break;
            case 2:
                location = UnityEngine.GameObject.Find("AnimPort/UserLoc2");
                break;
            default:
                break;
        }
        return location;
    }

    /// <summary>
    ///掼蛋不需要调整方位，请调用此函数获得玩家的父节点
    /// </summary>
    /// <param name="ChairID"></param>
    /// <returns></returns>
    public UnityEngine.GameObject SDZGetParentLoc(int ChairID)
    {
        // The anchor name is built from the view position; for example, position 3 gives
        // "OperateAnimLocation3". There is no range check, so an absent name simply yields null
        // from Find.
        GamePlayer me = RoomManager.Instance.GetPlayer(DataManager.Instance.UserData.userID);
        int ownChairID = me.wChairID;
        int playerNum = GameLogic.GetPlayerNum((ushort)ChairID);
        UnityEngine.GameObject location = null;

        string locationname = "OperateAnimLocation";
        locationname += playerNum.ToString();
        location = UnityEngine.GameObject.Find(locationname);

        return location;
    }

    /// <summary>
    /// 获得玩家性别
    /// </summary>
    /// <param name="UserID"></param>
    /// <returns></returns> 
    private int GetUserGender(uint UserID) 
    {
        // Scans every table slot and skips null slots; if the same ID appeared twice, the last
        // match would win. The result is 0 when no player matches.
        int Gender = 0;
        GamePlayer[] player = DataManager.Instance.GameData.GetTablePlayers();
        foreach (GamePlayer na in player) 
        {
            if (na != null&& na.dwUserID == UserID) 
            {
                Gender = na.cbGender;
            }
        }
        return Gender;
    }
    /// <summary>
    /// 输入语音编号和用户性别  播放语音
    /// </summary>
    /// <param name="number"></param>
    /// <param name="Gender"></param>
    private void PlayChatSound(int number,int Gender) 
    {
        // Gender 1 plays "Chat/f" plus the number and gender 0 plays "Chat/m" plus the number, for
        // example "Chat/m3". Any other gender plays nothing.
        if (Gender == 1)
        {
            SoundManager.Instance.PlaySound("Chat/f" + number);
        }
        else if (Gender == 0)
        {
            SoundManager.Instance.PlaySound("Chat/m" + number);
        }
    }
    /// <summary>
    /// 发送消息 添加玩家PopPanel界面
    /// </summary>
    /// <param name="UserID"></param>
    private void AddUserInfoPanel(uint UserID)
    {
        // Opens an info panel under the clicked player's seat anchor and fills it from that
        // chair's GamePlayer record.
        for (ushort i = 0; i < 3; i++)
        {
            GamePlayer player = RoomManager.Instance.GetTableChairPlayer(DataManager.Instance.GameData.meTableID, i);
            if (player != null && player.dwUserID == UserID)
            {
                GameObject location = GetParentLoc(i);
                if (location == null)
                {
                    return;
                }
                GameObject prefab = Resources.Load("Prefabs/UI/Game/UserInfoPanel") as GameObject;
                prefab = NGUITools.AddChild(location, prefab);
                prefab.GetComponent<UserInfoManager>().SetInfo(player);
            }
        }
    }

    private void SDZAddUserInfoPanel(uint UserID) 
    {
        // The 8-chair SDRSDZ version of AddUserInfoPanel, using the OperateAnimLocation anchors.
        for (int i = 0; i < 8; i++)
        {
            GamePlayer player = RoomManager.Instance.GetTableChairPlayer(DataManager.Instance.GameData.meTableID, i);
            if (player != null && player.dwUserID == UserID)
            {
                GameObject location = SDZGetParentLoc(i);
                if (location == null)
                {
                    return;
                }
                GameObject prefab = Resources.Load("Prefabs/UI/Game/UserInfoPanel") as GameObject;
                prefab = NGUITools.AddChild(location, prefab);
                prefab.GetComponent<UserInfoManager>().SetInfo(player);
            }
        }
    }

    private void ShowUserVoicePanel(string UserID)
    {
        // The ID arrives as a string and is converted on every iteration, so a non-numeric value
        // throws FormatException. A match adds a bubble with a placeholder text.
        for (ushort i = 0; i < 3; i++)
        {
            GamePlayer player = RoomManager.Instance.GetTableChairPlayer(DataManager.Instance.GameData.meTableID, i);
            if (player != null && player.dwUserID == System.Convert.ToUInt32(UserID))
            {
                GameObject location = this.GetParentLoc(i);
                if (location == null)
                {
                    return;
                }
                GameObject prefab = Resources.Load("Prefabs/UI/GameChat/ChatBubble") as GameObject;
                NGUITools.AddChild(location, prefab);
                ChatBubbleManager.Instance.SetInfo("。。。");
            }
        }
    }

    private void ShowSDZUserVoicePanel(string UserID) 
    {
        // The 8-chair SDRSDZ version of ShowUserVoicePanel.
        for (ushort i = 0; i < 8; i++)
        {
            GamePlayer player = RoomManager.Instance.GetTableChairPlayer(DataManager.Instance.GameData.meTableID, i);
            if (player != null && player.dwUserID == System.Convert.ToUInt32(UserID))
            {
                GameObject location = this.SDZGetParentLoc(i);
                if (location == null)
                {
                    return;
                }
                GameObject prefab = Resources.Load("Prefabs/UI/GameChat/ChatBubble") as GameObject;
                NGUITools.AddChild(location, prefab);
                ChatBubbleManager.Instance.SetInfo("。。。");
            }
        }
    }

    private void ShowFanJingAnim(ushort FanUser, byte CardData)
    {//翻精动画前置

        // An animation clone already in the scene blocks a second one, so duplicate start messages
        // do not replay it.
        if (GameObject.Find("SDRFanJingAnim(Clone)") != null)
            return;
        UnityEngine.GameObject prefab = Resources.Load("Prefabs/UI/Anima/SDRFanJingAnim") as UnityEngine.GameObject;
        prefab = NGUITools.AddChild(GameObject.Find("UI Root"), prefab);
        prefab.GetComponent<FanJingAnim>().SetBanker(FanUser, CardData);


        // Saves the card under "GoldCard"; MoveGoldCard writes the same key again when the
        // animation calls back.
        PlayerPrefs.SetInt("GoldCard", (int)CardData);
    }

    private void MoveGoldCard(byte CardValue)
    {//移动精牌
        // Removes the flip animation, then shows the card face and tweens FLSGoldCardValue to its
        // local origin over one second.
        if (GameObject.Find("SDRFanJingAnim(Clone)") != null)
        {
            NGUITools.Destroy(GameObject.Find("SDRFanJingAnim(Clone)"));
        }
        PlayerPrefs.SetInt("GoldCard", (int)CardValue);
        ShowFanjingCard();

        System.Collections.Hashtable fanhash = new System.Collections.Hashtable();
        fanhash.Add("time", 1f);
        fanhash.Add("islocal", true);
        fanhash.Add("position", new Vector3(0, 0, 0));
        iTween.MoveTo(FLSGoldCardValue, fanhash);
        FLSGoldCardBG.SetActive(true);

        // Only the client whose chair equals m_Banker sends the follow-up command, so the server
        // receives it once per flip.
        if (m_Banker == DataManager.Instance.GameData.meChairID)
        {
            SocketManage.Instance.SendCmd(SocketCode.GameServer, 400, 4, true);
        }
    }
    /// <summary>
    /// 清理翻精牌
    /// </summary>
    private void ClearFanjingCard()
    {
        // Hides both the card and its background; ShowFanjingCard and MoveGoldCard switch them
        // back on for the next flip.
        FLSGoldCardBG.SetActive(false);
        FLSGoldCardValue.SetActive(false);
      
    }

    /// <summary>
    /// 显示翻精
    /// </summary>
    private void ShowFanjingCard()
    {
        // Enlarges the card to 1.5 times its size on X and Y and sets its face from the static
        // FanJinCard value.
        FLSGoldCardValue.SetActive(true);
        FLSGoldCardValue.transform.localScale = new Vector3(1.5f,1.5f,0);
        FLSGoldCardValue.GetComponent<Card>().Value = FanJinCard;
    }



    /// <summary>
    /// 每局结束显示玩家得分
    /// </summary>
    /// <param name="notify"></param>
    private void OnHuResultNotify(CmdFls.CMD_S_HuReusltNotify notify)
    {
        // Reads three score entries, one per chair index; a zero score shows nothing. Each
        // non-zero score adds a score item under that seat's anchor.
        for (int i = 0; i < 3; i++)
        {
            if (notify.lGameScore[i] != 0)
            {
                GameObject location = GetParentLoc((ushort)i);
                GameObject prefab = Resources.Load("Prefabs/UI/Game/SDZ/sdzHuItem") as GameObject;
                prefab = NGUITools.AddChild(location, prefab);
                prefab.GetComponent<sdzHuItem>().SetSdzScore((int)notify.lGameScore[i]);
            }
        }
    }
}
