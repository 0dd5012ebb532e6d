// Stand-in for the PubGame SDK bridge: nobody is signed in and purchases never complete.

public class PubGameBridge
{
    public static readonly PubGameBridge Instance = new PubGameBridge();

    /// <summary>
    /// Signed in to the SDK and its user id; unset until a test sets them.
    /// </summary>
    public bool isLogin;
    public string userId;

    public void Login() { SdkCalls.Record("PubGameBridge.Login"); }

    public void Logout() { SdkCalls.Record("PubGameBridge.Logout"); }

    public void CreateRole(string serverId) { SdkCalls.Record("PubGameBridge.CreateRole", serverId); }

    public void Purchase(string serverId) { SdkCalls.Record("PubGameBridge.Purchase", serverId); }
}
