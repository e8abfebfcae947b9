/*
 * Numeric codes that come before the '#' at the start of each recorded playback line.
 * PlayBackManager splits each line on '#' and switches on this number: User (1) marks a round
 * header, and every other code is passed on as integer data.
 */
using UnityEngine;
public class PlayBackCode
{
    public const int User = 1;

    public const int GameStart = 2;

    public const int CangStart = 3;

    public const int CangResult = 4;

    public const int CangSendCard = 5;

    public const int OutCard = 6;

    public const int SendCard = 7;

    public const int OperateResult = 8;

    public const int Hu = 9;

    public const int GameEnd = 10;

    public const int TotleScore = 11;

    public const int Dismission = 12;

    public const int OperateNotify = 13;

    public const int TongCount = 14;

    public const int FanJingNotify = 15;

    public const int HuNotify = 16;

    public const int RoomInfo = 21;

    public const int UserScore = 22;

    public const int Dismisson = 23;
}
