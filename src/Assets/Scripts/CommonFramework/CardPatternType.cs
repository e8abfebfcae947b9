/// <summary>
/// 牌面样式
/// </summary>
public enum CardPatternType
{
    /// <summary>
    /// Values are set explicitly, so reordering the members keeps their numbers.
    /// </summary>
    Normal = 0,
    Salix = 1,
}
