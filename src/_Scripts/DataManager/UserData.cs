/// <summary>
/// A plain holder for a user's profile, balances, game statistics and account fields, set and read
/// directly through public fields with no logic. chairID is static, so it is shared by every
/// UserData instance rather than kept per user. Only dtp_user_tel, FaceUrl and ip start as empty
/// strings; the other string fields start as null. Balances mix types: Diamond, BankGold and
/// gameScore are long, while gameGold is uint.
/// </summary>
class UserData
{
    public int UserRight;
    public long Diamond;
    public string username;
    public string password;
    public int faceID;
    public GameGender gender;
    public int member;
    public uint userID;
    public uint gameID;
    public long experience;
    public int loveliness;
    public int customFaceVer;
    public bool moorMachine;
    public bool proLocker;
    public int hammerCount;
    public int ticketCount;
    public int playTimeCount;
    public int userClassLevel;
    public bool getDaliyAwardFlag;
    public bool goldFlag;
    public int daliyLoseCount;
    public int daliyWinCount;
    public long gameScore;

    public uint gameGold; //游戏金币

    public uint winCount;
    public uint lostCount;
    public uint drawcount;
    public uint fleeCount;
    public int tourist;
    public int realname;

    public string dtp_user_tel = string.Empty;
    public string FaceUrl = string.Empty;

    public static uint chairID; // 座位id

    public string token;         //临时token

    public string ip = string.Empty;  //用户IP

    public string dtp_user_accounts;  //注册账户
    public string dtp_user_pass;       //登陆密码
    public string dtp_insure_pass;     //银行密码
    public string dtp_under_write;     //个性签名

    public string dtp_user_group_name;         //赛事名称
    public string dtp_station_page;             //赛事官网
    public string dtp_regist_acounts;           //介绍人ID
    public long BankGold;                       //银行金币数量

    public int memberOverData;                      //会员到期时间
    public bool ShowSafeBox;                        //是否显示银行

    public uint dwSpearID;

    public int QunZhu;                              //群主：1是群主；2不是群主；


}
