/// <summary>
/// Plain data for one room entry: label and background sizes, title, kindID, flags and order.
/// </summary>
public class RoomVO
{
    public string label;
    public int labelWidth;
    public int labelHeight;

    public string bg;
    public int bgWidth;
    public int bgHeight;

    public string title;
    public int kindID;

    public bool tailor;
    public bool match;
    public int order;
}
