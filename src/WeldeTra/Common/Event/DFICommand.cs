/// <summary>
/// 消息总线的接收者: 用 RegMultiCmd 注册消息名, 在 Execute 中处理
/// </summary>
public interface DFICommand
{
    void Execute(Message message);
}
