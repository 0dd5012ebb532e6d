// Stand-in for the KaiYing SDK bridge: its login does nothing, so nobody signs in, and payments never complete.

public static class KaiYingConnect
{
    public static void KaiyingLogin() { SdkCalls.Record("KaiYingConnect.KaiyingLogin"); }

    public static void KaiyingLogOut() { SdkCalls.Record("KaiYingConnect.KaiyingLogOut"); }

    public static void KaiyingPay(string serverId, string roleId, string productId, string userId, string orderStr, string payUrl, int multiple)
    {
        SdkCalls.Record("KaiYingConnect.KaiyingPay", serverId, roleId, productId, userId, orderStr, payUrl, multiple);
    }
}
