/*
 * Bridges the Android SDK's init, login, payment and logout calls and receives their string
 * callbacks. The static methods invoke instance methods of the current Unity activity. A non-empty
 * uid from login is sent to the server, while login failure, logout and an empty uid all start
 * login again. UCResult is a small result holder that can render itself as JSON or as a debug
 * string.
 */
using System.Collections;
using System;
using UnityEngine;
using LitJson;
using System.IO;

public class UCResult
{
    public UCResult()
    {
    }

    public UCResult(bool succ, string code, string msg, string data)
    {
        this.isSuccess = succ;
        this.statusCode = code;
        this.message = msg;
        this.data = data;
    }

    public bool isSuccess { get; set; }

    public string statusCode { get; set; }

    public string message { get; set; }

    public string data { get; set; }

    public string ToJson()
    {
        JsonData data = new JsonData();
        // isSuccess is stored as the string "True" or "False", not a JSON boolean, and this.data
        // is needed because the local variable also named data hides the property.
        data["isSuccess"] = isSuccess.ToString();
        data["statusCode"] = statusCode;
        data["message"] = message;
        data["data"] = this.data;
        return data.ToJson();
    }
    public string description()
    {
        return "isSuccess:" + isSuccess.ToString() + " statusCode:" + statusCode + " message:" + message + " data:" + data;
    }
}

public class WdjGameSdk : MonoBehaviour
{
    void WdjInitSuccess(string result)
    {
        GlobalModule.Instance.LoadErrCodeCor();
    }

    void WdjLoginSuccess(string uid)
    {
        if (!string.IsNullOrEmpty(uid))
        {
            Singleton<SendPacket>.Instance.LOGIN_PLAT_BY_TYPE(PlatTorreTorSubEnum.PlatWanDouJia, uid);
        }
        else
        {
            GlobalModule.Instance.mPlatDataManager.LoginWdj();
        }
    }

    void WdjLoginFailed(string result)
    {
        Debuger.Log(result);
        GlobalModule.Instance.mPlatDataManager.LoginWdj();
    }

    void WdjLogOutSuccess(string result)
    {
        Debuger.Log(result);
        GlobalModule.Instance.mPlatDataManager.LoginWdj();
    }

    void WdjSaveScreen(string path)
    {
        if (!string.IsNullOrEmpty(path))
        {
            // The screenshot file name is fixed, so a new capture replaces the previous one;
            // CopyFiles then waits for the file in persistentDataPath.
            Application.CaptureScreenshot("screen.png");
            StartCoroutine(CopyFiles(path));
        }
    }

    IEnumerator CopyFiles(string path)
    {
        int count = 0;
        string capturepath = Application.persistentDataPath + "/screen.png";
        // The file may not exist yet when the capture is requested, so this polls once per frame
        // and gives up after 21 frames without it.
        while (!File.Exists(capturepath))
        {
            yield return null;
            ++count;
            if (count > 20)
            {
                Debuger.LogError("Capture not found !");
                yield break;
            }
        }
        try
        {
            if(File.Exists(path))
            {
                // An existing file at the target is deleted first because File.Move throws when
                // the destination exists; any IO error is logged, not rethrown.
                File.Delete(path);
            }
            File.Move(capturepath, path);
            Debuger.Log(capturepath);
            Debuger.Log(path + "/screen.png");
        }
        catch(Exception ex)
        {
            Debuger.Log(capturepath);
            Debuger.Log(path);
            Debuger.LogError(ex.ToString());
        }
    }

    /// <summary>
    /// 初始化豌豆荚SDK
    /// </summary>
    public static void Init()
    {
        AndroidCall("wdjInit", Singleton<ServerConfig>.Instance.mIsTest);
    }
    /// <summary>
    /// 登录豌豆荚
    /// </summary>
    public static void Login()
    {
        AndroidCall("wdjLogin");
    }
    /// <summary>
    /// 豌豆荚支付接口
    /// </summary>
    /// <param name="orderDesc">订单详情</param>
    /// <param name="moneyInFen">金额（分）</param>
    /// <param name="outTradeNo">自己的订单ID</param>
    public static void Pay(string orderDesc, long moneyInFen, string outTradeNo)
    {
        // moneyInFen is in the smallest currency unit, so an order of 6.00 yuan is passed as 600.
        AndroidCall("wdjPay", orderDesc, moneyInFen, outTradeNo);
    }
    
    public static bool IsLogin()
    {
        return AndroidCall<bool>("wdjIsLogin");
    }


    public static string GetUid()
    {
        return AndroidCall<string>("wdjUid");
    }
    /// <summary>
    /// 豌豆荚登出
    /// </summary>
    public static void LogOut()
    {
        AndroidCall("wdjLogOut");
    }


    static T AndroidCall<T>(string methodName, params object[] param)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            // Both AndroidCall overloads fetch the current activity on every call and dispose the
            // wrappers afterwards; this one converts the Java result to T, as IsLogin and GetUid
            // rely on.
            return jo.Call<T>(methodName, param);
        }
    }

    static void AndroidCall(string methodName, params object[] param)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call(methodName, param);
        }
    }
}
