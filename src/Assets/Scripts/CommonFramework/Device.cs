/*
 * Static helpers that read the device model and unique identifier from Unity's SystemInfo; Run
 * writes both to the Unity log.
 */
using UnityEngine;

/// <summary>
/// 设备信息
/// </summary>
public class Device
{
    public static void Run()
    {
        Debug.Log("Device : " + GetDeviceModel() + " " + GetDeviceUniqueIdentifier());
    }

    public static string GetDeviceUniqueIdentifier()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public static string GetDeviceModel()
    {
        return SystemInfo.deviceModel;
    }
}
