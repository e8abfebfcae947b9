/**
 * 消息常量
 */
public class NotiConst { 

	//Socket
	public const string Socket_Event_OnConnect_Success = "Socket_Event_OnConnect_Success";
	/// <summary>
	/// Like the other constants in this class, this key holds a string equal to its own name,
	/// except where noted below. A key seen at run time can therefore be searched for directly in
	/// the source. Being const, the text is compiled into every caller, so renaming a value means
	/// rebuilding the code that uses it.
	/// </summary>
	public const string Socket_Event_OnConnect_Fail = "Socket_Event_OnConnect_Fail";
	public const string Socket_Event_Connect_Error = "Socket_Event_Connect_Error";

    /// <summary>
    /// This key starts with Game_Event_ but sits apart from the larger Game_Event_ group further
    /// down. Its value has no MDM_ part.
    /// </summary>
    public const string Game_Event_Receive_Data = "Game_Event_Receive_Data";

    /// <summary>
    /// This group shares the MDM_GR_USER_SUB_ prefix. MDM_GR_USER_SUB_GP_USER_OGGLINE_INFO_ACK at
    /// the end of the class also starts with MDM_GR_USER_SUB_, though it carries GP instead of GR
    /// after SUB_.
    /// </summary>
    public const string MDM_GR_USER_SUB_GR_USER_COME = "MDM_GR_USER_SUB_GR_USER_COME";
    public const string MDM_GR_USER_SUB_GR_USER_STATUS = "MDM_GR_USER_SUB_GR_USER_STATUS";
    public const string MDM_GR_USER_SUB_GR_USER_SCORE = "MDM_GR_USER_SUB_GR_USER_SCORE";
    public const string MDM_GR_USER_SUB_GR_SIT_FAILED = "MDM_GR_USER_SUB_GR_SIT_FAILED";
    public const string MDM_GR_USER_SUB_GR_USER_RIGHT = "MDM_GR_USER_SUB_GR_USER_RIGHT";
    public const string MDM_GR_USER_SUB_GR_MEMBER_ORDER = "MDM_GR_USER_SUB_GR_MEMBER_ORDER";

    /// <summary>
    /// These four keys share the MDM_GR_LOGON_SUB_GR_ prefix. Only the ending differs: SUCCESS,
    /// ERROR, FINISH or DETECT_SOCKET.
    /// </summary>
    public const string MDM_GR_LOGON_SUB_GR_LOGON_SUCCESS = "MDM_GR_LOGON_SUB_GR_LOGON_SUCCESS";
    public const string MDM_GR_LOGON_SUB_GR_LOGON_ERROR = "MDM_GR_LOGON_SUB_GR_LOGON_ERROR";
    public const string MDM_GR_LOGON_SUB_GR_LOGON_FINISH = "MDM_GR_LOGON_SUB_GR_LOGON_FINISH";
    public const string MDM_GR_LOGON_SUB_GR_DETECT_SOCKET = "MDM_GR_LOGON_SUB_GR_DETECT_SOCKET";

    public const string MDM_GP_BANK_SUB_GP_USER_SCORE_RETURN = "MDM_GP_BANK_SUB_GP_USER_SCORE_RETURN";//查询银行返回

    /// <summary>
    /// This is the only key with the MDM_GP_SERVER_LIST prefix.
    /// </summary>
    public const string MDM_GP_SERVER_LIST_SUB_GP_LIST_FINISH = "MDM_GP_SERVER_LIST_SUB_GP_LIST_FINISH";

