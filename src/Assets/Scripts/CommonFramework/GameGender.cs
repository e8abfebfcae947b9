/// <summary>
/// 玩家性别 (服务器 cbGender: 0 男 1 女)
/// </summary>
public enum GameGender
{
    Male = 0,
    Female = 1,
    MALE = Male,
    FEMALE = Female,
}
