/*
 * Drives one player seat on the game table, covering avatar, name, score, ready, banker and
 * room-owner marks, offline and trustee flags, the hu-count label and a four-edge turn countdown.
 * Awake registers the m_Messages names with MessageEvent, and Execute receives each of those
 * messages and dispatches on its name to a handler. Each handler acts only when the message's
 * chair maps through GameLogic.GetPlayerNum to this view's Number, or when its user ID equals
 * UserID, so every seat view can receive the same broadcast. The hu-count label is rebuilt by
 * scanning the cards under the "OperateAreas" object and summing per-card points from GetHuCount
 * or GetYuanAnStatusHuCount, which read the rule variant from PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

/// <summary>
/// 游戏桌子上头像+钱+准备状态+游戏逻辑 (目前只是前后端交互类系统的消息全部在DZQPGameTableUI中处理)
/// </summary>
public class GamePlayerView : MonoBehaviour,DFICommand
{
	[SerializeField]private GameObject m_Wrap;					//父节点
	[SerializeField]private GameObject m_HeadImg;				//头像
	[SerializeField]private GameObject m_BankUser;				//庄家
	[SerializeField]private GameObject m_Ready;					//准备
	[SerializeField]private GameObject m_RoomMaster;			//房主
	[SerializeField]private GameObject m_HuTag;					//胡tag
	
	[SerializeField]private UILabel m_Nickname;					//昵称
	[SerializeField]private UILabel m_Score;					//分数
	[SerializeField]private UILabel m_CangNumber;   			//岩州长牌碰杠吃插的位置
	[SerializeField]private Transform m_OperateAnimLocation;    //岩州长牌动画出现的位置
	[SerializeField]private TimeFireLine m_Timer;						//计时器
	
	private int m_Number;   			//0表示自己，1下家，2对家，3上家
	private uint m_UserID;  			//0没有人，>0表示userid

	[SerializeField]private GameObject m_UserOffline;//玩家离线状态标志
	
	public GameObject Flash1;
	public GameObject Flash2;
	public GameObject Flash3;
	public GameObject Flash4;
	public GameObject TimeAnim;
	public GameObject ui_HuCard;
	public GameObject ui_HuCardGrid;
	public GameObject ui_TrusteeTag;	//玩家托管标识
	
	[SerializeField] private GameObject m_HeadObject;

    //衡阳----
	float m_UpWidth;
	/// <summary>
	/// Together with m_UpWidth above and the two fields below, this holds the remaining length of
	/// one countdown edge sprite; Update shrinks the four in turn while TimeAnim is active.
	/// </summary>
	float m_RightHeight;
    float m_DownWidth;
    float m_LeftHeight;   
    /// <summary>
    /// Counts frames in the last countdown phase so that a tip sound can play on every 15th frame;
    /// being a float, the % 15 test still works because it only grows by whole steps.
    /// </summary>
    float ClockTime;

	private GameData m_GameData;		//游戏数据
	private UserData m_UserData;		//用户数据

    /// <summary>
    /// These three lists, one per seat number 0 to 2, hold card values that earn the higher 8-point
    /// rate in the "远安翻精" variant; they are filled by the two hu-count updaters, cleared on ready
    /// and read by GetHuCount.
    /// </summary>
    private List<int> User0TianMaoCard = new List<int>();
    private List<int> User1TianMaoCard = new List<int>();
    private List<int> User2TianMaoCard = new List<int>();
	private byte[] m_CardsData = new byte[ 3 ];
	
	/// <summary>
	/// The same array is passed to RegMultiCmd in Awake and to RemoveMultiCmd in OnDestroy, so a
	/// message name added here is both subscribed and later released; Execute must have a case for
	/// it or it falls to default.
	/// </summary>
	private string[] m_Messages = new string[]{
		NotiConst.Game_User_Status,NotiConst.MDM_GR_USER_SUB_GR_USER_SCORE,NotiConst.Game_Event_Game_End,
        NotiConst.Game_Event_Game_Ready,NotiConst.Game_Event_Game_Start_Play,
		NotiConst.Game_Event_Game_Start_Cang, NotiConst.Game_Event_Game_Cang_Info,NotiConst.Game_Event_Game_Scene,
		NotiConst.Game_Event_Ready_Click ,NotiConst.Game_Event_ChangeTable,NotiConst.Common_Event_DownLoadFace_Finish,
		NotiConst.MDM_GF_GAME_SUB_S_SEND_USER_SCORE,NotiConst.Game_Event_User_Back,NotiConst.Game_Event_User_Leave,	
		NotiConst.Game_Event_UpDate_Hu_Count, NotiConst.Game_Event_Status_UpData_Hu_Count,
		NotiConst.Game_Event_UpDate_SanShiHu_Count,NotiConst.Common_Event_Get_RoomdID_Cang_Icon_True,NotiConst.Game_Event_Change_Current_Action_User,
		NotiConst.Game_Event_Game_Hu_Result,NotiConst.Game_Event_Game_Show_HuTag,NotiConst.Game_Event_Game_Hu_Result_Notify,
		NotiConst.Game_Event_Game_User_Trustee
	};
	
    public int Number
    {
		get{return m_Number;}
		set{m_Number = value;}
    }
    public uint UserID
    {
		get{return m_UserID;}
		set{m_UserID = value;}
    }
	
	/// <summary>
	/// Data references and message registration happen in Awake so the view is subscribed before
	/// any Start runs.
	/// </summary>
	void Awake()
	{
		m_GameData = DataManager.Instance.GameData;
		m_UserData = DataManager.Instance.UserData;
		
		MessageEvent.Instance.RegMultiCmd(this,m_Messages);
	}
	
	void Start()
	{
		Init();
		
		// A head click only forwards the seat's current UserID; it is 0 while the seat is empty.
		UIEventListener.Get(m_HeadImg).onClick = delegate(GameObject go)
		{
			MessageEvent.Instance.SendMessage(NotiConst.Game_Event_HeadImg_Click,m_UserID);
		};
		if(ui_HuCard != null)
			UIEventListener.Get(ui_HuCard).onClick = OnBtnHuCardClick;
		
		//倒计时动画
		m_UpWidth = Flash1.GetComponent<UISprite>().width;
        // The starting edge lengths come from the sprite sizes set in the scene; TimeFlash and
        // GameEndTimeAnimStop later reset them to fixed values.
        m_RightHeight = Flash2.GetComponent<UISprite>().height;
        m_DownWidth = Flash3.GetComponent<UISprite>().width;
        m_LeftHeight = Flash4.GetComponent<UISprite>().height;
	}
	/// <summary>
	/// Runs the turn countdown as four sequential phases (top width, right height, bottom width,
	/// left height), each shrinking by 70 units per second and hiding its sprite at zero. With the
	/// reset sizes 180, 170, 180 and 156, the phases take about 2.6, 2.4, 2.6 and 2.2 seconds,
	/// roughly 9.8 seconds in total.
	/// </summary>
	void Update()
	{
       if(TimeAnim.activeSelf){
            if(m_UpWidth > 0)
            {
                // Each length is clamped at 0 before being cast to int, so a sprite size never
                // goes negative.
                m_UpWidth -= 70 * Time.deltaTime;
                if(m_UpWidth<0)
                {
                    m_UpWidth = 0;
                    Flash1.SetActive(false);
                }
                Flash1.GetComponent<UISprite>().width = (int)m_UpWidth;
            }else if(m_UpWidth <= 0 && m_RightHeight > 0)
            {
                
                // This phase starts only once the top edge has reached zero.
                m_RightHeight -= 70 * Time.deltaTime;
                if(m_RightHeight<0)
                {
                    m_RightHeight = 0;
                    Flash2.SetActive(false);
                }
                Flash2.GetComponent<UISprite>().height = (int)m_RightHeight;
            }else if(m_DownWidth > 0 && m_RightHeight <=5)
            {

                // The right edge's own branch wins while its height is above zero, so the bottom
                // edge only starts shrinking after the right edge is fully gone.
                m_DownWidth -= 70 * Time.deltaTime;
                if(m_DownWidth<0)
                {
                    m_DownWidth = 0;
                    Flash3.SetActive(false);
                }
                Flash3.GetComponent<UISprite>().width = (int)m_DownWidth;
            }else if(m_LeftHeight > 0 && m_DownWidth <=5)
            {
                // Sound and vibration in this last phase fire only when this seat belongs to the
                // local user.
                m_LeftHeight -= 70 * Time.deltaTime;
                if(m_LeftHeight<0)
                {
                    // The frame counter restarts here, and the increment below then sets it to 1
                    // in the same frame.
                    ClockTime=0;
                    m_LeftHeight = 0;
                    Flash4.SetActive(false);

                    if(UserID==DataManager.Instance.UserData.userID)
                    {
                      Handheld.Vibrate();
                    }
                }
                ClockTime+=1;
                // At typical frame rates, every 15th frame means several tip sounds per second
                // during the last edge.
                if(ClockTime%15==0)
                {
                    if(UserID==DataManager.Instance.UserData.userID)
                    {
                      SoundManager.Instance.PlaySound("TipSound");
                    }
                }
                Flash4.GetComponent<UISprite>().height = (int)m_LeftHeight;
            }
       }
	}
	void OnDestroy()
	{
		MessageEvent.Instance.RemoveMultiCmd(this,m_Messages);
	}
	
    /// <summary>
    /// Every registered message arrives here; message.Body is cast to the type each name carries,
    /// and for some names the cast also depends on Global.CurGameType. A Body of the wrong type
    /// throws InvalidCastException.
    /// </summary>
    public void Execute(Message message)
    {
        switch (message.Name)
        {
		case NotiConst.Game_User_Status:
			CMD_GR_UserStatus status = (CMD_GR_UserStatus)message.Body;
			// The offline marker changes only for this seat's own user, but OnUserStatus still
			// runs for every status message so that empty seats can fill in.
			if(status.dwUserID == UserID && status.cbUserStatus == (byte)CmdGlobal.US_OFFLINE)
			{
				SetUserOffline(true);
			}
			else if(status.dwUserID == UserID && status.cbUserStatus != (byte)CmdGlobal.US_OFFLINE)
			{
				SetUserOffline(false);
			}
			OnUserStatus(status);
			break;
		case NotiConst.MDM_GR_USER_SUB_GR_USER_SCORE://金币改变
			break;
		case NotiConst.Game_Event_Game_Scene:
			OnGameScene(message.Body);
			break;
		case NotiConst.Game_Event_Game_End:
			OnGameEnd((ArrayList)message.Body);
			GameEndTimeAnimStop();
			break;
		case NotiConst.Game_Event_Game_Start_Cang:
			// The three game types send different start structures; only the banker chair is read
			// from each.
			if(Global.CurGameType == GameType.SDRSBG)
			{
				CmdHuapaiSBG.CMD_S_GameStartCang kaicang  = (CmdHuapaiSBG.CMD_S_GameStartCang)message.Body;
				OnGameStartCang(kaicang.wBankerUser);
			}
			else if(Global.CurGameType == GameType.FLS)
			{
				CmdFls.CMD_S_GameStartCang kaicangFls  = (CmdFls.CMD_S_GameStartCang)message.Body;
				OnGameStartCang(kaicangFls.wBankerUser);
			}
			else
			{
				CmdHuapai.CMD_S_GameStartCang kaicangHp = (CmdHuapai.CMD_S_GameStartCang)message.Body;
				OnGameStartCang(kaicangHp.wBankerUser);
			}
			MoveHead();
			break;	
		case NotiConst.Game_Event_Game_Start_Play:
			if(Global.CurGameType == GameType.FLS)
			{
				CmdFls.CMD_S_GameStartPlay playGameFls  = (CmdFls.CMD_S_GameStartPlay)message.Body;
				OnGameStartPlay(playGameFls.wBankerUser);
			}
			else
			{
				CmdHuapai.CMD_S_GameStartPlay playGameHp  = (CmdHuapai.CMD_S_GameStartPlay)message.Body;
				OnGameStartPlay(playGameHp.wBankerUser);
			}
			MoveHead();
			break;
		case NotiConst.Game_Event_Game_Cang_Info:
			OnGameCangInfo((CmdHuapai.CMD_CANG_INFO)message.Body);
			break;
        case NotiConst.Game_Event_Game_Ready:
            OnGameReady();
            break;
		case NotiConst.Game_Event_Ready_Click:
			if(m_HuTag != null)
			{
				m_HuTag.SetActive(false);
			}
			OnReadyClick();
			break;
		case NotiConst.Game_Event_ChangeTable:
			OnChangeTable();
			break;
		case NotiConst.Common_Event_DownLoadFace_Finish:
			OnDownLoadFinish((uint)message.Body);
			break;
		case NotiConst.MDM_GF_GAME_SUB_S_SEND_USER_SCORE:
			OnUserScore((byte[])message.Body);
			break;
		case NotiConst.Game_Event_User_Back:
			HideHeadMask((uint)message.Body);
			break;
		case NotiConst.Game_Event_User_Leave:
			ShowHeadMask((uint)message.Body);
			break;
		case NotiConst.Game_Event_UpDate_Hu_Count:
			UpDataFLSHuCount((ArrayList)message.Body);
			break;
		case NotiConst.Game_Event_Status_UpData_Hu_Count:
			// The list layout (counts array, then tian mao card array) is read in
			// GameStatusUpDataHuCount.
			ArrayList StatusArrayList = (ArrayList)message.Body;
			GameStatusUpDataHuCount(StatusArrayList);
			break;
		case NotiConst.Game_Event_UpDate_SanShiHu_Count:
			break;
		case NotiConst.Common_Event_Get_RoomdID_Cang_Icon_True:
			SetGenIcon();
			break;
		case NotiConst.Game_Event_Change_Current_Action_User:
			// The body is a server chair; TimeFlash turns it into a seat number.
			int curChair = (int)message.Body;
			TimeFlash(curChair);
			break;
		case NotiConst.Game_Event_Game_Hu_Result:
			CmdHuapai.CMD_S_HuResult huResult = (CmdHuapai.CMD_S_HuResult)message.Body;
			// The winner's chair is turned into a seat number before it is compared with Number.
			if(m_Number == GameLogic.GetPlayerNum(huResult.wWinner))
			{
				m_HuTag.SetActive(true);
			}
			break;
		case NotiConst.Game_Event_Game_Show_HuTag:
			int curChair1 = (int)message.Body;
			if(m_Number == curChair1)
			{
				m_HuTag.SetActive(true);
			}
			break;
		case NotiConst.Game_Event_Game_Hu_Result_Notify:
			CmdFls.CMD_S_HuReusltNotify huResultNotify = (CmdFls.CMD_S_HuReusltNotify)message.Body;
			// lGameScore is indexed by server chair, so this view's Number is turned back into a
			// chair first; a positive score shows the hu-card button.
			if(huResultNotify.lGameScore[(int)GameLogic.GetPlayerChair(m_Number)]>0)
			{
				ui_HuCard.SetActive(true);
			}
			break;		
		case NotiConst.Game_Event_Game_User_Trustee:
			// The array is indexed by server chair, as read in OnUserTrustee.
			bool[] trusteeStatu = (bool[])message.Body;
			OnUserTrustee(trusteeStatu);
			break;
        default:
            break;
        }
    }
	//初始化
	void Init()
	{
		// Puts the seat in its empty look: head, marks, timer, score and the hu-count group
		// hidden, and the hu-count label reset to "0".
		m_HeadImg.SetActive(false);			//头像
		m_Ready.SetActive(false);			//准备图片
		m_BankUser.SetActive(false);		//庄家
		m_RoomMaster.SetActive(false);		//房主
		m_Timer.gameObject.SetActive(false);//计时器
		m_CangNumber.text = "0";
		m_Nickname.text = string.Empty;		//玩家名字为j空
		m_Score.text = string.Empty;		//成绩
		m_CangNumber.transform.parent.gameObject.SetActive(false);//藏分
		m_UserOffline.SetActive(false);     //玩家离开状态
		m_Score.gameObject.SetActive(false);                        //分数
		if(ui_TrusteeTag!=null)			//托管标识
		{
			ui_TrusteeTag.SetActive(false);
		}
	}
	void OnSendCard()
	{
	}

	/// <summary>
	/// Rebuilds banker and hu-card state after entering or rejoining a game in progress. The branch
	/// depends on m_GameData.GameStatus rather than on the message, so data must be the status
	/// structure for that state and game type.
	/// </summary>
	void OnGameScene(object data)
	{
		int gameStatu =m_GameData.GameStatus;
        if (gameStatu == (int)CmdHuapai.GS_HP_PLAY)
        {
           if(Global.CurGameType == GameType.SDRSBG)
				{
			        CmdHuapaiSBG.CMD_S_StatusPlay playScene = (CmdHuapaiSBG.CMD_S_StatusPlay)data;
					SetBankUser((int)playScene.wBankerUser);
				}
				else if(Global.CurGameType == GameType.FLS)
				{
			        CmdFls.CMD_S_StatusPlay playScene = (CmdFls.CMD_S_StatusPlay)data;
					SetBankUser((int)playScene.wBankerUser);
                    // The hu-card button is restored only when this seat already has a hu count
                    // and the Xueliu setting is 2.
                    if ((playScene.cbHuCount[GameLogic.GetPlayerChair(m_Number)] > 0)&&GameInfoPanelManager.Instance.Xueliu==2)
                    {
                        ui_HuCard.SetActive(true);
                    }
				}
				else
				{
			        CmdHuapai.CMD_S_StatusPlay playScene = (CmdHuapai.CMD_S_StatusPlay)data;
					SetBankUser((int)playScene.wBankerUser);
				}
				MoveHead();
        }
		if(gameStatu == (int)CmdHuapai.GS_HP_CANG)
        {
			if(Global.CurGameType == GameType.SDRSBG)
			{
				CmdHuapaiSBG.CMD_S_StatusCang cangScene = (CmdHuapaiSBG.CMD_S_StatusCang)data;
				SetBankUser((int)cangScene.wBankerUser);
			}
			else if(Global.CurGameType == GameType.FLS)
			{
				CmdFls.CMD_S_StatusCang cangScene = (CmdFls.CMD_S_StatusCang)data;
				SetBankUser((int)cangScene.wBankerUser);
                if ((cangScene.cbHuCount[GameLogic.GetPlayerChair(m_Number)] > 0) && GameInfoPanelManager.Instance.Xueliu == 2)
                {
                    ui_HuCard.SetActive(true);
                }
			}
			else
			{
				CmdHuapai.CMD_S_StatusCang cangScene = (CmdHuapai.CMD_S_StatusCang)data;
				SetBankUser((int)cangScene.wBankerUser);
			}
			MoveHead();
        }
		// The fan-jing state restores only the banker mark and does not move the head.
		if (gameStatu == (int)CmdHuapai.GS_HP_FAN_JING)
		{
			CmdFls.CMD_S_StatusFanJing fanJingScene = (CmdFls.CMD_S_StatusFanJing)data;
			SetBankUser((int)fanJingScene.wBankerUser);
		}
	}

	//游戏结束
	void OnGameEnd(ArrayList GE)
	{
		// Clears per-round marks and the hu-card grid; the banker mark is hidden here because
		// SetBankUser(int) only ever turns it on.
		if(m_HuTag != null)
		{
			m_HuTag.SetActive(false);
		}
		SetBankUser(false);
		SetReady(false);		//隐藏准备
		if(ui_HuCard !=null)
			ui_HuCard.SetActive(false);
		if(ui_TrusteeTag!=null)
		{
			ui_TrusteeTag.SetActive(false);
		}
		ClearHuCardGrid();
	}
	/// <summary>
	/// Starts a new round's hu-count state from scratch: label "0" and all three tian mao lists
	/// empty.
	/// </summary>
	void OnGameReady()
	{
		m_CangNumber.text = "0";
		User0TianMaoCard.Clear();
		User1TianMaoCard.Clear();
		User2TianMaoCard.Clear();
		if(ui_HuCard !=null)
			ui_HuCard.SetActive(false);
		
		if(ui_TrusteeTag!=null)
		{
			ui_TrusteeTag.SetActive(false);
		}
		ClearHuCardGrid();
	}
	void OnGameStartCang(ushort wBankerUser)
	{
		SetBankUser(wBankerUser);
		if(ui_TrusteeTag!=null)
		{
			ui_TrusteeTag.SetActive(false);
		}
	}
	void OnGameStartPlay(int bankuser)
	{

		SetBankUser(bankuser);
		if(ui_TrusteeTag!=null)
		{
			ui_TrusteeTag.SetActive(false);
		}
	}
	

	/// <summary>
	/// SitPlayer always runs first so that the seat can pick up its occupant before the status
	/// itself is applied. Each status branch after it returns early unless the message is about
	/// this seat's own user.
	/// </summary>
	public void OnUserStatus(CMD_GR_UserStatus status)
	{
		SitPlayer(status);
		
		switch(status.cbUserStatus)
		{
		case (byte)CmdGlobal.US_SIT:break;
		case (byte)CmdGlobal.US_NULL:
		case (byte)CmdGlobal.US_FREE:
			// A user leaving or standing up empties the seat by setting UserID to 0.
			if(status.dwUserID != UserID)
				return;
			UserID = 0;
			// The seat's wrapper is hidden unless the current round equals the total round count.
			if(BaoFangManager.m_CurRound != BaoFangManager.m_AllRound)
				SetWrap(false);
			// Returns the local user to the "Main" scene when they free up early, for example in
			// round 1 or before with GameStatus 0 and a chair other than 0; the second test covers
			// the SDRSDZ table's own play flags.
			if(status.dwUserID == DataManager.Instance.UserData.userID && BaoFangManager.m_CurRound<=1 && DataManager.Instance.GameData.GameStatus==0 && DataManager.Instance.GameData.meChairID != 0)
				Application.LoadLevel("Main");
			if(status.dwUserID == DataManager.Instance.UserData.userID && Global.CurGameType == GameType.SDRSDZ && SDZGameTableView.Instance.m_PlayerStatu == 0 && SDZGameTableView.Instance.m_HavePlayed == 0 && DataManager.Instance.GameData.meChairID != 0)
				Application.LoadLevel("Main");
			break;
		case (byte)CmdGlobal.US_READY:
			if(status.dwUserID != UserID)
				return;
			SetReady(true);
			// Server chair 0 is marked as room owner whenever that user becomes ready or starts
			// playing.
			if(status.wChairID == 0)
			{
				SetRoomMaster(true);
			}
			break;
		case (byte)CmdGlobal.US_PLAY:
			if(status.dwUserID != UserID)
				return;
			SetReady(false);
			if(status.wChairID == 0)
			{
				SetRoomMaster(true);
			}
			break;
		case (byte)CmdGlobal.US_OFFLINE:break;
		default:break;
		}
	}
	/// <summary>
	/// Seats the player named in a status message if their chair maps to this view, after first
	/// refreshing every other player at the local table through SetOtherPlayer.
	/// </summary>
	void SitPlayer(CMD_GR_UserStatus status)
	{
		SetOtherPlayer();
		
		GamePlayer gPlayer = RoomManager.Instance.GetPlayer(status.dwUserID);
		if(null == gPlayer)
			return;
		
		// A table or chair ID of 0xffff makes this return before any chair mapping is done.
		if(status.wTableID == (ushort)0xffff || status.wChairID == (ushort)0xffff)
			return;
		
		int chair = GameLogic.GetPlayerNum (status.wChairID);
		
		// For example, if GetPlayerNum gives 2 and this view's Number is 1, the player belongs to
		// another seat view and nothing changes here.
		if(chair != Number)
			return;
		SetReady(false);
		PlayerSit(gPlayer);
		Log.Debug(string.Format("GamePlayerView: UserID={0}, Chair={1}",UserID,Number));
	}
	/// <summary>
	/// Seats a player only when their status is neither 0 nor 1 and they are at the local table.
	/// </summary>
	void OnUSerCome(GamePlayer player)
	{
		if(player.cbUserStatus == 0||player.cbUserStatus==1)
			return;
		if(player.wTableID != m_GameData.meTableID)
			return;
		PlayerSit(player);
	}

	/// <summary>
	/// Parses the raw score packet and shows the total for the one chair whose seat number matches
	/// this view.
	/// </summary>
	void OnUserScore(byte[] data)
	{
		CmdBaofang.CMD_S_PlayerScore cmd = new CmdBaofang.CMD_S_PlayerScore();
		cmd.Init(data);
		// Every chair index is mapped in turn, so a chair array longer than the table still sets
		// at most the matching seat's score.
		for(int idx=0;idx<cmd.lTotalScore.Length;idx++)
		{
			if(GameLogic.GetPlayerNum((ushort)idx) != Number)
				continue;
			SetScore(cmd.lTotalScore[idx]);
		}
	}
	/// <summary>
	/// Face downloads are keyed by user ID; the wait coroutine attaches the image only when the
	/// finished download is for this seat's current user.
	/// </summary>
	void OnDownLoadFinish(uint userid)
	{
		if(userid != UserID)return;
		StartCoroutine(DownLoadManager.Instance.WaitLoadByID(userid,m_HeadImg));
	}
	/// <summary>
	/// Fills the seat with a player's name, avatar and hu-count group and shows the wrapper.
	/// </summary>
	void PlayerSit(GamePlayer player)
	{
		// When the same user is already shown, the avatar is kept and no download is started
		// again; otherwise the placeholder texture is set and a face download begins, which ends
		// in Common_Event_DownLoadFace_Finish.
		if(UserID == player.dwUserID && m_Wrap.activeSelf)
		{	
		}
		else
		{   
			UserID = player.dwUserID;
            
            m_HeadImg.GetComponent<UITexture>().mainTexture = Resources.Load("Sprites/Texture/MT00") as Texture2D;

			DownLoadManager.Instance.StartDownLoadFace(player.szFaceUrl,UserID);
		}
		
		// Server chair 0 gets the room-owner mark, the same rule that OnUserStatus applies.
		if(player.wChairID == 0)
		{
			SetRoomMaster(true);
		}
		SetWrap(true);
		UserID = player.dwUserID;
		SetName(Utility.GetPlatfromEncodingString(player.szName));
		// FLS tables reuse the hu-count group and swap its logo sprite to "icon_hu_count"; other
		// types show the group unchanged.
		if(Global.CurGameType == GameType.FLS )
		{
			m_CangNumber.transform.parent.gameObject.SetActive(true);
			m_CangNumber.transform.parent.FindChild("Logo").GetComponent<UISprite>().spriteName = "icon_hu_count";
		}
		else
		{
			m_CangNumber.transform.parent.gameObject.SetActive(true);
		}
		m_HeadImg.SetActive(true);
		m_Score.gameObject.SetActive(true);
	}
	/// <summary>
	/// Walks every chair of the local table except the local user's own, and seats the player whose
	/// chair maps to this view's Number.
	/// </summary>
	void SetOtherPlayer()
	{
		GameTable gameTable = RoomManager.Instance.GetTable(m_GameData.meTableID);
		if(gameTable == null)return;
		for(int i=0; i < gameTable.ChairCount;++i)
		{
			if(i == m_GameData.meChairID)
				continue;
			int wPlayerNum = GameLogic.GetPlayerNum((ushort)i);
			if(wPlayerNum != Number)
                continue;
			GamePlayer player = gameTable.GetPlayer(i);
			if(player != null)
				PlayerSit(player);
		}
	}
	/// <summary>
	/// Shows this seat's count from cbUserCangCount, whose index is the server chair.
	/// </summary>
	void OnGameCangInfo(CmdHuapai.CMD_CANG_INFO cmd)
	{
		for (int i = 0; i < cmd.cbUserCangCount.Length; i++)
		{
			if (GameLogic.GetPlayerNum ((ushort)i) == Number)
			{
				m_CangNumber.text = cmd.cbUserCangCount[i].ToString ();
			}
		}
	}
	void OnReadyClick()
	{
		SetBankUser(false);
	}
	void OnChangeTable()
	{
		SetReady(false);
	}
	/// <summary>
	/// Index lookup assumes the array covers the chair returned for this seat; ui_TrusteeTag must
	/// be assigned, since this path does not check it for null.
	/// </summary>
	void OnUserTrustee(bool[] statu)
	{
		if (statu[GameLogic.GetPlayerChair(m_Number)]==true)
		{
			ui_TrusteeTag.SetActive(true);
		}
		else
		{
			ui_TrusteeTag.SetActive(false);
		}
	}
	//设置玩家名字
	public void SetName(string playerName)
	{
		m_Nickname.text = playerName;
	}
	//设置玩家积分
	public void SetScore(long money)
	{
		m_Score.text = money.ToString();
	}
    //设置准备标志
    public void SetReady(bool ready)
    {
		m_Ready.SetActive(ready);
	}
	//是否是房主
	public void SetRoomMaster(bool show)
	{
		m_RoomMaster.SetActive(show);
	}
	//是否显示父节点
	public void SetWrap(bool show)
	{
		m_Wrap.SetActive(show);
	}
	//设置庄家
	void SetBankUser(bool bankuser)
	{
		m_BankUser.SetActive(bankuser);
	}
    /**
     * bankUser--写入庄家椅子位置
     */
    public void SetBankUser(int bankUser)
    {
        // UserID is unsigned, so the first test only catches an empty seat. The mark is only ever
        // shown here, never hidden; SetBankUser(false) in OnGameEnd and OnReadyClick clears it
        // between rounds.
        if(UserID <= 0 || Number == (int)0xffff)
        {
            return;
        }
		int playerNum = GameLogic.GetPlayerNum ((ushort)bankUser);
        if (playerNum == Number)
        {
            SetBankUser(true);
        }
	}
	void SetUserOffline(bool show)
	{
		m_UserOffline.SetActive(show);
	}
	void ShowHeadMask(uint userID)
	{
		if(userID == UserID)
		{
			m_HeadObject.SetActive(true);
		}
	}
	void HideHeadMask(uint userID)
	{
		if(userID == UserID)
		{
			m_HeadObject.SetActive(false);
		}
	}
	
	public void SetGenIcon()
	{
	}
	//庄家转到头部
	void MoveHead()
	{
		// Tweens the seat wrapper to its local origin over 0.7 seconds at a linear rate; it is
		// called after game start and scene restore.
		Hashtable args = new Hashtable();
		args.Add("time",.7f);
		args.Add("position",new Vector3(0,0,0));
		args.Add("islocal",true);
		args.Add("EaseType",iTween.EaseType.linear);
		iTween.MoveTo(m_Wrap,args);
	}
    /// <summary>
    /// Toggles the hu-card display: a filled grid is cleared, and an empty one is filled with this
    /// seat's hu cards at 2.5 times scale.
    /// </summary>
    void OnBtnHuCardClick(GameObject go)
    {
		if(ui_HuCardGrid.transform.childCount != 0)
		{
			ClearHuCardGrid();
		}
		else
		{
			int chair = GameLogic.GetPlayerChair(Number);
			int huCount = m_GameData.m_HuCount[chair];
			byte[] huCard = new byte[huCount];
			// Each chair's hu cards start 12 entries apart in m_HuCard; for chair 1 with a count
			// of 3, entries 12, 13 and 14 are copied.
			Array.Copy(m_GameData.m_HuCard,12*GameLogic.GetPlayerChair(Number),huCard,0,huCount);
			for(int i=0;i<huCount;i++)
			{
				GameObject handCard = UIManage.Instance.ShowPrefabs("Prefabs/UI/Game/Card",ui_HuCardGrid);
				handCard.GetComponent<Card>().Value = huCard[i];
				handCard.transform.localScale = new Vector3 (2.5f,2.5f,2.5f);
			}
			ui_HuCardGrid.GetComponent<UIGrid>().Reposition();
		}
    }
	
	/// <summary>
	/// Empties the hu-card grid; a missing grid reference is skipped.
	/// </summary>
	void ClearHuCardGrid()
	{
		if(ui_HuCardGrid != null)
		{
			// The loop ends only once the grid reports no children, so each pass must remove child
			// 0 from the grid.
			while(ui_HuCardGrid.transform.childCount>0)
			{
				NGUITools.Destroy(ui_HuCardGrid.transform.GetChild(0));
			}
		}
	}
	/// <summary>
	/// Recomputes the hu count after one operation. The list must hold a boxed ushort target chair,
	/// a byte card value, a byte operate code and an int tian mao flag in that order, because
	/// unboxing to any other type throws. Only the block whose fixed index equals both the target's
	/// seat number and this view's Number runs, so seat 3 never updates here.
	/// </summary>
	void UpDataFLSHuCount(ArrayList list)
	{
		ushort wTargetUser = (ushort)list[0];
		byte btCurCardValue = (byte)list[1];
		byte cbOperateCode = (byte)list[2];
		int tianmao = (int)list[3];
		int cardvalue = -1;//索引
		
		int OperateCard = 0;//获取的牌
		
		GameObject operateArea = GameObject.Find("OperateAreas");
		Transform cardChair = null;

		int dstUser = GameLogic.GetPlayerNum(wTargetUser);

		// The sum covers every card view under this seat's child of "OperateAreas", not just the
		// new one; for example, two cang cards worth 6 and 20 give "26".
		if(dstUser==0 && dstUser==Number)
		{
			cardChair = operateArea.transform.GetChild(0);
			float m_HuCountTen = 0;
			for(int i = 0;i<cardChair.transform.childCount;i++)
			{
				cardvalue = cardChair.transform.GetChild(i).GetComponent<OperateAreaCardsView>().Value;
				OperateCard = cardChair.transform.GetChild(i).GetComponent<OperateAreaCardsView>().Kind;
				// The flagged card is recorded before scoring, so the same loop already counts it
				// at the tian mao rate, and the Contains check keeps a value from being listed
				// twice.
				if(tianmao==1 && cardvalue==btCurCardValue && !this.User0TianMaoCard.Contains(cardvalue))
				{
					this.User0TianMaoCard.Add(cardvalue);
				}
				m_HuCountTen += GetHuCount(OperateCard,cardvalue,0,tianmao);
			}
			m_CangNumber.text = m_HuCountTen.ToString();
		}
		if(dstUser==1 && dstUser==Number)
		{
			cardChair = operateArea.transform.GetChild(1);
			float m_HuCountTen = 0;
			for(int i = 0;i<cardChair.transform.childCount;i++)
			{
				cardvalue = cardChair.transform.GetChild(i).GetComponent<OperateAreaCardsView>().Value;
				OperateCard = cardChair.transform.GetChild(i).GetComponent<OperateAreaCardsView>().Kind;
				if(tianmao==1 && cardvalue==btCurCardValue && !this.User1TianMaoCard.Contains(cardvalue))
				{
					this.User1TianMaoCard.Add(cardvalue);
				}
				m_HuCountTen += GetHuCount(OperateCard,cardvalue,1,tianmao);
			}
			m_CangNumber.text = m_HuCountTen.ToString();
		}
		if(dstUser==2 && dstUser==Number)
		{
			cardChair = operateArea.transform.GetChild(2);
			float m_HuCountTen = 0;
			for(int i = 0;i<cardChair.transform.childCount;i++)
			{
				cardvalue = cardChair.transform.GetChild(i).GetComponent<OperateAreaCardsView>().Value;
				OperateCard = cardChair.transform.GetChild(i).GetComponent<OperateAreaCardsView>().Kind;
				if(tianmao==1 && cardvalue==btCurCardValue && !this.User2TianMaoCard.Contains(cardvalue))
				{
					this.User2TianMaoCard.Add(cardvalue);
				}
				m_HuCountTen += GetHuCount(OperateCard,cardvalue,2,tianmao);
			}
			m_CangNumber.text = m_HuCountTen.ToString();
		}
	}
	
	/// <summary>
	/// Rebuilds all hu-count state from a status snapshot: it clears the three tian mao lists,
	/// refills the list for this seat, and rescores every card in this seat's operate area.
	/// </summary>
	void GameStatusUpDataHuCount(ArrayList list)
	{
		User0TianMaoCard.Clear();
		User1TianMaoCard.Clear();
		User2TianMaoCard.Clear();

		// list[0] holds the tian mao card count per server chair, and list[1] holds up to 4 card
		// values per chair.
		byte[] btCardCount = (byte[])list[0];
		byte[] cbTianMaoCard = (byte[])list[1];

		GameObject operateArea = GameObject.Find("OperateAreas");
		Transform cardChair = null;

		int dstUser = 0;//暂存用的
		for(int i =0;i<3;++i)
		{
			int cardvalue = -1;//索引
			int OperateCard = 0;//具体的牌

			// The loop index i is the server chair used to index both arrays, while dstUser
			// selects the "OperateAreas" child and the tian mao list.
			dstUser = GameLogic.GetPlayerNum((ushort)i);

			//蒲圻播放模式 远安翻精  嵌入的方法 网守端发过来的胡牌牌型下一个人就不用显示了
			if(dstUser==0 && dstUser==Number)
			{
				float m_HuCountTen = 0;
				// The chair's cards are taken from slots i*4 onward; for chair 2 with a count of
				// 2, slots 8 and 9 are read, and a count above 4 would read into the next chair's
				// slots.
				int[] ITianMaoCard = new int[btCardCount[i]];//目前网守服务端广播出来的天猫牌的张数是其他人的
				for(int j=0;j<ITianMaoCard.Length;j++)
				{
					ITianMaoCard[j] = cbTianMaoCard[i*4+j];
					User0TianMaoCard.Add(ITianMaoCard[j]);
				}
				
				cardChair = operateArea.transform.GetChild(0);
				for(int j = 0;j<cardChair.transform.childCount;j++)
				{
					cardvalue = cardChair.transform.GetChild(j).GetComponent<OperateAreaCardsView>().Value;
					OperateCard = cardChair.transform.GetChild(j).GetComponent<OperateAreaCardsView>().Kind;
					// Only "远安翻精" uses the snapshot's own tian mao array; other variants call
					// GetHuCount with chair 0 and flag 2.
					if(PlayerPrefs.GetString("FLSGameType").Equals("远安翻精"))
					{
						m_HuCountTen += GetYuanAnStatusHuCount(OperateCard,cardvalue,btCardCount[i],ITianMaoCard);
					}else
					{
						m_HuCountTen += GetHuCount(OperateCard,cardvalue,0,2);
					}
				}
				
				m_CangNumber.text = m_HuCountTen.ToString();
            }

			if(dstUser ==1 && dstUser==Number)
			{
				float m_HuCountTen = 0;
				int[] ITianMaoCard = new int[btCardCount[i]];//目前网守服务端广播出来的天猫牌的张数是其他人的
				for(int j=0;j<ITianMaoCard.Length;j++)
				{
					ITianMaoCard[j] = cbTianMaoCard[i*4+j];
					User1TianMaoCard.Add(ITianMaoCard[j]);
				}
				cardChair = operateArea.transform.GetChild(1);
				for (int j=0;j<cardChair.transform.childCount;j++)
				{
					cardvalue = cardChair.transform.GetChild(j).GetComponent<OperateAreaCardsView>().Value;
					OperateCard = cardChair.transform.GetChild(j).GetComponent<OperateAreaCardsView>().Kind;
					if(PlayerPrefs.GetString("FLSGameType").Equals("远安翻精"))
					{
						m_HuCountTen += GetYuanAnStatusHuCount(OperateCard,cardvalue,btCardCount[i],ITianMaoCard);
					}else
					{
						m_HuCountTen += GetHuCount(OperateCard,cardvalue,0,2);
					}
				}
				m_CangNumber.text = m_HuCountTen.ToString();
			}
			if(dstUser==2 && dstUser==Number)
			{
				float m_HuCountTen = 0;
				
				cardChair = operateArea.transform.GetChild(2);
				int[] ITianMaoCard = new int[btCardCount[i]];//目前网守服务端广播出来的天猫牌的张数是其他人的
				for(int j=0;j<ITianMaoCard.Length;j++)
				{
					ITianMaoCard[j] = cbTianMaoCard[i*4+j];
					User2TianMaoCard.Add(ITianMaoCard[j]);
				}
				
				for (int j=0;j<cardChair.transform.childCount;j++)
				{
					cardvalue = cardChair.transform.GetChild(j).GetComponent<OperateAreaCardsView>().Value;
					OperateCard = cardChair.transform.GetChild(j).GetComponent<OperateAreaCardsView>().Kind;
					if(PlayerPrefs.GetString("FLSGameType").Equals("远安翻精"))
					{
						m_HuCountTen += GetYuanAnStatusHuCount(OperateCard,cardvalue,btCardCount[i],ITianMaoCard);
					}else
					{
						m_HuCountTen += GetHuCount(OperateCard,cardvalue,0,2);
					}
				}
				m_CangNumber.text = m_HuCountTen.ToString();
			}
		}
	}

	/// <summary>
	/// Returns the points one operate-area card adds, chosen first by operate code and then by the
	/// variant string in PlayerPrefs "FLSGameType". Any code or variant without a branch adds 0.
	/// </summary>
	float GetHuCount(int OperateCode,int OperateCard,int chair,int tianmao)
	{
		float Hu = 0;
		// Kaimao, cang and sunmao share one scale.
		if(OperateCode == GameLogic.FWIK_KAIMAO || OperateCode == GameLogic.FWIK_CANG || OperateCode == GameLogic.FWIK_SUNMAO)
		{
			// For example, in these three variants card 6 gives 20, while card 10 gives 6.
			if(PlayerPrefs.GetString("FLSGameType").Equals("宜昌老精") ||PlayerPrefs.GetString("FLSGameType").Equals("秭归老精") ||PlayerPrefs.GetString("FLSGameType").Equals("兴山老精"))
			{
				if(OperateCard==2||OperateCard == 6||OperateCard == 7)
				{
					Hu += 20;
				}
				else
				{
					Hu += 6;
				}
			}else if(PlayerPrefs.GetString("FLSGameType").Equals("当阳翻精"))
			{
				// Here GameInfoPanelManager.FanJinCard gives 32, card 2 gives 16 and any other
				// card gives 6.
				if(OperateCard==GameInfoPanelManager.FanJinCard)
				{
					Hu += 32;
				}
				else if(OperateCard == 2)
				{
					Hu += 16;
				}
				else
				{
					Hu += 6;
				}
			}else if(PlayerPrefs.GetString("FLSGameType").Equals("远安翻精"))
			{
				// A card that is both the stored GoldCard and 2 gives 32, one that is either gives
				// 16, and the rest go to the tian mao check below.
				if(OperateCard==PlayerPrefs.GetInt("GoldCard") && OperateCard == 2)
				{
					Hu += 32;
				}
				else if(OperateCard==PlayerPrefs.GetInt("GoldCard") && OperateCard!=2)
				{
					Hu += 16;
				}
				else if(OperateCard != PlayerPrefs.GetInt("GoldCard") && OperateCard == 2)
				{
					Hu += 16;
				}
				else 
				{
					// The chair picks the seat's tian mao list; a chair outside 0 to 2 leaves an
					// empty list, so the card scores 6.
					bool IsTianMao = false;
					List<int> cbTianMaoCard = new List<int>();
					if(chair==0)
					{
						cbTianMaoCard = User0TianMaoCard;
					}
					if(chair==1)
					{
						cbTianMaoCard = User1TianMaoCard;
					}
					if(chair==2)
					{
						cbTianMaoCard = User2TianMaoCard;
					}
					for(int i=0;i<cbTianMaoCard.Count;i++)
					{
						if(OperateCard==cbTianMaoCard[i])
						{
							IsTianMao = true;
							break;
						}
					}
					if(IsTianMao)
					{
						Hu+=8;
					}else
					{
						Hu+=6;
					}
				}
			}
		}else if(OperateCode == GameLogic.FWIK_CHI)
		{
			// Chi in these variants gives 5 for the nine listed values and 1 for others; "远安翻精"
			// has no chi branch and adds 0.
			if(PlayerPrefs.GetString("FLSGameType").Equals("宜昌老精") ||PlayerPrefs.GetString("FLSGameType").Equals("秭归老精") ||PlayerPrefs.GetString("FLSGameType").Equals("兴山老精"))
			{
				if(OperateCard==2||OperateCard == 6||OperateCard == 7||
				   OperateCard==18||OperateCard == 22||OperateCard == 23||
				       OperateCard==34||OperateCard == 38||OperateCard == 39)
				{
					Hu+=5;
				}
				else
				{
					Hu+=1;
				}
			}else if(PlayerPrefs.GetString("FLSGameType").Equals("当阳翻精"))
			{
				// A chi counts as fan jin for the fan jin card and two values 16 apart from it.
				int fanjin = GameInfoPanelManager.FanJinCard;
				int tempOne = 0;
				int tempTwo = 0;
				// For example, fanjin 5 gives 21 and 37; 20 gives 4 and 36; 40 gives 24 and 8; 16
				// or 32 fall to the last case and give 0 and 32 or 16 and 48.
				if(fanjin <16)
				{
					tempOne = fanjin +16;
					tempTwo = fanjin +32;
				}
				else if(fanjin>32)
				{
					tempOne = fanjin -16;
					tempTwo = fanjin -32;
				}
				else
				{
					tempOne = fanjin -16;
					tempTwo = fanjin +16;
				}
				if(OperateCard == fanjin || OperateCard == tempOne || OperateCard == tempTwo)
				{
					Hu+=8;
				}
				else if(OperateCard==2||OperateCard == 18||OperateCard == 34
				)
				{
					Hu+=4;
				}
			}
		}else if(OperateCode == GameLogic.FWIK_DUI)
		{
			// The dui scale follows the cang shape at lower values, for example 15 or 2 in these
			// three variants.
			if(PlayerPrefs.GetString("FLSGameType").Equals("宜昌老精") ||PlayerPrefs.GetString("FLSGameType").Equals("秭归老精") ||PlayerPrefs.GetString("FLSGameType").Equals("兴山老精"))
			{
				if(OperateCard==2||OperateCard == 6||OperateCard == 7)
				{
					Hu += 15;
				}
				else
				{
					Hu += 2;
				}
			}else if(PlayerPrefs.GetString("FLSGameType").Equals("当阳翻精"))
			{
				if(OperateCard==GameInfoPanelManager.FanJinCard)
				{
					Hu += 24;
				}
				else if(OperateCard == 2)
				{
					Hu += 12;
				}
				else
				{
					Hu += 2;
				}
			}else if(PlayerPrefs.GetString("FLSGameType").Equals("远安翻精"))
			{
				if(OperateCard==PlayerPrefs.GetInt("GoldCard") && OperateCard == 2)
				{
					Hu += 24;
				}
				else if(OperateCard==PlayerPrefs.GetInt("GoldCard") && OperateCard != 2)
				{
					Hu += 12;
				}
				else if(OperateCard != PlayerPrefs.GetInt("GoldCard") && OperateCard == 2)
				{
					Hu += 12;
				}else
				{
					Hu += 2;
				}
			}
		}
		return Hu;
	}
	
	/// <summary>
	/// Scores one card for the "远安翻精" snapshot path, using the tian mao array passed in rather than
	/// the per-seat lists; chi and other codes add 0.
	/// </summary>
	float GetYuanAnStatusHuCount(int OperateCode,int OperateCard,int TiaoMaoCount,int[] cbTianMaoCard)
	{
		float hu = 0;
		if(OperateCode ==  GameLogic.FWIK_CANG || OperateCode == GameLogic.FWIK_KAIMAO || OperateCode == GameLogic.FWIK_SUNMAO)
		{
			if(OperateCard==PlayerPrefs.GetInt("GoldCard") && OperateCard == 2)
			{
				hu += 32;
			}
			else if(OperateCard==PlayerPrefs.GetInt("GoldCard") && OperateCard != 2)
			{
				hu += 16;
			}
			else if(OperateCard != PlayerPrefs.GetInt("GoldCard") && OperateCard == 2)
			{
				hu += 16;
			}
		
			// This test is separate from the chain above but covers only cards that matched none
			// of it, so each card adds exactly one amount.
			if(OperateCard != PlayerPrefs.GetInt("GoldCard") && OperateCard != 2)
			{
				bool isTianMao = false;
				for(int i = 0;i<cbTianMaoCard.Length;i++)
				{
					if(cbTianMaoCard[i] == OperateCard )
					{
						isTianMao = true;
						break;
					}
				}
				if(isTianMao)
				{
					hu+=8;
				}
				else
				{
					hu+=6;
				}
			}
		}
		// Dui uses 24, 12, 12 and 2 for gold-and-2, gold only, 2 only and other cards.
		if(OperateCode == GameLogic.FWIK_DUI)
		{
			UnityEngine.Debug.LogWarning("远安翻精对牌:");
			if(OperateCard==PlayerPrefs.GetInt("GoldCard") && OperateCard == 2)
			{
				hu += 24;
			}
			else if(OperateCard==PlayerPrefs.GetInt("GoldCard") && OperateCard != 2)
			{
				hu += 12;
			}
			else if(OperateCard != PlayerPrefs.GetInt("GoldCard") && OperateCard == 2)
			{
				hu += 12;
			}
			else
			{
				hu += 2;
			}
		}
		return hu;
	}
	
	/// <summary>
	/// Lowers this seat's shown count by one card's value when the target chair maps here; list[2]
	/// must be a boxed int.
	/// </summary>
	void SanShiYiHu(ArrayList List)
	{
		ushort wTargetUser = (ushort)List[0];
		byte btCurCardValue = (byte)List[1];
		int cbOperateCode =  (int)List[2];
		int dstUser = GameLogic.GetPlayerNum(wTargetUser);
		if(dstUser == Number)
		{
			// int.Parse throws if the label does not hold a whole number.
			int Hu = int.Parse(m_CangNumber.text);
			m_CangNumber.text = SanShiHuGetHuCount(cbOperateCode,btCurCardValue,Hu,Number).ToString();
		}
	}
	
	/// <summary>
	/// The amount ignores code and Number; for example, a label of 30 with card 6 becomes 15, and
	/// with card 9 it becomes 28.
	/// </summary>
	int SanShiHuGetHuCount(int code,int Card,int Hu,int Number)
	{
		if(Card == 2||Card == 6||Card == 7)
		{
			Hu-=15;
		}
		else 
		{
			Hu-=2;
		}
		return Hu;
	}
	
	/**
	 * 时间戳随当前玩家切换的逻辑
	 */
	void TimeFlash(int curChair)
	{
		// A chair of 65535, or a mapped seat of 65535, leaves the countdown unchanged.
		if(curChair==65535)
		{
			return;
		}
		int playNum = GameLogic.GetPlayerNum((ushort)curChair);
		if(playNum==65535)
		{
			return;
		}
		// Showing all four edges resumes the countdown from the current lengths; the lengths are
		// reset only when the turn moves to another seat.
		if(playNum == this.Number)
		{
            this.TimeAnim.SetActive(true);
            Flash1.SetActive(true);
            Flash2.SetActive(true);
            Flash3.SetActive(true);
            Flash4.SetActive(true);
		}else
		{
            // Resetting both the float lengths and the sprite sizes keeps Update's next run
            // consistent with what is drawn.
            this.TimeAnim.SetActive(false);
            m_UpWidth = 180;
            m_RightHeight = 170;
            m_DownWidth = 180;
            m_LeftHeight = 156;
            Flash1.GetComponent<UISprite>().width = 180;
            Flash2.GetComponent<UISprite>().height = 170;
            Flash3.GetComponent<UISprite>().width = 180;
            Flash4.GetComponent<UISprite>().height = 156;
		}
	}
	
	
	/// <summary>
	/// Stops and resets the countdown the same way a turn change to another seat does, run after
	/// OnGameEnd so that no edge is left half shrunk.
	/// </summary>
	void GameEndTimeAnimStop()
	{
		this.TimeAnim.SetActive(false);
        m_UpWidth = 180;
        m_RightHeight = 170;
        m_DownWidth = 180;
        m_LeftHeight = 156;
        Flash1.GetComponent<UISprite>().width = 180;
        Flash2.GetComponent<UISprite>().height = 170;
        Flash3.GetComponent<UISprite>().width = 180;
        Flash4.GetComponent<UISprite>().height = 156;
	}
}
