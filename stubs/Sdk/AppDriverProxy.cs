// Stand-in for the AppDriver offer-wall ad SDK: records each call and shows no ad.

public static class AppDriverProxy
{
    public static void setVerboseMode(bool verbose) { SdkCalls.Record("AppDriverProxy.setVerboseMode", verbose); }

    public static void requestAppDriver(string appId, string appKey) { SdkCalls.Record("AppDriverProxy.requestAppDriver", appId, appKey); }

    public static void actionComplete(string action) { SdkCalls.Record("AppDriverProxy.actionComplete", action); }

    public static void childActionComplete(string action) { SdkCalls.Record("AppDriverProxy.childActionComplete", action); }

    public static void targetComplete(string action) { SdkCalls.Record("AppDriverProxy.targetComplete", action); }

    public static void startSession() { SdkCalls.Record("AppDriverProxy.startSession"); }

    public static void stopSession() { SdkCalls.Record("AppDriverProxy.stopSession"); }
}
