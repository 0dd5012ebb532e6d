/*
 * Forwards login, register, time and payment log events from Unity to Android Java code. Init
 * hands LogManager.init the current Unity activity, platName and the flag true. LogLogin,
 * LogRegister and LogTime call static LogManager methods. LogPay instead calls a method on the
 * activity object. Every call opens its Java wrappers in using blocks, so the JNI references are
 * released as soon as the call returns.
 */
using UnityEngine;

public class BrivezaLogSdk
{
    public static void Init(string platName)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaClass jcTinker = new AndroidJavaClass("com.briveza.logsdk.LogManager"))
                {
                    // The activity is fetched before this call because init takes it as its first
                    // argument, and the third argument is always true here.
                    jcTinker.CallStatic("init", jo, platName, true);
                }
            }
        }
    }

    public static void LogLogin(string logType)
    {
        using (AndroidJavaClass jcTinker = new AndroidJavaClass("com.briveza.logsdk.LogManager"))
        {
            // The second argument is passed as null, so onLogLogin, onLogRegister and onLogTime
            // each receive only the log type from this class.
            jcTinker.CallStatic("onLogLogin",logType,null); 
        }
    }

    public static void LogRegister(string logType)
    {
        using (AndroidJavaClass jcTinker = new AndroidJavaClass("com.briveza.logsdk.LogManager"))
        {
            jcTinker.CallStatic("onLogRegister", logType, null);
        }
    }

    public static void LogTime(string logType)
    {
        using (AndroidJavaClass jcTinker = new AndroidJavaClass("com.briveza.logsdk.LogManager"))
        {
            jcTinker.CallStatic("onLogTime", logType, null);
        }
    }

    /// <summary>
    /// 充值统计
    /// </summary>
    /// <param name="nickname">昵称</param>
    /// <param name="orderid">订单id</param>
    /// <param name="prodectname">商品名称</param>
    /// <param name="price">商品价格</param>
    /// <param name="serverid">服务器ID</param>
    public static void LogPay(string serverid, string nickname, string orderid, string prodectname, string price)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Unlike the other methods, this calls an instance method on the activity rather
                // than LogManager, and passes the five strings in signature order with serverid
                // first.
                jo.Call("xwLogPay", serverid, nickname, orderid, prodectname, price);
            }
        }
    }
}
