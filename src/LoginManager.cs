/*
 * Runs the login scene. Start fetches the login server address over HTTP and stores it in
 * ServerConfig, then LoginInit connects and either hands off to a platform SDK login or logs in
 * with the saved account or opens the login popup. The buttons request the recommended server
 * list, open the account popup, or start the game, which loads the LoadData level only once the
 * SDK login, the stored alias and the server table url all check out. LoginCallBack and
 * GetServerListCallBack are public entry points that refresh the labels and open the server list;
 * other classes reach this object through the static Instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LoginManager : MonoBehaviour
{
	public GameObject serverListPop;
	public GameObject Account;
    public GameObject serverListBtn;
    public GameObject enterGameBtn;
    public RoleSelectionManager roleSelectionManager;
    public UISprite serverStateSprite;
    public UILabel accountLabel;
    public UILabel serverNameLabel;
    public UIProgressBar processBar;
    public string serverIp;
    public int serverPort;
    public int serverId;
    /// <summary>
    /// Set in Awake, so it holds the most recently awoken manager; the account list writes to
    /// accountLabel through it.
    /// </summary>
    public static LoginManager Instance;
    public UITexture warmingTex;
    public UIToggle showHitoryToggle;
    /// <summary>
    /// Being static, this flag outlasts scene reloads, so the PlatEnumPP init block in LoginInit
    /// runs at most once per process.
    /// </summary>
    public static bool mIsInterfaceInit = false;
    public static bool mIsPPNeedShowLogin = true;
	void Awake()
	{
        Instance = this;
	}

    // Use this for initialization
	void Start()
	{
        GlobalModule.Instance.isEnterLobby = false;
        Singleton<UserDataManager>.Instance.isAnounced = false;
		processBar.gameObject.SetActive(false);
		
        // These handlers are assigned with = and so replace any earlier handler on the buttons.
        UIEventListener.Get(serverListBtn).onClick = OnShowServerListPop;
		
		UIEventListener.Get(enterGameBtn).onClick = StartGame;
        UIEventListener.Get(Account).onClick = OnShowLoginPop;
		// Every SDK platform hides the Account button, but the isHG branch below turns it back on,
		// so isHG wins.
		if (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum != PlatEnum.PlatEnumBase)
			Account.gameObject.SetActive(false);
	
		if(GlobalModule.Instance.mPlatDataManager.isHG())
		{
			Account.gameObject.SetActive(true);
			warmingTex.gameObject.SetActive(true);
		}
		else
		{
			warmingTex.gameObject.SetActive(false);
		}
		Debuger.LogError("Login Manger Start");
		// Each failure in GetServerInfo starts a new GetServerInfo from its tip callback, so only
		// one chain should be running when this one begins.
		StopAllCoroutines();
		StartCoroutine(GetServerInfo());

        Singleton<UserDataManager>.Instance.mChatDataManager.mTeamMsgList.Clear();
	}

    void LoginInit()
    { 
		if(Config.Instance.isUseWebNotice && GlobalModule.Instance.mPlatDataManager.isHG())
		{
			SDKUtils.Instance.OpenWebView("http://games.example/notice.html");
		}

        // When the connection fails, nothing below runs: no login is tried and the history toggle
        // is left as it is.
        if (!GlobalModule.Instance.ConnectLoginServer())
        {
            return;
        }
		Debuger.Log("login start connect success");

		PlatEnum currentPlat = GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum;
		// On this platform the first pass only initializes the SDK and returns without starting a
		// login; later calls skip the block because mIsInterfaceInit stays true.
		if(currentPlat == PlatEnum.PlatEnumPP && !mIsInterfaceInit)
		{
			PPBonjour.initSDK(0, "YOUR_PP_APP_KEY", false, 10, true, true, true, "close recharge message"
			, true, true, true, true, "GlobalModule");
			mIsInterfaceInit = true;
			return;
		}

        // Login(true) runs before the labels are set, so on the default platform the saved
        // credentials are already sent when the account and last server are shown.
        if (MyPlayerPrefs.IsStoreAccountAlias())
        {
            string accountName = MyPlayerPrefs.GetAccountAlias();
            string pwd = MyPlayerPrefs.GetPwd();
            string ip = MyPlayerPrefs.GetLastServerIpAddr();
            int port = MyPlayerPrefs.GetLastServerPort();
            string name = MyPlayerPrefs.GetServerName();
			Login(true);
            accountLabel.text = accountName;
            serverIp = ip;
            serverPort = port;

            // This checks the raw serverName key; when it is absent, a placeholder replaces
            // GetServerName's result.
            if (PlayerPrefs.HasKey("serverName"))
            {
                serverNameLabel.text = name;
            }
            else
            {
                serverNameLabel.text = "（空）";
            }
        }
        else
        {
            Login(false);
        }

        // Closes the account history dropdown on both paths.
        showHitoryToggle.value = false;
    }

    /// <summary>
    /// Expects a reply of the form code|ip|port. For example, a reply of 0|host|9000 stores host
    /// and port 9000 and goes on to LoginInit. A non-zero code, a missing field, a bad port, an
    /// empty ip or port 0 each show an error tip whose callback starts this coroutine again.
    /// </summary>
    IEnumerator GetServerInfo()
    {
        WWW www = new WWW(Singleton<ServerConfig>.Instance.LoginServerUrl);
        yield return www;
        
        if (!string.IsNullOrEmpty(www.error))
        {
            
			GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("GlobalModule_GetLoginServerIpError"),delegate(){
				StartCoroutine(GetServerInfo());
			}, false);
            Debuger.LogError("服务器地址错误：url:" + www.url);
			yield break;
        }

        // Clearing first means a failed parse cannot leave an old address behind for the final
        // check.
        Singleton<ServerConfig>.Instance.LoginServerIp = string.Empty;
        Singleton<ServerConfig>.Instance.LoginServerPort = 0;
		string[] strTemp = www.text.Split('|');
		// An IndexOutOfRangeException from fewer than three fields and a FormatException from
		// int.Parse both land in the catch.
		try
		{
       		string res = strTemp[0].Trim();
       		if ("0" != res)
       		{
				Debug.LogError("res not zero, res = " + res);
				GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("GlobalModule_GetLoginServerIpError"),delegate(){
					StartCoroutine(GetServerInfo());
				}, false);
				Debuger.LogError("错误码：" + res);
				yield break;
        	}

        	Singleton<ServerConfig>.Instance.LoginServerIp = strTemp[1].Trim();
        	Singleton<ServerConfig>.Instance.LoginServerPort = int.Parse(strTemp[2].Trim());
		}
		catch(Exception e)
		{
			Debug.LogError("back msg err, msg =  " + www.text + " exception " + e.ToString());
			GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("GlobalModule_GetLoginServerIpError"),delegate(){
				StartCoroutine(GetServerInfo());
			}, false);
			Debuger.LogError("解析服务器数据异常：url:" + www.url);
			yield break;
		}

		Debuger.Log("get login server from php, ip = " + Singleton<ServerConfig>.Instance.LoginServerIp + " port = " + Singleton<ServerConfig>.Instance.LoginServerPort);
        // Also catches a well-formed reply that carries an empty ip or port 0.
        if (string.IsNullOrEmpty(Singleton<ServerConfig>.Instance.LoginServerIp) || Singleton<ServerConfig>.Instance.LoginServerPort == 0)
        {
            GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("GlobalModule_GetLoginServerIpError"), delegate()
			{
				StartCoroutine(GetServerInfo());
			}, false);
			Debuger.LogError("服务器地址错误：url:" + www.url);
			yield break;
        }
		// Reached only with a valid address in ServerConfig, which the connect in LoginInit relies
		// on.
		LoginInit();
    }

    //当玩家通过91/UC SDK登陆时，可以免账号密码直接登陆
    void Login(bool hasAccount)
    {
        // Each SDK platform value hands off to its own login call and ignores hasAccount. Only the
        // default branch uses it, sending the stored alias and password or opening the login
        // popup.
        switch (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum)
        {
            case PlatEnum.PlatEnumIOS91: 
                GlobalModule.Instance.mPlatDataManager.Login91();
                break;
            case PlatEnum.PlatEnumTbt: 
                GlobalModule.Instance.mPlatDataManager.LoginTbt();
                break;
            case PlatEnum.PlatEnumUC:
                GlobalModule.Instance.mPlatDataManager.LoginUC();
                break;
			case PlatEnum.PlatEnumMi:
				GlobalModule.Instance.mPlatDataManager.LoginMi();
				break;
			case PlatEnum.PlatEnumTorreTor:
				GlobalModule.Instance.mPlatDataManager.LoginTorreTor();
				break;
			case PlatEnum.PlatEnumKaiying:
				GlobalModule.Instance.mPlatDataManager.LoginKaiYing();
				break;
            case PlatEnum.PlatEnumBDY:
                GlobalModule.Instance.mPlatDataManager.LoginBd();
                break;
            case PlatEnum.PlatWdj:
                GlobalModule.Instance.mPlatDataManager.LoginWdj();
                break;
			case PlatEnum.PlatEnumPP:
				GlobalModule.Instance.mPlatDataManager.LoginPP();
				break;
			case PlatEnum.PlatEnum1SDK:
				GlobalModule.Instance.mPlatDataManager.LoginOneSdk();
				break;
			case PlatEnum.PlatEnumPubGame:
				GlobalModule.Instance.mPlatDataManager.LoginPubGame();
				break;
            default:
                //默认的登陆，账号密码登陆
                if (hasAccount)
                {
                    string accountName = MyPlayerPrefs.GetAccountAlias();
                    string pwd = MyPlayerPrefs.GetPwd();
                    Singleton<SendPacket>.Instance.LOGIN(accountName, pwd);
                }
                else
                {
                    PopViewManager.CreatePopPanel("Login/LoginPop");
                }
                break;
            
        }
	}

    /// <summary>
    /// ForceUpdate redraws the bar at once instead of waiting for its next update.
    /// </summary>
    public void UpdateProcessBar(float value)
    {
        processBar.value =  value;
        processBar.ForceUpdate();
    }

	#region 消息

    /// <summary>
    /// Paired with the removal in OnDisable, so a disabled or destroyed manager no longer receives
    /// PacketManager events.
    /// </summary>
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    /// <summary>
    /// Every opcode falls through to the default branch and is ignored.
    /// </summary>
    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        { 
            default: break;
        }
    }

    /// <summary>
    /// The not-registered error starts that same platform login again.
    /// </summary>
    void OnErr(Errcode errCode)
    {
        switch (errCode)
        {
            case Errcode.ERR_USER_91_NOT_REGISTER:
                GlobalModule.Instance.mPlatDataManager.Login91();
                break;
            default: break;
        }
    }
	#endregion

	#region server list pop
    private void OnShowServerListPop(GameObject sender)
    {
        string path = Singleton<UserDataManager>.Instance.recommendServerManager.tTableUrl;
        // Without a server table url or a stored alias, the player is sent back to login instead
        // of requesting the server list.
        if (string.IsNullOrEmpty(path) || MyPlayerPrefs.IsStoreAccountAlias() == false)
        {
            Debuger.LogError("table path err");
            Login(false);
            return;
        }

		GlobalModule.Instance.ShowLoading();
        // The request sends GetAccount, not the alias that is shown in the label.
        Singleton<SendPacket>.Instance.GET_RECOMMEND_SERVER(MyPlayerPrefs.GetAccount());
    }

    private void OnClosePop(GameObject sender)
    {
        sender.transform.parent.gameObject.SetActive(false);
    }
	#endregion

    /// <summary>
    /// The default branch returns true, so platforms without an SDK check count as logged in and
    /// depend on the alias and table checks in StartGame.
    /// </summary>
    bool IsLogin()
    { 
        switch (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum)
        {
            case PlatEnum.PlatEnumIOS91:
                return SdkConector.IsLogined();
            case PlatEnum.PlatEnumUC:
                return UCGameSdk.IsLogin();
            case PlatEnum.PlatEnumTorreTor:
                return LJSDK.Instance.isLogin;
            case PlatEnum.PlatEnumBDY:
                return BdGameSdk.isLogin;
            case PlatEnum.PlatWdj:
                return WdjGameSdk.IsLogin();
			case PlatEnum.PlatEnumPP:
				return PPBonjour.PPLoginState() == 1;
			case PlatEnum.PlatEnum1SDK:
				return OneSdkBridge.Instance.isLogin;
			case PlatEnum.PlatEnumPubGame:
				return PubGameBridge.Instance.isLogin;
            default:
                return true;
        }
    }

    /// <summary>
    /// The checks run in order: SDK login, stored alias, then table url, and any failure restarts
    /// login instead of loading. Worked case: on the default platform with no alias, IsLogin
    /// returns true, then Login(false) opens the login popup.
    /// </summary>
    public void StartGame(GameObject sender)
    {
        if (IsLogin() == false)
        {
            Login(false);
            return;
        }

        if (MyPlayerPrefs.IsStoreAccountAlias() == false)
        {
            Login(false);
            return;
        }

        if (string.IsNullOrEmpty(Singleton<UserDataManager>.Instance.recommendServerManager.tTableUrl))
        { 
            Login(false);
            return;
        }
        string path = Singleton<UserDataManager>.Instance.recommendServerManager.tTableUrl;
        if (string.IsNullOrEmpty(path))
        {
            Debuger.LogError("table path err");
            GlobalModule.Instance.ShowTextTips(Singleton<UserDataManager>.Instance.recommendServerManager.tStopDesc);
            return;
        }
        // The bar is reset to zero and shown before LoadData starts, and UpdateProcessBar moves it
        // from there.
        processBar.gameObject.SetActive(true);
        processBar.value = 0;
        processBar.ForceUpdate();
        
        GlobalModule.Instance.LoadLevel("LoadData");
    }

	private void OnShowLoginPop(GameObject sender)
    {
		// A table url with an unbound account is the guest case shown in LoginCallBack, so the
		// register popup opens to bind it; otherwise the plain login popup opens.
		if (string.IsNullOrEmpty(Singleton<UserDataManager>.Instance.recommendServerManager.tTableUrl) == false && Singleton<UserDataManager>.Instance.mLoginDataManager.tIsBind == false)
        {
            PopViewManager.CreatePopPanel("Login/RegisterPop");
        }
        else
        {
			PopViewManager.CreatePopPanel("Login/LoginPop");
        }
    }




    void ShowTips(string info)
    {
        GlobalModule.Instance.ShowTips(info);
    }

    #region logincallback
    public void ResetInstance()
    {
        Debuger.LogError("Reset Login Instance");
    }

    /// <summary>
    /// 密码验证成功后的回调：跳转到服务器选择界面
    /// </summary>
    public void LoginCallBack()
    {
        // The alias is shown first and then replaced by the guest label when the account is not
        // bound.
        accountLabel.text = MyPlayerPrefs.GetAccountAlias();
		if (!Singleton<UserDataManager>.Instance.mLoginDataManager.tIsBind)
		{
			accountLabel.text = LabelDescManager.GetStr("LoginManager_GuestAccount");
		}

        // The last server ip, port and id are reloaded from stored prefs, replacing any values set
        // in LoginInit.
        serverIp = MyPlayerPrefs.GetLastServerIpAddr();
        serverPort = MyPlayerPrefs.GetLastServerPort();
        serverId = MyPlayerPrefs.GetServerId();

		GlobalModule.Instance.CloseLoading();
        serverStateSprite.spriteName = Singleton<UserDataManager>.Instance.recommendServerManager.tServerStatusStr;

        // Both popups are looked up by child name under PopViewManager and closed if present, so
        // whichever one sent the login is dismissed.
        Transform pop;
        pop = PopViewManager.Instance.transform.FindChild("LoginPop");
        if (pop != null)
        {
            PopViewManager.ClosePopPanel(pop.gameObject);
        }
        pop = PopViewManager.Instance.transform.FindChild("RegisterPop");
        if (pop != null)
        {
            PopViewManager.ClosePopPanel(pop.gameObject);
        }

        if (Config.Instance.isUseXWLogSdk)
        {
            BrivezaLogSdk.LogRegister("2");
            BrivezaLogSdk.LogLogin("2");
        }
        if (Config.Instance.isUseTNK)
        {
            TnkAd.Plugin.Instance.actionCompleted(TnkAd.TnkAction.login);
        }
    }

    /// <summary>
    /// The popup is activated before Init because GetComponentInChildren skips inactive objects by
    /// default.
    /// </summary>
    public void GetServerListCallBack()
    {
        serverListPop.SetActive(true);
        serverListPop.transform.GetComponentInChildren<ServerListManager>().Init();
    }
    #endregion

}
