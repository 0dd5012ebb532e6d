// Stand-in for the XiaoMi (XM) SDK listener glue that XMCallbackMessage hands the SDK's callbacks
// to (XMUserListenerImpl, PayCallbackImpl, ExitCallbackImpl). Each one joins the same src flow
// that LJSDK's own callbacks drive for the same platform (PlatEnumTorreTor).
using UnityEngine;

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

/// <summary>
/// Payment callbacks: only logged; the gold arrives from the game server.
/// </summary>
public class PayCallbackImpl
{
    public void OnPaySuccess(string successInfo)
    {
        Debug.Log("PayCallbackImpl OnPaySuccess " + successInfo);
    }

    public void OnPayFail(string failInfo)
    {
        Debug.Log("PayCallbackImpl OnPayFail " + failInfo);
    }
}

/// <summary>
/// Exit callbacks: the SDK's exit quits; with no SDK exit dialog the game shows its own.
/// </summary>
public class ExitCallbackImpl : ExitCallback
{
    public void OnGameExit()
    {
        LJSDK.Instance.releaseResource();
        Application.Quit();
    }

    public void OnNo3rd()
    {
        LJSDK.Instance.releaseResource();
        GlobalModule.Instance.ShowQuit();
    }
}
