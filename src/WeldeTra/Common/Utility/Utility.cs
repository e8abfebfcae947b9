/*
 * Static helpers for server strings in code page 936, IP text, host names and delayed callbacks.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

/// <summary>
/// 通用工具: 平台字符串编码(服务器用 GB2312), IP 转换, 等待回调
/// </summary>
public class Utility
{
    static Encoding GBK { get { return Encoding.GetEncoding(936); } }

    /// <summary>服务器发来的 GB2312 字节转为字符串, 截到第一个 0</summary>
    public static string GetPlatfromEncodingString(byte[] data)
    {
        if (data == null)
            return string.Empty;
        // The text ends at the first zero, so bytes 41 42 00 43 give "AB"; with no zero the whole
        // array is decoded.
        int length = Array.IndexOf(data, (byte)0);
        if (length < 0)
            length = data.Length;
        return GBK.GetString(data, 0, length);
    }

    /// <summary>字符串转为服务器的 GB2312 字节</summary>
    public static byte[] UTF8ToGBKBytes(string text)
    {
        return GBK.GetBytes(text ?? string.Empty);
    }

    /// <summary>服务器的 dwServerAddr (网络字节序) 转为点分 IP</summary>
    public static string Int2IP(int addr)
    {
        return (addr & 0xFF) + "." + ((addr >> 8) & 0xFF) + "." + ((addr >> 16) & 0xFF) + "." + ((addr >> 24) & 0xFF);
    }

    /// <summary>按站点号拼出游戏服务器域名</summary>
    public static string GetGameServerHost(int stationID)
    {
        return Define.GAME_SERVER_HOST + stationID + Define.GAME_SERVER_HOST_TOOL;
    }

    public static string UrlEncode(string text)
    {
        return System.Net.WebUtility.UrlEncode(text);
    }

    /// <summary>等待 seconds 秒后回调</summary>
    public static IEnumerator Wait(float seconds, Action callback)
    {
        // WaitForSeconds counts scaled time, so a Time.timeScale of 0 holds the callback back.
        yield return new WaitForSeconds(seconds);
        if (callback != null)
            callback();
    }
}
