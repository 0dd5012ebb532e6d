/*
 * Receives SDK events from the Java side as one JSON string and routes each event to a handler by
 * its callbackType. OnXMGameSdkCallback parses the envelope, takes its data object and dispatches
 * on the type. Payment results go to PayCallbackImpl, exit events to ExitCallbackImpl, and account
 * events to XMUserListenerImpl. A login success also stores a new XMUser on the XMGameProxy
 * singleton.
 */
using UnityEngine;
using LitJson;

/// <summary>    
/// 接收java层事件消息
/// </summary>
public class XMCallbackMessage : MonoBehaviour
{
    /// <summary>
    /// The listener is registered only on PlatEnumTorreTor. On other platforms this component sets
    /// up no account callbacks.
    /// </summary>
    void Start()
    {
        if (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatEnumTorreTor)
        {
        Singleton<XMGameProxy>.Instance.SetUserListener();
        }
    }

    /// <summary>
    /// 接收来自java的回调消息
    /// </summary>
    /// <param name="jsonstr"></param>
    public void OnXMGameSdkCallback(string jsonstr)
    {
        /*
            1. 充值成功
            2. 充值失败
            3. 游戏退出
            4. 游戏退出回调（sdk不带退出时）
            5. 登录成功
            6. 登录失败
            7. 退出账户
        */
        log("CallbackMessage - OnXMGameSdkCallback message: jsonstr=" + jsonstr);

        // json转换为字典
        JsonData json = JsonMapper.ToObject(jsonstr);
        // LitJson throws on a missing key or a non-string cast, so an envelope without a string
        // callbackType stops here and nothing is dispatched.
        string callbackType = (string)json["callbackType"];
        // data is read before the switch, so even the two exit events, whose handlers ignore it,
        // need a data key in the envelope.
        JsonData data = json["data"];

        log("callbackType=" + callbackType);

        // The case labels are the same strings as the CALLBACKTYPE constants in XMConstants, and
        // both must change together. An unknown type is only logged.
        switch (callbackType) {
            case "OnPaySuccess": OnPaySuccess(data); break;
            case "OnPayFail": OnPayFail(data); break;
            case "OnExit": OnGameExit(); break;
            case "OnNo3rdExiterProvide": OnNo3rd(); break;
            case "OnLoginSuccess": OnLoginSuccess(data); break;
            case "OnLoginFailed": OnLoginFailed(data); break;
            case "OnLogout": OnLogout(data); break;
            default: log("c"); break;
        }
    }


    //充值成功回调
    private void OnPaySuccess(JsonData data) {
        log(string.Format("XMCallbackMessage - OnPaySuccess: data={0}", data));
        Singleton<PayCallbackImpl>.Instance.OnPaySuccess((string)data["successInfo"]);
        //"{"callbackType":"OnPaySuccess","data":{"successInfo":"ok,充值成功"}}"
    }

    //充值失败回调
    private void OnPayFail(JsonData data) {
        log(string.Format("XMCallbackMessage - OnPayFail: data={0}", data));
        Singleton<PayCallbackImpl>.Instance.OnPayFail((string)data["failInfo"]);
        //"{"callbackType":"OnPayFail","data":{"failInfo":"ok,充值失败"}}"
    }

    private void OnGameExit()
    {
        log(string.Format("XMCallbackMessage - OnGameExit"));
        Singleton<ExitCallbackImpl>.Instance.OnGameExit();
    }
    private void OnNo3rd()
    {
        log(string.Format("XMCallbackMessage - OnNo3rd"));
        Singleton<ExitCallbackImpl>.Instance.OnNo3rd();
    }



    //登录成功回调
    private void OnLoginSuccess(JsonData data) {
        log(string.Format("XMCallbackMessage - OnLoginSuccess: data={0}", data));
               
        // data must hold userId, channelId, token, channelUserId, productCode and param as
        // strings. The user is stored on XMGameProxy before the listener is called, so a listener
        // that reads XMGameProxy.xMUser already sees the new user.
        XMUser user = new XMUser();
        user.UserId = (string)data["userId"];
        user.ChannelId = (string)data["channelId"];
        user.Token = (string)data["token"];
        user.ChannelUserId =  (string)data["channelUserId"];
        user.ProductCode =  (string)data["productCode"];
        Singleton<XMGameProxy>.Instance.xMUser = user;
        Singleton<XMUserListenerImpl>.Instance.OnLoginSuccess(user, (string)data["param"]);
    }

    /// <summary>
    /// 登录失败回调
    /// </summary>
    /// <param name="data"></param>
    private void OnLoginFailed(JsonData data) {
        log(string.Format("XMCallbackMessage - OnLoginFailed: data={0}", data));
        // reason and param must both be strings. As the sample below shows, param can itself be
        // JSON text, and it is passed on without being parsed.
        Singleton<XMUserListenerImpl>.Instance.OnLoginFailed((string)data["reason"], (string)data["param"]);
        //"{"callbackType":"OnLoginFailed","data":{"reason":"用户取消登录","param":"{"userObj":"ManagerObj","isInit":false,"func":"LoginSuccess"}"}}"
    }

    /// <summary>
    /// 登出回调
    /// </summary>
    /// <param name="data"></param>
    private void OnLogout(JsonData data) {
        log(string.Format("XMCallbackMessage - OnLogout: data={0}", data));
        Singleton<XMUserListenerImpl>.Instance.OnLogout((string)data["param"]);
        //"{"callbackType":"OnLogout","data":{"param":"{"userObj":"ManagerObj","isInit":false,"func":"onLogout"}"}}"
    }

    /// <summary>
    /// Every message from this component gets the same prefix, so its log lines can be found
    /// together.
    /// </summary>
    private static void log(string msg) {
        Debuger.Log("ljSdk " + msg);
    }
}
