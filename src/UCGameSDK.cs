/*
 * Holds shared settings for the UC SDK and two entry points into it. UCConfig keeps mutable static
 * settings and runtime flags that any caller can read or change. UCGameSDKIOS calls native
 * functions linked into the iOS binary, and every public method except GetSid first checks isIOS,
 * so on other platforms they do nothing. Its init pushes the private static fields through the
 * setters before it calls U3dInit. UCGameSdk passes each call straight to UCGameSdkAndroid and
 * does no platform checks.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using LitJson;

/// <summary>
/// All members are public static fields with no locking; inited, initRetryTimes and logined hold
/// runtime state, and the rest are settings.
/// </summary>
public static class UCConfig
{
    public static int serverid = 0;
    /// <summary>
    /// 开启debug模式
    /// </summary>
    public static bool debugMode = false;
    /// <summary>
    /// 隐藏充值记录入口
    /// </summary>
    public static bool enablePayHistory = false;
    /// <summary>
    /// 退出登录开关
    /// </summary>
    public static bool enableLogout = false;               
     /// <summary>
    /// 初始化完成标记
    /// </summary>
    public static bool inited = false;
    /// <summary>
    /// 初始化重试计数
    /// </summary>
    public static int initRetryTimes = 0;
     /// <summary>
    /// 登录状态
    /// </summary>
    public static bool logined = false;

    /// <summary>
    /// 合作商ID
    /// </summary>
    public static int cpid = 0;
    /// <summary>
    /// 游戏ID
    /// </summary>
    public static int gameid = 0;
    /// <summary>
    /// 服务器名称
    /// </summary>
    public static string servername = "新的开始";
    /// <summary>
    /// 日志等级
    /// </summary>
    public static int logLevel = 2;
    /// <summary>
    /// 横竖屏开关
    /// </summary>
    public static int orientation = 1;
    /// <summary>
    /// 是否弹出登录注册框开关
    /// </summary>
    public static int loginUISwitch = 1;

    /// <summary>
    /// 支付回调地址，服务端提供的回调地址
    /// </summary>
    public static string notifyUrl = "http://203.0.113.10/platUc/PayCallbackServer.php";
}

/// <summary>
/// The settings init sends come from this class's private fields, not from UCConfig.
/// </summary>
public static class UCGameSDKIOS
{
    /// <summary>
    /// These four flags start false; the first three go out in init, and isHidePayHistoryEntrance
    /// only goes out in userCenter.
    /// </summary>
    private static bool isAllowGameUserLogin = false;
    private static bool isDebug = false;
    private static bool isAllowchangeAccount = false;
    private static bool isHidePayHistoryEntrance = false;
  

    /// <summary>
    /// "__Internal" binds these functions to code linked into the iOS player itself, so they cannot
    /// be resolved on other platforms; that is why the public methods check isIOS first.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void U3dSetGameId(int gameId);

    [DllImport("__Internal")]
    private static extern void U3dSetCpId(int cpId);

    [DllImport("__Internal")]
    private static extern void U3dSetGameName(string gameName);

    [DllImport("__Internal")]
    private static extern void U3dSetServerId(int serverId);

    [DllImport("__Internal")]
    private static extern string U3dGetChannelId();

    [DllImport("__Internal")]
    private static extern void U3dSetAllowGameUserLogin(bool allowGameUserLogin);

    [DllImport("__Internal")]
    private static extern void U3dSetGameUserName(string gameUserName);

    [DllImport("__Internal")]
    private static extern void U3dSetIsDebug(bool isDebug);

    [DllImport("__Internal")]
    private static extern void U3dSetLogLevel(UCLogLevel logLevel);

    [DllImport("__Internal")]
    private static extern void U3dSetAllowChangeAccount(bool allowChangeAccount);

    [DllImport("__Internal")]
    private static extern void U3dSetIsHidePayHistoryEntrance(bool isHidePayHistoryEntrance);

    [DllImport("__Internal")]
    private static extern void U3dSetOrientation(UCOrientation orientation);

    [DllImport("__Internal")]
    private static extern void U3dSetIsShowFloatButton(bool isShowFloatButton);

    [DllImport("__Internal")]
    private static extern void U3dSetFloatButtonPosition(int x, int y);

    [DllImport("__Internal")]
    private static extern void U3dInit();

    [DllImport("__Internal")]
    private static extern void U3dLogin();

    [DllImport("__Internal")]
    private static extern void U3dPayWithPaymentInfo(string payData);

    [DllImport("__Internal")]
    private static extern void U3dUserCenter();

    [DllImport("__Internal")]
    private static extern void U3dSubmitGameExtendData(string gameExtendData);

    [DllImport("__Internal")]
    private static extern void U3dGetFriends(int pageIndex, int pageSize, int type);

    [DllImport("__Internal")]
    private static extern void U3dGameAccountLoginFinish(string loginResult);

    [DllImport("__Internal")]
    private static extern string U3dGameGetSessionId();

    private static int gameId = 0; // gameid which assigned by UC(get from UC Open Platform once created game), int
    private static int cpId = 0; // cpId which assigned by UC(get from UC Open Platform once created game), int
    private static string gameName = "UCTestGame"; // game name, string
    private static int serverId = 3540; // game server ID, int
    private static string gameUserName = "Game Account"; // game user name, string
    private static UCLogLevel logLevel = UCLogLevel.UCLOG_LEVEL_DEBUG; // UCLogLevel.UCLOG_LEVEL_DEBUG/UCLogLevel.UCLOG_LEVEL_INFO/UCLogLevel.UCLOG_LEVEL_WARN/UCLogLevel.UCLOG_LEVEL_ERROR
    private static UCOrientation orientation = UCOrientation.UC_LANDSCAPE; // UCOrientation.UC_ORIENTATION_LANDSCAPE/UCOrientation.UC_ORIENTATION_PORTRAIT
    private static bool isShowFloatButton = true; // whether float button will be shown
    private static int floatButtonX = 100; // float button x position, int
    private static int floatButtonY = 50; // float button y position, int

    private static string roleId = "100"; // Game role id, string
    private static string roleName = "UCTestRoleName"; // Game role name, string
    private static string grade = "10"; // Game user level of role, string
    private static int payAmount = 50; // amount to pay, int
    private static bool isAllowContinuousPay = true; // whether to allow user pay continuous, bool

    private static string customInfo = string.Empty; // custom info

    /// <summary>
    /// getFriends always asks for page 1 with 10 entries and type 1, because it takes no arguments.
    /// </summary>
    private static int pageIndex = 1; // page index, int
    private static int pageSize = 10; // page size, int
    private static int type = 1; // type of return'data, 1 is platform version only, 2 is channel version only, string

    /// <summary>
    /// Returns string.Empty whenever the player is not iOS.
    /// </summary>
    public static string getChannelId()
    {
        string channelId = string.Empty;

        if (isIOS()) 
            channelId = U3dGetChannelId();
        
        return channelId;
    }

    /// <summary>
    /// set sessionID to notify Server
    /// </summary>
    /// <returns></returns>
    public static string GetSid()
    {
        return U3dGameGetSessionId();
    }

    /// <summary>
    /// The setters run first and U3dInit runs last, so every value is handed to the native side
    /// before initialization is requested.
    /// </summary>
    public static void init()
    {
        if (isIOS())
        {       
            U3dSetGameId(gameId);
            U3dSetCpId(cpId);
            U3dSetServerId(serverId);
            U3dSetGameName(gameName);
            U3dSetAllowGameUserLogin(isAllowGameUserLogin);
            U3dSetGameUserName(gameUserName);
            U3dSetIsDebug(isDebug);
            U3dSetLogLevel(logLevel);
            U3dSetAllowChangeAccount(isAllowchangeAccount);
            U3dSetOrientation(orientation);
            U3dSetIsShowFloatButton(isShowFloatButton);
            U3dSetFloatButtonPosition(floatButtonX, floatButtonY);

            U3dInit();
        }
    }

    public static void login()
    {
        if (isIOS())
        {
            U3dLogin();
        }
    }

    //Set PayData
    public static void pay(bool allowContinuousPay, float amount, int serverId, string roleId, string roleName, string grade, string customInfo, string notifyUrl)
    {
        if (isIOS())
        {
            JsonData payData = new JsonData();

            // bool.ToString writes "True" or "False", so this field is sent as a string, not a
            // JSON boolean.
            payData["allowContinuousPay"] = allowContinuousPay.ToString();
            payData["roleId"] = roleId;
            payData["roleName"] = roleName;
            payData["grade"] = grade;
            // The cast is needed because LitJson's JsonData converts implicitly from double but
            // not from float; for example, 6f is stored as the number 6.
            payData["payAmount"] = (double)amount;
            payData["customInfo"] = customInfo;

            string  payDataXml = payData.ToJson();
            Debuger.Log("payData = " + payDataXml);

            U3dPayWithPaymentInfo(payDataXml);
        }
    }

    public static void userCenter()
    {
        if (isIOS())
        {
            // The flag is applied again on every call, just before the user center opens.
            U3dSetIsHidePayHistoryEntrance(isHidePayHistoryEntrance);

            U3dUserCenter();
        }
    }

    /// <summary>
    /// Wraps the two arguments as {"type":…,"data":…}; data is stored as a string, so JSON text
    /// passed in arrives escaped inside that string.
    /// </summary>
    public static void submitGameExtendData(string type, string data)
    {
        if (isIOS())
        {
            JsonData gameExtendData = new JsonData();

            gameExtendData["type"] = type;
            gameExtendData["data"] = data;

            string gameExtendDataXml = gameExtendData.ToJson();

            U3dSubmitGameExtendData(gameExtendDataXml);
        }
    }


    public static void getFriends()
    {
        if (isIOS())
        {
            U3dGetFriends(pageIndex, pageSize, type);
        }
    }

    /// <summary>
    /// loginResult is passed through unchanged; UCMsgObjHandle builds it from UCResult.ToJson.
    /// </summary>
    public static void gameAccountLoginFinish(string loginResult)
    {
        if (isIOS())
        {
            U3dGameAccountLoginFinish(loginResult);
        }
    }


    #region platform determination

    private static bool isIOS()
    {
        // True only in the iOS player; in the editor on macOS this is false, so every guarded call
        // does nothing.
        return Application.platform == RuntimePlatform.IPhonePlayer ? true : false;
    }

    #endregion
}


/// <summary>
/// Each method forwards to UCGameSdkAndroid with its arguments unchanged, except Login, which
/// supplies fixed values.
/// </summary>
public class UCGameSdk
{
    public static void Init()
    {
        Debuger.Log("UcGameSdk Init call Start ");
        UCGameSdkAndroid.Init();
        Debuger.Log("UcGameSdk Init call end");
    }


    /// <summary>
    /// Check login
    /// </summary>
    public static bool IsLogin()
    {
        // A login is judged only by a non-empty session id; null or "" returns false.
        string sid = GetSid();
        if (!string.IsNullOrEmpty(sid))
        {
            Debuger.Log("UC login");
            return true;
        }
        return false;
    }

    public static void Login()
    {
        // The Android login always disallows game-account login and sends an empty user name.
        bool allowUserLogin = false; 
        string gameUserName = string.Empty;
        UCGameSdkAndroid.login(allowUserLogin,gameUserName);
    }

  /// <summary>
  /// Get SID
  /// </summary>
  /// <returns></returns>
    public static string GetSid()
    {
        string sid = string.Empty;
        sid = UCGameSdkAndroid.getSid();
        return sid;
    }

    public static void Pay(bool allowContinuousPay, float amount, int serverId, string roleId, string roleName, string grade, string customInfo, string notifyUrl)
    {
            UCGameSdkAndroid.pay(allowContinuousPay, amount, serverId, roleId, roleName, grade, customInfo, notifyUrl);
    }

    public static void SubmitGameExtendData(string type, string data)
    {
            UCGameSdkAndroid.submitExtendData(type, data);
    }

    public static void ExitSDK()
    {
            UCGameSdkAndroid.exitSDK();
    }
}
