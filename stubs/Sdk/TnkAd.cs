// Stand-in for the Tnk Factory ad SDK (TnkAd.Plugin, TnkAction): records each call and shows no ad.

/// <summary>
/// Action names reported to Tnk; GlobalModule names it unqualified, LoginManager as TnkAd.TnkAction.
/// </summary>
public class TnkAction
{
    public const string login = "login";
    public const string quit = "quit";
}

namespace TnkAd
{
    public class TnkAction : global::TnkAction
    {
    }

    public class Plugin
    {
        public static readonly Plugin Instance = new Plugin();

        public void applicationStarted() { SdkCalls.Record("TnkAd.Plugin.applicationStarted"); }

        public void actionCompleted(string actionName) { SdkCalls.Record("TnkAd.Plugin.actionCompleted", actionName); }
    }
}
