/// <summary>
/// 大厅界面组, 与 Global.EnumMainUIGroupState 对应
/// </summary>
public enum MainGroup
{
    GameGroup = 0,
    RoomGroup = 1,
    TailorGroup = 2,
    MatchGroup = 3,
    MatchListGroup = 4,
}