    /// <summary>
    /// This group shares the MDM_GR_INFO_SUB_GR_ prefix, and CONFIG_FINISH is its last member.
    /// </summary>
    public const string MDM_GR_INFO_SUB_GR_SERVER_INFO = "MDM_GR_INFO_SUB_GR_SERVER_INFO";
    public const string MDM_GR_INFO_SUB_GR_ORDER_INFO = "MDM_GR_INFO_SUB_GR_ORDER_INFO";
    public const string MDM_GR_INFO_SUB_GR_MEMBER_INFO = "MDM_GR_INFO_SUB_GR_MEMBER_INFO";
    public const string MDM_GR_INFO_SUB_GR_COLUMN_INFO = "MDM_GR_INFO_SUB_GR_COLUMN_INFO";
    public const string MDM_GR_INFO_SUB_GR_CONFIG_FINISH = "MDM_GR_INFO_SUB_GR_CONFIG_FINISH";


    /// <summary>
    /// These keys share the MDM_GR_STATUS_SUB_GR_TABLE_ prefix, so they differ only in INFO, STATUS
    /// or NOTE.
    /// </summary>
    public const string MDM_GR_STATUS_SUB_GR_TABLE_INFO = "MDM_GR_STATUS_SUB_GR_TABLE_INFO";
    public const string MDM_GR_STATUS_SUB_GR_TABLE_STATUS = "MDM_GR_STATUS_SUB_GR_TABLE_STATUS";
    public const string MDM_GR_STATUS_SUB_GR_TABLE_NOTE = "MDM_GR_STATUS_SUB_GR_TABLE_NOTE";

    public const string MDM_GF_FRAME_SUB_GF_SCENE = "MDM_GF_FRAME_SUB_GF_SCENE"; //用户当前游戏状态
    public const string MDM_GF_FRAME_SUB_GF_OPTION = "MDM_GF_FRAME_SUB_GF_OPTION"; //游戏参数
    public const string MDM_GP_LOGIN_SUB_GP_VERSION_CONTROL = "MDM_GP_LOGIN_SUB_GP_VERSION_CONTROL";//版本控制

    public const string MDM_GF_FRAME_SUB_GF_HOST_READY_TO_START = "MDM_GF_FRAME_SUB_GF_HOST_READY_TO_START";//约战房主点击开始

    /// <summary>
    /// These three keys have no Event_ part, so a search for "Game_Event_" will not find them.
    /// </summary>
    public const string Game_User_Status = "Game_User_Status";
    public const string Game_User_Enter = "Game_User_Enter";
    public const string Game_Other_User_Entered = "Game_Other_User_Entered";

    /// <summary>
    /// These keys share the MDM_GF_GAME_SUB_S_ prefix. Many have a Game_Event_Game_ key below with
    /// a similar ending, such as MDM_GF_GAME_SUB_S_OUT_CARD and Game_Event_Game_Out_Card. The
    /// strings differ, though, so one key never matches the other.
    /// </summary>
    public const string MDM_GF_GAME_SUB_S_GAME_STARTPLAY = "MDM_GF_GAME_SUB_S_GAME_STARTPLAY";
    public const string MDM_GF_GAME_SUB_S_GAME_STARTCANG = "MDM_GF_GAME_SUB_S_GAME_STARTCANG";
    public const string MDM_GF_GAME_SUB_S_SEND_CANGCARD = "MDM_GF_GAME_SUB_S_SEND_CANGCARD";
    public const string MDM_GF_GAME_SUB_S_SEND_CARD = "MDM_GF_GAME_SUB_S_SEND_CARD";
    public const string MDM_GF_GAME_SUB_S_OUT_CARD = "MDM_GF_GAME_SUB_S_OUT_CARD";
    public const string MDM_GF_GAME_SUB_S_OPERATE_NOTIFY = "MDM_GF_GAME_SUB_S_OPERATE_NOTIFY";
    public const string MDM_GF_GAME_SUB_S_GAME_START_FANJING = "MDM_GF_GAME_SUB_S_GAME_START_FANJING";

