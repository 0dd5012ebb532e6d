// Stand-in for the Google Play plug-ins: the OBB expansion-file downloader (GooglePlayDownloader),
// which reports that no expansion file is needed, and the billing bridge (GooglePlayBilling),
// whose purchases never complete, so nothing is paid.
using UnityEngine;

public static class GooglePlayDownloader
{
    public static void FetchOBB() { SdkCalls.Record("GooglePlayDownloader.FetchOBB"); }

    /// <summary>
    /// Storage is available: the app's data folder.
    /// </summary>
    public static string GetExpansionFilePath()
    {
        return Application.persistentDataPath;
    }

    /// <summary>
    /// The main OBB counts as present, so no download is needed.
    /// </summary>
    public static string GetMainOBBPath(string expansionFilePath)
    {
        return expansionFilePath;
    }
}

public class GooglePlayBilling
{
    public static readonly GooglePlayBilling Instance = new GooglePlayBilling();

    /// <summary>
    /// The server's payment-callback address, set from PLAT_INFO_REQ.
    /// </summary>
    public static string mPayUrl;

    /// <summary>
    /// Records the request; the purchase never completes (unpaid).
    /// </summary>
    public void Pay(string productId, string orderStr) { SdkCalls.Record("GooglePlayBilling.Pay", productId, orderStr); }
}
