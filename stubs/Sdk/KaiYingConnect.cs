// Stand-in for the KaiYing SDK bridge: payments never complete.

public static class KaiYingConnect
{
    public static void KaiyingLogOut() { SdkCalls.Record("KaiYingConnect.KaiyingLogOut"); }

    public static void KaiyingPay(string serverId, string roleId, string productId, string userId, string orderStr, string payUrl, int multiple)
    {
        SdkCalls.Record("KaiYingConnect.KaiyingPay", serverId, roleId, productId, userId, orderStr, payUrl, multiple);
    }
}
