/// 福禄寿开房规则的取值 (写入 FlsRule, 发给服务器)

public enum enDiScore { Score1 = 1, Score2 = 2, Score3 = 3, Score5 = 5 }                    //底分
public enum enPayDiamond { PayMyself = 0, PayRoomCard = 1, PayAA = 2 }                      //房主付 群主付 AA
public enum enChaTing { FZ_VALUE_TYPE_ALL = 0, FZ_VALUE_TYPE_YINGTING = 1, FZ_VALUE_TYPE_RUANTING = 2 }   //查听
/// <summary>
/// enDaiMaoDaiKan, enQieMao, enZiMoDaiHong and enZiMoFanBei name only 1 and 2, so a zero from rule
/// data casts to an unnamed value; enChaTing and enSanShiYiHu do name 0.
/// </summary>
public enum enDaiMaoDaiKan { FZ_VALUE_TYPE_DAIMAODAIKAN = 1, FZ_VALUE_TYPE_NO_DAIMAODAIKAN = 2 }
public enum enQieMao { FZ_VALUE_TYPE_MEN = 1, FZ_VALUE_TYPE_QIE = 2 }
public enum enSanShiYiHu { FZ_VALUE_TYPE_THIRTY = 0, FZ_VALUE_TYPE_THIRTYONE = 1 }
public enum enZiMoDaiHong { FZ_VALUE_TYPE_ZIMO_NO_HONG = 1, FZ_VALUE_TYPE_ZIMO_HONG = 2 }
public enum enZiMoFanBei { FZ_VALUE_TYPE_NO_ZIMO = 1, FZ_VALUE_TYPE_ZIMO = 2 }
/// <summary>
/// Each enum from here to enPiaoKind names a single value, so only that one value can be written by
/// name.
/// </summary>
public enum enTwoSentence { FZ_VALUE_TYPE_NO_TWOSENTENCE = 1 }
public enum enOneTree { FZ_VALUE_TYPE_NO_ONETREE = 1 }
public enum enCheAnMao { FZ_VALUE_TYPE_NO_CHEANMAO = 1 }
public enum enBaoChong { FZ_VALUE_TYPE_BAOCHONG = 1 }
public enum enPoScore { PoScore0 = 0 }
public enum enPiaoKind { NoPiao = 0 }
public enum enGameType { HaMiLocalStyle = 5 }                                          //秭归老精, 同 FLSGameType.ZiGuiOldGold

/// 俱乐部规则 dwRules 中各项的下标
public enum enClubDifeng { eType = 0 }
/// <summary>
/// Each eType is a position in dwRules, running 0 to 5 from enClubDifeng to enClubZiMoDaiHong, one
/// enum per position.
/// </summary>
public enum enClubChaJiao { eType = 1 }
public enum enClubSanShiYiHu { eType = 2 }
public enum enClubQieMao { eType = 3 }
public enum enClubMaoKan { eType = 4 }
public enum enClubZiMoDaiHong { eType = 5 }
