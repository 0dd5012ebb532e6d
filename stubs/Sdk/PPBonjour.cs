// Stand-in for the PP Assistant iOS SDK bridge: nobody is signed in and payments never complete.

public static class PPBonjour
{
    public static void initSDK(int appId, string appKey, bool log, int rechargeAmount, bool f4, bool f5, bool f6,
        string closeRechargeMessage, bool f8, bool f9, bool f10, bool f11, string callbackObjectName)
    {
        SdkCalls.Record("PPBonjour.initSDK", appId, appKey, callbackObjectName);
    }

    /// <summary>
    /// 1 means signed in; the stand-in answers 0.
    /// </summary>
    public static int PPLoginState()
    {
        return 0;
    }

    public static void showLoginView() { SdkCalls.Record("PPBonjour.showLoginView"); }

    public static void showCenterView() { SdkCalls.Record("PPBonjour.showCenterView"); }

    public static void PPlogout() { SdkCalls.Record("PPBonjour.PPlogout"); }

    public static void exchangeGoods(int price, string billNo, string billTitle, string roleId, int zoneId)
    {
        SdkCalls.Record("PPBonjour.exchangeGoods", price, billNo, billTitle, roleId, zoneId);
    }
}
