/*
 * Replays a recorded three-seat card game from event data rather than live play. Execute receives
 * bus messages, and GetListContent dispatches each event by its numeric id to a handler. Handlers
 * update per-position hand, operate-area and cang lists, then redraw NGUI panels and play sounds,
 * iTween tweens and notify panels. Every recorded chair is turned into a screen position through
 * PlayerNumberMap, using the viewer's chair found in the info event (id 1), which is 0 until then.
 * Buttons pick a round, start it through PlayBackManager and change speed or pause. Coroutines and
 * tween callbacks make the panels trail the lists by 0.1 to 2 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BackGameManager : MonoBehaviour, DFICommand
{
	#region 前端信息属性
	/// <summary>
	/// Indexed by SpeedIndex, which runs 0 to 4 and starts at 2. The speed and pause buttons pass
	/// the chosen entry as the second argument of PlayBackManager.isStart. DeltaTimesShow holds the
	/// label for the same index, so index 0 pairs 8 with "x0.25" and index 4 pairs 0.7 with "x3".
	/// Both arrays need MaxSpeedIndex + 1 entries.
	/// </summary>
	private static readonly float[] DeltaTimes = new float[] { 8f, 4f, 2f, 1f, 0.7f };//加速度的倍数
	private static readonly string[] DeltaTimesShow = new string[] { "x0.25", "x0.5", "x1", "x2", "x3" };
	private const int MaxSpeedIndex = 4;
	private const int MinSpeedIndex = 0;
	/// <summary>
	/// The row is the viewer's chair (m_meChairID) and the column is a recorded chair. The result
	/// is the on-screen position 0 to 2 that indexes every per-position array and list here. The
	/// diagonal is all 0, so the viewer always lands at position 0. For example, with m_meChairID
	/// 1, chairs 0, 1 and 2 map to 1, 0 and 2.
	/// </summary>
	private static readonly int[,] PlayerNumberMap = new int[,]{ { 0, 2, 1 }, { 1, 0, 2 }, { 2, 1, 0 }};
	[SerializeField]
	private GameObject OutCardArea;						//出牌面板
	[SerializeField]
	private GameObject[] User0HandCards;				//座位 0 的手牌面板
	[SerializeField]
	private GameObject[] User1HandCards;				//座位 1 的手牌面板
	[SerializeField]
	private GameObject[] User2HandCards;				//座位 2 的手牌面板
	[SerializeField]
	private GameObject User0OperateArea;				//座位 0 操作区面板
	[SerializeField]
	private GameObject User1OPerateArea;				//座位 1 操作区面板
	[SerializeField]
	private GameObject User2OperateArea;				//座位 2 操作区面板
	[SerializeField]
	private GameObject[] UserAnimLoc;					//座位用户操作动作见图标的位置
	[SerializeField]
	private GameObject[] UserOutCardAnim;				//座位用户操作动作见图标的位置
	[SerializeField]
	private GameObject[] UserOutCardAnimTargetLoc;		//座位用户操作动作目标图标的位置
	[SerializeField]
	private GameObject[] OutCardLoc;					//座位用户出牌的位置
	[SerializeField]
	private GameObject GameEndPanel;					//单局结束时候展示的内容面板
	[SerializeField]
	private GameObject[] GameEndScore;					//单局游戏结束的得分面板
	[SerializeField]
	private GameObject [] ServerInfo;					//底部服务器基础信息内容面板 回放对局的ID  对局的数量 比赛的类型 分3A 坡胡
	[SerializeField]
	private GameObject btn_OperatePanel;				//3个按钮面板
	[SerializeField]
	private GameObject btn_Before;						//上一局按钮
	[SerializeField]
	private GameObject btn_Start;						//开始按钮
	[SerializeField]
	private GameObject btn_After;						//下一局按钮
	[SerializeField]
	private GameObject btn_Exit;						//离开按钮
	[SerializeField]
	private GameObject SliderProgressBar;				//进度条上的速度
	[SerializeField]
	private GameObject ThumbObject;						//滑动速度条上的圆点
	[SerializeField]
	private GameObject btn_Left;						//调整回放速度的左按钮
	[SerializeField]
	private GameObject btn_Right;						//调整回放速度的右按钮
	[SerializeField]
	private GameObject btn_Pause;						//暂停按钮
	[SerializeField]
	private GameObject btnLeftRightPanel;				//左右调节速度和暂停按钮的面板
	[SerializeField]
	private GameObject SliderProgress;					//进度条
	[SerializeField]
	private GameObject DisGamePanel;					//解散面板
	[SerializeField]
	private GameObject GameTableView;					//桌面底部服务器ID信息
	[SerializeField]
	private GameObject[] SendCardAnimLoc;				//起牌动画的点
	[SerializeField]
	private GameObject[] OperateNotifyAnimLoc;			//操作提示动画的点
	[SerializeField]
	private GameObject LeftCardCount;					//剩余牌张数
	[SerializeField]
	private GameObject NoGoldCard;						//无金牌图标
	[SerializeField]
	private UILabel TableGoldJianBan;					//桌面金和剑板
	#endregion
	/// <summary>
	/// The live hand for each on-screen position, not each recorded chair. AddCards replaces it
	/// with a full hand, AddaCardToHand appends, and RemoveCardFromHand or DeleteOperateCard
	/// removes one card. The panels are redrawn from these lists after every change.
	/// </summary>
	private List<byte> User0CardValue = new List<byte>();//座位 0 手牌里面的值
	private List<byte> User1CardValue = new List<byte>();//座位 1 手牌里面的值
	private List<byte> User2CardValue = new List<byte>();//座位 2 手牌里面的值
	/// <summary>
	/// Cards recorded for the operate area, one entry per dui, zhao or gan-ta operation. The order
	/// matches the operate-area children.
	/// </summary>
	private List<byte> User0OperateCard = new List<byte>();//座位 0 操作区里面的牌值
	private List<byte> User1OperateCard = new List<byte>();//座位 1 操作区里面的牌值
	private List<byte> User2OperateCard = new List<byte>();//座位 2 操作区里面的牌值
	/// <summary>
	/// Card values claimed with WIK_SAN_ZHAO, per position. GetWuCangCard checks single cards in
	/// the hand against these to detect gan-ta.
	/// </summary>
	private List<byte> User04ZhaoList = new List<byte>();//座位 0 手中招过的牌值
	private List<byte> User14ZhaoList = new List<byte>();//座位 1 手中招过的牌值
	private List<byte> User24ZhaoList = new List<byte>();//座位 2 手中招过的牌值
	
	/// <summary>
	/// Keyed by on-screen position. GetSiCangCard and GetWuCangCard use these records so a value
	/// already declared is not offered again.
	/// </summary>
	private Dictionary<int, List<byte>> SiCangData = new Dictionary<int, List<byte>>();//玩家已经四藏过的牌值
	private Dictionary<int, List<byte>> WuCangData = new Dictionary<int, List<byte>>();//玩家已经五藏过的牌值 

	private string[] UserName = new string[3]; //座位玩家的名字
	/// <summary>
	/// Set by the info event by matching user ids, with 0 as the fallback, and copied into
	/// DataManager GameData. It selects the row of PlayerNumberMap.
	/// </summary>
	private int m_meChairID;		//座位我的椅子号，就是选中的是那个座位的椅子号
	/// <summary>
	/// Changed by the before and next buttons and by the round-info message. StartOnClickEvent
	/// plays whatever round is in Cur_Round when pressed.
	/// </summary>
	private int Cur_Round = 1;		//当前局
	private int All_Round = 4;		//总共局
	/// <summary>
	/// Starts true. The pause button flips it and passes it unchanged as the first argument of
	/// isStart.
	/// </summary>
	private bool isPause = true;	//是否暂停
	/// <summary>
	/// Filled by GetCurrentRoundData when a round starts. Its Length is the denominator of the
	/// progress slider, so it must be set before the first non-info event arrives.
	/// </summary>
	private string[] NormalRoundData;  //每一局的内容
	private int CurrentIndex = 0;	//当前游戏进行的索引
	private int SpeedIndex = 2; 	//速度索引
	/// <summary>
	/// Counts non-info events in the current round. getTotleContent and GetDisGame reset it to 0.
	/// </summary>
	private float ProgressIndex = 0.0f;//游戏的总共进度
	/// <summary>
	/// Set true only by an info event with game kind 303, and cleared by ClearData. When true,
	/// three handlers read a shifted row layout and ZhuDongOperateNotify takes its second branch.
	/// </summary>
	private bool isSBG = false;					//是否双别的对局
	/// <summary>
	/// Holds only boxed ints, because every Add passes an int. The foreach(int) loops in
	/// ZhuDongOperateNotify unbox them as int, so adding a byte here would throw
	/// InvalidCastException there.
	/// </summary>
	private ArrayList CangCardList = new ArrayList();	//已藏过牌的牌值
	private static BackGameManager _instance;	//类实例

	void Awake()
	{
		// The most recently awoken instance becomes the one the static Instance property returns.
		_instance = this;
		// Subscribes to the three names in m_Messages. The bus then calls Execute for each of
		// them.
		MessageEvent.Instance.RegMultiCmd(this, m_Messages);
	}
	void OnDestroy()
	{
		// Unsubscribes with the same array so the bus stops calling a destroyed component.
		MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
	}

	private string[] m_Messages = new string[]{
		"Play_Back_Event",
		"Play_Back_String_Event",
		"Play_Back_Round_Info"};


	public void Execute(Message message)//事件执行
	{
		switch (message.Name)
		{
		// Both event names carry an ArrayList of [int event id, rows] and share the same parsing.
		case "Play_Back_Event":	//网路事件消息，解析每局的数据
			GetListContent((ArrayList)message.Body);
			break;
		case "Play_Back_String_Event"://游戏中的数据流
			GetListContent((ArrayList)message.Body);
			break;
		case "Play_Back_Round_Info"://基础信息
			// Entry 0 is the server id and entry 2 the total round count. Cur_Round is passed back
			// unchanged, so only the room label and the total change.
			List<int> RoundInfo = (List<int>)message.Body;
			WriteRoundAndServerID(RoundInfo[0], Cur_Round, RoundInfo[2]);//ServerID CurRound AllRound
			break;
		default:
			break;
		}
	}



	public static BackGameManager Instance
	{
		get { return _instance; }
	}

	void Start()
	{
		// Shows the before/start/next panel. Each button below is wired only if it is assigned in
		// the inspector.
		btn_OperatePanel.SetActive(true);
		GameObject managerGo = GameObject.Find("Manager");
	
		if(btn_Before != null)
		{
			UIEventListener.Get(btn_Before).onClick = BeforeOnClickEvent;
		}
		if(btn_Start != null)
		{
			UIEventListener.Get(btn_Start).onClick = StartOnClickEvent;
		}
		if(btn_After != null)
		{
			UIEventListener.Get(btn_After).onClick = AaterOnClickEvent;
		}
		if(btn_Left != null)
		{
			UIEventListener.Get(btn_Left).onClick = LeftOnClickEvent;
		}
		if(btn_Right != null)
		{
			UIEventListener.Get(btn_Right).onClick = RightOnClickEvent;
		}
		if(btn_Pause != null)
		{
			UIEventListener.Get(btn_Pause).onClick = PauseOnClickEvent;
		}
		if(btn_Exit != null)
		{
			UIEventListener.Get(btn_Exit).onClick = ((GameObject go) =>
			                                         {
				// Leaves the replay by loading the scene named "Main".
				Application.LoadLevel("Main");
			}

			);
		}
	
		PlayerPrefs.SetString("VsLogPanel", "True");
	}
    void Update()
	{

	}

	#region  回放数据和界面按钮操作处理
	private void LeftOnClickEvent(GameObject btn)
	{
		// At the lowest index this click does nothing. Otherwise playback is stopped with the old
		// factor and restarted with the new one, which leaves it running at the new speed. For
		// example, going from index 2 to 1 passes 2 and then 4.
		if(SpeedIndex - 1 < MinSpeedIndex)
		{
			return;	
		}
		PlayBackManager.Instance.isStart(false, DeltaTimes[SpeedIndex]);
		SpeedIndex--;
		PlayBackManager.Instance.isStart(true, DeltaTimes[SpeedIndex]);
		SliderProgressBar.transform.FindChild("Label").GetComponent<UILabel>().text = DeltaTimesShow[SpeedIndex];
	}

	private void RightOnClickEvent(GameObject btn)
	{
		// The mirror of LeftOnClickEvent, capped at MaxSpeedIndex.
		if(SpeedIndex + 1 > MaxSpeedIndex)
		{
			return;	
		}
		PlayBackManager.Instance.isStart(false, DeltaTimes[SpeedIndex]);
		SpeedIndex++;
		PlayBackManager.Instance.isStart(true, DeltaTimes[SpeedIndex]);
		SliderProgressBar.transform.FindChild("Label").GetComponent<UILabel>().text = DeltaTimesShow[SpeedIndex];
	}

	private void PauseOnClickEvent(GameObject btn)
	{
		// The first click turns isPause from true to false, shows "继续" and calls isStart(false,
		// ...). The next click passes true and shows "暂停".
		isPause = !isPause;
		if(!isPause)
		{
			btn.transform.FindChild("Label").GetComponent<UILabel>().text = "继续";
		}
		else
		{
			btn.transform.FindChild("Label").GetComponent<UILabel>().text = "暂停";
		}
		PlayBackManager.Instance.isStart(isPause, DeltaTimes[SpeedIndex]);
	}
	//上一局
	private void BeforeOnClickEvent(GameObject btn)
	{
		// Only the round number and its label change here. The chosen round is loaded when the
		// start button is pressed.
		if(Cur_Round <= 1)
		{
			return;
		}
		Cur_Round--;
		ServerInfo[1].GetComponent<UILabel>().text = Cur_Round.ToString() + " / " + All_Round.ToString();

	}
	//开始按钮
	private void StartOnClickEvent(GameObject btn)
	{
		// Hides the round buttons and clears all per-round state and panels before PlayRound, so
		// the new round's info event rebuilds seats and isSBG on a clean table. The speed index
		// returns to 2, and GetCurrentRoundData loads this round's lines, which sets the progress
		// denominator.
		btn_OperatePanel.SetActive(false);
		ClearData();
		GameEndPanel.SetActive(false);
		SpeedIndex = 2;
		PlayBackManager.Instance.isStart(true, 1);
		PlayBackManager.Instance.PlayRound(Cur_Round);
		btnLeftRightPanel.SetActive(true);
		GetCurrentRoundData(Cur_Round);

	}
	//下一局
	private void AaterOnClickEvent(GameObject btn)
	{
		// Next is blocked at the last round PlayBackManager holds and at the announced total,
		// whichever comes first.
		if(Cur_Round >= PlayBackManager.Instance.HaveRealRound)
		{
			return;
		}
		if(Cur_Round >= All_Round)
		{
			return;
		}
		Cur_Round++;
		ServerInfo[1].GetComponent<UILabel>().text = Cur_Round.ToString() + " / " + All_Round.ToString();
	}

	#endregion
	private void GetListContent(ArrayList list)
	{
		List<int[]> IntConent = new List<int[]>();
		List<string[]> stringConten = new List<string[]>();
		// Element 0 picks the payload type. Id 1 carries a List<string[]> of info rows, and every
		// other id carries a List<int[]> of event rows.
		int Identification = (int)list[0];
		if(Identification == 1)
		{
			stringConten = (List<string[]>)list[1];
			SliderProgressBar.SetActive(true);
		}
		else
		{
			// Each non-info event advances the slider by one line's share. For example, the 10th
			// event of a 50-line round sets it to 10 / 50 = 0.2.
			ProgressIndex ++;
			IntConent = (List<int[]>)list[1];
			SliderProgress.GetComponent<UISlider>().value = ProgressIndex / NormalRoundData.Length;
		}

		switch(Identification)
		{
		case 1://基础信息,玩家是几号玩家
		{
			
			// Each row is a string array whose element 0 holds the value. int.Parse throws on a
			// non-numeric entry, so rows 0 to 5 and 15 to 17 must be numeric.
			string[] Str_ServerID = stringConten[0];
			string[] Str_CurRound = stringConten[1];
			string[] Str_AllRound = stringConten[2];
			string[] Str_ScoreType = stringConten[3]; //胡计分 ，坡计分
			string[] Str_PiaoType = stringConten[4];
			string[] Str_CradCount = stringConten[5];
			string[] Str_UserID_0 = stringConten[6];
			string[] Str_UserName_0 = stringConten[7];
			string[] Str_UserScore_0 = stringConten[8];
			string[] Str_UserID_1 = stringConten[9];
			string[] Str_UserName_1 = stringConten[10];
			string[] Str_UserScore_1 = stringConten[11];
			string[] Str_UserID_2 = stringConten[12];
			string[] Str_UserName_2 = stringConten[13];
			string[] Str_UserScore_2 = stringConten[14];
			string[] Str_GameKindId = stringConten[15];
			string[] Str_GanTaHu = stringConten[16];
			string[] Str_JinJianOption = stringConten[17];

			string[] Str_BaseScore = null;

			// Row 18 is optional. Without it the base score passed on is 0.
			if(stringConten.Count > 18)
			{
				Str_BaseScore = stringConten[18];
			}


			// Kinds 301, 333 and 303 select SDR3A, SDR5A and SDRSBG. Any other kind leaves
			// Global.CurGameType as it was.
			if(int.Parse(Str_GameKindId[0]) == 301)
			{
				Global.CurGameType = GameType.SDR3A;
			}
			if(int.Parse(Str_GameKindId[0]) == 333)
			{
				Global.CurGameType = GameType.SDR5A;
			}
			if(int.Parse(Str_GameKindId[0]) == 303)
			{
				Global.CurGameType = GameType.SDRSBG;
			}

			// Only option value 2 writes this label. Other values leave its previous text.
			if(int.Parse(Str_JinJianOption[0]) == 2)
			{
				TableGoldJianBan.text = "桌面精不算主精";
			}

			GetServerInfo(int.Parse(Str_ServerID[0]), int.Parse(Str_CurRound[0]), int.Parse(Str_AllRound[0]), int.Parse(Str_PiaoType[0]), int.Parse(Str_ScoreType[0]), int.Parse(Str_CradCount[0]), int.Parse(Str_GameKindId[0]), int.Parse(Str_GanTaHu[0]), Str_BaseScore != null ? int.Parse(Str_BaseScore[0]) : 0);

			btnLeftRightPanel.SetActive(true);

			UserName[0] = Str_UserName_0[0];
			UserName[1] = Str_UserName_1[0];
			UserName[2] = Str_UserName_2[0];

			// Finds which recorded chair belongs to the logged-in user by comparing ids as
			// strings. If none matches, the replay is shown from chair 0.
			if(Str_UserID_0[0] == DataManager.Instance.UserData.userID.ToString())
			{
				m_meChairID = 0;
			}
			else if(Str_UserID_1[0] == DataManager.Instance.UserData.userID.ToString())
			{
				m_meChairID = 1;
			}
			else if(Str_UserID_2[0] == DataManager.Instance.UserData.userID.ToString())
			{
				m_meChairID = 2;
			}
			else
			{
				m_meChairID = 0;
			}
			DataManager.Instance.GameData.meChairID = m_meChairID;



			// Each recorded chair's id, name and score go out in its own message, together with
			// its on-screen position, so listeners can place them.
			int Player1 = GetPlayerNumber(0);
			ArrayList Data1 = new ArrayList();
			Data1.Add(Player1);
			Data1.Add(Str_UserID_0[0]);
			Data1.Add(Str_UserName_0[0]);
			Data1.Add(Str_UserScore_0[0]);
			
			int Player2 = GetPlayerNumber(1);
			ArrayList Data2 = new ArrayList();
			Data2.Add(Player2);
			Data2.Add(Str_UserID_1[0]);
			Data2.Add(Str_UserName_1[0]);
			Data2.Add(Str_UserScore_1[0]);
			
			int Player3 = GetPlayerNumber(2);
			ArrayList Data3 = new ArrayList();
			Data3.Add(Player3);
			Data3.Add(Str_UserID_2[0]);
			Data3.Add(Str_UserName_2[0]);
			Data3.Add(Str_UserScore_2[0]);
			
			
			MessageEvent.Instance.SendMessage("Play_Back_User1_Info1", Data1);//玩1的座椅号 玩家信息
			MessageEvent.Instance.SendMessage("Play_Back_User2_Info2", Data2);//玩2的座椅号 玩家信息
			MessageEvent.Instance.SendMessage("Play_Back_User3_Info3", Data3);//玩3的座椅号 玩家信息
		}
			break;
		// Events 2 and 3 set a whole hand, 5 and 7 add drawn cards, 6 discards and 8 claims cards.
		// Events 9 and 21 to 23 are accepted but change nothing, as are unknown ids.
		case 2://起牌(只有一个)
			GetContent(IntConent);
			break;
		case 3://起牌(只有1个)
			GetContent(IntConent, true);
			break;
		case 4://藏牌结果
			GetCangCardContent(IntConent);
			break;
		case 5://起牌
			GetSendCard(IntConent);
			break;
		case 6://出牌
			GetOutCard(IntConent);
			break;
		case 7://藏牌成功后起牌
			GetSendCard(IntConent, true);
		break;
		case 8://吃碰胡操作
			GetOperateContent(IntConent);
			break;
		case 9://荒庄
			break;
		case 10://单局结束
			GetGameEndContent(IntConent);
			break;
		case 21://游戏中玩家有胡牌
			break;
		case 22:
			break;
		case 23:
			break;
		case 11://总结算
			getTotleContent(IntConent);
			break;
		case 12://解散游戏
			GetDisGame(IntConent);
			break;
		case 13:
			GetOperateNotifyContent(IntConent);
			break;
		case 14: //获取桐花牌的数量
			GetTongCardCount(IntConent);
			break;
		default:
		break;
		}
	}

	/// <summary>
	/// Writes the room, round and scoring labels and shows the table view. The table logo, the
	/// option label and the isSBG flag then depend on the game kind.
	/// </summary>
	private void GetServerInfo(int ServerID,int CurRound, int AllRound, int PiaoType, int ScoreType, int CardCount, int GameKindID, int GanTahu,int BaseScore)
	{
		ServerInfo[0].GetComponent<UILabel>().text = "房号:" + ServerID.ToString();
		ServerInfo[1].GetComponent<UILabel>().text = CurRound.ToString() + " / " + AllRound.ToString();
		ServerInfo[2].GetComponent<UILabel>().text = (ScoreType == 1 ? "坡计分": "胡计分");
		this.GameTableView.SetActive(true);
		// A fixed starting count that GetContent and later GetSendCard overwrite.
		LeftCardCount.GetComponent<UILabel>().text = "剩余 110 张";

		if(GameKindID == 301)
		{
			ServerInfo[3].GetComponent<UILabel>().text = "底分" + BaseScore.ToString();
			this.GameTableView.GetComponent<UISprite>().spriteName = "table_logo_3a";
		}
		if(GameKindID == 333)
		{
			ServerInfo[3].GetComponent<UILabel>().text = (GanTahu == 1 ? "赶踏胡" : "赶踏不胡");
			this.GameTableView.GetComponent<UISprite>().spriteName = "table_logo_5a";
			// For kind 333 the base score is appended after the gan-ta option text rather than
			// replacing it.
			ServerInfo[3].GetComponent<UILabel>().text += " 底分" + BaseScore;
		}
		if(GameKindID == 303)
		{
			ServerInfo[3].GetComponent<UILabel>().text = "底分" + BaseScore.ToString();
			// Only kind 303 switches the handlers to the shifted row layouts used by the double
			// game.
			isSBG = true;
			this.GameTableView.GetComponent<UISprite>().spriteName = "table_logo_sbg";
		}
	}
	private void WriteRoundAndServerID(int ServerID,int CurRound, int AllRound)
	{
		this.Cur_Round = CurRound;
		this.All_Round = AllRound;
		// Unlike GetServerInfo, the id is written without the "房号:" prefix.
		ServerInfo[0].GetComponent<UILabel>().text = ServerID.ToString();
		ServerInfo[1].GetComponent<UILabel>().text = CurRound.ToString() + " / " + AllRound.ToString();
	}

	/// <summary>
	/// Handles events 2 and 3, where rows 0 to 5 hold the dealt chair, current chair, a flag, the
	/// full hand, the operate chair and its op code. Rows 1 and 2 are read but not used.
	/// isCangStart only travels on to the notify call.
	/// </summary>
	private void GetContent(List<int[]> Content, bool isCangStart = false)//取牌
	{
		int[] SendCradUser = Content[0];
		int[] CurrentUser = Content[1];
		int[] NewOne = Content[2];
		int[] CardData = Content[3];
		int[] OperateUser = Content[4];//操作玩家，用来播放提示动画
		int[] OperateCode = Content[5];//操作码
		int PlayerLoc = GetPlayerNumber(SendCradUser[0]);//获取真实的玩家
		Debug.LogWarning("玩家的椅子号是：" + SendCradUser[0] + ",玩家编号：" + PlayerLoc);
		// The hand data replaces the position's list. The panels are not cleared here, which
		// relies on ClearData having emptied them when the round started.
		AddCards(CardData, PlayerLoc);
		// A fixed count shown after dealing, until GetSendCard writes the real remaining count.
		LeftCardCount.GetComponent<UILabel>().text = "剩余 34 张";

		// A notify panel appears only when the dealt chair is also the one that may act. It is
		// delayed 0.4 s so the hand is drawn first.
		if(SendCradUser[0] == OperateUser[0])
		{
			StartCoroutine(StartWait1Second(OperateUser[0], OperateCode[0], isCangStart));
		}
	}
	private IEnumerator StartWait1Second(int OperateUser, int OperateCode, bool isCangStart)
	{
		yield return new WaitForSeconds(0.4f);
		Debug.LogWarning("藏牌发牌动作提示：" + this.GetPlayerNumber(OperateUser));
		ZhuDongOperateNotify(OperateUser, OperateCode, isCangStart);
	}

	/// <summary>
	/// Rebuilds a position's hand list and lays its cards into numbered groups. Step 1 makes each
	/// set of three or more cards with the same index (GameLogic.SwitchValue2Index) a group. Step 2
	/// merges the index triples from the table. Step 3 packs the leftovers into groups of about
	/// five. Step 4 draws group j into CardGroup_(j+1). Callers that redraw call ClearHandCard
	/// first, because this method only adds children.
	/// </summary>
	private void AddCards(int[] data, int playerLoc)//根据传入的玩家位置整理牌
	{

		List<byte> Cards = new List<byte>();
		List<byte> Indexs = new List<byte>();
		for(int i = 0; i < data.Length; i++)
		{
			Cards.Add((byte)data[i]); 
			Indexs.Add(GameLogic.SwitchValue2Index((byte)data[i]));
		}
		// The list is replaced, not merged, so data must be the position's complete hand.
		if(playerLoc == 0)
		{
			User0CardValue.Clear();
		}
		if(playerLoc == 1)
		{
			User1CardValue.Clear();
		}
		if(playerLoc == 2)
		{
			User2CardValue.Clear();
		}

		for(int i=0; i < data.Length; i++)
		{
			if(playerLoc == 0)
			{
				User0CardValue.Add((byte)data[i]);
			}
			if(playerLoc == 1)
			{
				User1CardValue.Add((byte)data[i]);
			}
			if(playerLoc == 2)
			{
				User2CardValue.Add((byte)data[i]);
			}
		}
		//-----------------组合牌的数据
		Dictionary<byte ,ArrayList> keyValue = new Dictionary<byte, ArrayList>();
		for(int i = 0; i < data.Length; i++)
		{
			if(keyValue.ContainsKey(GameLogic.SwitchValue2Index((byte)data[i])))
			{
				keyValue[GameLogic.SwitchValue2Index((byte)data[i])].Add((byte)data[i]);
			}
			else
			{
				keyValue.Add(GameLogic.SwitchValue2Index((byte)data[i]), new ArrayList { (byte)data[i] });
			}
		}

		//处理明的牌组

		Dictionary<byte, ArrayList> MingGroupsKeyValus = new Dictionary<byte, ArrayList>();
		// Step 1 moves buckets of three or more cards into groups 0, 1 and so on, and removes them
		// from the leftovers.
		byte MingKey = 0;
		List<byte> keys = new List<byte>(keyValue.Keys);
		foreach(byte temp in keys)
		{
			if(keyValue[temp].Count >= 3)
			{
				MingGroupsKeyValus.Add(MingKey, keyValue[temp]);
				MingKey++;
				keyValue.Remove(temp);
			}
		}

		//1个一个，取组合

		byte[,] deltaByte = new byte[,] { { 12, 13, 14 }, { 18, 19, 20 }, { 10, 11, 0 }, { 2, 16, 17 }, { 7, 8, 21 }, { 6, 9, 15 } };
		for(int i = 0; i < 6; i++)
		{

			if(keyValue.ContainsKey(deltaByte[i, 0]) && keyValue.ContainsKey(deltaByte[i, 1]) && keyValue.ContainsKey(deltaByte[i, 2]))
			{
				int Count = keyValue[deltaByte[i, 0]].Count + keyValue[deltaByte[i, 1]].Count + keyValue[deltaByte[i, 2]].Count;
				if(Count >= 3)
				{
					MingGroupsKeyValus.Add(MingKey, keyValue[deltaByte[i, 0]]);
					MingGroupsKeyValus[MingKey].AddRange(keyValue[deltaByte[i, 1]]);
					MingGroupsKeyValus[MingKey].AddRange(keyValue[deltaByte[i, 2]]);
					MingKey ++;
					keyValue.Remove(deltaByte[i, 0]);
					keyValue.Remove(deltaByte[i, 1]);
					keyValue.Remove(deltaByte[i, 2]);
				}
			}
		}
		// Step 3 appends leftover buckets to the current group and starts a new one once the
		// running count passes 4. For example, buckets of 2, 2 and 1 give counts 2, 4 and 5, so
		// all three share a group and the next bucket opens another. A group can therefore hold 5
		// or 6 cards.
		keys = new List<byte>(keyValue.Keys);
		int countNum = 0;//当前组合牌的数量
		foreach(byte temp in keys)
		{
			if(MingGroupsKeyValus.ContainsKey(MingKey))
			{
				MingGroupsKeyValus[MingKey].AddRange(keyValue[temp]);
			}
			else
			{
				MingGroupsKeyValus.Add(MingKey, keyValue[temp]);
			}
			countNum += keyValue[temp].Count;
			if(countNum > 4)
			{
				MingKey ++;
				countNum = 0;
			}
		}
		int deltaPlayer = playerLoc;
		
		// Group keys run 0 to n-1 without gaps, because MingKey only advances after a group has
		// been filled. The scene must have a CardGroup_(j+1) child under CardGroups<position> for
		// every group, or Find returns null and this throws.
		List<byte> SS = new List<byte>(MingGroupsKeyValus.Keys);
		for(byte j = 0; j < SS.Count; j++)
		{
			GameObject CardGroup = GameObject.Find("CardGroups" + deltaPlayer).transform.FindChild("CardGroup_" + (j + 1)).gameObject;

			GameObject UIGrid = CardGroup.transform.FindChild("UIGrid").gameObject;

			addCardPrefab(UIGrid, MingGroupsKeyValus[j], deltaPlayer);
		}
	}

	private void addCardPrefab(GameObject Target, ArrayList list, int playLoc)
	{
		if(Target == null)
		{
			return;
		}
		// Position 0, the viewer, sits 20 units higher than the two other positions.
		if(playLoc == 0)//自己的牌
		{
			Target.transform.localPosition = new Vector3(0, 120, 0);
		}
		else if(playLoc == 1 || playLoc == 2)
		{
			Target.transform.localPosition = new Vector3(0, 100, 0);
		}
		for(int i = 0; i < list.Count; i++)
		{
			byte data = (byte)list[i];
			GameObject UIGridCard = (GameObject)Resources.Load("Prefabs/UI/Game/Card");
			UIGridCard = NGUITools.AddChild(Target, UIGridCard);
			// Cards are display-only in a replay, so the collider is turned off and clicks do
			// nothing.
			UIGridCard.GetComponent<Card>().Value = data;
			UIGridCard.GetComponent<BoxCollider>().enabled = false;
			Target.GetComponent<UIGrid>().Reposition();
			Target.GetComponent<UIGrid>().repositionNow = true;
		}
	}

	private IEnumerator AddCard(GameObject Target, byte data)
	{
		yield return new WaitForSeconds(0.1f);
		GameObject UIGridCard = (GameObject)Resources.Load("Prefabs/UI/Game/Card");
		UIGridCard = NGUITools.AddChild(Target, UIGridCard);
		UIGridCard.GetComponent<Card>().Value = data;
		Target.GetComponent<UIGrid>().Reposition();
		Target.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Event 6: row 0 holds the discarding chair and row 1 the discarded value.
	/// </summary>
	private void GetOutCard(List<int[]> Content)//玩家出牌
	{
		int[] OutCardUser = Content[0];
		int[] OutCardData = Content[1];
		Debug.LogWarning("玩家出牌的椅子号："+ OutCardUser[0] + "玩家出牌的牌值：" + OutCardData[0] + ",玩家编号：" + GetPlayerNumber ( OutCardUser[0]));
		int PlayerLoc = GetPlayerNumber ( OutCardUser[0] );
		OutCard((byte)OutCardData[0], PlayerLoc);
	}


	private void OutCard(byte cardData, int Player)
	{
		// The sound is picked by card index, not raw value, so both values that share an index
		// play the same clip.
		PlayCardSound(GameLogic.SwitchValue2Index(cardData));//播放吃碰胡 和出牌的声音
		switch(Player)
		{
		case 0:
			{
				PlayOutCardAnim(cardData, 0);
				GameObject objs = OutCardArea.transform.FindChild("UIGrid0").gameObject;
				objs.transform.localPosition = new Vector3(-327,142,0);
				// The hand list loses the card and is redrawn right away. The card itself appears
				// in OutCardLoc only after the 2 s tween and a 0.1 s delay.
				DeleteOutCard(0, cardData);
			}
			break;
		case 1:
			{
				PlayOutCardAnim(cardData, 1);
				GameObject objs = OutCardArea.transform.FindChild("UIGrid1").gameObject;
				objs.transform.localPosition = new Vector3(52, 575, 0);
				DeleteOutCard(1, cardData);
			}
			break;
		case 2:
			{
				PlayOutCardAnim(cardData, 2);
				GameObject objs = OutCardArea.transform.FindChild("UIGrid2").gameObject;
				objs.transform.localPosition = new Vector3(-725, 575, 0);
				DeleteOutCard(2, cardData);
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Runs from AnimCallBack. It adds a non-clickable card to the position's discard spot after
	/// 0.1 s.
	/// </summary>
	private IEnumerator AddOutCardPrefabs(GameObject Parent, int data)//出牌
	{
		yield return new WaitForSeconds(0.1f);
		GameObject OutCard = (GameObject)Resources.Load("Prefabs/UI/Game/Card");
		OutCard = NGUITools.AddChild(Parent, OutCard);
		OutCard.GetComponent<Card>().Value = (byte)data;
		OutCard.GetComponent<BoxCollider>().enabled = false;
		Parent.GetComponent<UIGrid>().repositionNow = true;
		Parent.GetComponent<UIGrid>().Reposition();
	}

	private void DeleteOutCard(int PlayerLoc, byte CardData)//删除牌值
	{
		// Removes the first card with exactly this value. Without such a card, null comes back and
		// the panels are left as they were.
		List<byte> Hand = RemoveCardFromHand(PlayerLoc, CardData);//将出的那张牌从手牌中删除
		if(Hand != null)
		{
			int[] HandData = new int[Hand.Count];
			for(int i = 0; i < HandData.Length; i ++)
			{
				HandData[i] = Hand[i];
			}
			ClearHandCard(PlayerLoc);//清空手牌面板
			AddCards(HandData, PlayerLoc);
		}
		else
		{
			Debug.LogError("删除牌失败：" + CardData + ",出错玩家：" + PlayerLoc);
		}
	}

	/// <summary>
	/// Event 4: thirteen rows, or fourteen in the double game, where row 12 becomes the replacement
	/// data and the hand hua counts move to row 13. If the next op code has the WIK_CHI_HU bit, the
	/// hu panel is shown before the cang result is recorded.
	/// </summary>
	private void GetCangCardContent(List<int[]> Content)
	{
		int[] LZDatas = Content[0];
		int[] CenterCards = Content[1];
		int[] OperateUsers = Content[2];
		int[] CurrentUsers = Content[3];
		int[] CurrentOperateCodes = Content[4];
		int[] HuPoints = Content[5];
		int[] HuScores = Content[6];
		int[] GoldCards = Content[7];
		int[] YaKou = Content[8];
		int[] WeaveKind = Content[9];
		int[] CenterCard = Content[10];
		int[] HuaCardCount = Content[11];
		int[] HandHuaCount = Content[12];
		int[] LZReplace = null;
		byte[] cbLZReplace = null;
		if(isSBG)
		{
			HandHuaCount = Content[13];
			LZReplace = Content[12];
			// Each int is cast to byte, so only the low 8 bits of each value survive.
			cbLZReplace = new byte[LZReplace.Length];
			for(int i = 0; i < LZReplace.Length; ++i)
			{
				cbLZReplace[i] = (byte)LZReplace[i];
			}
		}
		if( (CurrentOperateCodes[0] & GameLogic.WIK_CHI_HU) != 0)//胡了
		{
			GetHuCardContent(OperateUsers[0], HandHuaCount, HuPoints[0], HuScores[0], GoldCards[0], YaKou, WeaveKind, CenterCard, HuaCardCount, cbLZReplace, true);
		}
		CangCardResutt(LZDatas[0], CenterCards[0], OperateUsers[0], CurrentUsers[0], CurrentOperateCodes[0], cbLZReplace);//藏牌结果
	}

	/// <summary>
	/// Records one cang declaration for the position and then, 1 s later, shows what the current
	/// chair may do next. Element 0 of the first event row arrives here as the op code.
	/// </summary>
	private void CangCardResutt(int OpCode, int OperateCard, int Chair, int CurrentUser, int CurrentOperateCode, byte[] cbLZReplace = null)
	{
		int Player = GetPlayerNumber ( Chair );
		PlayOperateSound(OpCode, false);

		if(OpCode == GameLogic.WIK_SI_CANG)//四藏藏牌的时机
		{
			PlayOperatedAnim(Player, OpCode);//播放动画素材
			if(SiCangData.ContainsKey(Player))
			{
				SiCangData[Player].Add((byte)OperateCard);
			}
			else
			{
				SiCangData.Add(Player, new List<byte>{ (byte)OperateCard });
			}
			Debug.LogWarning("-----添加已经4藏过的牌值:" + OperateCard);
			// Every si-cang value goes into CangCardList, so ZhuDongOperateNotify stops offering
			// it.
			CangCardList.Add(OperateCard);
			Debug.LogWarning("----四藏藏牌结果：" + Player + "--data:" + OperateCard);
		}
		else if(OpCode == GameLogic.WIK_WU_CANG)//五藏藏牌的时机
		{
			// A wu-cang is animated and recorded for the position only when IsGanTa is false,
			// meaning the hand holds three or more copies. CangCardList gets the value in both
			// cases.
			if(!IsGanTa((byte)OperateCard, Player))
			{
				PlayOperatedAnim(Player, OpCode);//播放动画素材
				if(WuCangData.ContainsKey(Player))
				{
					WuCangData[Player].Add((byte)OperateCard);
				}
				else
				{
					WuCangData.Add(Player, new List<byte>{ (byte)OperateCard });
				}
			}
			Debug.LogWarning("-----添加已经5藏过的牌值:" + OperateCard);
			CangCardList.Add(OperateCard);
		}
		Debug.LogWarning("藏牌结果动作提示 CurrentOperateCode:" + CurrentOperateCode);
		// The 1 s delay lets the cang icon animation play before the next notify panel appears.
		StartCoroutine(Wait1Second(CurrentUser, CurrentOperateCode, cbLZReplace));
	}

	private IEnumerator Wait1Second(int CurrentUser, int CurrentOperateCode, byte[] cbLZReplace)
	{
		yield return new WaitForSeconds(1f);
		Debug.LogWarning("----藏牌结果 动作提示");
		ZhuDongOperateNotify(CurrentUser, CurrentOperateCode, false, cbLZReplace);
	}

	private void GetOperateContent(List<int[]> Content)
	{
		// Event 8: rows 0 to 4 hold the op code, operating chair, providing chair, card value and
		// hua count. Only element 0 of each row is used.
		int[] OpCodes = Content[0];
		int[] OperateUsers = Content[1];
		int[] ProviderUsers = Content[2];
		int[] OpCards = Content[3];
		int[] cardHuaCounts = Content[4];

		OperateCardAction(OpCodes[0], OperateUsers[0], ProviderUsers[0], OpCards[0], cardHuaCounts[0]);

	}
	//吃，碰，杠，胡
	private void OperateCardAction(int OpCode, int OPUser, int ProUser,int OpCard, int HuaCardCount)
	{
		// Applies one claim for a position. Dui, san-zhao and si-zhao remove 2, 3 or 4 cards,
		// redraw the hand and add an operate-area card. Si-cang is only recorded. Wu-cang applies
		// only when IsGanTa is true, replacing the existing operate-area card. OpCode 0 does
		// nothing.
		Debug.LogWarning("操作码：" + OpCode + ",操作牌：" + OpCard + ",操作玩家：" + OPUser);
		bool isHu = false;
		int OperatePlayer = GetPlayerNumber ( OPUser );
		int deltaProvider = GetPlayerNumber ( ProUser );
		int cout = 0;//从手牌中删除的牌
		if(OpCode == 0)//没有操作
		{
			return;
		}
		// Op codes are compared with ==, so a code that combines several bits matches none of
		// these branches and takes the shared path with cout 0.
		if(OpCode == GameLogic.WIK_DUI)
		{
			PlayOperatedAnim(OperatePlayer, OpCode);//播放动画素材
			PlayOperateSound(OpCode, false);
			cout = 2;
			if(OperatePlayer == 0)
			{
				User0OperateCard.Add((byte)OpCard);//添加到操作区
			}
			else if(OperatePlayer == 1)
			{
				User1OperateCard.Add((byte)OpCard);//添加到操作区
			}
			else if(OperatePlayer == 2)
			{
				User2OperateCard.Add((byte)OpCard);//添加到操作区
			}
		}
		else if(OpCode == GameLogic.WIK_SAN_ZHAO)
		{
			PlayOperatedAnim(OperatePlayer, OpCode);//播放动画素材
			PlayOperateSound(OpCode, false);
			// San-zhao also records the value in the zhao list, which GetWuCangCard later checks
			// for gan-ta.
			cout = 3;
			if(OperatePlayer == 0)
			{
				User04ZhaoList.Add((byte)OpCard);
				User0OperateCard.Add((byte)OpCard);//添加到操作区
			}
			else if(OperatePlayer == 1)
			{
				User14ZhaoList.Add((byte)OpCard);
				User1OperateCard.Add((byte)OpCard);//添加到操作区
			}
			else if(OperatePlayer == 2)
			{
				User24ZhaoList.Add((byte)OpCard);
				User2OperateCard.Add((byte)OpCard);//添加到操作区
			}
		}
		else if(OpCode == GameLogic.WIK_SI_ZHAO)
		{
			PlayOperatedAnim(OperatePlayer, OpCode);//播放动画素材
			PlayOperateSound(OpCode, false);
			cout = 4;
			if(OperatePlayer == 0)
			{
				User0OperateCard.Add((byte)OpCard);//添加到操作区
			}
			else if(OperatePlayer == 1)
			{
				User1OperateCard.Add((byte)OpCard);//添加到操作区
			}
			else if(OperatePlayer == 2)
			{
				User2OperateCard.Add((byte)OpCard);//添加到操作区
			}
		}
		else if(OpCode == GameLogic.WIK_SI_CANG)
		{
			PlayOperatedAnim(OperatePlayer, OpCode);//播放动画素材
			PlayOperateSound(OpCode, false);
			// Only the record changes. The return skips the shared path, so the hand list and
			// panels stay as they are.
			if(SiCangData.ContainsKey(OperatePlayer))
			{
				SiCangData[OperatePlayer].Add((byte)OpCard);
			}
			else
			{
				SiCangData.Add(OperatePlayer, new List<byte>{ (byte)OpCard });
			}
			CangCardList.Add(OpCard);
			Debug.LogWarning("------------------------------------1---四藏的牌：" + OperatePlayer + ",,,,牌值：" + OpCard);
			//发牌之前 四藏牌的数据不存到手牌中
			return;
		}
		else if(OpCode == GameLogic.WIK_WU_CANG)
		{
			// Proceeds only when the hand holds two copies or fewer. One card is removed from the
			// hand list here, but the hand panels are not redrawn in this branch.
			if(!IsGanTa((byte)OpCard, OperatePlayer))
			{
				return;
			}
			isHu = true;
			PlayOperateSound(OpCode, true);
			PlayOperatedAnim(OperatePlayer, OpCode, true);//播放动画素材
			DeleteOperateCard((byte)OpCard, OperatePlayer);
			if(WuCangData.ContainsKey(OperatePlayer))
			{
				WuCangData[OperatePlayer].Add((byte)OpCard);
			}
			else
			{
				WuCangData.Add(OperatePlayer, new List<byte>{ (byte)OpCard });
			}
			// Destroys the operate-area child at each index whose recorded card matches, and
			// queues a gan-ta card in its place. Child i is assumed to belong to list entry i.
			if(OperatePlayer == 0)
			{
				for(int i = 0; i < User0OperateCard.Count; i++)
				{
					if(User0OperateCard[i] == OpCard)
					{
						GameObject obj = User0OperateArea.transform.GetChild(i).gameObject;
						if(obj == null)
						{
							return;
						}
						NGUITools.Destroy(obj);
						AddOperateCardPrefabs(OpCard, OperatePlayer, HuaCardCount, OpCode);
					}
				}
			}
			else if(OperatePlayer == 1)
			{
				for(int i = 0; i < User1OperateCard.Count; i++)
				{
					if(User1OperateCard[i] == OpCard)
					{
						GameObject obj = User1OPerateArea.transform.GetChild(i).gameObject;
						if(obj == null)
						{
							return;
						}
						NGUITools.Destroy(obj);
						AddOperateCardPrefabs(OpCard, OperatePlayer, HuaCardCount, OpCode);
					}
				}
			}
			else if(OperatePlayer == 2)
			{
				for(int i = 0; i < User2OperateCard.Count; i++)
				{
					if(User2OperateCard[i] == OpCard)
					{
						GameObject obj = User2OperateArea.transform.GetChild(i).gameObject;
						if(obj == null)
						{
							return;
						}
						NGUITools.Destroy(obj);
						AddOperateCardPrefabs(OpCard, OperatePlayer, HuaCardCount, OpCode);
					}
				}
			}
		}
		if(!isHu)
		{
			// An int argument selects the coroutine overload, which removes the provider's newest
			// discard after 1.5 s. The (byte, int) overload used below edits the hand list.
			StartCoroutine(DeleteOperateCard(deltaProvider));
			List<byte> Hand = new List<byte>();//吃碰后手里的值
			// Hand keeps only the last call's result. For dui, cout is 2, so two matching cards
			// are removed and the list after the second removal is redrawn.
			for(int i = 0; i < cout; i++)
			{
				
				Hand = DeleteOperateCard((byte)OpCard, OperatePlayer); //将吃碰杠的牌移除出去
				
			}
			// The claimed value is also recorded as used, which keeps it out of later cang offers.
			CangCardList.Add(OpCard);//记录杠过或者碰过的牌
			if(Hand == null)
			{
				Debug.LogError("删除操作牌出错");
				return;
			}
			int[] CurrentHandData = new int[Hand.Count];
			for(int i = 0; i < CurrentHandData.Length; i ++)
			{
				CurrentHandData[i] = Hand[i];
			}
			ClearHandCard(OperatePlayer);//清空手牌面板
			AddCards(CurrentHandData, OperatePlayer);//重整牌
			// The card is added to User{n}OperateCard in the branch above and drawn here, which
			// keeps the list and the children in step.
			AddOperateCardPrefabs(OpCard, OperatePlayer, HuaCardCount, OpCode);//添加操作牌到操作区界面
		}

	}
	/// <summary>
	/// A position outside 0 to 2 leaves Parent null and adds nothing.
	/// </summary>
	private void AddOperateCardPrefabs(int CardData, int OpUserLoc, int HuaCardCount, int OperateCode)
	{
		GameObject Parent = null;
		switch(OpUserLoc)
		{
		case 0:
			Parent = User0OperateArea;
			break;
		case 1:
			Parent = User1OPerateArea;
			break;
		case 2:
			Parent = User2OperateArea;
			break;
		default:break;
		}
		if(Parent == null)
		{
			return;
		}
		StartCoroutine(addOperate(Parent, CardData, OperateCode, HuaCardCount));
	
	}

	/// <summary>
	/// Waits 0.1 s, then adds an operate-area card. OperateAreaCardsView.Reset receives the op
	/// code, the card's index rather than its value, and the hua count.
	/// </summary>
	private IEnumerator addOperate(GameObject Parent, int CardData, int OperateCode, int HuaCardCount)
	{
		yield return new WaitForSeconds(0.1f);
		byte index = GameLogic.SwitchValue2Index((byte)CardData);
		GameObject OperatePrefab = (GameObject)Resources.Load("Prefabs/UI/Game/OperateAreaCards");
		OperatePrefab = NGUITools.AddChild(Parent, OperatePrefab);
		Parent.GetComponent<UIGrid>().Reposition();
		Parent.GetComponent<UIGrid>().repositionNow = true;
		OperatePrefab.GetComponent<OperateAreaCardsView>().Reset(OperateCode, (byte)index, HuaCardCount);
	}


	/// <summary>
	/// Handles event 5, called with false, and event 7, called with true. With false only rows 0, 2
	/// and 3 are read: chair, drawn cards and remaining count. With true, rows 3 to 14 add the op
	/// code, operator and hu data. In the double game, row 14 becomes the replacement data and the
	/// hand hua counts move to row 15.
	/// </summary>
	private void GetSendCard(List<int[]> Content, bool noCangSend = false)
	{
		bool isGetOperateTip = false;
		int[] SendCardUsers = Content[0];//起牌用户
		int[] CardDatas = Content[2];//牌
		// Single-element defaults mean that when the flag is false, SendCard receives op code 0,
		// operator 0 and no tip.
		int[] OperateUsers = new int[1];//操作玩家，用来播放提示动画
		int[] OperateCodes = new int[1];//操作码
		int[] HuPoints = new int[1];//胡数
		int[] HuScores = new int[1];//胡分
		int[] GoldCard = new int[1];//金牌
		int[] YaKou = new int[2] ;//压口
		int[] WeaveKind = new int[8];//组牌类型
		int[] CenterCard = new int[8];//组牌的牌值
		int[] HuaCardCount = new int[8];//组牌的花牌数
		int[] RemainingCount = new int[1];//剩余牌数

		int[] LZReplace = null;
		byte[] cbLZReplace = null;
		
		if(noCangSend)
		{
			OperateCodes = Content[3];
			OperateUsers = Content[4];
			RemainingCount = Content[6];
			isGetOperateTip = true;
			HuPoints = Content[7];
			HuScores = Content[8];
			GoldCard = Content[9];
			YaKou = Content[10];
			WeaveKind = Content[11];//组牌类型
			CenterCard = Content[12];//组牌的牌值
			HuaCardCount = Content[13];
			int[] HandHuaCount = Content[14];
			if(isSBG)//双别的数据
			{
				HandHuaCount = Content[15];
				LZReplace = Content[14];
				cbLZReplace = new byte[LZReplace.Length];
				for(int i = 0; i < cbLZReplace.Length; ++i)
				{
					cbLZReplace[i] = (byte)LZReplace[i];
				}
			}

			if((OperateCodes[0] & GameLogic.WIK_CHI_HU) != 0)//胡了
			{
				GetHuCardContent(SendCardUsers[0], HandHuaCount, HuPoints[0], HuScores[0], GoldCard[0], YaKou, WeaveKind, CenterCard, HuaCardCount, cbLZReplace, true);
			}
		}
		else
		{
			RemainingCount = Content[3];
		}
		// The real remaining count replaces the fixed texts written earlier.
		LeftCardCount.GetComponent<UILabel>().text = "剩余 " + RemainingCount[0] + " 张";

		byte[] SendCardData = new byte[CardDatas.Length];
		for(byte i = 0; i < CardDatas.Length; i ++)
		{
			SendCardData[i] = (byte)CardDatas[i];
		}
		int PlayerLoc = GetPlayerNumber(SendCardUsers[0]);
		Debug.LogWarning("起牌玩家的椅子号：" + SendCardUsers[0] + ",起牌玩家的编号：" + PlayerLoc);
		// The chair is mapped here once. SendCard works only with the on-screen position.
		SendCard(SendCardData, PlayerLoc, OperateCodes[0], OperateUsers[0], isGetOperateTip, cbLZReplace);
	}

	private void SendCard(byte[] CardData, int PlayerLoc, int OperateCode, int OperateUser, bool isGetOperateTip = false, byte[] cbLZReplace = null)
	{
		//PlayerLoc 起牌用户按照位置的唯一标定(0,1,2)OperateCode 操作码   OperateUser 操作用户
		Debug.LogWarning("----------起牌玩家：" + PlayerLoc + "，操作码：" + OperateCode);
		List<byte> HandCards = new List<byte>();
		for(byte i = 0; i < CardData.Length; i ++)
		{
			// Zero entries in the drawn-card row are skipped. Every other value gets a grow
			// animation and is appended to the hand list.
			if(CardData[i] != 0)//有牌起来
			{
				Debug.LogWarning("起牌玩家：" + PlayerLoc + "，起的牌值：" + CardData[i]);
				SendCardAnim(CardData[i], PlayerLoc);//补牌动画
				// AddaCardToHand returns the live list, so after the loop HandCards is the
				// position's whole hand. It becomes null only for a position outside 0 to 2.
				HandCards = AddaCardToHand(PlayerLoc,CardData[i]);//将起的牌加入手里牌
			}
		}
		if(HandCards != null)
		{
			int[] Cards = new int[HandCards.Count];
			for(int i = 0; i < Cards.Length; i ++)
			{
				Cards[i] = HandCards[i];
			}
			if(isGetOperateTip)
			{
				Debug.LogWarning("---------藏牌发牌");
				// The tip coroutine is started before the redraw but first runs after its 0.1 s
				// wait, so it reads the already rebuilt hand.
				StartCoroutine(Wait1SecondSendCard(OperateUser, OperateCode, cbLZReplace));
			}
			ClearHandCard(PlayerLoc);//清空手牌面板
			AddCards(Cards, PlayerLoc);//重整牌
			
		}
		else
		{
			Debug.LogError("添加牌失败：" + CardData[0]);
		}
	}

	private IEnumerator Wait1SecondSendCard(int OperateUser, int OperateCode, byte[] cbLZReplace)
	{
		yield return new WaitForSeconds(0.1f);
		ZhuDongOperateNotify(OperateUser, OperateCode, true, cbLZReplace);
	}

	private IEnumerator SendCardUpDatHandCard(byte CardData, int PlayerLoc)
	{
		yield return new WaitForSeconds(1.5f);
		List<byte> HandCards = new List<byte>();
		HandCards = AddaCardToHand(PlayerLoc, CardData);
		if(HandCards != null)
		{
			int[] Cards = new int[HandCards.Count];
			for(int i = 0; i < Cards.Length; i ++)
			{
				Cards[i] = HandCards[i];
			}
			ClearHandCard(PlayerLoc);//清空手牌面板
			AddCards(Cards, PlayerLoc);//重整牌
		}
		else
		{
			Debug.LogError("添加牌失败：" + CardData);
		}
	}



	private void GetGameEndContent(List<int[]> Content)
	{
		// Event 10: rows 0 to 2 hold the three chairs' scores in recorded-chair order, matching
		// UserName. Rows 3 to 7 hold the hu card, a row not used here, the jin card, the winner
		// and the hu point.
		int[] UserScore_0 = Content[0];
		int[] UserScore_1 = Content[1];
		int[] UserScore_2 = Content[2];
		int[] huCard = Content[3];
		int[] JinCardHuPoint = Content[4];
		int[] JinCard = Content[5];

		int[] WinUsers = Content[6];
		int[] HuPoint = Content[7];

		GameEndPanel.SetActive(true);
		// Positive scores are wrapped in an NGUI colour tag, and zero or negative scores are shown
		// plain.
		GameEndScore[0].GetComponent<UILabel>().text = UserScore_0[0] > 0 ? "[BF5B5BFF]" + UserName[0] + "   " + UserScore_0[0] + "[-]" : UserName[0] + "   " + UserScore_0[0];
		GameEndScore[1].GetComponent<UILabel>().text = UserScore_1[0] > 0 ? "[BF5B5BFF]" + UserName[1] + "   " + UserScore_1[0] + "[-]" : UserName[1] + "   " + UserScore_1[0];
		GameEndScore[2].GetComponent<UILabel>().text = UserScore_2[0] > 0 ? "[BF5B5BFF]" + UserName[2] + "   " + UserScore_2[0] + "[-]" : UserName[2] + "   " + UserScore_2[0];
		GameObject JinObj = GameObject.Find("JinCard");
		GameObject HuObj = GameObject.Find("HuCard");
		// Removes the previous round's cards before new ones are added, so only this round's jin
		// and hu cards show.
		while(JinObj.transform.childCount != 0)
		{
			NGUITools.Destroy(JinObj.transform.GetChild(0));
		}
		while(HuObj.transform.childCount != 0)
		{
			NGUITools.Destroy(HuObj.transform.GetChild(0));
		}
		GameObject GameEndTitle = GameObject.Find("GameEndTitle");
		// A winner entry of 65535 shows "黄牌" instead of cards. A jin value of 255 shows the
		// NoGoldCard icon instead of a jin card.
		if(WinUsers[0] != 65535)
		{
			if(JinCard[0] == 255)
			{
				NoGoldCard.SetActive(true);
			}
			else
			{
				GameObject Card = (GameObject)Resources.Load("Prefabs/UI/Game/Card");
				Card = NGUITools.AddChild(JinObj, Card);
				Card.GetComponent<Card>().Value = (byte)JinCard[0];
				Card.transform.localPosition = new Vector3(0, -114, 0);
				NoGoldCard.SetActive(false);
			}
			GameObject Card1 = (GameObject)Resources.Load("Prefabs/UI/Game/Card");
			Card1 = NGUITools.AddChild(HuObj, Card1);
			Card1.GetComponent<Card>().Value = (byte)huCard[0];
			Card1.transform.localPosition = new Vector3(0, -114, 0);
			// The po count is 0 when the hu point is 0, otherwise 1 + (hu − 17) / 5 with integer
			// division. For example, 27 gives 3, 20 gives 1, and 13 gives 1 because −4 / 5
			// truncates to 0.
			GameEndTitle.GetComponent<UILabel>().text = "胡数: " + HuPoint[0] + " 坡数: " + (HuPoint[0] == 0 ? 0 : 1 + (HuPoint[0] - 17) / 5);

		}
		else
		{
			//空流局
			GameEndTitle.GetComponent<UILabel>().text = " 黄牌";
		}
	}
	private IEnumerator setOperatePanel()
	{
		// The 1.9 s delay keeps the round buttons hidden while the final panels are shown.
		yield return new WaitForSeconds(1.9f);
		btn_OperatePanel.SetActive(true);
	}



	/// <summary>
	/// Event 11: sends each recorded chair's total with its on-screen position. It then stops
	/// playback and resets the speed controls and slider, so the next start begins at progress 0.
	/// </summary>
	private void getTotleContent(List<int[]> Content)
	{
		int[] UserScore_0 = Content[0];
		int[] UserScore_1 = Content[1];
		int[] UserScore_2 = Content[2];
		int Player1 = GetPlayerNumber(0);
		int Player2 = GetPlayerNumber(1);
		int Player3 = GetPlayerNumber(2);
		ArrayList Data1 = new ArrayList();
		Data1.Add(Player1);
		Data1.Add(UserScore_0[0]);
		ArrayList Data2 = new ArrayList();
		Data2.Add(Player2);
		Data2.Add(UserScore_1[0]);
		ArrayList Data3 = new ArrayList();
		Data3.Add(Player3);
		Data3.Add(UserScore_2[0]);
		MessageEvent.Instance.SendMessage("Play_Back_User1_Score", Data1);//那个玩家总分
		MessageEvent.Instance.SendMessage("Play_Back_User2_Score", Data2);//那个玩家总分
		MessageEvent.Instance.SendMessage("Play_Back_User3_Score", Data3);//那个玩家总分
		PlayBackManager.Instance.isStart(false, 1);

		StartCoroutine(setOperatePanel());
		btnLeftRightPanel.SetActive(false);
		SliderProgressBar.SetActive(false);
		ProgressIndex = 0.0f;
		SliderProgress.GetComponent<UISlider>().value = 0;
		SliderProgressBar.transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
	}

	private void GetDisGame(List<int[]> Content)
	{
		// Event 12: row 0 holds the chair that asked to dissolve. The name is read from UserName
		// by that chair directly. The shutdown steps are the same as in getTotleContent.
		DisGamePanel.SetActive(true);
		int[] DisGameUser = Content[0];
		int Loc = GetPlayerNumber (DisGameUser[0]);
		DisGamePanel.transform.FindChild("Label").GetComponent<UILabel>().text = "玩家[" + UserName[DisGameUser[0]] + "]申请解散了房间" ;
		PlayBackManager.Instance.isStart(false, 1);
		StartCoroutine(setOperatePanel());
		btnLeftRightPanel.SetActive(false);
		SliderProgressBar.SetActive(false);
		ProgressIndex = 0.0f;
		SliderProgress.GetComponent<UISlider>().value = 0;
		SliderProgressBar.transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
	}

	/// <summary>
	/// Chair must be 0 to 2, or the array access throws IndexOutOfRangeException.
	/// </summary>
	private int GetPlayerNumber(int Chair)
	{
		 //0-第一个用户   1-第二个用户   2-第三个用户
		return PlayerNumberMap[this.m_meChairID, Chair];
	}

	private List<byte> AddaCardToHand(int playerLoc, byte CardData)//起牌
	{
		// Appends to the live list and returns that same list, not a copy, so the caller sees
		// later changes.
		if(playerLoc == 0)
		{
			User0CardValue.Add(CardData);
			return this.User0CardValue;
		}
		else if(playerLoc == 1)
		{
			User1CardValue.Add(CardData);
			return this.User1CardValue;
		}
		else if(playerLoc == 2)
		{
			User2CardValue.Add(CardData);
			return this.User2CardValue;
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// Removes one card with exactly this value, the first in list order, and returns the live
	/// list. It returns null when the card is absent or the position is not 0 to 2. Only position 1
	/// logs the hand before removal.
	/// </summary>
	private List<byte> RemoveCardFromHand(int player, byte CardData)//删除牌之前返回玩家手中的牌值
	{
		Debug.LogWarning("要删除牌的玩家：" + player + "，牌值：" + CardData);
		if(player == 0)
		{
			for(int i = 0; i < User0CardValue.Count; i++)
			{
				if(CardData == User0CardValue[i] && User0CardValue.Contains(CardData))
				{
					User0CardValue.Remove(CardData);
					return User0CardValue;
				}
			}
		}
		if(player == 1)
		{
			WriteLog("删除出牌前的牌值", 1, User1CardValue);
			for(int i = 0; i < User1CardValue.Count; i++)
			{
				if(CardData == User1CardValue[i] && User1CardValue.Contains(CardData))
				{
					User1CardValue.Remove(CardData);
					return User1CardValue;
				}
			}
		}
		if(player == 2)
		{
			for(int i = 0; i < User2CardValue.Count; i++)
			{
				if(CardData == User2CardValue[i] && User2CardValue.Contains(CardData))
				{
					User2CardValue.Remove(CardData);
					return User2CardValue;
				}
			}
		}
		return null;
	}

	private void WriteLog(string title, int Player, List<byte> CardData)
	{
		// Builds a comma-separated string of the values for a single warning line.
		string str = string.Empty;
		for(int i = 0; i < CardData.Count; i++)
		{
			str += CardData[i] + ",";
		}
		Debug.LogWarning(title + "玩家：" + Player + ",牌值" + str + "数目：" + CardData.Count);
	}

	/// <summary>
	/// Destroys every card under each of the position's group panels. The hand list is left alone.
	/// </summary>
	private void ClearHandCard(int Player)//清空手牌
	{
		if(Player == 0)
		{
			for(int i = 0; i < User0HandCards.Length; i ++)
			{
				while(User0HandCards[i].transform.childCount != 0)
				{
					NGUITools.Destroy(User0HandCards[i].transform.GetChild(0));
				}
			}
		}
		else if(Player == 1)
		{
			for(int i = 0; i < User1HandCards.Length; i ++)
			{
				while(User1HandCards[i].transform.childCount != 0)
				{
					NGUITools.Destroy(User1HandCards[i].transform.GetChild(0));
				}
			}
		}
		else if(Player == 2)
		{
			for(int i = 0; i < User2HandCards.Length; i ++)
			{
				while(User2HandCards[i].transform.childCount != 0)
				{
					NGUITools.Destroy(User2HandCards[i].transform.GetChild(0));
				}
			}
		}
	}
	private bool IsHuaCard(byte HuaCard)//金牌的判断
	{
		// DeleteOperateCard uses this result to decide whether the paired value lies 16 below or
		// 16 above.
		if(HuaCard == 17 || HuaCard == 19 || HuaCard == 21 || HuaCard == 23 || HuaCard == 25)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Removes the first card that equals CardData or its paired value and returns the live list,
	/// or null if nothing matched. For one of the five values IsHuaCard accepts, the pair is 16
	/// lower, so 17 matches 17 or 1. For any other value it is 16 higher, so 1 matches 1 or 17.
	/// </summary>
	private List<byte> DeleteOperateCard(byte CardData, int PlayerLoc)
	{
		Debug.LogWarning("删除操作牌：" + CardData + ",操作玩家位置：" + PlayerLoc);
		if(PlayerLoc == 0)
		{
			for(int i = 0; i < User0CardValue.Count; i++)
			{
				if(IsHuaCard(CardData))
				{
					if(CardData == User0CardValue[i] || User0CardValue[i] == (CardData - 16))
					{
						User0CardValue.Remove(User0CardValue[i]);
						return User0CardValue;
					}
				}
				else
				{
					if(CardData == User0CardValue[i] || User0CardValue[i] == (CardData + 16))
					{
						User0CardValue.Remove(User0CardValue[i]);
						return User0CardValue;
					}
				}
			}
		}
		else if(PlayerLoc == 1)
		{
			for(int i = 0; i < User1CardValue.Count; i++)
			{
				if(IsHuaCard(CardData))
				{
					if(CardData == User1CardValue[i] || User1CardValue[i] == (CardData - 16))
					{
						User1CardValue.Remove(User1CardValue[i]);
						return User1CardValue;
					}
				}
				else
				{
					if(CardData == User1CardValue[i] || User1CardValue[i] == (CardData + 16))
					{
						User1CardValue.Remove(User1CardValue[i]);
						return User1CardValue;
					}
				}

			}
		}
		else if(PlayerLoc == 2)
		{
			for(int i = 0; i < User2CardValue.Count; i++)
			{
				if(IsHuaCard(CardData))
				{
					if(CardData == User2CardValue[i] || User2CardValue[i] == (CardData - 16))
					{
						User2CardValue.Remove(User2CardValue[i]);
						return User2CardValue;
					}
				}
				else
				{
					if(CardData == User2CardValue[i] || User2CardValue[i] == (CardData + 16))
					{
						User2CardValue.Remove(User2CardValue[i]);
						return User2CardValue;
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Counts exact value matches in the position's hand, not index matches. It returns true for
	/// two copies or fewer and false for three or more. For example, 3 copies gives false, and an
	/// unknown position counts 0 and gives true.
	/// </summary>
	private bool IsGanTa(byte CardData, int PlayerLoc)
	{
		int baseNum = 0;
		if(PlayerLoc == 0)
		{
			for(int i = 0; i < User0CardValue.Count; i++)
			{
				if(CardData == User0CardValue[i])
				{
					baseNum ++;
				}
			}
		}
		else if(PlayerLoc == 1)
		{
			for(int i = 0; i < User1CardValue.Count; i++)
			{
				if(CardData == User1CardValue[i])
				{
					baseNum ++;
				}
			}
		}
		else if(PlayerLoc == 2)
		{
			for(int i = 0; i < User2CardValue.Count; i++)
			{
				if(CardData == User2CardValue[i])
				{
					baseNum ++;
				}
			}
		}
		if(baseNum > 2)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns card values, converted back from indices, of which the position holds at least four
	/// and which are not already in its SiCangData. Only bucket sizes matter here, so the buckets
	/// store indices.
	/// </summary>
	private List<byte> GetSiCangCard(int UserLoc)
	{
		List<byte> Hand = new List<byte>();//当前手牌中的值
		List<byte> IndexHand = new List<byte>();//手牌中对应的索引值
		Dictionary<byte, ArrayList> keyValue = new Dictionary<byte, ArrayList>();
		List<byte> results = new List<byte>();
		switch(UserLoc)
		{
		case 0:
			for(int i = 0; i < User0CardValue.Count; i ++)
			{
				Hand.Add(User0CardValue[i]);
			}
			break;
		case 1:
			for(int i = 0; i < User1CardValue.Count; i ++)
			{
				Hand.Add(User1CardValue[i]);
			}
			break;
		case 2:
			for(int i = 0; i < User2CardValue.Count; i ++)
			{
				Hand.Add(User2CardValue[i]);
			}
			break;
		default:break;
		}

		for(int i = 0; i < Hand.Count; i ++)
		{
			IndexHand.Add(GameLogic.SwitchValue2Index(Hand[i]));
		}
		for(int i = 0; i < IndexHand.Count; i++)
		{
			if(keyValue.ContainsKey(IndexHand[i]))
			{
				keyValue[IndexHand[i]].Add(IndexHand[i]);
			}
			else
			{
				keyValue.Add(IndexHand[i], new ArrayList {  IndexHand[i] });
			}
		}
		// The required count is 4. In the double game, for indices 2, 4 and 6 it is lowered by the
		// number of value-49 cards in the hand and reset to 4 after each check. For example, three
		// cards of index 4 plus one 49 card meet the lowered need of 3.
		int SiCangNeedCount = 4;
		List<byte> key = new List<byte>(keyValue.Keys);
		foreach(byte ONE in key)
		{
			if(isSBG)
			{
				if(ONE == 2 || ONE == 4 || ONE == 6)
				{
					SiCangNeedCount -= LZReplaceCount(Hand);//赖子可以代替的数量
					Debug.LogWarning("*****************2****************CangNeedCount:" + SiCangNeedCount);
					if(keyValue[ONE].Count >= SiCangNeedCount)
					{
						Debug.LogWarning("---双别四藏的牌索引：" + ONE);
						List<byte> SiCangANDSha = new List<byte>();//收集已经四藏和杀的数据
						bool isSiCang = false;
						if(SiCangData.ContainsKey(UserLoc))
						{
							SiCangANDSha = SiCangData[UserLoc];
						}
						for(int i = 0; i < SiCangANDSha.Count; i ++)
						{
							if(GameLogic.SwitchIndex2Value(ONE) == SiCangANDSha[i])
							{
								isSiCang = true;
							}
						}
						if(!isSiCang)
						{
							results.Add(GameLogic.SwitchIndex2Value(ONE));
							Debug.LogWarning("--------双别四藏牌索引：" + ONE);
						}
						SiCangNeedCount = 4;
					}
					else
					{
						SiCangNeedCount = 4;
					}
				}
				else
				{
					if(keyValue[ONE].Count >= SiCangNeedCount)
					{
						List<byte> SiCangANDSha = new List<byte>();//收集已经四藏和杀的数据
						if(SiCangData.ContainsKey(UserLoc))
						{
							SiCangANDSha = SiCangData[UserLoc];
						}
						bool isSiCang = false;
						for(int i = 0; i < SiCangANDSha.Count; i ++)
						{
							if(GameLogic.SwitchIndex2Value(ONE) == SiCangANDSha[i])
							{
								isSiCang = true;
							}
						}
						if(!isSiCang)
						{
							Debug.LogWarning("--------index:" + ONE);
							results.Add(GameLogic.SwitchIndex2Value(ONE));
						}
					}
				}
			}
			else
			{
				if(keyValue[ONE].Count >= SiCangNeedCount)
				{
					List<byte> SiCangANDSha = new List<byte>();//收集已经四藏和杀的数据
					if(SiCangData.ContainsKey(UserLoc))
					{
						SiCangANDSha = SiCangData[UserLoc];
					}
					bool isSiCang = false;
					for(int i = 0; i < SiCangANDSha.Count; i ++)
					{
						if(GameLogic.SwitchIndex2Value(ONE) == SiCangANDSha[i])
						{
							isSiCang = true;
						}
					}
					if(!isSiCang)
					{
						Debug.LogWarning("--------index:" + ONE);
						results.Add(GameLogic.SwitchIndex2Value(ONE));
					}
				}
			}
			
		}
		return results;
	}
	/// <summary>
	/// Returns the candidate wu-cang values followed by one final flag element, 1 for gan-ta and 0
	/// otherwise. Callers read the flag from the last position and the values from the others.
	/// </summary>
	private List<int> GetWuCangCard(int UserLoc)
	{
		bool isGanTa = false;
		List<int> results = new List<int>();
		List<byte> Hand = new List<byte>();//当前手牌中的值
		List<byte> IndexHand = new List<byte>();//手牌中对应的索引值
		Dictionary<byte, ArrayList> keyValue = new Dictionary<byte, ArrayList>();
		switch(UserLoc)
		{
		case 0:
			for(int i = 0; i < User0CardValue.Count; i ++)
			{
				Hand.Add(User0CardValue[i]);
			}
			break;
		case 1:
			for(int i = 0; i < User1CardValue.Count; i ++)
			{
				Hand.Add(User1CardValue[i]);
			}
			break;
		case 2:
			for(int i = 0; i < User2CardValue.Count; i ++)
			{
				Hand.Add(User2CardValue[i]);
			}
			break;
		default:break;
		}

		for(int i = 0; i < Hand.Count; i ++)
		{
			IndexHand.Add(GameLogic.SwitchValue2Index(Hand[i]));
		}
		for(int i = 0; i < IndexHand.Count; i++)
		{
			if(keyValue.ContainsKey(IndexHand[i]))
			{
				keyValue[IndexHand[i]].Add(IndexHand[i]);
			}
			else
			{
				keyValue.Add(IndexHand[i], new ArrayList {  IndexHand[i] });
			}
		}

		int WuCangNeedCount = 5;
		List<byte> key = new List<byte>(keyValue.Keys);
		foreach(byte ONE in key)
		{
			List<byte> WuCangANDSha = new List<byte>();//收集已经五藏和杀的数据
			if(WuCangData.ContainsKey(UserLoc))
			{
				WuCangANDSha = WuCangData[UserLoc];
			}
			
			// In the double game, indices 2, 4 and 6 are first tested against 5 minus the count of
			// value-49 cards. After the reset, the common test below runs for them too.
			if(isSBG)
			{
				if(ONE == 2 || ONE == 4 || ONE == 6)
				{
					WuCangNeedCount -= LZReplaceCount(Hand);//赖子可以代替的数量
					Debug.LogWarning("*****************2****************CangNeedCount:" + WuCangNeedCount);
					if(keyValue[ONE].Count >= WuCangNeedCount)
					{
						Debug.LogWarning("---双别五藏的牌索引：" + ONE);
						results.Add((int)GameLogic.SwitchIndex2Value(ONE));
						WuCangNeedCount = 5;
					}
					else
					{
						WuCangNeedCount = 5;
					}
				}
			}
			
			// Five or more cards of one index qualify, unless the value is already in the
			// position's WuCangData.
			if(keyValue[ONE].Count >= WuCangNeedCount)
			{
				bool isWuCang = false;
				isGanTa = false;
				for(int i = 0; i < WuCangANDSha.Count; i ++)
				{
					if(GameLogic.SwitchIndex2Value(ONE) == WuCangANDSha[i])
					{
						isWuCang = true;
					}
				}
				if(!isWuCang)
				{
					results.Add((int)GameLogic.SwitchIndex2Value(ONE));
				}
			}
		}
		// Gan-ta pass: an index held as exactly one card whose value is in the position's zhao
		// list is added and sets the flag.
		foreach(byte temp in key)
		{
			if(keyValue[temp].Count == 1)
			{
				List<byte> ZhaoList = new List<byte>();
				switch(UserLoc)
				{
				case 0:
					ZhaoList = User04ZhaoList;
					break;
				case 1:
					ZhaoList = User14ZhaoList;
					break;
				case 2:
					ZhaoList = User24ZhaoList;
					break;
				}
				for(int i = 0; i < ZhaoList.Count; i ++)
				{
					if(ZhaoList[i] == GameLogic.SwitchIndex2Value(temp))
					{
						isGanTa = true;
						results.Add((int)GameLogic.SwitchIndex2Value(temp));
					}
				}
			}
		}
		// The flag is always the last element, so the list is never empty.
		results.Add(isGanTa ? 1 : 0);
		
		return results;
	}
	/// <summary>
	/// 剩余賴子数量
	/// </summary>
	private int LZReplaceCount(List<byte> buffer)
	{
		// Counts only cards whose value is exactly 49. GetLZCount counts the same way over a
		// position's live list.
		int sum = 0;
		foreach(byte cbCardData in buffer)
		{
			if(cbCardData == 49)
			{
				sum++;
			}
		}
		return sum;
	}

	/// <summary>
	/// Shows the notify panels for a seat that may declare si-cang or wu-cang, depending on the
	/// bits in OperateCode. Candidates come from GetSiCangCard and GetWuCangCard on the current
	/// hand. Outside the double game, values already in CangCardList are skipped. In the double
	/// game, each panel also gets a count of value-49 cards to use and the Switch2HuaCard value.
	/// </summary>
	private void ZhuDongOperateNotify(int OperateUser, int OperateCode, bool isCangStart = false, byte[] cbLZReplace = null)
	{
		if(!isSBG)
		{
			int deltaUser = GetPlayerNumber(OperateUser);
			if((OperateCode & GameLogic.WIK_SI_CANG) != 0)
			{
				List<byte> data = GetSiCangCard(deltaUser);
				// An empty si-cang list returns from the whole method, so a wu-cang bit in the
				// same code is not handled.
				if(data.Count <= 0)
				{
					return;
				}
				for(int i = 0; i < data.Count; i++)
				{
					byte tempdata = data[i];
					bool isOpCard = false;
					// Skips any value already declared or claimed, as recorded in CangCardList.
					foreach(int bd in CangCardList)
					{
						if(tempdata == bd)
						{
							isOpCard = true;
						}
					}
					if(isOpCard)
					{
						continue;
					}
					int HuaCardCount = DataManager.Instance.GameData.GetHuaCardCount(tempdata);
					AddOperateNotify(OperateNotifyAnimLoc[deltaUser], GameLogic.WIK_SI_CANG, tempdata, HuaCardCount, 0, 0);
				}
			}
			if((OperateCode & GameLogic.WIK_WU_CANG) != 0)
			{
				List<int> WuCangCardAndBool = GetWuCangCard(deltaUser);
				int temp = WuCangCardAndBool[WuCangCardAndBool.Count - 1];
				// In the gan-ta case a single panel is shown. It uses element 0 of the list, the
				// full OperateCode and isGanTa set to true.
				if(temp == 1)
				{
					int HuaCardCount = DataManager.Instance.GameData.GetHuaCardCount((byte)(WuCangCardAndBool[0]));
					AddOperateNotify(OperateNotifyAnimLoc[deltaUser], OperateCode, (byte)(WuCangCardAndBool[0]), HuaCardCount, 0, 0, true);
				}
				else
				{
					for(int i = 0; i < WuCangCardAndBool.Count - 1; i++)
					{
						Debug.LogWarning("五藏牌值：" + WuCangCardAndBool[i]);
						bool isOpCard = false;
						foreach(int bd in CangCardList)
						{
							if(WuCangCardAndBool[i] == bd)
							{
								isOpCard = true;
							}
						}
						if(isOpCard)
						{
							continue;
						}
						int HuaCardCount = DataManager.Instance.GameData.GetHuaCardCount((byte)(WuCangCardAndBool[i]));
						AddOperateNotify(OperateNotifyAnimLoc[deltaUser], GameLogic.WIK_WU_CANG, (byte)WuCangCardAndBool[i], HuaCardCount, 0, 0);
					}
				}
			}
		}
		else
		{
			Debug.LogWarning("----------双别杠动作提示:" + OperateCode);
			// In this branch the gan-ta flag is not checked. The wu-cang loop shows every value
			// except the final flag.
			int deltaLZ = 0;
			byte temp = 0;
			int deltaUser = GetPlayerNumber(OperateUser);

			if((OperateCode & GameLogic.WIK_SI_CANG) != 0)
			{
				List<byte> data = GetSiCangCard(deltaUser);
				if(data.Count <= 0)
				{
					return;
				}
				Debug.LogWarning("双别四藏牌值：" + data[0] + "");
				for(int i = 0; i < data.Count; i++)
				{
					Debug.LogWarning("---四藏data:" + data[i]);
				}
				for(int i = 0; i < data.Count; i++)
				{
					byte tempdata = data[i];
					Debug.LogWarning("-----双别四藏索引值：" + GameLogic.SwitchValue2Index(tempdata) + "---牌值：" + tempdata);
					// For indices 2, 4 and 6, the value-49 count is reduced by the real same-index
					// cards. With 1 or 2 such cards, four or more same cards give 0 and exactly
					// three give 1; other counts keep the original number. For example, 2 cards of
					// 49 with 3 same cards gives 1, and with 2 same cards it stays 2.
					if(GameLogic.SwitchValue2Index(tempdata) == 2 || GameLogic.SwitchValue2Index(tempdata) == 4 || GameLogic.SwitchValue2Index(tempdata) == 6)
					{
						deltaLZ = GetLZCount(deltaUser);
						int SameCardCount = 0; //在手牌中 4河 或者 44 444中相同的牌的数量
						if(deltaLZ == 2)
						{
							if(deltaUser == 0)
							{
								for(int j = 0; j < User0CardValue.Count; j ++)
								{
									if(GameLogic.SwitchValue2Index(tempdata) == GameLogic.SwitchValue2Index((byte)User0CardValue[j]))
									{
										Debug.LogWarning("-----1------");
										SameCardCount ++;
									}
								}
								if(SameCardCount >= 4)
								{
									deltaLZ = 0;
								}
								if(SameCardCount == 3)
								{
									deltaLZ = 1;
								}
							}
							if(deltaUser == 1)
							{
								for(int j = 0; j < User1CardValue.Count; j ++)
								{
									if(GameLogic.SwitchValue2Index(tempdata) == GameLogic.SwitchValue2Index((byte)User1CardValue[j]))
									{
										SameCardCount ++;
									}
								}
								if(SameCardCount >= 4)
								{
									deltaLZ = 0;
								}
								if(SameCardCount == 3)
								{
									deltaLZ = 1;
								}
							}
							if(deltaUser == 2)
							{
								for(int j = 0; j < User2CardValue.Count; j ++)
								{
									if(GameLogic.SwitchValue2Index(tempdata) == GameLogic.SwitchValue2Index((byte)User2CardValue[j]))
									{
										SameCardCount ++;
									}
								}
								if(SameCardCount >= 4)
								{
									deltaLZ = 0;
								}
								if(SameCardCount == 3)
								{
									deltaLZ = 1;
								}
							}
						}
						else if(deltaLZ == 1)
						{
							if(deltaUser == 0)
							{
								for(int j = 0; j < User0CardValue.Count; j ++)
								{
									if(GameLogic.SwitchValue2Index(tempdata) == GameLogic.SwitchValue2Index((byte)User0CardValue[j]))
									{
										Debug.LogWarning("-----1------");
										SameCardCount ++;
									}
								}
								if(SameCardCount >= 4)
								{
									deltaLZ = 0;
								}
								if(SameCardCount == 3)
								{
									deltaLZ = 1;
								}
							}
							if(deltaUser == 1)
							{
								for(int j = 0; j < User1CardValue.Count; j ++)
								{
									if(GameLogic.SwitchValue2Index(tempdata) == GameLogic.SwitchValue2Index((byte)User1CardValue[j]))
									{
										SameCardCount ++;
									}
								}
								if(SameCardCount >= 4)
								{
									deltaLZ = 0;
								}
								if(SameCardCount == 3)
								{
									deltaLZ = 1;
								}
							}
							if(deltaUser == 2)
							{
								for(int j = 0; j < User2CardValue.Count; j ++)
								{
									if(GameLogic.SwitchValue2Index(tempdata) == GameLogic.SwitchValue2Index((byte)User2CardValue[j]))
									{
										SameCardCount ++;
									}
								}
								if(SameCardCount >= 4)
								{
									deltaLZ = 0;
								}
								if(SameCardCount == 3)
								{
									deltaLZ = 1;
								}
							}
						}
					}
					else
					{
						deltaLZ = 0;
					}
					Debug.LogWarning("------四藏牌值：" + tempdata + "cbLZCount:" + deltaLZ);
					int HuaCardCount = DataManager.Instance.GameData.GetHuaCardCount(tempdata);
					temp = GameLogic.Switch2HuaCard(tempdata);
					// Every si-cang candidate in this branch gets its own panel, including values
					// already in CangCardList.
					AddOperateNotify(OperateNotifyAnimLoc[deltaUser], GameLogic.WIK_SI_CANG, tempdata, HuaCardCount, (byte)deltaLZ, temp);
				}
			}
			if((OperateCode & GameLogic.WIK_WU_CANG) != 0)
			{
				List<int> WuCangCardAndBool = GetWuCangCard(deltaUser);

				for(int i = 0; i < WuCangCardAndBool.Count - 1; i++)
				{
					byte tempdata = (byte)WuCangCardAndBool[i];
					int SameCardCount = 0;
					if(GameLogic.SwitchValue2Index(tempdata) == 2 || GameLogic.SwitchValue2Index(tempdata) == 4 || GameLogic.SwitchValue2Index(tempdata) == 6)
					{
						deltaLZ = GetLZCount(deltaUser);
						if(deltaLZ == 2)
						{
							if(deltaUser == 0)
							{
								for(int j = 0; j < User0CardValue.Count; j ++)
								{
									if(GameLogic.SwitchValue2Index(tempdata) == GameLogic.SwitchValue2Index((byte)User0CardValue[j]))
									{
										Debug.LogWarning("-----1------");
										SameCardCount ++;
									}
								}
								// The wu-cang version of the reduction: exactly five same-index
								// cards give 0, exactly four give 1, and other counts keep the
								// value-49 count.
								if(SameCardCount == 5)
								{
									deltaLZ = 0;
								}
								if(SameCardCount == 4)
								{
									deltaLZ = 1;
								}
							}
							if(deltaUser == 1)
							{
								for(int j = 0; j < User1CardValue.Count; j ++)
								{
									if(GameLogic.SwitchValue2Index(tempdata) == GameLogic.SwitchValue2Index((byte)User1CardValue[j]))
									{
										SameCardCount ++;
									}
								}
								if(SameCardCount == 5)
								{
									deltaLZ = 0;
								}
								if(SameCardCount == 4)
								{
									deltaLZ = 1;
								}
							}
							if(deltaUser == 2)
							{
								for(int j = 0; j < User2CardValue.Count; j ++)
								{
									if(GameLogic.SwitchValue2Index(tempdata) == GameLogic.SwitchValue2Index((byte)User2CardValue[j]))
									{
										SameCardCount ++;
									}
								}
								if(SameCardCount == 5)
								{
									deltaLZ = 0;
								}
								if(SameCardCount == 4)
								{
									deltaLZ = 1;
								}
							}
						}
						else if(deltaLZ == 1)
						{
							if(deltaUser == 0)
							{
								for(int j = 0; j < User0CardValue.Count; j ++)
								{
									if(GameLogic.SwitchValue2Index(tempdata) == GameLogic.SwitchValue2Index((byte)User0CardValue[j]))
									{
										Debug.LogWarning("-----1------");
										SameCardCount ++;
									}
								}
								if(SameCardCount == 5)
								{
									deltaLZ = 0;
								}
								if(SameCardCount == 4)
								{
									deltaLZ = 1;
								}
							}
							if(deltaUser == 1)
							{
								for(int j = 0; j < User1CardValue.Count; j ++)
								{
									if(GameLogic.SwitchValue2Index(tempdata) == GameLogic.SwitchValue2Index((byte)User1CardValue[j]))
									{
										SameCardCount ++;
									}
								}
								if(SameCardCount == 5)
								{
									deltaLZ = 0;
								}
								if(SameCardCount == 4)
								{
									deltaLZ = 1;
								}
							}
							if(deltaUser == 2)
							{
								for(int j = 0; j < User2CardValue.Count; j ++)
								{
									if(GameLogic.SwitchValue2Index(tempdata) == GameLogic.SwitchValue2Index((byte)User2CardValue[j]))
									{
										SameCardCount ++;
									}
								}
								if(SameCardCount == 5)
								{
									deltaLZ = 0;
								}
								if(SameCardCount == 4)
								{
									deltaLZ = 1;
								}
							}
						}
					}
					else
					{
						deltaLZ = 0;
					}
					Debug.LogWarning("双别五藏牌值：" + WuCangCardAndBool[i] + ",cbLZCount:" + deltaLZ);
					int HuaCardCount = DataManager.Instance.GameData.GetHuaCardCount((byte)(WuCangCardAndBool[i]));
					temp = GameLogic.Switch2HuaCard(tempdata);
					AddOperateNotify(OperateNotifyAnimLoc[deltaUser], GameLogic.WIK_WU_CANG, (byte)WuCangCardAndBool[i], HuaCardCount, (byte)deltaLZ, temp);
				}
			}
		}
	}




	private int GetLZCount(int UserLoc)
	{
		List<byte> cardData = new List<byte>();
		if(UserLoc == 0)
		{
			cardData = User0CardValue;
		}
		if(UserLoc == 1)
		{
			cardData = User1CardValue;
		}
		if(UserLoc == 2)
		{
			cardData = User2CardValue;
		}
		int count = 0;
		foreach(byte temp in cardData)
		{
			if(temp == 49)
			{
				count ++;
			}
		}
		return count;
	}




	private void GetOperateNotifyContent(List<int[]> Content)
	{
		// Event 13: rows 0 to 11 hold the operator, current chair, op code, card and hu data. In
		// the double game, row 11 becomes the replacement data and the hand hua counts move to row
		// 12.
		int[] OperateUsers = Content[0];
		int[] CurrentUsers = Content[1];
		int[] CurrentOpCodes = Content[2];
		int[] OperateCards = Content[3];
		int[] HuPoints = Content[4];
		int[] HuScores = Content[5];
		int[] GoldCards = Content[6];//金牌
		int[] YaKou = Content[7];
		int[] WeaveKind = Content[8];
		int[] CenterCard = Content[9];
		int[] HuaCardCount = Content[10];
		int[] HandHuaCardCount = Content[11];
		int[] LZReplace = null;
		byte[] cbLZReplace = null;
		if(isSBG)
		{
			HandHuaCardCount = Content[12];
			LZReplace = Content[11];
			cbLZReplace = new byte[LZReplace.Length];
			for(int i = 0; i < cbLZReplace.Length; ++i)
			{ 
				cbLZReplace[i] = (byte)LZReplace[i];
			}
			for(int i = 0; i < HandHuaCardCount.Length; ++i)
			{
				Debug.LogWarning("手中花牌数量：" + HandHuaCardCount[i]);
			}
		}
		int deltaUser = GetPlayerNumber ( OperateUsers[0] );
		// A WIK_CHI_HU bit shows the hu panel with isSendCard false. Otherwise a single notify
		// panel is shown, with no count of value-49 cards.
		if((CurrentOpCodes[0] & GameLogic.WIK_CHI_HU) != 0)//胡了
		{
			GetHuCardContent(OperateUsers[0], HandHuaCardCount, HuPoints[0], HuScores[0], GoldCards[0], YaKou, WeaveKind, CenterCard, HuaCardCount, cbLZReplace);
		}
		else
		{
			GameObject Parent = null;
			Parent = OperateNotifyAnimLoc[deltaUser];
			int huacardCount = DataManager.Instance.GameData.GetHuaCardCount((byte)OperateCards[0]);
			AddOperateNotify(Parent, CurrentOpCodes[0], (byte)OperateCards[0], huacardCount, 0, 0);
		}



	}
	
	/// <summary>
	/// Adds a display-only operate panel under Parent: its close button is hidden and its collider
	/// is off, so it cannot be clicked. SetOperateCardGroup then fills it. A null Parent adds
	/// nothing.
	/// </summary>
	private void AddOperateNotify(GameObject Parent, int cbActionMask, byte cbActionCard, int cardHuaCount, byte LaiZiCount, byte LZReplace, bool isGanTa = false)
	{
		if(Parent == null)
		{
			return;
		}
		Debug.LogWarning("-----加载操作提示：" + cbActionMask + ",扑克：" + cbActionCard);
		GameObject Prefab = Resources.Load<GameObject>("Prefabs/UI/Game/OperatePanel");
		Prefab = NGUITools.AddChild(Parent, Prefab);
		Parent.GetComponent<UIGrid>().Reposition();
		Parent.GetComponent<UIGrid>().repositionNow = true;
		Transform Warp = Prefab.transform.FindChild("Warp");
		Warp.transform.localPosition = new Vector3(0, 0, 0);
		Warp.FindChild("Grid").FindChild("BtnClose").gameObject.SetActive(false);
		Prefab.GetComponent<BoxCollider>().enabled = false;
		Prefab.GetComponent<OperatePanelView>().SetOperateCardGroup(cbActionMask, cbActionCard,cardHuaCount, LaiZiCount, LZReplace, isGanTa);
		// The cleanup one second later destroys every child of Parent. That includes any other
		// panel added there in the meantime.
		StartCoroutine(DeleteOperateNotifyPanel(Parent));
	}
	private IEnumerator DeleteOperateNotifyPanel(GameObject Parent)
	{
		yield return new WaitForSeconds(1f);
		while(Parent.transform.childCount > 0)
		{
			NGUITools.Destroy(Parent.transform.GetChild(0));
		}
	}
	/// <summary>
	/// Copies the hu data into a CMD_HuCardItem, casting each int to byte, and shows it on a new
	/// HuOperatePanel. DeleteHuCardPanel removes the panel after 2 s.
	/// </summary>
	private void GetHuCardContent(int Winner, int[] HandHuaCount, int HuPoint, int HuScore, int GoldCard, int[] YaKou, int[] WeaveKind, int[] CenterCard, int[] HuaCardCount, byte[] cbLZReplace, bool isSendCard = false)
	{
		CmdHuapai.CMD_HuCardItem huCardItem = new CmdHuapai.CMD_HuCardItem();

		huCardItem.cbYaKou = new byte[YaKou.Length];
		huCardItem.cbWeaveKind = new byte[WeaveKind.Length];
		huCardItem.cbCenterCard = new byte[CenterCard.Length];
		huCardItem.cbHuaCardCount = new byte[HuaCardCount.Length];

		for(int i = 0; i < YaKou.Length; i ++)
		{
			huCardItem.cbYaKou[i] = (byte)YaKou[i];
		}
		for(int i = 0; i < WeaveKind.Length; i ++)
		{
			huCardItem.cbWeaveKind[i] = (byte)WeaveKind[i];
		}
		for(int i = 0; i < CenterCard.Length; i ++)
		{
			huCardItem.cbCenterCard[i] = (byte)CenterCard[i];
		}
		for(int i = 0; i < HuaCardCount.Length; i ++)
		{
			huCardItem.cbHuaCardCount[i] = (byte)HuaCardCount[i];
		}
		huCardItem.cbHuPoint = (byte)HuPoint;
		huCardItem.cbHuScore = (byte)HuScore;
		huCardItem.cbGoldCard = (byte)GoldCard;
		GameObject HuPrefab = ShowHuOperatePanel();
		// 255 is passed as the third argument of BackGameSet. Winner is still a recorded chair,
		// not an on-screen position.
		HuPrefab.GetComponent<HuOperatePanelView>().BackGameSet(Winner, HandHuaCount, (byte)255, huCardItem, cbLZReplace, isSendCard);
		StartCoroutine(DeleteHuCardPanel());
	}
	private GameObject ShowHuOperatePanel()
	{
		GameObject Prefab = Resources.Load<GameObject>("Prefabs/UI/Game/HuOperatePanel");
		Prefab = NGUITools.AddChild(GameObject.Find("UI Root"), Prefab);
		// The close button is disabled because the panel removes itself.
		Prefab.transform.FindChild("BtnClose").GetComponent<BoxCollider>().enabled = false;
		return Prefab;
	}

	private IEnumerator DeleteHuCardPanel()
	{
		yield return new WaitForSeconds(2f);
		// Finds the panel by the "(Clone)" name Unity gives instantiated objects. Find returns one
		// match, so each call removes at most one panel.
		if(GameObject.Find("HuOperatePanel(Clone)") != null)
		{
			NGUITools.Destroy(GameObject.Find("HuOperatePanel(Clone)"));
		}
	}

	private void GetTongCardCount(List<int[]> Content)
	{
		// Event 14: row 0 holds the chair and row 1 its count. Listeners receive the on-screen
		// position and the count.
		int[] TongUsers = Content[0];
		int[] TongCardCount = Content[1];
		ArrayList Data = new ArrayList();
		int deltaUser = GetPlayerNumber(TongUsers[0]);//对数据进行转换

		Data.Add(deltaUser);
		Data.Add(TongCardCount[0]);
		MessageEvent.Instance.SendMessage("Play_Back_User_Tong_Count", Data);
	}

	/// <summary>
	/// The newest child is the last discard added for that position, so this removes the card that
	/// was just claimed.
	/// </summary>
	private IEnumerator DeleteOperateCard(int ProviderUser)//删除被吃碰杠的牌
	{
		yield return new WaitForSeconds(1.5f);
		int CardCount = OutCardLoc[ProviderUser].transform.childCount;
		if(CardCount > 0)
		{
			NGUITools.Destroy(OutCardLoc[ProviderUser].transform.GetChild(CardCount - 1));
		}

	}

	private void PlayOperatedAnim(int chair, int opCode, bool isGanTa = false)
	{
		// Codes that are not WIK_NULL and match none of the checks below get no new sprite name
		// and keep whatever the prefab holds.
		if(opCode == GameLogic.WIK_NULL)
		{
			return;
		}
		GameObject mTarget = UserAnimLoc[chair];

		GameObject Prefab =  Resources.Load<GameObject>("Prefabs/UI/Common/CommonSprite");
		UIAtlas mAtlas = Resources.Load<UIAtlas>("Prefabs/Atlas/SDR");
		// The atlas and sprite are set on the loaded prefab before AddChild copies it, so the copy
		// shows them.
		UISprite mSprite = Prefab.GetComponent<UISprite>();
		mSprite.atlas = mAtlas;
		if(isGanTa)
		{
			mSprite.spriteName = "op_icon_ganta";
		}
		else
		{
			if(opCode == GameLogic.WIK_DUI)
			{
				mSprite.spriteName = "op_icon_dui";
			}
			if(opCode == GameLogic.WIK_SAN_ZHAO)
			{
				mSprite.spriteName = "op_icon_zhao";
			}
			if(opCode == GameLogic.WIK_SI_ZHAO)
			{
				mSprite.spriteName = "op_icon_kaifang";
			}
			if(opCode == GameLogic.WIK_SI_CANG)
			{
				mSprite.spriteName = "op_icon_sicang";
			}
			if(opCode == GameLogic.WIK_WU_CANG)
			{
				mSprite.spriteName = "op_icon_wucang";
			}
		}
		Prefab = NGUITools.AddChild(mTarget, Prefab);
		// Grows the icon to 4× over 1 s, then iTween calls HideAnim by name on this object to
		// destroy it.
		Hashtable hash = iTween.Hash(new object[]{
			"scale", new Vector3(4f, 4f, 4f),
			"islocal", true,
			"time", 1.0f,
			"oncomplete", "HideAnim",
			"oncompletetarget", this.gameObject,
			"oncompleteparams", Prefab
		});
		iTween.ScaleTo(Prefab, hash);
	}

	public void HideAnim(GameObject go)
	{
		NGUITools.Destroy(go);
	}
	private void PlayOutCardAnim(byte CardData, int PlayerLoc)
	{
		Vector3 targetPosition;
		targetPosition = new Vector3();
		// The card starts under UserOutCardAnim[PlayerLoc] and moves over 2 s to that position's
		// target local position.
		GameObject mTarget = UserOutCardAnim[PlayerLoc];
		
		if(PlayerLoc == 0)
		{
			targetPosition = UserOutCardAnimTargetLoc[0].transform.localPosition;
		}
		else if(PlayerLoc == 1)
		{
			targetPosition = UserOutCardAnimTargetLoc[1].transform.localPosition;
		}
		else if(PlayerLoc == 2)
		{
			targetPosition = UserOutCardAnimTargetLoc[2].transform.localPosition;
		}

		GameObject card = (GameObject)Resources.Load("Prefabs/UI/Game/Card");
		card = NGUITools.AddChild(mTarget, card);
		card.GetComponent<Card>().Value = CardData;
		// The order card, position, value must match the indices AnimCallBack reads.
		ArrayList list = new ArrayList();
		list.Add(card);
		list.Add(PlayerLoc);
		list.Add(CardData);
		Hashtable hash = iTween.Hash();
		hash.Add("position", targetPosition);
		hash.Add("islocal", true);
		hash.Add("time", 2.0f);
		hash.Add("oncomplete", "AnimCallBack");
		hash.Add("oncompletetarget", this.gameObject);
		hash.Add("oncompleteparams", list);
		iTween.MoveTo(card, hash);
	}
	
	private void AnimCallBack(ArrayList list)
	{
		// list[1] was boxed as int and list[2] as byte, so these unboxing casts must use exactly
		// those types or they throw InvalidCastException.
		NGUITools.Destroy((GameObject)list[0]);
		StartCoroutine(AddOutCardPrefabs(OutCardLoc[(int)list[1]], (byte)list[2]));
	}
	private void SendCardAnim(byte CardData, int Playerloc)
	{
		// Grows a copy of the drawn card to 2× over 1 s, and SendCardAnimCallBack then destroys
		// it. This list's order is value, position, card.
		GameObject mTarget = SendCardAnimLoc[Playerloc];
		GameObject card = (GameObject)Resources.Load("Prefabs/UI/Game/Card");
		card = NGUITools.AddChild(mTarget, card);
		card.GetComponent<Card>().Value = CardData;
		ArrayList list = new ArrayList();
		list.Add(CardData);
		list.Add(Playerloc);
		list.Add(card);
		Hashtable hash = iTween.Hash(new object[]{
			"scale", new Vector3(2.0f, 2.0f, 2.0f),
			"islocal", true,
			"time", 1f,
			"oncomplete", "SendCardAnimCallBack",
			"oncompletetarget", this.gameObject,
			"oncompleteparams", list
		});
		iTween.ScaleTo(card, hash);
	}
	private void SendCardAnimCallBack(ArrayList list)
	{
		NGUITools.Destroy((GameObject)list[2]);
	}

	private void PlayCardSound(byte index)
	{
		// The clip path is "Card/Girl/" followed by the card index.
		string path = "Card/";
		path += ("Girl/");
		path += (index.ToString());
		SoundManager.Instance.PlaySound(path);
	}
	private void PlayOperateSound(int op, bool isGanTa)
	{
		string path = "Table/";
		path += ("Girl/");
		if(isGanTa)
		{
			path += "ganta";
		}
		else
		{
			if(op == GameLogic.WIK_DUI)
			{
				path += "dui";
			}
			if(op == GameLogic.WIK_SAN_ZHAO)
			{
				path += "zhao";
			}
			if(op == GameLogic.WIK_SI_ZHAO)
			{
				path += "kaifan";
			}
			// Both cang codes share the "tong" clip. An unmatched code leaves the path as
			// "Table/Girl/" with no clip name.
			if(op == GameLogic.WIK_SI_CANG || op == GameLogic.WIK_WU_CANG)
			{
				path += "tong";
			}
		}
		

		SoundManager.Instance.PlaySound(path);
	}
	private void ClearData()
	{
		// Clears every per-round list and record and empties the discard, hand and operate-area
		// panels, which returns the table to its start-of-round state. isSBG also goes back to
		// false until the next info event sets it.
		for(int i = 0; i < OutCardLoc.Length; i ++)//出牌
		{
			while(OutCardLoc[i].transform.childCount != 0)
			{
				NGUITools.Destroy(OutCardLoc[i].transform.GetChild(0));
			}
		}
		isSBG = false;
		SiCangData.Clear();
		WuCangData.Clear();
		User04ZhaoList.Clear();
		User14ZhaoList.Clear();
		User24ZhaoList.Clear();
		CangCardList.Clear();
		User0CardValue.Clear();//0
		User1CardValue.Clear();//1
		User2CardValue.Clear();//2
		User0OperateCard.Clear();
		User1OperateCard.Clear();
		User2OperateCard.Clear();
		DisGamePanel.SetActive(false);
		for(int i = 0; i < User0HandCards.Length; i ++)//手牌0
		{
			while(User0HandCards[i].transform.childCount != 0)
			{
				NGUITools.Destroy(User0HandCards[i].transform.GetChild(0));
			}
		}
		for(int i = 0; i < User1HandCards.Length; i ++)//手牌1
		{
			while(User1HandCards[i].transform.childCount != 0)
			{
				NGUITools.Destroy(User1HandCards[i].transform.GetChild(0));
			}
		}
		for(int i = 0; i < User2HandCards.Length; i ++)//手牌2
		{
			while(User2HandCards[i].transform.childCount != 0)
			{
				NGUITools.Destroy(User2HandCards[i].transform.GetChild(0));
			}
		}
		while(User1OPerateArea.transform.childCount != 0)//操作区1
		{
			NGUITools.Destroy(User1OPerateArea.transform.GetChild(0));
		}
		while(User2OperateArea.transform.childCount != 0)//操作区2
		{
			NGUITools.Destroy(User2OperateArea.transform.GetChild(0));
		}
		while(User0OperateArea.transform.childCount != 0)//操作区0
		{
			NGUITools.Destroy(User0OperateArea.transform.GetChild(0));
		}
	}

	private void GetCurrentRoundData(int CurRound)
	{

		int BeginLineNumber = PlayBackManager.Instance.RoundInfo[CurRound];
		int EndLineNumber = 0;
		if(CurRound == PlayBackManager.Instance.HaveRealRound)
		{
			int LastLineNumber = PlayBackManager.Instance.m_AllLines.Length - BeginLineNumber;
			this.NormalRoundData = new string[LastLineNumber];
			for(int i = 0; i < LastLineNumber; i ++)
			{
				this.NormalRoundData[i] = PlayBackManager.Instance.m_AllLines[i + BeginLineNumber];
			}
		}
		else
		{
			EndLineNumber = PlayBackManager.Instance.RoundInfo[CurRound + 1];
			int deltaLine = EndLineNumber - BeginLineNumber;
			this.NormalRoundData = new string[deltaLine];
			Debug.LogWarning("开始行数：" + BeginLineNumber + "结束行数：" + EndLineNumber + ",总共行数：" + deltaLine);
			Debug.LogWarning("数组Length：" + NormalRoundData.Length + "11:" + PlayBackManager.Instance.m_AllLines.Length);
			for(int i = 0; i < deltaLine; i ++)
			{
			
				this.NormalRoundData[i] = PlayBackManager.Instance.m_AllLines[i + BeginLineNumber];
			}
		}


	}

	private void OnSliderValueChange()
	{
		Transform source = UIProgressBar.current.transform;
		float value = 0.0f;
		if(source.name.Equals("BgGround"))
		{
			value = source.GetComponent<UISlider>().value;
			Debug.Log("拖动大小:" + source.GetComponent<UISlider>().value);
			CurrentIndex = Convert.ToInt32(NormalRoundData.Length * value);
		}
	}

	public int getUserChair(int chair)
	{
		// Public access to the chair-to-position mapping for the current viewer.
		return GetPlayerNumber(chair);

	}
}