    //自动藏牌通知
    public const string MDM_GF_GAME_SUB_S_CANG_NOTIFY = "MDM_GF_GAME_SUB_S_CANG_NOTIFY";
    //自动顺毛通知
    public const string MDM_GF_GAME_SUB_S_SHUNMAO_NOTIFY = "MDM_GF_GAME_SUB_S_SHUNMAO_NOTIFY";
    //藏牌结果
    public const string MDM_GF_GAME_SUB_S_CANG_RESULT = "MDM_GF_GAME_SUB_S_CANG_RESULT";
    //玩家操作结果
    public const string MDM_GF_GAME_SUB_S_OPERATE_RESULT = "MDM_GF_GAME_SUB_S_OPERATE_RESULT";

    /// <summary>
    /// This key sits beside the CANG_RESULT and CANG_NOTIFY keys, and its value ends in CANG_INFO.
    /// </summary>
    public const string MDM_GF_GAME_SUB_S_CANG_INFO = "MDM_GF_GAME_SUB_S_CANG_INFO";
    public const string MDM_GF_GAME_SUB_S_GAME_END = "MDM_GF_GAME_SUB_S_GAME_END";
    public const string MDM_GF_GAME_SUB_S_HU_RESULT = "MDM_GF_GAME_SUB_S_HU_RESULT";
    public const string MDM_GF_GAME_SUB_S_USER_TRUSTEE = "MDM_GF_GAME_SUB_S_USER_TRUSTEE";

    /// <summary>
    /// These two keys end in USER_CARD and CHECK_DATA. They sit next to Game_Event_Game_User_Card
    /// and Game_Event_Game_Check_Data below, whose endings are similar.
    /// </summary>
    public const string MDM_GF_GAME_SUB_S_USER_CARD = "MDM_GF_GAME_SUB_S_USER_CARD";
    public const string MDM_GF_GAME_SUB_S_CHECK_DATA = "MDM_GF_GAME_SUB_S_CHECK_DATA";

    /// <summary>
    /// Both keys end in _NOTIFY. The second differs from MDM_GF_GAME_SUB_S_HU_RESULT above only by
    /// that ending.
    /// </summary>
    public const string MDM_GF_GAME_SUB_S_HAIDIHU_NOTIFY = "MDM_GF_GAME_SUB_S_HAIDIHU_NOTIFY";
    public const string MDM_GF_GAME_SUB_S_HU_RESULT_NOTIFY = "MDM_GF_GAME_SUB_S_HU_RESULT_NOTIFY";

    /// <summary>
    /// Send_GetScene, Game_Status and Game_Scene share the Game_Event_ prefix but do not have the
    /// Game_Event_Game_ form used by the group below.
    /// </summary>
    public const string Game_Event_Send_GetScene = "Game_Event_Send_GetScene";
    public const string Game_Event_Game_Status = "Game_Event_Game_Status";
    public const string Game_Event_Game_Scene = "Game_Event_Game_Scene";

    /// <summary>
    /// This is the only key with the Change_Current_Action_User ending.
    /// </summary>
    public const string Game_Event_Change_Current_Action_User = "Game_Event_Change_Current_Action_User";

    /// <summary>
    /// This group uses the Game_Event_Game_ prefix, and most endings follow a word in an
    /// MDM_GF_GAME key above, written in mixed case.
    /// </summary>
    public const string Game_Event_Game_Start_Play = "Game_Event_Game_Start_Play";
    public const string Game_Event_Game_Start_Cang = "Game_Event_Game_Start_Cang";
    public const string Game_Event_Game_Send_Card = "Game_Event_Game_Send_Card";
    public const string Game_Event_Game_Send_Cang_Card = "Game_Event_Game_Send_Cang_Card";
    public const string Game_Event_Game_Out_Card = "Game_Event_Game_Out_Card";
    /// <summary>
    /// This key uses Game_Event_CardGroup_ instead of Game_Event_Game_.
    /// </summary>
    public const string Game_Event_CardGroup_Remove_Card = "Game_Event_CardGroup_Remove_Card";
    //操作通知
    public const string Game_Event_Game_Operate_Notify = "Game_Event_Game_Operate_Notify";
    /// <summary>
    /// Operate_Cang and Operate differ only by the trailing _Cang. Exact string matching keeps them
    /// apart, but a prefix match on Game_Event_Game_Operate would also catch Operate_Notify and
    /// Operate_Result.
    /// </summary>
    public const string Game_Event_Game_Operate_Cang = "Game_Event_Game_Operate_Cang";
    public const string Game_Event_Game_Operate = "Game_Event_Game_Operate";

