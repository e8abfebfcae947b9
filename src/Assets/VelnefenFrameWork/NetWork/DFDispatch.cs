using ELTEVIK.NET;

/// <summary>
/// 网络包分发接口: 按主命令把收到的包交给各命令处理类
/// </summary>
public interface DFDispatch
{
    void Dispatch(CmdCommand cmdCommand, byte[] data, int code);
}
