/// 俱乐部规则显示 (GameRuleViewManager) 中的取值

public enum RoundNumEnum { Round_Null = 0 }                       //局数不设置
public enum HuLimitEnum { Hu_NoSetting = 0 }                      //限胡不设置
/// <summary>
/// ChaTingEnum starts at 1 while MaoEnum and HongEnum start at 0, so a zero cast to ChaTingEnum has
/// no name.
/// </summary>
public enum ChaTingEnum { Ting_Hard = 1, Ting_Soft = 2 }          //硬听 软听
public enum MaoEnum { TieMaoType_N = 0, TieMaoType_Y = 1 }        //贴卯
public enum HongEnum { zimoType_nohong = 0, zimoType_hong = 1 }   //自摸带红
/// <summary>
/// Values run 1 to 5 with no 0, so default(GameTypeEnum) is unnamed.
/// </summary>
public enum GameTypeEnum                                           //玩法
{
    Game_MaoKan = 1,
    Game_ShuangDaoRen = 2,
    Game_SanJingGouXueLiu = 3,
    Game_SanJingLiangGang = 4,
    Game_YiZhongShu = 5,
}
