/// <summary>
/// 游戏服务器连接状态
/// </summary>
public enum ConnectStatu
{
    NONE,
    Free,
    WaitConnect,
    Connect,
    Login,
    Sit,
}
