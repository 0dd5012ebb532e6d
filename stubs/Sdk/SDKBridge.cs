// Stand-in for the generic platform SDK bridge (the Oppo platform): its init finishes at once (the
// bridge goes on to the game's start, GlobalModule.LoadErrCodeCor, as the other SDKs' init callbacks
// do), nobody is signed in and payments never complete.

public class SDKBridge
{
    public static readonly SDKBridge Instance = new SDKBridge();

    /// <summary>
    /// Signed in to the SDK and its user id; unset until a test sets them.
    /// </summary>
    public bool isLogin;
    public string userId;

    public void InitSdk(string param)
    {
        SdkCalls.Record("SDKBridge.InitSdk", param);
        GlobalModule.Instance.LoadErrCodeCor();
    }

    public void LoginSdk(string param) { SdkCalls.Record("SDKBridge.LoginSdk", param); }

    public void PaySdk(int rmb, string productName, string serverId, string orderStr, string callbackUrl)
    {
        SdkCalls.Record("SDKBridge.PaySdk", rmb, productName, serverId, orderStr, callbackUrl);
    }
}
