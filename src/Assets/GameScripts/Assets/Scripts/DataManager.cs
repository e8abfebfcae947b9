/*
 * Holds client-wide data as a singleton component: user and mail data, the game list dictionaries,
 * the list config, and game and room data. Awake claims the static instance and subscribes to the
 * bank score return message through MessageEvent, and OnDestroy unsubscribes the same names.
 * Execute routes that message to a handler that copies the score fields into UserData. UserData is
 * only created in Start, so Start must have run before the message arrives.
 */
using System.Collections.Generic;
using LitJson;
using System;
using UnityEngine;

public class DataManager : MonoBehaviour,DFICommand
{
	/// <summary>
	/// Set only by the first instance to wake; later instances leave it pointing at the first.
	/// </summary>
	private static DataManager _instance;
	private UserData _userData;
	private MailData _mailData;

	public bool isHaveGameEnd = false;

	//游戏列表数据
	public Dictionary<int,tagGameType> listGameType = new Dictionary<int, tagGameType>();
	public Dictionary<int,tagGameKind> listGameKind = new Dictionary<int, tagGameKind>();
	public Dictionary<int,tagGameStation> listGameStation = new Dictionary<int, tagGameStation>();
	public Dictionary<int,List<tagGameServer>> listGameServer = new Dictionary<int, List<tagGameServer>>();
	public Dictionary<int,List<tagGameClub>> listGameClub = new Dictionary<int, List<tagGameClub>>();

	
	/// <summary>
	/// 监听项
	/// </summary>
	private string[] m_Messages = new string[]{
		"MDM_GP_BANK_SUB_GP_USER_SCORE_RETURN",
	};
	
	private CMD_GP_ListConfig listConfig = new CMD_GP_ListConfig();

	
	//游戏数据
	private GameData gameData = new GameData();
	//房间数据
	private RoomData roomData = new RoomData();
	
	//获取
	public static DataManager Instance
	{
		get {
			return _instance;
		}
	}
	
	internal UserData UserData 
	{
		get
		{
			return _userData;
		}
	}
	
	internal MailData MailData
	{
		get
		{
			return _mailData;
		}
	}
	
	//=========================================================================
	public CMD_GP_ListConfig ListConfig
	{
		get { return listConfig; }
		set { listConfig = value; }
	}

	//=========================================================================
		
	//游戏数据
	internal GameData GameData {
		get {
			return gameData;
		}
		set {
			gameData = value;
		}
	}

	//房间数据
	internal RoomData RoomData {
		get {
			return roomData;
		}
		set {
			roomData = value;
		}
	}

	
	
	
	
	void Awake(){
		
		// A second DataManager does not take over the instance, yet it still registers below and
		// receives the same messages.
		if (_instance == null) {
			
			_instance = this;
			
		}
		//注册消息
		MessageEvent.Instance.RegMultiCmd(this,m_Messages);

    }
	void Start () {
		Log.Debug("Data Manager Start");
		// UserData and MailData stay null until Start runs, so their properties return null before
		// then.
		_userData = new UserData();
		_mailData = new MailData();
	}
	
	void Update () {
	
	}
	
	//移除消息
	void OnDestroy()
	{
		MessageEvent.Instance.RemoveMultiCmd(this,m_Messages);  
	}
	
	public void Execute(Message message)
	{
		switch (message.Name)
		{
		case "MDM_GP_BANK_SUB_GP_USER_SCORE_RETURN": //更新财富结果
			EventUserInfoResurt((CMD_GP_UserScore)message.Body);
			break;
		}
	}
	
	/// <summary>
	/// 数据管理器更新玩家信息
	/// </summary>
	public void RequestUserInfo()
	{
		SendUtilsPlatform.SendRequestUserInfo();
	}
	
	//更新财富结果调用
	private void EventUserInfoResurt(CMD_GP_UserScore result)
	{
		Debug.Log("更新财富结果");
		// Writes go through Instance, so they land in the first DataManager's UserData even when
		// this handler runs on another instance.
		DataManager.Instance.UserData.gameScore = result.lGold;
		DataManager.Instance.UserData.gameGold = (uint)result.lGamePoint;
		Debug.Log("result.lGamePoint = " + result.lGamePoint);
		DataManager.Instance.UserData.ticketCount = result.lUserMedal;
		DataManager.Instance.UserData.experience = result.lExperience;
		DataManager.Instance.UserData.BankGold = result.lBankGold;
	}

	
	private void HttpFinish(string content)
	{
		UIManage.Instance.HideLoading();
		try {
			// Expects JSON with an integer code. A nonzero code shows msg in an alert and leaves
			// UserData unchanged. On zero, the first element of arrays supplies Score, GamePoint,
			// TicketCount and Experience as strings, each converted with Convert.ToInt32.
			JsonData dJson = JsonMapper.ToObject(content);
			if (((int)dJson["code"]) != 0) {
				UIManage.Instance.ShowAlert(string.Empty,(string)dJson["msg"],true, "确定", null);
				return;
			}
			DataManager.Instance.UserData.gameScore = Convert.ToInt32((string)dJson["arrays"][0]["Score"]);
			DataManager.Instance.UserData.gameGold = (uint)Convert.ToInt32((string)dJson["arrays"][0]["GamePoint"]);
			DataManager.Instance.UserData.ticketCount = Convert.ToInt32((string)dJson["arrays"][0]["TicketCount"]);
			DataManager.Instance.UserData.experience = (uint)Convert.ToInt32((string)dJson["arrays"][0]["Experience"]);
		}
		catch (Exception e) {
			Debug.Log (e.Message);
		}
	}

	

	
	//播放道具声音
	public void PlayPropSound(int PropID)
	{
		Debug.Log("声音1");
		// The clip name is built from the id, so prop 3 plays PropSound/Prop3.
		SoundManager.Instance.PlaySound("PropSound/Prop"+PropID);
	}
	
	public void PlayPropMoveSound()
	{
		Debug.Log("声音2");
		SoundManager.Instance.PlaySound("PropSound/m5");
	}
	
}
