// Stand-in for the OneSDK (channel aggregator) bridge: nobody is signed in, the manifest names no
// channel, and payments never complete.

public class OneSdkBridge
{
    public static readonly OneSdkBridge Instance = new OneSdkBridge();

    /// <summary>
    /// Signed in to the SDK; false until a test sets it (with user).
    /// </summary>
    public bool isLogin;

    /// <summary>
    /// The signed-in channel user.
    /// </summary>
    public SdkUser user = new SdkUser();

    public class SdkUser
    {
        public string channelUserId = string.Empty;

        public string getChannelUserId()
        {
            return channelUserId;
        }
    }

    public void Init() { SdkCalls.Record("OneSdkBridge.Init"); }

    public void Login() { SdkCalls.Record("OneSdkBridge.Login"); }

    public void Logout() { SdkCalls.Record("OneSdkBridge.Logout"); }

    public void Exit() { SdkCalls.Record("OneSdkBridge.Exit"); }

    /// <summary>
    /// No manifest: every key is missing.
    /// </summary>
    public string getManifestData(string key)
    {
        return null;
    }

    public void Pay(int amount, string itemName, int count, string callbackInfo, string callbackUrl)
    {
        SdkCalls.Record("OneSdkBridge.Pay", amount, itemName, count, callbackInfo, callbackUrl);
    }

    public void SetRoleData(string roleId, string roleName, string roleLevel, string zoneId, string zoneName)
    {
        SdkCalls.Record("OneSdkBridge.SetRoleData", roleId, roleName, roleLevel, zoneId, zoneName);
    }
}
