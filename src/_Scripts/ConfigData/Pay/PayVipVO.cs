/// <summary>
/// An empty IPayVO implementation with no fields of its own.
/// </summary>
public class PayVipVO : IPayVO
{

}
