/// <summary>    
/// xm skd给java和c#提供的常量池
/// </summary>
public class XMConstants {

    #region LOGLEVEL

    /// <summary>
    /// The levels are numbered from the most severe, 0 for errors, to the most verbose, 2 for
    /// debug.
    /// </summary>
    public const int LOGLEVEL_ERROR = 0;

    public const int LOGLEVEL_WARN = 1;

    public const int LOGLEVEL_DEBUG = 2;

    #endregion

    #region ORIENTATION

    public const int ORIENTATION_PORTRAIT = 0;

    public const int ORIENTATION_LANDSCAPE = 1;

    #endregion

    #region CALLBACKTYPE

    /// <summary>
    /// These strings must match the callbackType values that XMCallbackMessage switches on. That
    /// switch uses its own literals, so a change here must be made there too.
    /// </summary>
    public const string CALLBACKTYPE_OnPaySuccess = "OnPaySuccess";

    public const string CALLBACKTYPE_OnPayFail = "OnPayFail";

    /// <summary>
    /// The wire value for game exit is OnExit, not OnGameExit.
    /// </summary>
    public const string CALLBACKTYPE_OnGameExit = "OnExit";

    public const string CALLBACKTYPE_OnNo3rd = "OnNo3rdExiterProvide";

    public const string CALLBACKTYPE_OnLoginSuccess = "OnLoginSuccess";

    public const string CALLBACKTYPE_OnLoginFailed = "OnLoginFailed";

    public const string CALLBACKTYPE_OnLogout = "OnLogout";

    #endregion
}
