using UnityEngine;
using System;

/***PP SDK CALLBACK
 * U3D_loginCallBack:login result
 * U3D_logOffCallBack: logoff. maybe call by user.
 * U3D_payResultCallBack:payment result. only user action the pap pap has this callback.
 * U3D_closePageViewCallBack:popping out login and regiesten page,when login succ or user cancel.
 * U3D_closeWebViewCallBack:closing weview page 
 */



public class PPSdkConnect : MonoBehaviour {
   

    private string text = "111111";//just for test

    /// <summary>
    /// These are static, so they are shared by every PPSdkConnect. mPPSession is empty whenever the
    /// last login callback did not report state 1.
    /// </summary>
    public static string mPPSession = string.Empty;
    public static string mUcId = string.Empty;
      
    // Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
      
    }


    /*
     * U3D_payResultCallBack:payment result. only user action the pap pap has this callback.
     * return :payment result is succ ,or not.
     */
    void U3D_payResultCallBack(string paramNoti)
    {
        // int.Parse throws on empty or non-numeric text, and the rest of this callback is then
        // skipped.
        if (int.Parse(paramNoti) == (int)PPCommon.PPPayResultCode.PPPayResultCodeSucceed)
        {
            
        }
        Console.WriteLine("U3D_payResultCallBack-" + paramNoti);

        text="U3D_payResultCallBack"+paramNoti;
    }
    /**
     * closePageViewCallBack 关闭页面的回调函数
     * 包括登陆页面，注册页面等
     */
    void U3D_closePageViewCallBack(string paramNoti)
    {
        Console.WriteLine("U3D_closePageViewCallBack-" + paramNoti);

        text="U3D_closePageViewCallBack"+paramNoti;
        // The text is trimmed before parsing, so surrounding whitespace or a newline is accepted.
        // Non-numeric text still throws.
        PPCommon.PPPageCode code = ((PPCommon.PPPageCode)(int.Parse(paramNoti.Trim())));
        Debuger.Log("code = " + code);
    }

    /**
	 * closeWebViewCallBack 关闭webview的回调函数
	 * 包括充值页面
	 */
    void U3D_closeWebViewCallBack(string paramNoti)
    {
        Console.WriteLine("U3D_closeWebViewCallBack-" + paramNoti);

        text="U3D_closeWebViewCallBack"+paramNoti;
    }

    /**
     * loginCallBack登陆方法的回调函数
     * token:登陆后产生的token，用于以后的各种交互中使用
     */
    void U3D_loginCallBack(string paramNoti)
    {
        Console.WriteLine("U3D_loginCallBack------token" + paramNoti + ";LoginState:" + PPBonjour.PPLoginState());

        text="U3D_loginCallBack------token"+paramNoti+";LoginState:"+PPBonjour.PPLoginState();

        // Only state 1 counts as logged in. Any other state clears the session and reopens the
        // login view, so the view keeps reappearing until a login succeeds.
        int loginState = PPBonjour.PPLoginState();
        if (loginState == 1)
        {
            mPPSession = paramNoti;
            GlobalModule.Instance.mPlatDataManager.LoginPP();
        }
        else 
        {
            Console.WriteLine("login callBack fail,  call login-");
                   mPPSession = string.Empty;
            PPBonjour.showLoginView();
        }
    }

    /**
       * logOffCallback 登出的回调函数
       * 最好watch这个callback，用于清理游戏端的userData
       */
    void U3D_logOffCallBack()
    {
        Console.WriteLine("U3D_logOffCallBack-");

        text="U3D_logOffCallBack";
        // The Login scene is loaded first, and then the flag is cleared, so that the Login scene
        // does not show the PP login view again by itself.
        GlobalModule.Instance.LoadLevel("Login");
        LoginManager.mIsPPNeedShowLogin = false;
    }

    /**
    showLoginView called on user update pas
   */
    void U3D_ppVerifyingUpdatePassCallBack()
    {

        Console.WriteLine("U3D_ppVerifyingUpdatePassCallBack-");

        PPBonjour.showLoginView();
        text = "showLoginView-";
    }
}
