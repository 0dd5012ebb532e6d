using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// 联九SDK Unity3D 接口
/// 1. 登录
/// 2. 用户退出
/// 3. 游戏退出
/// 4. 充值
/// 5. 购买
/// 6. 支付结果消息 
/// 7. 退出结果消息 
/// 8. 登入结果消息 
/// 9. 登出结果消息
/// </summary>
public class LJSDK : MonoBehaviour
{
    

    /// <summary>
    /// Set in Awake and never cleared. Instance is null until the first LJSDK component wakes, and
    /// a later LJSDK replaces the earlier one.
    /// </summary>
    private static LJSDK _instance;

    public bool isLogin = false;
    public static LJSDK Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// SDK信息
    /// </summary>
    public XMUser xMUser = new XMUser();

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 登录
    /// </summary>
    /// <param name="customparams">非必填，如果透传某字段，可将需要传递的字段放在customparams对应的string中，登录成功后，会回调</param>
    public void Login(string customparams)
    {
        // Unlike XMGameProxy, these calls go to instance methods on the current Unity activity, so
        // the activity class must define Login, charge, pay, Logout and exit with matching
        // signatures.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using (jc)
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            using (jo)
            {
                jo.Call("Login", customparams);
            }
        }
    }

    /// <summary>
    /// 充值（推荐使用）
    /// 
    /// 参数itemName 必选， unitPrice 必选， defaultCount可选
    /// 能过playerprefs获取：userName  userId roleId roleName roleLevel zoneId zoneName
    /// callBackInfo callBackUrl选择性可透传下数据（safecode），callBackInfo（123456）， callBackUrl（带safecode=123456参数的地址）
    /// 
    /// </summary>
    /// <param name="itemName">商品名称</param>
    /// <param name="unitPrice">商品单价（人民币单位分，本次要求最小单位，如果联调中以下价格应该以1元为更小单位）</param>
    /// <param name="defaultCount">商品数量</param>
    /// <param name="callBackInfo">扩展信息，除safecode 字段外，请勿使用其他字段关键字， 示例 123456</param>
    /// <param name="callBackUrl">可选参数，可通过url传入额外数据，其中需要业务服处理传入的数据即safecode字段，当支付完成会要求回调该地址</param>
    /// <returns></returns>
    public void charge(string itemName, int unitPrice, int defaultCount, string callBackInfo, string callBackUrl)
    {
        //首先调用 itemName= “0.1元购买钥匙 100”， callbackInfo 是传原住nick， callbackUrl传值的url。
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using (jc)
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            using (jo)
            {
                jo.Call("charge", itemName, unitPrice, defaultCount, callBackInfo, callBackUrl);
            }
        }
    }

    /// <summary>
    /// 拉起支付页面（比充值少几个选项）
    /// 
    /// total 必选， count 可选
    /// 能过playerprefs获取：userName  userId roleId roleName roleLevel zoneId zoneName
    /// callBackInfo ，callBackUrl及时回调用的字段
    /// </summary>
    /// <param name="total">商品价格（人民币 元为单位）</param>
    /// <param name="unitName">商品单位</param>
    /// <param name="count">商品数量</param>
    /// <param name="callBackInfo">透传参数，可不传</param>
    /// <param name="callBackUrl">可选参数，可通过url传入额外数据，其中需要业务服处理传入的数据即safecode字段，当支付完成会要求回调该地址</param>
    /// <returns></returns>
    public void pay(int total, string unitName, int count, string callBackInfo, string callBackUrl)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using (jc)
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            using (jo)
            {
                jo.Call("pay", total, unitName, count, callBackInfo, callBackUrl);
            }
        }
    }

    /// <summary>
    /// 退账户（切换账户）
    /// </summary>
    /// <returns>提示</returns>
    public void Logout(string customparms)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using (jc)
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            using (jo)
            {
                jo.Call("Logout", customparms);
            }
        }
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    /// <returns>页面退出或者其他回调</returns>
    public void exit()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using (jc)
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            using (jo)
            {
                jo.Call("exit");
            }
        }
    }
    /// <summary>
    ///  设置扩展参数
    /// </summary>
    /// <param name="id">扩展id参数，具体参数见下文</param>
    /// <param name="roleId">角色id</param>
    /// <param name="roleName">角色名称</param>
    /// <param name="roleLevel">角色等级（进入游戏默认1级）</param>
    /// <param name="zoneId">区服id（返回data数据格式如下{"code":"0", "message":"android_2", "state":"0" }）</param>
    /// <param name="zoneName">区服名称</param>
    /// <param name="balance">当前余额</param>
    /// <param name="vip">当前vip等级</param>
    /// <param name="partyName">帮派名称</param>
    public void setExtData(string id, string roleId, string roleName, int roleLevel, int zoneId, string zoneName, int balance, int vip, string partyName)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        try
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            using (jo)
            {
                // The SDK call is posted to the Android UI thread. It runs after this method
                // returns, so an exception inside it never reaches this caller.
                jo.Call("runOnUiThread", new AndroidJavaRunnable(() =>
                {
                    using (AndroidJavaClass uiJc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    using (AndroidJavaObject uiJo = uiJc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        uiJo.Call("setExtData", id, roleId, roleName, roleLevel, zoneId, zoneName, balance, vip, partyName);
                    }
                }));
            }
        }
        finally
        {
            // jc is disposed in finally, so it is released even when GetStatic or runOnUiThread
            // throws.
            if (jc != null)
            {
                ((IDisposable)jc).Dispose();
            }
        }
    }

    /// <summary>
    /// 退出游戏释放xml资源
    /// </summary>
    public void releaseResource()
    {
        // This returns early on every platform except PlatEnumTorreTor. It is still safe to reach
        // from OnApplicationQuit or the exit callbacks on other platforms.
        if (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum != PlatEnum.PlatEnumTorreTor)
            return;
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using (jc)
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            using (jo)
            {
                jo.Call("releaseResource");
            }
        }
    }

    /// <summary>
    /// 读取manifest信息
    /// </summary>
    /// <param name="name">manifest对应的key</param>
    /// <returns></returns>
    public string getManifestData(string name)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using (jc)
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            using (jo)
            {
                string result = jo.Call<string>("getMainifestMetaData", name);

                MonoBehaviour.print("The key is:" + name + " The value is:" + result);
                return result;
            }
        }
    }

    /// <summary>
    /// 获取联九channellabel，联九分发平台使用统计
    /// </summary>
    /// <returns></returns>
    public string getChannelLabel()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using (jc)
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            using (jo)
            {
                string result = jo.Call<string>("getChannelLabel");
                MonoBehaviour.print("The value is:" + result);
                return result;
            }
        }
    }

    /// <summary>
    /// login success
    /// </summary>
    /// <param name="msg">{"code":"0","channelid":"aaa","channeluid":"fadsfdasfdddffd","token":"fadfagadfadfda","channellabel":"yingyongao","username":"434dfdssdfda_3k","uid":"f2f89cf2-01c7-449c-887f-dc048bf21a45"}</param>
    void onLoginSuccess(string msg)
    {
        Debug.Log("onLoginSuccess" + msg);

        // Every key read below, except productcode and customparams, must be present and hold a
        // JSON string. LitJson throws on a missing key or a non-string cast, which stops this
        // method before xMUser is replaced and before checkLogin runs.
        JsonData jsonObj = JsonMapper.ToObject(msg);

        string username = (string)jsonObj["username"];
        string uid = (string)jsonObj["uid"];
        string channelid = (string)jsonObj["channelid"];
        string productcode = ((IDictionary)jsonObj).Contains("productcode") ? (string)jsonObj["productcode"] : null;
        string token = (string)jsonObj["token"];
        string channeluid = (string)jsonObj["channeluid"];
        string customparams = ((IDictionary)jsonObj).Contains("customparams") ? (string)jsonObj["customparams"] : null;
        string channellabel = (string)jsonObj["channellabel"];


        // A fresh XMUser is built so that checkLogin sends only values from this login, not
        // leftovers from an earlier one.
        xMUser = new XMUser();
        xMUser.UserId = uid;
        xMUser.ChannelId = channelid;
        xMUser.ChannelUserId = channeluid;
        xMUser.ProductCode = productcode;
        xMUser.Token = token;

        


        // Verification is asynchronous. isLogin keeps its old value until the CheckLogin coroutine
        // finishes.
        checkLogin();
    }

    /// <summary>
    /// login failed
    /// </summary>
    /// <param name="msg">{"failtips":"登录失败","customparams":"fdsfvcxvcsvdsf"}</param>
    void onLoginFailed(string msg)
    {
        Debug.Log("onLoginFailed" + msg);


        JsonData jsonObj = JsonMapper.ToObject(msg);
        string failtips = (string)jsonObj["failtips"];
        string customparams = (string)jsonObj["customparams"];
        // Login failure, logout and a finished verification all end by calling LoginTorreTor,
        // which gets isLogin as the current result.
        isLogin = false;
        Instance.showAndroidToast(msg + " failtips:" + failtips + " customparmas:" + customparams);

        GlobalModule.Instance.mPlatDataManager.LoginTorreTor();
    }

    /// <summary>
    /// logout success
    /// </summary>
    void onLogout(string msg)
    {
        Debug.Log("onLogout" + msg);
        Instance.showAndroidToast(msg);
        isLogin = false;
        GlobalModule.Instance.mPlatDataManager.LoginTorreTor();
    }

    /// <summary>
    /// 用户退出
    /// </summary>
    void onNo3rdExiterProvide(string msg)
    {
        Debug.Log("onExitListeningProvid" + msg);

        // Resources are released before the quit prompt is shown, so a player who cancels the
        // prompt keeps playing without them.
        Instance.releaseResource();
        GlobalModule.Instance.ShowQuit();
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    void onExit(string msg)
    {
        Debug.Log("onExitListeningExit" + msg);
        // Resources are released before Application.Quit. OnApplicationQuit then calls
        // releaseResource a second time.
        Instance.releaseResource();
        Application.Quit();
    }

    void OnApplicationQuit()
    {
        Instance.releaseResource();
    }

    /// <summary>
    /// charge回调 并未上线
    /// </summary>
    /// <param name="msg">{"code":"0","oid":"3k_71b0b3f1db2e7ae4be92193dcae245d4"}</param>
    void chargeonSuccess(string msg)
    {
        Debug.Log("chargeonSuccess=" + msg);
    }

    /// <summary>
    /// charge回调 并未上线
    /// </summary>
    /// <param name="msg">{"code":"-1","oid":"3k_71b0b3f1db2e7ae4be92193dcae245d4"}</param>
    void chargeonFail(string msg)
    {
        Debug.Log("chargeonFail=" + msg);
    }
    /// <summary>
    /// pay回调
    /// </summary>
    /// <param name="msg">{"code":"0","oid":"3k_72g1c4h2ec3f8cg5cf03294ebf56e693"}</param>
    void payonSuccess(string msg)
    {
        Debug.Log("payonSuccess=" + msg);
    }
    /// <summary>
    /// pay回调
    /// </summary>
    /// <param name="msg">{"code":"-1","oid":"3k_71b0b3f1db2e7ae4be92193dcae245d4"}</param>
    void payonFail(string msg)
    {
        Debug.Log("payonFail=" + msg);
    }

    /// <summary>
    /// 用户可调用接口
    /// </summary>
    /// <param name="msg"></param>
    void afterSuccess(string msg)
    {
        Debug.Log("afterSuccess=" + msg);
        Instance.setExtData(LJExtDataID.enterServer);
        Instance.setExtData(LJExtDataID.createRole);
        Instance.setExtData(LJExtDataID.levelUp);
    }

    void afterFailed(string msg)
    {
        Debug.Log("afterFailed=" + msg);
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate key; these four keys are distinct. A null field is not
    /// rejected here and becomes an empty value in the query.
    /// </summary>
    public void checkLogin()
    {
        Debuger.LogError("checkLogin");
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("productCode", xMUser.ProductCode);
        dic.Add("channel", xMUser.ChannelId);
        dic.Add("userId", xMUser.UserId);
        dic.Add("token", xMUser.Token);

        string url = @"https://gameproxy.xinmei365.com/game_agent/checkLogin";


        StartCoroutine(CheckLogin(url, dic));
    }

    IEnumerator CheckLogin(string url, Dictionary<string, string> parameters)
    {
        System.Text.StringBuilder buffer = new System.Text.StringBuilder();
        int i = 0;
        // The first pair is written without '&' and all later ones with it; i only ever reaches 1.
        // Example: productCode=p&channel=c&userId=u&token=t, in the order the dictionary
        // enumerates its keys.
        foreach (string key in parameters.Keys)
        {
            if (i > 0)
            {
                // Values are appended unescaped, so a value must not contain '&', '=', '#' or
                // spaces, or the query splits differently.
                buffer.AppendFormat("&{0}={1}", key, parameters[key]);
            }
            else
            {
                buffer.AppendFormat("{0}={1}", key, parameters[key]);
                i++;
            }
        }

        string allUrl = url + "?" + buffer.ToString();
        Debuger.LogError("CheckLogin :" + url);

        // This sends a GET request. The coroutine resumes only when the response arrives or the
        // request fails.
        WWW www = new WWW(allUrl);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            // Only a body of exactly "true" counts as verified. "True", "true\n" or a JSON body
            // all give false.
            Instance.isLogin = www.text.Equals("true");
            Debuger.LogError("验证成功" + isLogin);
        }
        else
        {
            // On a transport error a tip is shown and the flag is cleared. On either path
            // LoginTorreTor runs exactly once, after isLogin is set.
            GlobalModule.Instance.ShowTextTips("登录失败！");
            Debuger.LogError("验证失败" + isLogin);
            Instance.isLogin = false;
        }
        Debuger.LogError("CheckLogin" + isLogin);
        GlobalModule.Instance.mPlatDataManager.LoginTorreTor();
    }

    /// <summary>
    /// id should be one of the LJExtDataID values. The zone comes from MyPlayerPrefs.
    /// </summary>
    public void setExtData(string id)
    {
        int serverId = MyPlayerPrefs.GetServerId();
        string serverName = MyPlayerPrefs.GetServerName();
        Instance.setExtData(id,
            Singleton<UserDataManager>.Instance.mUserAttr.tUserId.ToString(),
            Singleton<UserDataManager>.Instance.mUserAttr.tNickName,
            Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV),
            serverId,
            serverName,
            Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_GOLD),
            Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV),
            "无帮派");

    }

    public void showAndroidToast(string info)
    {
        
    }

}

/// <summary>
/// These strings are the event ids sent through setExtData. They are static fields, not const, so
/// any code can reassign them.
/// </summary>
public static class LJExtDataID
{
    public static string enterServer = "enterServer";
    public static string levelUp = "levelUp";
    public static string createRole = "createRole";
}
