// Stand-in for the UC game SDK's Android bridge: its init finishes at once (the SDK tells
// GlobalModule by a Unity message), nobody is signed in (empty session id) and payments never complete.
using UnityEngine;

public static class UCGameSdkAndroid
{
    public static void Init()
    {
        SdkCalls.Record("UCGameSdkAndroid.Init");
        GameObject.Find("GlobalModule").SendMessage("ucg_sdk_msg_init_fin", "{\"isSuccess\":\"1\"}");
    }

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
