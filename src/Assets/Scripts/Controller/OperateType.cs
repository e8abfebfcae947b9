/// <summary>
/// 操作类型
/// </summary>
public enum OperateType
{
    None = 0,
}
