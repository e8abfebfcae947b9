/// <summary>
/// An empty IPayVO implementation that adds no fields of its own.
/// </summary>
public class PayCoinVO : IPayVO
{
}
