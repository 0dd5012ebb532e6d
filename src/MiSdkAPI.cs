/*
 * Bridges Mi login and payment between Unity and the current Android activity. The static
 * AndroidCall helpers look up the activity and invoke a named Java method on it. Login results
 * arrive through MiLoginCallBack, which stores the login id and session in shared static fields
 * and then asks the platform data manager to finish the Mi login. IsLogined reports only whether
 * that stored id is non-empty.
 */
using UnityEngine;
using System;


public class MiSdkAPI : MonoBehaviour
{
    public static string LoginId;
    public static string session;

    private void MiLoginCallBack(string msg)
    {
        if (string.IsNullOrEmpty(msg))
        {
            Debuger.Log("msg is empty");
            return;
        }
        // The message is read as id|session: the part before the first '|' becomes LoginId, the
        // next part becomes the session, and any later parts are ignored.
        string[] sArray = msg.Split('|');
        LoginId =sArray[0];
        session = sArray[1];
        Debuger.Log("MI Login Success");
        GlobalModule.Instance.mPlatDataManager.LoginMi();
    }

    public static void MiLogin()
    {
        Debuger.Log("unity Log");
        AndroidCall("MiLogin");
    }

    public static bool IsLogined()
    {
        if (string.IsNullOrEmpty(LoginId))
        {
            return false;
        }

        return true;
    }

    public static void MiPayAsyn(int money, int OrderId, string UserInfo)
    {
      
        AndroidCall("MiPayAsyn", OrderId, UserInfo);
    }

    private static T AndroidCall<T>(string methodName, params object[] param)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {

               return jo.Call<T>(methodName, param);
            }
        }
    }

    private static void AndroidCall(string methodName, params object[] param)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {

                jo.Call(methodName, param);
            }
        }
    }
}