    //藏牌结果
    public const string Game_Event_Game_Cang_Result = "Game_Event_Game_Cang_Result";
    //操作结果
    public const string Game_Event_Game_Operate_Result = "Game_Event_Game_Operate_Result";
    /// <summary>
    /// This key is like MDM_GF_GAME_SUB_S_USER_CARD but in mixed case.
    /// </summary>
    public const string Game_Event_Game_User_Card = "Game_Event_Game_User_Card";
    //自动藏牌通知
    public const string Game_Event_Game_Cang_Info = "Game_Event_Game_Cang_Info";
    /// <summary>
    /// Game_End through Check_Data continue the Game_Event_Game_ group. Card_Decr appears only
    /// here.
    /// </summary>
    public const string Game_Event_Game_End = "Game_Event_Game_End";
	public const string Game_Event_Game_Ready = "Game_Event_Game_Ready";
	public const string Game_Event_Game_Card_Decr = "Game_Event_Game_Card_Decr";
	public const string Game_Event_Game_Check_Data = "Game_Event_Game_Check_Data";

    /// <summary>
    /// This key has the Game_Event_User_ form, not Game_Event_Game_. Game_Event_Game_Ready above is
    /// a separate string.
    /// </summary>
    public const string Game_Event_User_Ready = "Game_Event_User_Ready";

	/// <summary>
	/// Another Game_Event_User_ key. It is distinct from Game_Event_Game_Start_Play and
	/// Game_Event_User_Ready.
	/// </summary>
	public const string Game_Event_User_Start = "Game_Event_User_Start";

	/// <summary>
	/// Cancel_User_Ready contains User_Ready but is a different, longer string, so it never equals
	/// Game_Event_User_Ready.
	/// </summary>
	public const string Game_Event_Cancel_User_Ready = "Game_Event_Cancel_User_Ready";

	/// <summary>
	/// This is the only Drop_Card key.
	/// </summary>
	public const string Game_Event_Drop_Card_Release = "Game_Event_Drop_Card_Release";

	/// <summary>
	/// This key is distinct from Game_Event_Game_Out_Card, which has Game_ in place of User_.
	/// </summary>
	public const string Game_Event_User_Out_Card = "Game_Event_User_Out_Card";

    /// <summary>
    /// This key has the shortest ending in the Game_Event_ group.
    /// </summary>
    public const string Game_Event_Tips = "Game_Event_Tips";

	//选中牌
	public const string Game_Event_User_Select_Card = "Game_Event_User_Select_Card";

	//整理手牌
	public const string Game_Event_Arrange_Card_Group_ = "Game_Event_Arrange_Card_Group_";

	/// <summary>
	/// Unlike most keys here, the value is not the name: it ends in an underscore,
	/// "Game_Event_Arrange_All_Card_Group_", the same way Game_Event_Arrange_Card_Group_ above ends
	/// in one. Search for this text, not the name, when tracing this key.
	/// </summary>
	public const string Game_Event_Arrange_All_Card_Group = "Game_Event_Arrange_All_Card_Group_";

	//翻精
	public const string Game_Event_Game_Start_Fanjing = "Game_Event_Game_Start_Fanjing";

	//重设玩家手牌
	public const string Game_Event_Game_ReSet_HandCard = "Game_Event_Game_ReSet_HandCard";

	//规则按钮点击
	public const string Game_Event_On_RuleBtn_Click = "Game_Event_On_RuleBtn_Click";

