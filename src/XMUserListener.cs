/// <summary>
/// Callbacks for login success, login failure and logout, each with a customParams string.
/// </summary>
public interface XMUserListener
{
    void OnLoginSuccess(XMUser user, string customParams);

    void OnLoginFailed(string reason, string customParams);

    void OnLogout(string customParams);
}
