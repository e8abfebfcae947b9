/// <summary>
/// 游戏种类 (即服务器的 wKindID)
/// </summary>
public enum GameType
{
    LordLand = 200,     //斗地主
    FLS = 300,          //上大人
    SDR3A = 301,        //三精
    XueLiu = 302,       //血流
    SDRSBG = 303,       //双别杠
    SDR5A = 333,        //五精
    SDRSDZ = 334,       //耍刁子
}
