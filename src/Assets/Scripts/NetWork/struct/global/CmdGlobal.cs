/*
 * Defines table-user states and game genre values as integer constants for the network layer.
 */
using ELTEVIK.NET;

class CmdGlobal
{
    /// <summary>
    /// User states are sequential values from 0 to 6, not bit flags.
    /// </summary>
    public const int US_NULL = 0x00; //没有状态
    public const int US_FREE = 0x01; //站立状态
    public const int US_SIT = 0x02;  //坐下状态
    public const int US_READY = 0x03; //同意状态
    public const int US_LOOKON = 0x04; //旁观状态
    public const int US_PLAY = 0x05;  //游戏状态
    public const int US_OFFLINE = 0x06; //断线状态
    
    //--------------------------------------------------
    //游戏类型
    //--------------------------------------------------
    public const int GAME_GENRE_INVALID = 0x00;
    /// <summary>
    /// Genre values are distinct powers of two (1, 2, 4, 8, 0x10), so they can be OR'd into one
    /// mask and tested bit by bit.
    /// </summary>
    public const int GAME_GENRE_SCORE = 0x01;
    public const int GAME_GENRE_GOLD = 0x02;
    public const int GAME_GENRE_MATCH = 0x04;
    public const int GAME_GENRE_EDUCATE = 0x08;   //练习类型
    public const int GAME_GENRE_MATCH_T = 0x10;   //元旦歌迎比赛类型
    public const int GENDER_NULL = 0x00; //未知性别
    public const int GENDER_BOY = 0x00; //男性性别
    public const int GENDER_GIRL = 0x01; //女性性别
}
