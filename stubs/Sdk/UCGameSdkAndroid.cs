// Stand-in for the UC game SDK's Android bridge: nobody is signed in (empty session id) and
// payments never complete.

public static class UCGameSdkAndroid
{
    public static void Init() { SdkCalls.Record("UCGameSdkAndroid.Init"); }

    public static void login(bool allowUserLogin, string gameUserName) { SdkCalls.Record("UCGameSdkAndroid.login", allowUserLogin, gameUserName); }

    public static string getSid()
    {
        return string.Empty;
    }

    public static void pay(bool allowContinuousPay, float amount, int serverId, string roleId, string roleName, string grade, string customInfo, string notifyUrl)
    {
        SdkCalls.Record("UCGameSdkAndroid.pay", allowContinuousPay, amount, serverId, roleId, roleName, grade, customInfo, notifyUrl);
    }

    public static void submitExtendData(string type, string data) { SdkCalls.Record("UCGameSdkAndroid.submitExtendData", type, data); }

    public static void exitSDK() { SdkCalls.Record("UCGameSdkAndroid.exitSDK"); }
}
