/// <summary>
/// 牌桌数据常量
/// </summary>
public class GameDataDefine
{
    public const int MaxChairCount = GameLogic.SDZChairCount;   //最多 8 人
    public const int MaxWeaveCount = 8;                         //每人组合数
    public const byte InvalidCardType = 0;                      //无效牌
}
