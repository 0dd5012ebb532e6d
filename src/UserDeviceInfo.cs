using System;
using System.Runtime.InteropServices;

/// <summary>
/// What the client reports about its device (USER_DEVICE_INFO, the bug report). DeviceId is stable
/// for the machine: the server compares it with the one it stored, and a quick registration uses it
/// as the account name. Headless there is no graphics device.
/// </summary>
public static class UserDeviceInfo
{
    public static readonly string DeviceId = Md5.GetMd5Str(Environment.MachineName);
    public static readonly string deviceModel = RuntimeInformation.OSArchitecture.ToString();
    public static readonly string operatingSystem = RuntimeInformation.OSDescription;
    public static readonly string graphicsDeviceName = "Null Device";
}
