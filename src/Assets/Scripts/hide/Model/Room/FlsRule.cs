/// <summary>
/// Every score and option field from m_PoScore to m_ChaTing starts at 1. m_Round, m_PiaoKind,
/// m_PayDiamond and the later rule fields start at 0 until set.
/// </summary>
public class FlsRule
{
    public byte m_Round;
    public uint m_PoScore = 1;
    public uint m_DaiMaoDaiKan = 1;
    public uint m_DiScore = 1;
    public uint m_CheAnMao = 1;
    public uint m_BaoChong = 1;
    public uint m_QieMao = 1;
    public uint m_ChaTing = 1;
    /// <summary>
    /// 玩法版本
    /// </summary>
    public byte m_PiaoKind;
    /// <summary>
    /// 支付钻石数目
    /// </summary>
    public byte m_PayDiamond;
    /// <summary>
    /// 规则集合
    /// </summary>
    public uint m_GameType;
    /// <summary>
    /// 三十一胡规则
    /// </summary>
    public uint m_SanShiYiHu;
    /// <summary>
    /// 自摸番倍规则
    /// </summary>
    public uint m_ZiMoFanBei;
    /// <summary>
    /// 一棵树规则
    /// </summary>
    public uint m_OneTree;
    /// <summary>
    /// 二句话规则
    /// </summary>
    public uint m_TwoSentence;
    /// <summary>
    /// 自摸带红
    /// </summary>
    public uint m_ZiMoDaiHong;
    public uint m_Xueliu;
}