	//开房按钮点击
	public const string Game_Event_On_Create_Room_Click = "Game_Event_On_Create_Room_Click";
    //海底胡
	public const string Game_Event_On_HaiDiHu_Notify = "Game_Event_On_HaiDiHu_Notify";

	//胡牌结果
	public const string Game_Event_Game_Hu_Result = "Game_Event_Game_Hu_Result";
	/// <summary>
	/// Hu_Result_Notify extends the Hu_Result key above with _Notify. It mirrors
	/// MDM_GF_GAME_SUB_S_HU_RESULT_NOTIFY in mixed case.
	/// </summary>
	public const string Game_Event_Game_Hu_Result_Notify = "Game_Event_Game_Hu_Result_Notify";

    /// <summary>
    /// This key mirrors MDM_GF_GAME_SUB_S_USER_TRUSTEE in mixed case.
    /// </summary>
    public const string Game_Event_Game_User_Trustee = "Game_Event_Game_User_Trustee";

    //开始游戏倒计时
    public const string Game_Event_Game_Ready_Start = "Game_Event_Game_Ready_Start";

    //显示胡牌标记
    public const string Game_Event_Game_Show_HuTag = "Game_Event_Game_Show_HuTag";

    //闪电战显示胡
    public const string Game_Event_Show_SDZ_Hu_Score = "Game_Event_Show_SDZ_Hu_Score";
    //闪电战牌显示
    public const string Game_Event_Show_SDZ_HandCard = "Game_Event_Show_SDZ_HandCard";

    //游戏准备键被点击
    public const string Game_Event_Ready_Click = "Game_Event_Ready_Click";
    //游戏离开按键被点击
    public const string Game_Event_Exit_Click = "Game_Event_Exit_Click";
    //游戏退出按键被确认
    public const string Game_Event_Exit_Click_Confirm = "Game_Event_Exit_Click_Confirm";
    //游戏换桌按钮被点击
    public const string Game_Event_ChangeTable_Click = "Game_Event_ChangeTable_Click";
    //游戏开始换桌
    public const string Game_Event_ChangeTable = "Game_Event_ChangeTable";
    //头像桌子点击
    public const string Game_Event_HeadImg_Click = "Game_Event_HeadImg_Click";
    //倒计时准备
    public const string Game_Event_Timeout_Ready = "Game_Event_Timeout_Ready";
    //开始匹配游戏
    public const string Game_Event_Create_Game = "Game_Event_Create_Game";
    //匹配游戏中
    public const string Game_Event_Join_Game = "Game_Event_Join_Game";

    /// <summary>
    /// The first two keys in this group have SUB_C_ where the rest have SUB_S_. The single letter
    /// is the only difference in form.
    /// </summary>
    public const string MDM_GF_GAME_SUB_C_GET_SERVERID = "MDM_GF_GAME_SUB_C_GET_SERVERID";//获取房间号
    public const string MDM_GF_GAME_SUB_C_GET_ROUND_INFO = "MDM_GF_GAME_SUB_C_GET_ROUND_INFO";//获取超级房间战绩统计
    public const string MDM_GF_GAME_SUB_S_ALL_GAME_ROUNDS_END = "MDM_GF_GAME_SUB_S_ALL_GAME_ROUNDS_END";//总战绩结束
    public const string MDM_GF_GAME_SUB_S_ROUND_DATA = "MDM_GF_GAME_SUB_S_ROUND_DATA";//单局战绩数据
    public const string MDM_GF_GAME_SUB_S_SHARE_SERVER_ID = "MDM_GF_GAME_SUB_S_SHARE_SERVER_ID";//返回房间号
    public const string MDM_GF_GAME_SUB_S_APPLY_DISMISSION = "MDM_GF_GAME_SUB_S_APPLY_DISMISSION";//申请解散
    public const string MDM_GF_GAME_SUB_S_APPLY_DISMISSION_REPLY = "MDM_GF_GAME_SUB_S_APPLY_DISMISSION_REPLY";//申请解散回复
    public const string MDM_GF_GAME_SUB_S_APPLY_DISMISSION_RESULT = "MDM_GF_GAME_SUB_S_APPLY_DISMISSION_RESULT";////申请解散返回结果（全部同意closeagree false同意 true拒绝）
    public const string MDM_GF_GAME_SUB_S_RESEND_USER_CARD = "MDM_GF_GAME_SUB_S_RESEND_USER_CARD";//重新发牌
    public const string MDM_GF_GAME_SUB_S_SEND_USER_IPS = "MDM_GF_GAME_SUB_S_SEND_USER_IPS";//下发ipshuju
    public const string MDM_GF_GAME_SUB_S_SEND_USER_SCORE = "MDM_GF_GAME_SUB_S_SEND_USER_SCORE";//下发积分
    public const string MDM_GF_GAME_SUB_S_PLAYER_POSITION = "MDM_GF_GAME_SUB_S_PLAYER_POSITION";//下发玩家位置

