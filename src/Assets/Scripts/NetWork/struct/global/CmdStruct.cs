using System;
using System.Linq;
using ELTEVIK.NET;

/// <summary>
/// 填充结构体
/// </summary>
class CmdStruct
{
    public CmdStruct()
    {

    }

    /// <summary>
    /// 长度不足补位
    /// </summary>
    /// <param name="data"></param>
    /// <param name="size"></param>
    public static byte[] PolishingStruct(byte[] data, int size)
    {
        // Null data throws here. Data already at least size long is returned as the same array.
        // Otherwise Memory.Polishing is asked for size - data.Length extra bytes, e.g. 1018 for a
        // 10-byte packet against 1028.
        if(data.Length < size)
        {
            data = Memory.Polishing(data, size - data.Length).ToArray();
        }

        return data;
    }
}
