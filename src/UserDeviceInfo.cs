using UnityEngine;

/// <summary>
/// What the client reports about its device (USER_DEVICE_INFO, the bug report). DeviceId is stable
/// for the machine: the server compares it with the one it stored, and a quick registration uses it
/// as the account name.
/// </summary>
public static class UserDeviceInfo
{
    public static readonly string DeviceId = SystemInfo.deviceUniqueIdentifier;
    public static readonly string deviceModel = SystemInfo.deviceModel;
    public static readonly string operatingSystem = SystemInfo.operatingSystem;
    public static readonly string graphicsDeviceName = SystemInfo.graphicsDeviceName;
}