    /// <summary>
    /// Send_User_Position and Get_User_Position differ only by Send or Get. The Dissmision key
    /// spells its ending exactly as written here.
    /// </summary>
    public const string Game_Event_Send_User_Position = "Game_Event_Send_User_Position";
    public const string Game_Event_Get_User_Position = "Game_Event_Get_User_Position";
    public const string Game_Event_OnClick_Dissmision = "Game_Event_OnClick_Dissmision";


    //线下玩家信息
    public const string Game_Event_USER_OGGLINE_INFO_ACK = "Game_Event_USER_OGGLINE_INFO_ACK";
    //解散房间界面点击退出
    public const string Game_Event_DisGame_Panel_Btn_Exit_True = "Game_Event_DisGame_Panel_Btn_Exit_True";
    //申请解散回复界面
    public const string Game_Event_DisGame_Reply = "Game_Event_DisGame_Reply";
    //解散的结果显示和操作
    public const string Game_Event_DisGame_Result = "Game_Event_DisGame_Result";

    //检测登录服务器IP
    public const string Init_Check_IP = "Init_Check_IP";
    /// <summary>
    /// Init_Check_Update and Init_End share the Init_ prefix with Init_Check_IP above. These are
    /// the only keys with that prefix.
    /// </summary>
    public const string Init_Check_Update = "Init_Check_Update";
    public const string Init_End = "Init_End";

    //检测用户登录
    public const string Common_Event_CheckLogin = "Common_Event_CheckLogin";

    //发送聊天消息
    public const string Send_Game_Chat = "Send_Game_Chat";
    //接收聊天消息
    public const string Get_User_Chat_Message = "Get_User_Chat_Message";

    //显示玩家聊天界面
    public const string Game_Event_Show_UserChat = "Game_Event_Show_UserChat";
    //微信登录连接完服务器通知
    public const string WeChat_Login_ConnetctSerevr = "WeChat_Login_ConnetctSerevr";

    //播放回放消息
    public const string Play_Back_Event = "Play_Back_Event";
    //解析回放消息
    public const string Play_Back_String_Event = "Play_Back_String_Event";
    //检测版本
    public const string Common_Event_Check_VerSion = "Common_Event_Check_VerSion";

    //用户返回
    public const string Game_Event_User_Back = "Game_Event_User_Back";

    //用户离开
    public const string Game_Event_User_Leave = "Game_Event_User_Leave";

    //总结算界面
    public const string All_Rounds_Panel = "All_Rounds_Panel";

    //开始翻金闪电战
    public const string Game_Event_Start_Fanjing_Anima = "Game_Event_Start_Fanjing_Anima";
    //玩家头像下载完毕
    public const string Common_Event_DownLoadFace_Finish = "Common_Event_DownLoadFace_Finish";

