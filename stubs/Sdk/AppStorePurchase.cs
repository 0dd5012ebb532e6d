// Stand-in for the Apple App Store in-app-purchase bridge: purchases never complete, so nothing is paid.

public class AppStorePurchase
{
    public static readonly AppStorePurchase Instance = new AppStorePurchase();

    /// <summary>
    /// The server's payment-callback address, set from PLAT_INFO_REQ.
    /// </summary>
    public string payCallURL;

    public void Init() { SdkCalls.Record("AppStorePurchase.Init"); }

    /// <summary>
    /// Records the request; the purchase never completes (unpaid).
    /// </summary>
    public void Purchase(string productId, string orderStr) { SdkCalls.Record("AppStorePurchase.Purchase", productId, orderStr); }
}
