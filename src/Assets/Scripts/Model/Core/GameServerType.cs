/// <summary>
/// 房间类型: Normal/Match/MatchT/PrivateRoom 为服务器的 wServerType, Gold/Tailor/Free 为按 cbRoomLev 区分的普通房
/// </summary>
public enum GameServerType
{
    Normal = 1,
    Match = 2,
    MatchT = 3,
    PrivateRoom = 4,
    Gold = 10,
    Tailor = 11,
    Free = 12,
}
