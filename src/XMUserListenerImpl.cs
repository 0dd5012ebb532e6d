/// <summary>
/// Account callbacks: a login is verified through LJSDK.checkLogin; a failure or logout clears the
/// login and goes back to the platform login.
/// </summary>
public class XMUserListenerImpl : XMUserListener
{
    public void OnLoginSuccess(XMUser user, string customParams)
    {
        LJSDK.Instance.xMUser = user;
        LJSDK.Instance.checkLogin();
    }

    public void OnLoginFailed(string reason, string customParams)
    {
        LJSDK.Instance.isLogin = false;
        GlobalModule.Instance.mPlatDataManager.LoginTorreTor();
    }

    public void OnLogout(string customParams)
    {
        LJSDK.Instance.isLogin = false;
        GlobalModule.Instance.mPlatDataManager.LoginTorreTor();
    }
}
