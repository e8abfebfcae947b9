/// 福禄寿规则: 限牌和自摸翻倍的取值

public enum LimitedCardType { LimitedCard_NoLimited = 0, LimitedCard_Limit13 = 1 }
/// <summary>
/// Both enums name only 0 and 1, with 0 as the default.
/// </summary>
public enum ZiMoDobuleType { ZiMoDoubleTypeDEFAULT = 0, ZiMoDoubleType = 1 }
