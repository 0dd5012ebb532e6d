// Stand-in for the Baidu game SDK bridge: its init finishes at once (the bridge goes on to the
// game's start, GlobalModule.LoadErrCodeCor, as the other SDKs' init callbacks do), nobody is signed
// in and payments never complete.

public static class BdGameSdk
{
    /// <summary>
    /// Signed in to the SDK; false until a test sets it.
    /// </summary>
    public static bool isLogin;

    public static void BdInit()
    {
        SdkCalls.Record("BdGameSdk.BdInit");
        GlobalModule.Instance.LoadErrCodeCor();
    }

    public static void BdLogin() { SdkCalls.Record("BdGameSdk.BdLogin"); }

    public static void BdLogOut() { SdkCalls.Record("BdGameSdk.BdLogOut"); }

    public static string BdGetUserId()
    {
        return string.Empty;
    }

    public static void BdPay(int rmb, int rate, string productName, string orderId, string extInfo)
    {
        SdkCalls.Record("BdGameSdk.BdPay", rmb, rate, productName, orderId, extInfo);
    }
}
