/*
 * Process-wide mutable state kept in static fields. It holds login and room endpoints seeded from
 * Define, the current game type, the main UI group state and room/replay counters.
 */
using System.Collections.Generic;

public class Global
{
	public static long EnterLimitScore = 0;//进入房间的筛子分数
	public static int ServerContral = 0;
	public static bool isShowSystemM = false;
	public static CardPatternType playerCardPatternType = CardPatternType.Normal;
	public static bool isExitRoom = false;
	public static bool isExchangeAccount = false;

	public static bool isWriteLog = true;

	public static string wechatHeadImgUrl = null;
	public static bool wechatLogin = false;

	/// <summary>
	/// Both the login and the room address start as the login server; because they are plain
	/// statics, other code can overwrite them.
	/// </summary>
	public static string LoginIP = Define.LOGIN_SERVER_HOST;
	public static int LoginPort = Define.LOGIN_SERVER_PORT;
	
	public static string GameRoomIP = Define.LOGIN_SERVER_HOST;
	public static int GameRoomPort = Define.LOGIN_SERVER_PORT;
	public static int StationID = 0;
	public static GameType CurGameType = GameType.SDR5A;
	public static LocationInfo UserLocationInfo = null;

	public static Dictionary<int, string> TryIP = new Dictionary<int, string>();
	public static bool IsBtnOutCard = false;
	//开房方式 (RoomOperateManager.m_Type): 创建, 加入, 俱乐部好友房
	public enum RoomType
	{
		Create = 0,
		Join = 1,
		Friend = 2,
	}
	public enum EnumMainUIGroupState
	{
		GameGroup = 0,
		RoomGroup = 1,
		TailorGroup = 2,
		MatchGroup = 3,
		MatchListGroup = 4,
	}

	private static EnumMainUIGroupState _main_ui_group_state;
	/// <summary>
	/// The property wraps the private field with no checks, and its default is GameGroup, the
	/// enum's zero value.
	/// </summary>
	public static EnumMainUIGroupState MainUIGroupState
	{
		get
		{
			return Global._main_ui_group_state;
		}
		set
		{
			Global._main_ui_group_state = value;
		}
	}

	/// <summary>
	/// The list is mutable, so adding or removing kind IDs changes it for every reader.
	/// </summary>
	public static List<ushort> ValidGamesKindID
		= new List<ushort>(){333, 301, 300, 334, 303};   // 土豪斗地主，野蛮，划拉，番乐沈阳 百变财神

	public static uint TarRoomid;
	public static int UserStatu = 0;    //回放用户状态
	public static int CurUserCount = 0; //房间人数

}
