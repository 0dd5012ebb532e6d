// Stand-in for the AppsFlyer attribution SDK: records each call and sends nothing.

public static class AppsFlyer
{
    public static void trackAppLaunch() { SdkCalls.Record("AppsFlyer.trackAppLaunch"); }

    public static void setAppID(string appId) { SdkCalls.Record("AppsFlyer.setAppID", appId); }

    public static void setAppsFlyerKey(string key) { SdkCalls.Record("AppsFlyer.setAppsFlyerKey", key); }

    public static void setCurrencyCode(string currencyCode) { SdkCalls.Record("AppsFlyer.setCurrencyCode", currencyCode); }

    /// <summary>
    /// AppsFlyer sends this event to its servers; here trackEvent("buy", "1") only records
    /// "AppsFlyer.trackEvent(buy,1)".
    /// </summary>
    public static void trackEvent(string eventName, string eventValue) { SdkCalls.Record("AppsFlyer.trackEvent", eventName, eventValue); }
}
