/// <summary>
/// 充值项
/// </summary>
public interface IPayVO
{
}
