/*
 * Turns a three-player position packet into GPS icons and pairwise distance labels, and reacts to
 * players going offline. Seats are local: 0 is this player, and 1 and 2 are the others. chairMap
 * turns the local chair and a seat into a table chair. A seat with a non-positive coordinate gets
 * a blinking icon, while a usable one gets a lit icon and its user ID is stored. Distances are
 * computed only between two lit icons. An offline or escape status for a stored ID later grays
 * that icon, blanks its labels and blinks it.
 */
using UnityEngine;


public class UserLocationView : MonoBehaviour, DFICommand
{
    public GameObject User0GPSIcon;
    public GameObject User1GPSIcon;
    public GameObject User2GPSIcon;
    public UILabel User0To1Length;
    public UILabel User1To2Length;
    public UILabel User2To0Length;
    public GameObject GPSSystemTips;
    /// <summary>
    /// 玩家位置映射表
    /// </summary>
    public static ushort[,] chairMap = { { 0, 2, 1 }, { 1, 0, 2 }, { 2, 1, 0 } };
    private uint MeUserID;
    private uint RightUserID;
    private uint LeftUserID;

    private string[] m_Events = new string[]
    {
        "MDM_GF_GAME_SUB_S_PLAYER_POSITION",
        "Game_User_Status"
    };
    void Awake()
    {
        MessageEvent.Instance.RegMultiCmd(this, m_Events);
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Events);
    }
    public void Execute(Message msg)
    {
        switch (msg.Name)
        {
            case "MDM_GF_GAME_SUB_S_PLAYER_POSITION":
                GetUserDistance((byte[])msg.Body);
                break;
            case "Game_User_Status":
                CMD_GR_UserStatus status = (CMD_GR_UserStatus)msg.Body;
                OnUserStatus(status);
                break;
            default:
                break;
        }
    }

    public void GetUserDistance(byte[] data)
    {
        CmdBaofang.CMD_S_Position Location = new CmdBaofang.CMD_S_Position();
        Location.Init(data);
        CmdBaofang.CPosition[] UserPosition = new CmdBaofang.CPosition[3];
        // The packet's array replaces the new one and is indexed by table chair.
        UserPosition = Location.cpPosition;
        int chair1 = GetPlayerChair(0);
        int chair2 = GetPlayerChair(1);
        int chair3 = GetPlayerChair(2);
        // Icons must be updated before distances are computed, because GetUserDistance reads the
        // sprite name set in GPSIconAnim.
        GPSIconAnim(chair1, 0, User0GPSIcon, UserPosition);
        GPSIconAnim(chair2, 1, User1GPSIcon, UserPosition);
        GPSIconAnim(chair3, 2, User2GPSIcon, UserPosition);
        float Distance0To1 = 0;
        float Distance1To2 = 0;
        float Distance2To0 = 0;
        //计算距离
        Distance0To1 = GetUserDistance(User0GPSIcon, User1GPSIcon, UserPosition[chair1], UserPosition[chair2]);
        Distance1To2 = GetUserDistance(User1GPSIcon, User2GPSIcon, UserPosition[chair2], UserPosition[chair3]);
        Distance2To0 = GetUserDistance(User2GPSIcon, User0GPSIcon, UserPosition[chair3], UserPosition[chair1]);
        //显示距离
        IniteDistanceUI(User0To1Length, Distance0To1);
        IniteDistanceUI(User1To2Length, Distance1To2);
        IniteDistanceUI(User2To0Length, Distance2To0);
    }
    /// <summary>
    /// 位置图标动画控制
    /// </summary>
    private void GPSIconAnim(int chair, int PlayerNumber, GameObject Target, CmdBaofang.CPosition[] Position)
    {
        string MethodName = string.Empty;
        // Either coordinate at or below zero counts as no position.
        if ((Position[chair].fX <= 0 ||
            Position[chair].fY <= 0))
        {
            //位置不可用，图标闪烁
            switch (PlayerNumber)
            {
                case 0:
                    MethodName = "ShowMeAnim";
                    break;
                case 1:
                    MethodName = "ShowRightAnim";
                    break;
                case 2:
                    MethodName = "ShowLeftAnim";
                    break;
                default:
                    break;
            }
            // Cancelling first keeps one repeating toggle per method. It starts after 0.1 s and
            // repeats every 0.6 s.
            if (IsInvoking(MethodName))
            {
                CancelInvoke(MethodName);
            }
            InvokeRepeating(MethodName, 0.1f, 0.6f);
        }
        else
        {
            // The icon is made active before any blink is cancelled, so it stays visible after the
            // blink stops.
            Target.SetActive(true);
            Target.GetComponent<UISprite>().spriteName = "icon_gps_light";
            switch (PlayerNumber)
            {
                case 0:
                    // These IDs are what OnUserStatus matches against. For seat 2, a null player
                    // leaves LeftUserID unchanged.
                    GamePlayer mePlay = RoomManager.Instance.GetTableChairPlayer(DataManager.Instance.GameData.meTableID, chair);
                    MeUserID = mePlay.dwUserID;
                    MethodName = "ShowMeAnim";
                    break;
                case 1:
                    GamePlayer rightPlay = RoomManager.Instance.GetTableChairPlayer(DataManager.Instance.GameData.meTableID, chair);
                    RightUserID = rightPlay.dwUserID;
                    MethodName = "ShowRightAnim";
                    break;
                case 2:
                    GamePlayer leftPlay = RoomManager.Instance.GetTableChairPlayer(DataManager.Instance.GameData.meTableID, chair);
                    if (leftPlay != null)
                    {
                        LeftUserID = leftPlay.dwUserID;
                    }
                    MethodName = "ShowLeftAnim";
                    break;
            }
            //位置可用，停止动画
            if (IsInvoking(MethodName))
            {
                CancelInvoke(MethodName);
            }
        }
    }

    private void ShowMeAnim()
    {
        User0GPSIcon.SetActive(!User0GPSIcon.activeSelf);
    }
    private void ShowRightAnim()
    {
        User1GPSIcon.SetActive(!User1GPSIcon.activeSelf);
    }
    private void ShowLeftAnim()
    {
        User2GPSIcon.SetActive(!User2GPSIcon.activeSelf);
    }
    /// <summary>
    /// 计算距离
    /// </summary>
    private float GetUserDistance(GameObject Target1, GameObject Target2, CmdBaofang.CPosition User1Position, CmdBaofang.CPosition User2Position)
    {
        // The sprite name is the only record of availability, so a blinking or grayed icon gives a
        // distance of 0.
        if (Target1.GetComponent<UISprite>().spriteName.Equals("icon_gps_light") &&
            Target2.GetComponent<UISprite>().spriteName.Equals("icon_gps_light"))
        {
            return LocationHelp.GetPlayerDistance(User1Position, User2Position);
        }
        else
        {
            return 0;
        }
    }

    private void IniteDistanceUI(UILabel Target, float Distance)
    {
        //距离不足100米
        if (Distance * 1000 < 100)
        {
            Target.text = Distance > 0 ? "小于100米" : "?";
        }
        else
        {
            Target.text = (Distance) + "公里";
        }
    }

    /// <summary>
    /// 获得对应玩家的椅子
    /// </summary>
    public static ushort GetPlayerChair(int player)
    {
        // The local chair picks the row, so player 0 always maps to meChairID.
        int UserChair = DataManager.Instance.GameData.meChairID;
        return chairMap[UserChair, player];
    }

    public void OnUserStatus(CMD_GR_UserStatus status)
    {
        switch (status.cbUserStatus)
        {
            case (byte)CmdBaofang.kUserStatus.kUserStatusOffline:	//玩家状态离线
            case (byte)CmdBaofang.kUserStatus.kUserStatusEscape:	//玩家状态逃跑
                // Acts only in round 1 or earlier and while GameStatus is 0. In later rounds the
                // status is ignored.
                if (BaoFangManager.m_CurRound <= 1)
                {
                    if (DataManager.Instance.GameData.GameStatus == 0)
                    {
                        if (status.dwUserID == RightUserID)
                        {
                            //图标置灰
                            if (User1GPSIcon.GetComponent<UISprite>().spriteName.Equals("icon_gps_light"))
                            {
                                UserFreeAnim(User1GPSIcon, 1);
                            }
                        }
                        if (status.dwUserID == LeftUserID)
                        {
                            //图标置灰
                            if (User2GPSIcon.GetComponent<UISprite>().spriteName.Equals("icon_gps_light"))
                            {
                                UserFreeAnim(User2GPSIcon, 2);
                            }
                        }
                    }
                }
                else
                {
                    return;
                }
                break;

        }
    }

    void UserFreeAnim(GameObject targer, int PlayerNumber)
    {
        string MethodName = string.Empty;
        // The gray name also keeps this icon out of later distance results until a new packet
        // lights it again.
        targer.GetComponent<UISprite>().spriteName = "icon_gps_gray";
        switch (PlayerNumber)
        {
            case 1:
                MethodName = "ShowRightAnim";
                // Both labels touching the seat are blanked: seat 1 clears 0-1 and 1-2, and seat 2
                // clears 1-2 and 2-0.
                User1To2Length.text = "?";
                User0To1Length.text = "?";
                break;
            case 2:
                MethodName = "ShowLeftAnim";
                User1To2Length.text = "?";
                User2To0Length.text = "?";
                break;
            default:
                break;
        }
        if (IsInvoking(MethodName))
        {
            CancelInvoke(MethodName);
        }
        // Blinking starts after 0.8 s and repeats every 0.6 s.
        InvokeRepeating(MethodName, 0.8f, 0.6f);
    }
}
