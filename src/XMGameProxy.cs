using System;


using UnityEngine;
/// <summary>
/// Singleton wrapper that forwards each call to a static method on the Java helper class named by
/// SDK_JAVA_CLASS. It works only on Android, because every call goes through AndroidJavaClass.
/// </summary>
internal class XMGameProxy : Singleton<XMGameProxy>
{
    /// <summary>
    /// java类的名字
    /// </summary>
    private const string SDK_JAVA_CLASS = "com.xinmei365.game.proxy.U3DHelper";

    /// <summary>
    /// 用户信息
    /// </summary>
    public XMUser xMUser;

    /// <summary>
    /// 是否登陆了。
    /// </summary>
    public bool isLogin;

    /// <summary>
    /// 禁止创建实例
    /// </summary>
    private XMGameProxy() {
    }

    /// <summary>
    /// 设置账户回调 - 同 java 接口 com.xinmei365.sdk.u3dproxy.XMGameProxy.setUserListener();
    /// </summary>
    public void SetUserListener()
    {
        // XMCallbackMessage calls this at start, and only on the PlatEnumTorreTor platform. That
        // registration is what lets OnXMGameSdkCallback receive account events.
        callSdkApi("setUserListener");
    }

    /// <summary>
    /// 帐号登录注册 - 同 java 接口 com.xinmei365.sdk.u3dproxy.XMGameProxy.login(...);
    /// </summary>
    /// <param name="customParams">用户自定义参数</param>
    public void Login(string customParams)
    {
        callSdkApi("login", customParams);
    }

    /// <summary>
    /// 帐号登出 - 同 java 接口 com.xinmei365.sdk.u3dproxy.XMGameProxy.logout(...);
    /// </summary>
    /// <param name="customParams">用户自定义参数</param>
    public void Logout(string customParams)
    {
        callSdkApi("logout", customParams);
    }

    /// <summary>
    /// 根据SDK的接入文档硬支付，计费点填写在开发者平台 - 同 java 接口 com.xinmei365.sdk.u3dproxy.XMGameProxy.charge(...);
    /// </summary>
    /// <param name="itemName">商品名称</param>
    /// <param name="unitPrice">商品单价</param>
    /// <param name="defaultNum">商品数量</param>
    /// <param name="callbackInfo">用户自定义参数--回传参数</param>
    /// <param name="callbackUrl">默认为null（带anzhi渠道的sdk，此参数必须填写，其他渠道不需要，此参数是用来防止安智支付回调不及时而无法发送货物用的，如果不提供会导致无法发货，如果支付宝支付，此参数无效）</param>
    public void Charge(string itemName, int unitPrice, int defaultNum, string callbackInfo, string callbackUrl)
    { 
        // Arguments go to Java in this exact order and with these C# types. Reordering them or
        // changing int to long no longer matches the Java method signature.
        callSdkApi("charge", itemName, unitPrice, defaultNum, callbackInfo, callbackUrl);
    }

    /// <summary>
    /// 支付接口：在网页上（开发者平台）没有配置计费点，而需要直接传入价格额来实现内购，建议渠道提示用户自已去该渠道相应的设置去设置隐私选项，避免误操作产生内购项请求 - 同 java 接口 com.xinmei365.sdk.u3dproxy.XMGameProxy.pay(...);
    /// </summary>
    /// <param name="amount">商品价格，cp通过代码控制的价格，单位分</param>
    /// <param name="unitName">商品单位，如个，块，钻石，元宝</param>
    /// <param name="count">商品数量</param>
    /// <param name="callbackInfo">用户自定义参数--回传参数</param>
    /// <param name="callbackUrl">默认为null（带anzhi渠道的sdk，此参数必须填写，其他渠道不需要，此参数是用来防止安智支付回调不及时而无法发送货物用的，如果不提供会导致无法发货）</param>
    public void Pay(int amount, string unitName, int count, string callbackInfo, string callbackUrl)
    {
        callSdkApi("pay", amount, unitName, count, callbackInfo, callbackUrl);
    }

    /// <summary>
    /// 游戏退出接口 - 同 java 接口 com.xinmei365.sdk.u3dproxy.XMGameProxy.exit();
    /// </summary>
    public void Exit()
    {
        callSdkApi("exit");
    }

    /// <summary>
    /// 角色数据设置接口 - 同 java 接口 com.xinmei365.sdk.u3dproxy.XMGameProxy.setRoleData(...);
    /// </summary>
    /// <param name="roleId">角色id,角色id和区服id必须设置</param>
    /// <param name="roleName">角色名称,必填</param>
    /// <param name="roleLevel">角色等级,）</param>
    /// <param name="zoneId">区服id</param>
    /// <param name="zoneName">区服名称</param>
    public void SetRoleData(string roleId, string roleName, string roleLevel, string zoneId, string zoneName)
    {
        // The role fields are logged before the call, so the log shows what was sent even if the
        // Java call throws.
        Debuger.Log("roleId: " + roleId + "roleName :" + roleName + " roleLevel : " + roleLevel + " zoneId : " + zoneId + " zoneName: " + zoneName);
        callSdkApi("setRoleData", roleId, roleName, roleLevel, zoneId, zoneName);
    }

    /// <summary>
    /// 读取manifest 文件中meta-data 标签中name属性指定的key的value值
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public string GetManifestMeta(string key)
    { 
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using (jc)
        {
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            using (jo)
            {
                AndroidJavaClass jclass = new AndroidJavaClass(SDK_JAVA_CLASS);
                // The value comes straight from the Java helper and is returned unchanged. A key
                // missing from the manifest is handled entirely on the Java side.
                string res = jclass.CallStatic<string>("getManifestMeta", key);

       
                log("LjSDK GetManifestMeta key="+key+",retun value="+res);
                return res;
            
            }
        }  
    }

    /// <summary>
    /// 统一调用java的api
    /// </summary>
    /// <param name="apiName"></param>
    /// <param name="args"></param>
    static void callSdkApi(String apiName, params object[] args) {
        // Every proxy call passes through here. apiName must equal the name of a public static
        // method on the helper class, and args are sent as a boxed object array.
        log("LjSDK " + apiName + " calling...");

        AndroidJavaClass c = new AndroidJavaClass(SDK_JAVA_CLASS);
        using (c)
        {
            // Only the class reference is disposed here. The call itself is fire-and-forget, and
            // any reply arrives later as a callback message.
            c.CallStatic(apiName, args);
        }
    }

    /// <summary>
    /// 打印日志
    /// </summary>
    /// <param name="msg"></param>
    static void log(string msg) {
        Debuger.Log(msg);
    }
}
