/// <summary>
/// 双别杠(SBG)的命令结构, 与划拍相同
/// </summary>
public class CmdHuapaiSBG : CmdHuapai
{
}
