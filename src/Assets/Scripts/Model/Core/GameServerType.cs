/// <summary>
/// 房间类型: Normal/Match/MatchT/PrivateRoom 为服务器的 wServerType (GAME_GENRE 位), Gold/Tailor/Free 为按 cbRoomLev 区分的普通房
/// </summary>
public enum GameServerType
{
    Normal = CmdGlobal.GAME_GENRE_GOLD,         //2
    Match = CmdGlobal.GAME_GENRE_MATCH,         //4
    MatchT = CmdGlobal.GAME_GENRE_MATCH_T,      //16
    PrivateRoom = 64,                           //房卡房间
    Gold = 100,
    Tailor = 101,
    Free = 102,
}
