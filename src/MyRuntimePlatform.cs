/// <summary>
/// The build's device and store, sent with login and read from the config. The regional Android
/// builds lie between JapanRuntimePlatformAndroid and TaiwanRuntimePlatformCenter, and
/// PlatVersionCodeForRuntime tests that range, so a new regional build goes inside it.
/// </summary>
public enum MyRuntimePlatform
{
    RuntimePlatformBase = 0,
    RuntimePlatformIos = 1,
    RuntimePlatformAndroid = 2,

    JapanRuntimePlatformAndroid = 3,
    RuntimePlatformAndroidYzzg = 4,
    RuntimePlatformAndroidZgxc = 5,
    RuntimePlatformAndroidZgxcTgjq = 6,
    RuntimePlatformAndroidZgfy = 7,
    RuntimePlatformAndroidPrivezo = 8,
    TaiwanRuntimePlatformCenter = 9,
}
