// Stand-in for the WeChat SDK's native plug-in (sign-in, pay, share). There is no WeChat here:
// Login answers as the native side does, through UnitySendMessage to the "AndroidBridge" object's
// WechatCallback with a fresh sign-in code; Pay always answers unpaid (WechatPayCallback "CANCEL"), unless a
// test sets PayAnswer itself; Share and SharePicture are printed.
using System;
using UnityEngine;

public static class Wechat
{
    /// <summary>What the pay stand-in answers: unpaid, unless a test's own call sets it.</summary>
    public static string PayAnswer = "CANCEL";
    /// <summary>The last thing handed to a share call, for a look from the player or a test.</summary>
    public static string LastShare;

    static void UnitySendMessage(string objectName, string method, string arg)
    {
        GameObject go = GameObject.Find(objectName);
        if (go == null) { Debug.LogWarning("[Wechat] no object " + objectName + " for " + method); return; }
        go.SendMessage(method, arg);
    }

    public static void Login()
    {
        string code = Guid.NewGuid().ToString("N");
        Debug.Log("[Wechat] login, code " + code);
        UnitySendMessage("AndroidBridge", "WechatCallback", "exec=login&code=" + code);
    }

    public static void Pay(string partnerid, string prepayid, string package, string noncestr, string timestamp, string sign)
    {
        Debug.Log("[Wechat] pay " + prepayid + ": " + PayAnswer);
        UnitySendMessage("AndroidBridge", "WechatPayCallback", PayAnswer);
    }

    static void Print(string what) { LastShare = what; Debug.Log("[Wechat] " + what); }
    public static void Share(string url, string title, string description, string roomID, bool timeline)
    {
        Print("share " + url + " | " + title + " | " + description + " | " + roomID);
    }
    public static void ShareInviteMa(string url, string title, string content, string roomID, string account, string inviteNumber)
    {
        Print("share invite " + url + " | " + title + " | " + content + " | " + account + " | " + inviteNumber);
    }
    public static void SharePicture(string file) { Print("share picture " + file); }
    public static void SharePicture1(int scene) { Print("share picture, scene " + scene); }
}
