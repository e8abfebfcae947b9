/// <summary>
/// 游戏服务器登录包的附加数据类型 (tagDataDescribe.wDataDescribe)
/// </summary>
public enum EDataDescribe
{
    DTP_USER_ACCOUNTS = 3,                  //用户帐号
    DTP_UNDER_WRITE = 9,                    //个性签名
    DTP_HEAD_IMAGE_CUSTOM = 13,             //头像Url
    DTP_USER_PASS_PORT = 14,                //身份标识
    DTP_PASS_PORT_ID = 15,                  //身份证号
    DTP_USER_UID_PASSWORD_ENCRYPTED = 1004, //登录ID加密
}
