/**
 * 游戏内玩家
 */
using System;

/// <summary>
/// Holds one player's profile, score counts and seat. Clone uses MemberwiseClone, so it makes a
/// shallow copy: the copy shares the szName and dwPropResidualTime arrays with the source.
/// </summary>
public class GamePlayer : ICloneable
{
    public ushort wFaceID;//头像索引
    public uint dwUserID;//用户 I D
    public uint dwUserRight;//用户等级
    public int lLoveliness;//用户魅力
    public byte[] szName;//用户名字

    public string szFaceUrl = string.Empty;

    public uint dwUserIP;//用户IP
    public int cbGender;//用户性别
    public int cbMemberOrder;            //会员等级
    public long lScore;                  //用户分数
    public int lWinCount;            //胜利盘数
    public int lLostCount;               //失败盘数
    public int lDrawCount;            //和局盘数
    public int lFleeCount;                //逃跑盘数

    public ushort wTableID;//桌子索引
    public ushort wChairID;//椅子索引
    public byte cbUserStatus;//用户状态
    public int cUserClassLevel;      //玩家等级

    /// <summary>
    /// Every instance allocates 100 slots here, including one built by the status constructor.
    /// </summary>
    public uint[] dwPropResidualTime = new uint[100];         //玩家道具过期时间

    public GamePlayer()
    {

    }

    /// <summary>
    /// This constructor fills only the ID, status, chair and table. szName stays null, and the
    /// other numbers stay zero.
    /// </summary>
    public GamePlayer(CMD_GR_UserStatus cmd_GR_UserStatus)
    {
        this.dwUserID = cmd_GR_UserStatus.dwUserID;
        this.cbUserStatus = cmd_GR_UserStatus.cbUserStatus;
        this.wChairID = cmd_GR_UserStatus.wChairID;
        this.wTableID = cmd_GR_UserStatus.wTableID;
    }

    object ICloneable.Clone()
    {
        return Clone();
    }
    public GamePlayer Clone()
    {
        return (GamePlayer)this.MemberwiseClone();
    }

    /// <summary>
    /// Declared with new, this method hides object.ToString instead of overriding it. A call
    /// through an object reference, such as string interpolation of a GamePlayer, uses the default
    /// text instead.
    /// </summary>
    public new string ToString()
    {
        return string.Format("GamePlayer:userid={0},name={1},chair={2},status={3},gender={4}", dwUserID, Utility.GetPlatfromEncodingString(szName), wChairID, cbUserStatus, cbGender);
    }
}
