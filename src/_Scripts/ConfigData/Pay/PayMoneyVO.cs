/// <summary>
/// An IPayVO data holder with title, price, coins and give amounts.
/// </summary>
public class PayMoneyVO : IPayVO
{
    public string title;
    public int price;
    public int coins;
    public int give;
}
