// Stand-in for the 91 (NdCom) SDK bridge: its init finishes at once (the bridge goes on to the
// game's start, GlobalModule.LoadErrCodeCor, as the other SDKs' init callbacks do), nobody is signed
// in and payments never complete.

public static class SdkConector
{
    public static void NdInit()
    {
        SdkCalls.Record("SdkConector.NdInit");
        GlobalModule.Instance.LoadErrCodeCor();
    }

    public static void NdLogin() { SdkCalls.Record("SdkConector.NdLogin"); }

    public static void NdPause() { SdkCalls.Record("SdkConector.NdPause"); }

    public static void NdExit() { SdkCalls.Record("SdkConector.NdExit"); }

    public static bool IsLogined()
    {
        return false;
    }

    public static string loginUin()
    {
        return string.Empty;
    }

    public static void NdUniPayAsyn(string orderStr, string productId, string productName, int price, int count, string description)
    {
        SdkCalls.Record("SdkConector.NdUniPayAsyn", orderStr, productId, productName, price, count, description);
    }
}
