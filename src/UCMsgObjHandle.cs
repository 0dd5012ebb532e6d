/*
 * Receives native SDK messages by method name, each carrying a JSON string. Most handlers turn the
 * payload into a UCResult with a token-by-token LitJson scan, then act on isSuccess. A successful
 * init loads error codes and a successful login sends LOGIN_SESSION. A failed login or an exit
 * without login restarts LoginUC, and a successful logout calls the iOS login again. The
 * game-account handler replies through UCGameSDKIOS.gameAccountLoginFinish. console has an empty
 * body, so text passed to it is never shown.
 */
using UnityEngine;
using System;
using LitJson;

public class UCMsgObjHandle:MonoBehaviour
{
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Only a successful init goes on to LoadErrCodeCor; a failed one does nothing further.
    /// </summary>
    void ucg_sdk_msg_init_fin(String resultData)
    {
        UCResult result = ucResultFromJsonString(resultData);
        console("init result is: \n" + result.description());
        if (result.isSuccess)
        {
            GlobalModule.Instance.LoadErrCodeCor();
        }
    }

    /// <summary>
    /// This is the only handler that logs through Debuger; the others pass their text to console.
    /// </summary>
    void ucg_sdk_msg_login_fin(String resultData)
    {
        UCResult result = ucResultFromJsonString(resultData);
        Debuger.Log("login result is: \n" + result.description());
        if (result.isSuccess)
        {
            Singleton<SendPacket>.Instance.LOGIN_SESSION();
        }
        else
        {
            // A failed login starts the platform login again through LoginUC.
            GlobalModule.Instance.mPlatDataManager.LoginUC();
        }
    }

    void ucg_sdk_msg_pay_fin(String resultData)
    {
        UCResult result = ucResultFromJsonString(resultData);
        console("pay result is: \n" + result.description());
        if (result.isSuccess)
        {
        }
    }

    void ucg_sdk_msg_exit_without_login(String resultData)
    {
        console("exit without login result is: \n exit without login.");
        // Leaving without logging in also restarts LoginUC, the same as a failed login.
        GlobalModule.Instance.mPlatDataManager.LoginUC();
    }

    void ucg_sdk_msg_pay_exit(String resultData)
    {
        console("pay exit result is: \n pay exit result.");
    }

    void ucg_sdk_msg_user_center_exit(String resultData)
    {
        console("user center exit is: \n user center exit.");
    }

    void ucg_sdk_msg_sdk_enter(String resultData)
    {
        UCResult result = ucResultFromJsonString(resultData);
        console("sdk enter is: \n" + result.description());
    }

    void ucg_sdk_msg_sdk_exit(String resultData)
    {
        UCResult result = ucResultFromJsonString(resultData);
        console("sdk exit result is: \n" + result.description());
    }

    void ucg_sdk_msg_logout(String resultData)
    {
        UCResult result = ucResultFromJsonString(resultData);
        console("logout result is: \n" + result.description());
        if (result.isSuccess)
        {
            // Logging in again only happens on iOS, since UCGameSDKIOS.login checks the platform.
            UCGameSDKIOS.login();
        }
    }

     void ucg_sdk_msg_sdk_get_friends(String resultData)
 {
     UCResult result = ucResultFromJsonString(resultData);
     console("get friends result is: \n" + result.description());
     if (result.isSuccess)
     {
         
     }
 }

    void ucg_sdk_msg_submit_game_extend_data(String resultData)
    {
        UCResult result = ucResultFromJsonString(resultData);
        console("sumbit game extend data result is: \n" + result.description());
        if (result.isSuccess)
        {

        }
    }

    //{"data":"","isSuccess":"1","message":"游戏官方账号登录成功","statusCode":"1"}
    void ucg_sdk_msg_game_account_login(String resultData)
    {
        // Returns "" when the key is absent.
        String account = stringFromJsonString(resultData, "gameAccount");
        String password = stringFromJsonString(resultData, "gamePassword");
        console("game login finish,\n account : " + account);
        string t = "xxxxx"; // token or other info recode
        // The reply is a success with status "1", and t becomes its data field.
        UCResult r = new UCResult(true, "1", "游戏官方账号登录成功", t);
        UCGameSDKIOS.gameAccountLoginFinish(r.ToJson());
    }

    #region get Result from jsonString

    /// <summary>
    /// Reads tokens in sequence and fills UCResult from the properties isSuccess, statusCode,
    /// message and data, each only when its value is a string. For example,
    /// {"isSuccess":"1","statusCode":"1","message":"ok","data":"s"} gives isSuccess true and data
    /// "s". A JSON true or 1 for isSuccess leaves the default value in place.
    /// </summary>
    private UCResult ucResultFromJsonString(String data)
    {
        UCResult result = new UCResult();
        JsonReader reader = new JsonReader(data);
        while (reader.Read())
        {
            // JsonToken values are compared by their enum names as text.
            if (reader.Token.ToString() == "PropertyName")
            {
                if (reader.Value.ToString() == "isSuccess")
                {
                    reader.Read();
                    if (reader.Token.ToString() == "String")
                        result.isSuccess = reader.Value.ToString() == "1" ? true : false;
                }
                else if (reader.Value.ToString() == "statusCode")
                {
                    reader.Read();
                    if (reader.Token.ToString() == "String")
                        result.statusCode = reader.Value.ToString();
                }
                else if (reader.Value.ToString() == "message")
                {
                    reader.Read();
                    if (reader.Token.ToString() == "String")
                        result.message = reader.Value.ToString();
                }
                else if (reader.Value.ToString() == "data")
                {
                    reader.Read();
                    if (reader.Token.ToString() == "String")
                        result.data = reader.Value.ToString();
                    else if (reader.Token.ToString() == "ObjectStart")
                    {
                        // For object-valued data, each string value is appended after a space and
                        // non-string values are skipped. For example, {"a":"x","b":2} appends "
                        // x". The first ObjectEnd, even one from a nested object, ends the loop.
                        while (reader.Token.ToString() != "ObjectEnd")
                        {
                            reader.Read();
                            if (reader.Token.ToString() == "String")
                            {
                                result.data = result.data + " " + reader.Value.ToString();
                            }
                        }
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the text of the last property with this name at any depth; booleans come out as
    /// "True" or "False", and anything else gives "".
    /// </summary>
    private String stringFromJsonString(String data, String propertyName)
    {
        String s = string.Empty;
        JsonReader reader = new JsonReader(data);
        while (reader.Read())
        {
            if (reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == propertyName)
            {
                reader.Read();
                if (reader.Token.ToString() == "String" || reader.Token.ToString() == "Int" || reader.Token.ToString() == "Boolean")
                {
                    s = reader.Value.ToString();
                }
            }
        }
        return s;
    }
    #endregion



    private void console(String message)
    {
    }
}
