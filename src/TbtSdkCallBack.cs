/*
 * Receives string messages whose payloads are all ignored: an init message starts error-code
 * loading and a login message starts LoginTbt on GlobalModule's platform data manager. The static
 * TB* methods check that the platform is not OSXEditor, but their branches are empty. As a result
 * the query methods always return false or an empty string.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class TbtSdkCallBack : MonoBehaviour
{

    private static int appid = 0;

    void TBInitPlatMsgCallBack(string msg)
    {

    }

    /// <summary>
    /// The init result in msg is never inspected, so every init message leads to LoadErrCodeCor.
    /// </summary>
    void OnTbtInitCallBack(string msg)
    {
        GlobalModule.Instance.LoadErrCodeCor();
    }

    void OnTbtLoginCallBack(string msg)
    {
        GlobalModule.Instance.mPlatDataManager.LoginTbt();
    }


    public static void TBInit()
    {

        Debuger.Log("TBInit");

        if (Application.platform != RuntimePlatform.OSXEditor)
        {
        }
    }

    public static void TBLogin()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
        }
    }

    public static void TBLogout()
    {

        if (Application.platform != RuntimePlatform.OSXEditor)
        {
        }
    }

    public static void TBSwitchAccount()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
        }
    }

    /// <summary>
    /// Returns false on every platform, including outside the editor.
    /// </summary>
    public static bool TBIsLogined()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
        }
        return false;
    }

    /// <summary>
    /// Returns string.Empty whatever the platform; TBUserID below behaves the same way.
    /// </summary>
    public static string TBSessionID()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
        }

        return string.Empty;
    }

    public static string TBUserID()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
        }
        return string.Empty;
    }

    public static void TBPayRMB(int amount, string order, string payDes)
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
        }
    }
}
