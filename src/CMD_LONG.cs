/*
 * Holds the protocol's fixed numbers as constants in small classes: the byte size of a DWORD, the
 * lengths of fixed-width text fields, the module, face and gender counts, account kind codes, an
 * entry point string and device type flags. The classes hold only const values and no state, and
 * C# copies each const into any code that uses it at compile time.
 */
using System.Runtime .InteropServices;

#region CTNT_Size

//大小定义
public sealed class CTNT_Size
{
    /// <summary>
    /// Four bytes is the same width that ReadDWord and WriteDWord fields take in the message sizes;
    /// for example, CMD_GR_SpreaderID's single DWORD gives it a size of 4.
    /// </summary>
    public const int SIZEOF_DWORD				= 4;							//DWORD 类型长度
    }
#endregion CTNT_Size

#region CTNT_Length

public sealed class CTNT_Length
{
    //长度定义
    public const int L_NAME				= 32;									//姓名长度
    public const int L_PASS			= 33;									//密码长度
    public const int L_EMAIL				= 32;									//电邮长度
    public const int L_GROUP		= 32;									//社团长度
    public const int L_COMPUTER_ID		= 33;									//序列长度
    public const int L_CLIENT_IP		= 16;									//连接地址
    public const int L_UNDER_WRITE		= 32;								//个性签名
    public const int L_USER_ENTRY_POINT	= 16;			//用户登陆
    public const int L_GP_LOGON_ERROR		= 128	;		//登录错误
    public const int L_GR_LOGON_ERROR		= 128;		//登录错误
    public const int L_SERVER_TOKEN				= 33;			//服务令牌
    public const int L_RANDOM_TOKEN				= 17;		//随机令牌
    public const int L_TYPE_NAME		= 32;									//种类名字
    public const int L_KIND_NAME		= 32;									//类型名字
    public const int L_STATION_NAME		= 32;								//站点名字
    public const int L_SERVER_NAME		= 32;								//房间名字
    public const int L_PROCESS_NAME	= 32;									//进程名字
    public const int L_ANDROID_INFO		= 128;								//Android约战信息
    public const int L_TABLE_STATUS		= 512;								//桌子状态
    public const int L_TABLE_NOTE		= 16;								//桌子备注
};
#endregion CTNT_Length

#region CTNT_Othre

internal class CTNT_Othre
{
    public const int O_MODULE_COUNT		= 9;
    //模块个数
    public const int O_ACTIVE_KIND_ID		= 255;			//活动游戏
    public const int O_FACE_COUNT			= 24;		//系统头像数
    public const int O_GENDER_COUNT		= 3;		//性别数
    public const int ACC_ERR                = 0;            // 错误
    public const int ACC_NOR             = 1;            // 正常
    /// <summary>
    /// ACC_YK0 and ACC_YK1 both equal 10, so a stored 10 alone does not show which of the two is
    /// meant.
    /// </summary>
    public const int ACC_YK0         = 10;            // 游客0
    public const int ACC_YK1          = 10;            // 游客1
    public const int ACC_ROBOT      = 100; // 机器人账号
}
#endregion CTNT_Othre

#region CTNT_UserEntryPoint

public class CTNT_UserEntryPoint
{
    public const string UEP_UserEntryPoint = "www"; 	    //自动登录
};

#endregion CTNT_UserEntryPoint

#region CTNT_DeviceType
public class CTNT_DeviceType
{
    //设备类型
    public const int DT_PC		= 0x01;							//PC 设备
    public const int DT_ANDROID	= 0x02;							//Android 设备
    public const int DT_IOS		= 0x04;							//IOS 设备
    public const int DT_WINPHONE = 0x08;						//WinPhone 设备
    /// <summary>
    /// This evaluates to 0x15 + 0x01 = 0x16 (22). Each of the four values above is a single bit,
    /// but this one sets the 0x02 and 0x04 bits as well as 0x10.
    /// </summary>
    public const int DT_WEB	= 0x15 + DT_PC;						//Web设备
};
#endregion CTNT_DeviceType
