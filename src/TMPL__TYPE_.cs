/// 游戏类型定义
class Template
{
#region TYPE_

    //无效数字
    public const byte INVALID_BYTE =	0xFF;								//无效数值
    public const ushort INVALID_WORD =  0xFFFF;							//无效数值
    public const uint INVALID_DWORD	= 0xFFFFFFFF;							//无效数值

    /// <summary>
    /// Table and chair markers reuse the all-ones 16-bit value of INVALID_WORD.
    /// </summary>
    public const ushort INVALID_TABLE =	0xFFFF;							//错误桌子
    public const ushort INVALID_CHAIR =	0xFFFF;							//错误椅子

#endregion
}
