using System.Collections;

/// <summary>
/// 划拍/福禄寿的总结算面板: 与耍刁子的总结算相同, 每个玩家的总分, 分享和退出
/// </summary>
public class allGameEndManager : sdzAllGameEndView
{
    /// <summary>
    /// Reuses the base panel's fill, so the list must have the 耍刁子 layout.
    /// </summary>
    public void SetInfo(ArrayList list)
    {
        SetSdzAllEnd(list);
    }
}