    #region 玩家回放
    //回放用户1
    public const string Play_Back_User1_Info1 = "Play_Back_User1_Info1";
    //回放用户2
    public const string Play_Back_User2_Info2 = "Play_Back_User2_Info2";
    //回放用户3
    public const string Play_Back_User3_Info3 = "Play_Back_User3_Info3";
    //回放玩家分数1
    public const string Play_Back_User1_Score = "Play_Back_User1_Score";
    //回放玩家分数2
    public const string Play_Back_User2_Score = "Play_Back_User2_Score";
    //回放玩家分数3
    public const string Play_Back_User3_Score = "Play_Back_User3_Score";
    //清空桐个数
    public const string Play_Back_User_Tong_Count = "Play_Back_User_Tong_Count";
    //初始手牌
    public const string Play_Back_Hand_Card = "Play_Back_Hand_Card";
    //藏牌起始
    public const string Play_Back_Start_Cang_Card = "Play_Back_Start_Cang_Card";
    //藏牌结果
    public const string Play_Back_Cang_Card_Result = "Play_Back_Cang_Card_Result";
    //藏牌回放发牌
    public const string Play_Back_Cang_Card_Send_Card = "Play_Back_Cang_Card_Send_Card";
    //出牌
    public const string Play_Back_Out_Card = "Play_Back_Out_Card";
    //起牌
    public const string Play_Back_Qi_Card = "Play_Back_Qi_Card";
    //操作结果
    public const string Play_Back_Operate_Result = "Play_Back_Operate_Result";
    //胡牌
    public const string Play_Back_Hu = "Play_Back_Hu";
    //一局游戏积分
    public const string Play_Back_Gane_End_Score = "Play_Back_Gane_End_Score";
    //回放房间
    public const string Play_Back_Server_Info = "Play_Back_Server_Info";
    //回放用户积分
    public const string Play_Back_User_Score = "Play_Back_User_Score";
    //回放解散玩家
    public const string Play_Back_Diss_Game = "Play_Back_Diss_Game";
    //回放局数信息
    public const string Play_Back_Round_Info = "Play_Back_Round_Info";

    #endregion

    #region 分享房间 
    //拿到roomid 显示藏牌按钮
    public const string Common_Event_Get_RoomdID_Cang_Icon_True = "Common_Event_Get_RoomdID_Cang_Icon_True";
    #endregion

    #region 闪电战数据包
    //闪电战更新胡牌数
    public const string Game_Event_UpDate_Hu_Count = "Game_Event_UpDate_Hu_Count";
    //闪电战三十胡更新
    public const string Game_Event_UpDate_SanShiHu_Count = "Game_Event_UpDate_SanShiHu_Count";
    //闪电战金卡更新
    public const string Game_Event_Status_UpData_Hu_Count = "Game_Event_Status_UpData_Hu_Count";

    //翻金当前显示
    public const string Game_Event_NewGold_Gold_Card = "Game_Event_New_Gold_Gold_Card";
    //单局结束显示值
    public const string Game_Event_GameEnd_Show_Panel = "Game_Event_GameEnd_Show_Panel";

    //翻金动画回调
    public const string Game_Event_NewGold_Anim_Call_Back = "Game_Event_NewGold_Anim_Call_Back";
    //房间号轮数信息
    public const string Game_Event_Room_Info = "Game_Event_Room_Info";
    //单局结束结算面板
    public const string Game_Event_Round_End = "Game_Event_Round_End";
    //更新当前轮数
    public const string Game_Event_Round_Cur_Number = "Game_Event_Round_Cur_Number";
    //清除牌显示
    public const string Game_Event_Clear_Data = "Game_Event_Clear_Data";
    //解除按键可点击状态
    public const string Game_Event_DisGame = "Game_Event_DisGame";
    /// <summary>
    /// Both keys keep the mixed-case style of this region. UpData is spelled as shown.
    /// </summary>
    public const string Game_Event_UpData_CardCount = "Game_Event_UpData_CardCount";
    /// <summary>
    /// This key is distinct from Game_Event_Game_Hu_Result_Notify and Game_Event_On_HaiDiHu_Notify.
    /// </summary>
    public const string Game_Event_HuNotify = "Game_Event_HuNotify";
    #endregion

