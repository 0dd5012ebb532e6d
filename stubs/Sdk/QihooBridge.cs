// Stand-in for the Qihoo 360 SDK bridge: nobody is signed in; role and level reports are recorded.

public static class QihooBridge
{
    /// <summary>
    /// Signed in to the SDK and its user id; unset until a test sets them.
    /// </summary>
    public static bool isLogin;
    public static string userid;

    public static void Init() { SdkCalls.Record("QihooBridge.Init"); }

    public static void Login() { SdkCalls.Record("QihooBridge.Login"); }

    public static void Logout() { SdkCalls.Record("QihooBridge.Logout"); }

    public static void Quit() { SdkCalls.Record("QihooBridge.Quit"); }

    public static void PlayerInfo(string roleId, int a, int b, string channel, string level, string serverName, string extra)
    {
        SdkCalls.Record("QihooBridge.PlayerInfo", roleId, a, b, channel, level, serverName, extra);
    }

    public static void SetRole(string roleName) { SdkCalls.Record("QihooBridge.SetRole", roleName); }

    public static void UploadScore(int score) { SdkCalls.Record("QihooBridge.UploadScore", score); }

    public static void FinishLevel(string level) { SdkCalls.Record("QihooBridge.FinishLevel", level); }

    public static void FailLevel(string level) { SdkCalls.Record("QihooBridge.FailLevel", level); }
}
