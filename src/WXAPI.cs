/*
 * Wraps app registration and image or link sharing by calling static methods on the Java class
 * com.believe.util.WXInterface. Instance lazily creates one persistent GameObject that carries
 * this component. Each public method first resolves the platform's app id from downloaded SDK
 * config and returns silently when none is found, so registration and sharing do nothing on
 * platforms without one. OnSendMsgCallBack turns a result string into a success or failure tip.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class WXAPI : MonoBehaviour
{
    static WXAPI mWxApi = null;
    public static WXAPI Instance
    {
        get
        {
            if (mWxApi == null)
            {
                GameObject go = new GameObject();
                mWxApi = go.AddComponent<WXAPI>();
                // The object survives scene loads, so the cached instance stays valid; it is
                // rebuilt only if destroyed, since a destroyed Unity object compares equal to
                // null.
                GameObject.DontDestroyOnLoad(go);
                go.name = "WXAPI";
            }
            return mWxApi;
        }
    }

    static string GetAppId()
    {
        string AppId = string.Empty;
        // For the 1SDK platform the sub-platform value is used instead. Casting between PlatEnum
        // and PlatTorreTorSubEnum relies on their numeric values matching.
        PlatEnum tPlatEnum = GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum;
        if (tPlatEnum == PlatEnum.PlatEnum1SDK)
        {
            tPlatEnum = (PlatEnum)GlobalModule.Instance.mPlatDataManager.mPlat1SdkSubEnum;
        }
        // With no config entry for the platform the result stays empty, which makes every public
        // register and send method below return without calling Java.
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.SdkInfoProDic.ContainsKey((PlatTorreTorSubEnum)tPlatEnum))
        {
            AppId = Singleton<UserDataManager>.Instance.downLoadDataManager.SdkInfoProDic[(PlatTorreTorSubEnum)tPlatEnum].twxAppId;
        }
        return AppId;
    }

    public void RegisterApp()
    {
        string strAppId = GetAppId();
        Debuger.LogError("registerapp :" + strAppId);
        if (string.IsNullOrEmpty(strAppId))
        {
            return;
        }

        AndroidCallStatic("registerApp", strAppId);
    }

    [DllImport("__Internal")]
    private static extern void registerApp(string appid);

    public void WxSendImgMsg(string title, string msg, string path, bool isTimeLine)
    {
        string strAppId = GetAppId();
        if (string.IsNullOrEmpty(strAppId))
        {
            return;
        }

        AndroidCallStatic("wxSendImgMsg", title, msg, path, isTimeLine);
    }

    [DllImport("__Internal")]
    private static extern void wxSendImgMsg(string title, string msg, string path, bool isTimeLine);

    public void WxSendUrlMsg(string title, string msg, string url, bool isTimeLine)
    {
        string strAppId = GetAppId();
        if (string.IsNullOrEmpty(strAppId))
        {
            return;
        }

        AndroidCallStatic("wxSendUrlMsg", title, msg, url, isTimeLine);
    }

    [DllImport("__Internal")]
    private static extern void wxSendUrlMsg(string title, string msg, string url, bool isTimeLine);

    private void OnSendMsgCallBack(string result)
    {
        // Only the exact string "1" counts as success; any other value, including null, shows the
        // failure tip.
        if (result == "1")
        {
            GlobalModule.Instance.ShowTextTips("分享成功");
        }
        else
        {
            GlobalModule.Instance.ShowTextTips("分享失败");
        }
    }

    static T AndroidCallStatic<T>(string methodName, params object[] param)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.believe.util.WXInterface"))
        {
            // Each call creates and disposes its own class wrapper, and this overload converts the
            // Java return value to T.
            return jc.CallStatic<T>(methodName, param);
        }
    }

    static void AndroidCallStatic(string methodName, params object[] param)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.believe.util.WXInterface"))
        {
            jc.CallStatic(methodName, param);
        }
    }
}
