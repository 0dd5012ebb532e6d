/*
 * Connects Unity code to methods on the current Android activity, and receives that side's results
 * as string messages. The static helpers look up the activity through UnityPlayer and call Java
 * methods by name, passing appid. PurchaseComplete fills the static mPayUrl format with the
 * purchase fields and sends a blocking HTTP GET. mPayUrl must be assigned before a purchase result
 * arrives.
 */
using UnityEngine;
using LitJson;
using System.Net;
using System;


public class TStoreBridge : MonoBehaviour
{
    public static string appid = "YOUR_TSTORE_APP_ID";

    /// <summary>
    /// Expects "code|json". The string is split on '|', and only a code of exactly 1 followed by a
    /// second part takes the JSON branch; "1|{}" parses, while "0|x" or a lone "1" is logged.
    /// </summary>
    public void CommandComplete(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] r = strParam.Split(new char[] { '|' });
        int code = 0;
        // A prefix that is not numeric leaves code at 0, so "ok|{}" is logged instead of parsed.
        int.TryParse(r[0], out code);

        if (code == 1 && r.Length > 1)
        {
            JsonData d = JsonMapper.ToObject(r[1]);
        }
        else
        {
            Debug.Log(strParam);
        }
    }


    public void PurchaseComplete(string strParam)
    {
        Debuger.Log(strParam);
        try
        {
            // Any missing "txid" or "signdata" key, bad JSON or failed request throws, and the
            // catch below logs the raw string.
            JsonData json = JsonMapper.ToObject(strParam);
            string txid = json["txid"].ToString();
            string signdata = json["signdata"].ToString();
            Debuger.Log("local url :" + mPayUrl);
            Debuger.Log("txid: " + txid);
            Debuger.Log("signdata : " + signdata);
            // The placeholders are {0} txid, {1} signdata, {2} appid and {3} the test flag; when
            // Config.Instance.isTest is true, {3} becomes 1.
            string lurl = string.Format(mPayUrl, txid, signdata, TStoreBridge.appid, Config.Instance.isTest ? 1 : 0);
            Debuger.Log("url : " + lurl);
            string result = executeHttpGet(lurl);
            Debuger.Log("result : " + result);
            return;
        }catch
        {
            Debuger.LogError("PurchaseComplete error:" + strParam);
        }      
    }

    /// <summary>
    /// Stays null until it is assigned, and string.Format then throws ArgumentNullException inside
    /// PurchaseComplete's try.
    /// </summary>
    public static string mPayUrl;

    /// <summary>
    /// Blocks the caller until the whole body has downloaded, then decodes it as UTF-8; network
    /// errors surface as WebException.
    /// </summary>
    public static string executeHttpGet(string str)
    {
        WebClient client = new WebClient();
        byte[] data = client.DownloadData(str);
        return System.Text.Encoding.UTF8.GetString(data);
    }

    #region callTStore

    public static void Init()
    {
        TStoreBridge.Call("init", Config.Instance.isTest);
    }

    public static int CallPaymentRequest(string pid, string pName, string tid,string bpInfo)
    {
        return TStoreBridge.Call<int>("PaymentRequest", appid, pid, pName, tid, bpInfo);
    }

    public static int CallCommandRequest(string pid, string methodName)
    {
        return TStoreBridge.Call<int>("CommandRequest", appid, pid, methodName, 0 );
    }

    /// <summary>
    /// Looks up the current activity again on every call; the using blocks release both Java
    /// references once the call returns.
    /// </summary>
    private static void Call(string funcName, params object[] args)
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                obj_Activity.Call(funcName,args);
            }
        }
    }

    /// <summary>
    /// Same as Call, but the Java return value is converted to T, which is int for the payment and
    /// command requests.
    /// </summary>
    private static T Call<T>(string funcName, params object[] args)
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return obj_Activity.Call<T>(funcName, args);
            }
        }
    }
    #endregion

}