    #region 亲友圈
    /// <summary>
    /// These club keys share the MDM_GP_CLUB_SUB_GP_ prefix. The last three have SUB_GP_ twice, and
    /// FINIFH is spelled as shown in both the name and the value.
    /// </summary>
    public const string MDM_GP_CLUB_SUB_GP_ALL_CLUB_TABLE = "MDM_GP_CLUB_SUB_GP_ALL_CLUB_TABLE";          //亲友圈所有的约战房
    public const string MDM_GP_CLUB_SUB_GP_ONE_CLUB_TABLE = "MDM_GP_CLUB_SUB_GP_ONE_CLUB_TABLE";          //亲友圈单个约战房
    public const string MDM_GP_CLUB_SUB_GP_CLUB_FREE_SERVER = "MDM_GP_CLUB_SUB_GP_CLUB_FREE_SERVER";          //亲友圈未开房
    public const string MDM_GP_CLUB_SUB_GP_LIST_CLUB = "MDM_GP_CLUB_SUB_GP_LIST_CLUB";          //亲友圈返回列表
    public const string MDM_GP_CLUB_SUB_GP_ALL_CLUB_TABLE_SEND_FINIFH = "MDM_GP_CLUB_SUB_GP_ALL_CLUB_TABLE_SEND_FINIFH";          //亲友圈所有的桌子 发送完毕
    public const string MDM_GP_CLUB_SUB_GP_SUB_GP_CLUB_BIND = "MDM_GP_CLUB_SUB_GP_SUB_GP_CLUB_BIND";          //亲友圈的绑定情况
    public const string MDM_GP_CLUB_SUB_GP_SUB_GP_CLUB_DIAMOND = "MDM_GP_CLUB_SUB_GP_SUB_GP_CLUB_DIAMOND";          //亲友圈的钻石数


    /// <summary>
    /// These club-side keys start with Club_Event_, except the last three, which start with
    /// Create_Game_, Game_Event_ and Common_Event_.
    /// </summary>
    public const string Club_Event_OnClick_Game_Button = "Club_Event_OnClick_Game_Button";          //点击了统计按键
    public const string Club_Event_Join_Room = "Club_Event_Join_Room";          //亲友圈加入房间
    public const string Club_Event_OnClick_Player = "Club_Event_OnClick_Player";          //玩家点击
    public const string Club_Event_Choose_Game_Panel = "Club_Event_Choose_Game_Panel";          //选择游戏界面产生
    public const string Club_Event_See_Guide_Item = "Club_Event_See_Guide_Item";          //查看新手指导
    public const string Create_Game_Club_Event = "Create_Game_Club_Event";     //亲友圈更新界面
    public const string Game_Event_Club_Info = "Game_Event_Club_Info";         //游戏内返回房间
    public const string Common_Event_Create_Room = "Common_Event_Create_Room";     //开房操作
    #endregion


    /// <summary>
    /// These two keys share the BaoFang_Room_Event_ prefix and end in CreateRoom or JoinRoom.
    /// </summary>
    public const string BaoFang_Room_Event_CreateRoom = "BaoFang_Room_Event_CreateRoom";     //客户端开房成功获取roomid
    public const string BaoFang_Room_Event_JoinRoom = "BaoFang_Room_Event_JoinRoom";     //客户端加入房间


    /// <summary>
    /// This key ends like Game_Event_USER_OGGLINE_INFO_ACK above, but the prefixes differ, so the
    /// two strings are never equal.
    /// </summary>
    public const string MDM_GR_USER_SUB_GP_USER_OGGLINE_INFO_ACK = "MDM_GR_USER_SUB_GP_USER_OGGLINE_INFO_ACK";     //玩家离线信息
    public const string Common_Event_DownLoadOption_Finish = "Common_Event_DownLoadOption_Finish";     //房间配置文件下载完成
}
