/*
 * Works out which distribution platform and device runtime the game runs under, and drives login,
 * analytics keys and version checks from that. Most of PlatDataManager's answers start from
 * CurrentPlatEnum, which is read from Config on every access and forced to Base in the Unity
 * editor. Each per-SDK Login method follows the same shape: when no LoginManager object exists it
 * loads the Login level and stops; otherwise it either sends a platform login packet with the SDK
 * user id or asks the SDK to log in. PlatVersionCodeManager fills a per-platform, per-runtime
 * version table from config, and later overwrites one entry from a server packet before showing an
 * update prompt. XyConnect reacts to init, login and logout notifications by starting the
 * error-code load, sending the login packet or returning to the Login level.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using LitJson;
using UnityEngine;


/// <summary>
/// Stateless apart from a few public fields: platform, runtime and analytics answers are recomputed
/// from Config.Instance and the SDK singletons on each property read, so nothing here needs to be
/// refreshed when config changes.
/// </summary>
public class PlatDataManager
{
    /// <summary>
    /// App-key fields. TalkDataAccount picks one of them from the forced login server and the
    /// current platform.
    /// </summary>
    private string mSelfTdga = "YOUR_TALKINGDATA_APP_ID_SELF";
    private string mLiantongTdgaJzsg = "YOUR_TALKINGDATA_APP_ID_LIANTONG_JZSG";
    private string mLiantongTdgaLwyx = "YOUR_TALKINGDATA_APP_ID_LIANTONG_LWYX";
    private string mTaiwangTdgaZgxc = "YOUR_TALKINGDATA_APP_ID_TAIWAN_ZGXC";
    private string mHgTdgaRxsg = "YOUR_TALKINGDATA_APP_ID_HG_RXSG";
    private string mSnsgzTdga = "YOUR_TALKINGDATA_APP_ID_SNSGZ";
    private string mZgxcPub = "YOUR_TALKINGDATA_APP_ID_ZGXC_PUB";
    private string mSnsgz360 = "YOUR_TALKINGDATA_APP_ID_SNSGZ_360";
	private string mMjsgz = "YOUR_TALKINGDATA_APP_ID_MJSGZ";

    private bool mIsUseTalkData;

	public string mKyPayUrl;

	private bool mIsUseParty;

    /// <summary>
    /// Version table that PlatVersionCode and the version packet handler reach through
    /// GlobalModule.Instance.mPlatDataManager. It stays empty until ResetPlatVersionInfo runs.
    /// </summary>
    public PlatVersionCodeManager mPlatVersionCodeManager = new PlatVersionCodeManager();

    public string sessionUrl = string.Empty;

	private bool mIsUseAppsFlyer=true;
        
    /// <summary>
    /// Written by Login91 from GetId91 and by LoginMi from MiSdkAPI.LoginId. It holds whichever of
    /// those two ran last.
    /// </summary>
    public string mId91 = string.Empty;
	public string mIdTmt = string.Empty;
    /// <summary>
    /// Read from config on each access. PlatVersionCodeForRuntime uses it to swap Android for a
    /// regional runtime on Pelranex builds.
    /// </summary>
    public MyRuntimePlatform mMyRuntimePlatform
    {
        get
        {
            return Config.Instance.configVersionInfo.myRuntimePlatform;
        }
    }
    /// <summary>
    /// Keyed on CurrentPlatEnum, so in the editor, where the platform is Base, this is false.
    /// </summary>
    public bool isHG()
    {
        bool isHG = false;
        switch (CurrentPlatEnum)
        {
            case PlatEnum.PlatEnumTStore:
			case PlatEnum.PlatEnumHGGooglePlay:
			case PlatEnum.PlatEnumHGIOS:
                return true;
        }

        return false;
    }
    /// <summary>
    /// Push is used only when the config flag is set and the game is not running in the Windows or
    /// macOS editor.
    /// </summary>
    public bool IsUseJPush
    {
        get
        {
            bool isUPush = Config.Instance.isUsePush;
            if (false == isUPush)
            {
                return false;
            }

            if ((Application.platform == RuntimePlatform.WindowsEditor) || (Application.platform == RuntimePlatform.OSXEditor))
            {
                return false;
            }

            return true;
        }
    }
    

	/// <summary>
	/// The checks run in order: no analytics key (TalkDataAccount is empty), then editor, then the
	/// config flag. A platform with no matching key rule turns analytics off even when the flag is
	/// on.
	/// </summary>
	public bool IsUseTalkData
    {
		get
        {
            if (string.Empty == TalkDataAccount)
            {
                return false;
            }

            if ((Application.platform == RuntimePlatform.WindowsEditor) || (Application.platform == RuntimePlatform.OSXEditor))
            {
                return false;
            }

            return Config.Instance.isUseTalkingData;
        }
    }

	public bool IsUseParty
	{
		get
		{
			return mIsUseParty;
		}
	}

	/// <summary>
	/// Reads the config flag directly on every access.
	/// </summary>
	public bool IsUseAppsFlyer
	{
		get
		{
			return Config.Instance.isUseAppsFlyer;
		}
	}

    /// <summary>
    /// Same mapping as GetPlatName, applied to CurrentPlatEnum. This one also names HGGooglePlay
    /// and Xy, which GetPlatName reports by their enum member name instead.
    /// </summary>
    public string PlatName
    {
        get
        {

            PlatEnum platEnum = CurrentPlatEnum;
            switch (platEnum)
            {
                case PlatEnum.PlatEnumBase:
                    return "基础平台";                    
                case PlatEnum.PlatEnumMi:
                    return "小米";
                case PlatEnum.PlatEnumIOS91:
                    return "91";
                case PlatEnum.PlatEnumBDY:
                    return "百度云";
                case PlatEnum.PlatEnumUC:
                    return "UC";                
				case PlatEnum.PlatEnumTbt:
					return "同步推";
                case PlatEnum.PlatWdj:
                    return "豌豆荚";
                case PlatEnum.PlatEnumPelranex:
                    return "示例平台";
                case PlatEnum.PlatEnumIOSAppStore:
                    return "appstore平台";
                case PlatEnum.PlatEnumPP:
                    return "pp助手";
                case PlatEnum.PlatEnumTorreTor:
                // TorreTor builds report the name of the channel in the manifest PlatCode. If
                // there is no code, the error is logged, the break leaves the switch and the
                // base-platform name after it is returned.
                if (mPlatTorreTorSubEnum == PlatTorreTorSubEnum.PlatBase)
                    {
                        Debug.LogError("PlatName get err, platEnum = " + platEnum);
                    }
                    else
                    {
                        return GetPlatName((PlatEnum)mPlatTorreTorSubEnum);
                    }
                    break;
                case PlatEnum.PlatEnumTStore:
                    return "TStore";
				case PlatEnum.PlatEnum1SDK:
					// Same handling as TorreTor, but the sub-code comes from OneSdkBridge's
					// manifest.
					if (mPlat1SdkSubEnum == PlatTorreTorSubEnum.PlatBase)
					{
						Debug.LogError("PlatName get err, platEnum = " + platEnum);
					}
					else
					{
						return GetPlatName((PlatEnum)mPlat1SdkSubEnum);
					}
					break;
				case PlatEnum.PlatEnumHGGooglePlay:
					return "HGGooglePlay";
                case PlatEnum.PlatEnumXy:
                    return "KyXy";
                case PlatEnum.PlatEnumQihoo360:
                    return "奇虎360";
                case PlatEnum.PlatEnumPubGame:
                    return "PubGame";
                case PlatEnum.PlatEnumHGIOS:
					return "HGAppStore";
                // Platforms without a case report their enum member name.
                default:
                    return platEnum.ToString();
            }

            return "基础平台";
        }
    }

    /// <summary>
    /// Takes the platform as an argument. The TorreTor and 1SDK cases still read the current
    /// manifest sub-codes, cast them to PlatEnum and call this method again with that value.
    /// </summary>
    public string GetPlatName(PlatEnum mPlatEnum)
    {

        PlatEnum platEnum = mPlatEnum;
        switch (platEnum)
        {
            case PlatEnum.PlatEnumBase:
                return "基础平台";
            case PlatEnum.PlatEnumMi:
                return "小米";
            case PlatEnum.PlatEnumIOS91:
                return "91";
            case PlatEnum.PlatEnumBDY:
                return "百度云";
            case PlatEnum.PlatEnumUC:
                return "UC";
            case PlatEnum.PlatEnumTbt:
                return "同步推";
            case PlatEnum.PlatWdj:
                return "豌豆荚";
            case PlatEnum.PlatEnumPelranex:
                return "示例平台";
            case PlatEnum.PlatEnumIOSAppStore:
                return "appstore平台";
            case PlatEnum.PlatEnumPP:
                return "pp助手";
            case PlatEnum.PlatEnumTorreTor:
                if (mPlatTorreTorSubEnum == PlatTorreTorSubEnum.PlatBase)
                {
                    Debug.LogError("PlatName get err, platEnum = " + platEnum);
                }
                else
                {
                    return GetPlatName((PlatEnum)mPlatTorreTorSubEnum);
                }
                break;
            case PlatEnum.PlatEnumTStore:
                return "TStore";
            case PlatEnum.PlatEnum1SDK:
				if (mPlat1SdkSubEnum == PlatTorreTorSubEnum.PlatBase)
				{
					Debug.LogError("PlatName get err, platEnum = " + platEnum);
				}
				else
				{
					return GetPlatName((PlatEnum)mPlat1SdkSubEnum);
				}
				break;
            case PlatEnum.PlatEnumQihoo360:
                return "奇虎360";
            case PlatEnum.PlatEnumPubGame:
                return "PubGame";
            case PlatEnum.PlatEnumHGIOS:
                return "HGAppStore";
            default:
                return platEnum.ToString();
        }

        return "基础平台";
    }
   

    
	/// <summary>
	/// Editor runs always report Base whatever the config says, so names, analytics keys, version
	/// lookups and LoginByType all follow the Base path in the editor.
	/// </summary>
	public PlatEnum CurrentPlatEnum
    {
        get
        {
            if ((Application.platform == RuntimePlatform.WindowsEditor) || (Application.platform == RuntimePlatform.OSXEditor))
            {
                return PlatEnum.PlatEnumBase;
            }
            return Config.Instance.targetPlat;
        }
    }

    /// <summary>
    /// Parses the manifest PlatCode from LJSDK on every read. For example, "12" gives
    /// (PlatTorreTorSubEnum)12. Null or empty gives PlatBase, and a non-numeric string makes
    /// Int32.Parse throw FormatException.
    /// </summary>
    public PlatTorreTorSubEnum mPlatTorreTorSubEnum
    {
        get
        {
            string strCode = LJSDK.Instance.getManifestData("PlatCode");
            if (!String.IsNullOrEmpty(strCode))
            {
                return (PlatTorreTorSubEnum)(Int32.Parse(strCode));
            }
            return PlatTorreTorSubEnum.PlatBase;
        }
    }
    /// <summary>
    /// Same parsing as mPlatTorreTorSubEnum, but the manifest is read through OneSdkBridge.
    /// </summary>
    public PlatTorreTorSubEnum mPlat1SdkSubEnum
    {
        get
        {
            string strCode = OneSdkBridge.Instance.getManifestData("PlatCode");
            if (!String.IsNullOrEmpty(strCode))
            {
                return (PlatTorreTorSubEnum)(Int32.Parse(strCode));
            }
            return PlatTorreTorSubEnum.PlatBase;
        }
    }

    /// <summary>
    /// Outside the Login scene, where no LoginManager object exists, this only loads the Login
    /// level. A packet or SDK login call happens only once that object exists. When logged in, the
    /// uin goes out with login type PlatBDY.
    /// </summary>
    public void Login91()
    {
        bool islogined = SdkConector.IsLogined();
		Debuger.Log("Login91");
		if (islogined)
        {
            // The id is cached before the scene check, so it updates even on the path that only
            // loads the level.
            mId91 = GetId91();
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");

            }
            else
            {
                var id91 = SdkConector.loginUin();
                Debuger.Log("unity before id91 = " + id91);
                Singleton<SendPacket>.Instance.LOGIN_PLAT_BY_TYPE(PlatTorreTorSubEnum.PlatBDY, id91);
                Debuger.Log("unity after id91 = " + id91);
            }
        }
        else
        {
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                Debuger.Log("before call 91 login");
                SdkConector.NdLogin();
                Debuger.Log("after call 91 login ");
            }
			Debuger.LogError("unity init finish login ");
		}
    }

    public string GetId91()
    {
        // Returns an empty string and logs an error when the SDK reports no login, so callers must
        // handle an empty id.
        bool islogined = SdkConector.IsLogined();
        if (!islogined)
        {
            Debuger.LogError("GetId91 is not login");
            return string.Empty;
        }
        return SdkConector.loginUin();
    }


    /// <summary>
    /// Same flow as Login91, using the Tbt SDK's state and user id with login type PlatTbt. No id
    /// is cached.
    /// </summary>
    public void LoginTbt()
    {
        bool islogined = TbtSdkCallBack.TBIsLogined();
        if (islogined)
        {
            string tbtId = TbtSdkCallBack.TBUserID();
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                Singleton<SendPacket>.Instance.LOGIN_PLAT_BY_TYPE(PlatTorreTorSubEnum.PlatTbt, tbtId);
                Debuger.Log("login tbt call");
            }
        }
        else
        {
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                Debuger.Log("before call tbt login");
                TbtSdkCallBack.TBLogin();
                Debuger.Log("after call tbt login ");
            }
            Debuger.LogError("unity init finish login ");
        }
    }


    /// <summary>
    /// Same flow as Login91. The Mi login id is also stored in mId91, overwriting any value set by
    /// Login91.
    /// </summary>
    public void LoginMi()
    {
        Debuger.Log("LoginMi");
		if (MiSdkAPI.IsLogined())
		{
			mId91 = MiSdkAPI.LoginId;
			if (GameObject.Find("LoginManager") == null)
			{
				GlobalModule.Instance.LoadLevel("Login");

			}
			else
			{
				var loginId = MiSdkAPI.LoginId;
				Debuger.Log("unity before mi=" + loginId);
				Singleton<SendPacket>.Instance.LOGIN_PLAT_BY_TYPE(PlatTorreTorSubEnum.PlatMi, loginId);
				Debuger.Log("unity after id91=" + loginId);
			}
		}
		else
		{
			if (GameObject.Find("LoginManager") == null)
			{
				GlobalModule.Instance.LoadLevel("Login");
			}
			else
			{
				Debuger.Log("before call MI login");
				MiSdkAPI.MiLogin();
				Debuger.Log("after call Mi login ");
			}
			Debuger.LogError("unity init finish login ");
		}
    }

    /// <summary>
    /// Logged-out path inside the Login scene asks LJSDK to log in, passing "Login". Logged-in path
    /// sends the channel user id.
    /// </summary>
    public void LoginTorreTor()
    {
        bool islogined = LJSDK.Instance.isLogin;
		Debuger.LogError("LoginTorreTor" + islogined + " isLogin " + LJSDK.Instance.isLogin);
		if (islogined)
		{
			if (GameObject.Find("LoginManager") == null)
			{
				GlobalModule.Instance.LoadLevel("Login");
			}
			else
			{
				// The login type is the manifest sub-code, not TorreTor itself, so the server sees
				// the concrete channel.
				Singleton<SendPacket>.Instance.LOGIN_PLAT_BY_TYPE(mPlatTorreTorSubEnum, LJSDK.Instance.xMUser.ChannelUserId);
			}
		}
		else
		{
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                LJSDK.Instance.Login("Login");
            }
		}
    }

    /// <summary>
    /// Uses the 1SDK manifest sub-code as the login type, and the channel user id converted with
    /// ToString as the id.
    /// </summary>
    public void LoginOneSdk()
    {
        bool islogined = OneSdkBridge.Instance.isLogin;
        Debuger.LogError("LoginOneSdk" + islogined + " isLogin " + OneSdkBridge.Instance.isLogin);
        if (islogined)
        {
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                Singleton<SendPacket>.Instance.LOGIN_PLAT_BY_TYPE(mPlat1SdkSubEnum, OneSdkBridge.Instance.user.getChannelUserId().ToString());
            }
        }
        else
        {
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                OneSdkBridge.Instance.Login();
            }
        }
    }


    /// <summary>
    /// Same flow with the PubGame bridge; the login type is always PlatEnumPubGame.
    /// </summary>
    public void LoginPubGame()
    {
        bool islogined = PubGameBridge.Instance.isLogin;
        Debuger.LogError("PubGameBridge" + islogined + " isLogin " + PubGameBridge.Instance.isLogin);
        if (islogined)
        {
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                Singleton<SendPacket>.Instance.LOGIN_PLAT_BY_TYPE(PlatTorreTorSubEnum.PlatEnumPubGame, PubGameBridge.Instance.userId);
            }
        }
        else
        {
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                PubGameBridge.Instance.Login();
            }
        }
    }

    /// <summary>
    /// Unlike the other Login methods, this one skips the login-state and LoginManager checks and
    /// hands straight to the SDK.
    /// </summary>
    public void LoginPelraNex()
    {
		Debuger.Log("LoginPelraNex");
		PelraNexConnect.PelranexLogin();
    }

    /// <summary>
    /// Hands straight to the SDK with no state or scene check, like LoginPelraNex.
    /// </summary>
    public void LoginKaiYing()
    {
		Debuger.Log("LoginKaiYing");
		KaiYingConnect.KaiyingLogin();
    }

    /// <summary>
    /// When logged in, this sends LOGIN_SESSION instead of a platform-typed login, so no user id is
    /// passed from here.
    /// </summary>
    public void LoginUC()
    {
        bool islogined = UCGameSdk.IsLogin();
		Debuger.Log("Login91");
        if (islogined)
        {
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");

            }
            else
            {
                Singleton<SendPacket>.Instance.LOGIN_SESSION();
            }
        }
        else
        {
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                UCGameSdk.Login();
            }
			Debuger.LogError("unity init finish login ");
		}
    }

    public void LoginPP()
    {
        // Only a login state of exactly 1 counts as logged in; every other value takes the login
        // path.
        bool islogined = PPBonjour.PPLoginState() == 1 ? true : false;
		Debuger.Log("Login91");
        if (islogined)
        {
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                Singleton<SendPacket>.Instance.LOGIN_SESSION();
            }
        }
        else
        {
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");

            }
            else
            {
                Console.WriteLine("LoginPP call login-");
                //防止初始化没执行完，初始化的回调，沒有显示登陆的时候被调用显示登陆界面
                if (LoginManager.mIsPPNeedShowLogin)
                {
                    PPBonjour.showLoginView();
                }
                else
                {
                    LoginManager.mIsPPNeedShowLogin = true;
                }
            }
			Debuger.LogError("unity init finish login ");
		}
    }

    /// <summary>
    /// Same flow as Login91, with the BD user id and login type PlatBDY.
    /// </summary>
    public void LoginBd()
    {
        bool islogined = BdGameSdk.isLogin;
		Debuger.Log("Login91");
        if (islogined)
        {
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                Singleton<SendPacket>.Instance.LOGIN_PLAT_BY_TYPE(PlatTorreTorSubEnum.PlatBDY, BdGameSdk.BdGetUserId());
            }
        }
        else
        {
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                BdGameSdk.BdLogin();
            }
			Debuger.LogError("unity init finish login ");
		}
    }

    /// <summary>
    /// Same flow as the other SDK logins, with one extra guard on the logged-in path.
    /// </summary>
    public void LoginWdj()
    {
        bool islogined = WdjGameSdk.IsLogin();
        Debuger.Log("Loginwdj");
        if (islogined)
        {
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                string uid = WdjGameSdk.GetUid();
                // The SDK can report logged in while returning no uid. In that case it logs in
                // again instead of sending an empty id.
                if (string.IsNullOrEmpty(uid))
                {
                    WdjGameSdk.Login();
                    return;
                }
                Singleton<SendPacket>.Instance.LOGIN_PLAT_BY_TYPE(PlatTorreTorSubEnum.PlatWanDouJia, WdjGameSdk.GetUid());
            }
        }
        else
        {
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                WdjGameSdk.Login();
            }
			Debuger.LogError("unity init finish login ");
		}
    }

    /// <summary>
    /// Same shape as LoginWdj: an empty user id while logged in triggers another SDK login instead
    /// of a packet.
    /// </summary>
    public void Login360()
    {
        bool islogined = QihooBridge.isLogin;
        if (islogined)
        {
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                string uid = QihooBridge.userid;
                if (string.IsNullOrEmpty(uid))
                {
                    QihooBridge.Login();
                    return;
                }
                Singleton<SendPacket>.Instance.LOGIN_PLAT_BY_TYPE(PlatTorreTorSubEnum.PlatEnumQihoo360, QihooBridge.userid);
            }
        }
        else
        {
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                QihooBridge.Login();
            }
            Debuger.LogError("unity init finish login ");
        }
    }

    /// <summary>
    /// Returns an empty string when no rule matches, which makes IsUseTalkData false. In the editor
    /// the platform is Base, so the self key is returned unless KyDnyOnline is forced.
    /// </summary>
    public string TalkDataAccount
    {
        get
        {
            var crtEnum = CurrentPlatEnum;

			// Order matters here. A forced KyDnyOnline server wins over every platform. Pelranex,
			// PubGame and Base then win over the remaining forced-server checks, and Qihoo360 is
			// tested before the Snsgz server.
			if (Config.Instance.forceLoginServerEnum == ForceLoginServerEnum.ForceLoginServerEnumKyDnyOnline)
			{
				return mMjsgz;
			}

			if (crtEnum == PlatEnum.PlatEnumPelranex)
			{
				return mTaiwangTdgaZgxc;
			}

			if (crtEnum == PlatEnum.PlatEnumPubGame)
			{
				return mZgxcPub;
			}

			if (crtEnum == PlatEnum.PlatEnumBase)
			{
				return mSelfTdga;
			}

            // Example: a Qihoo360 build with ChinaOnline forced returns mLiantongTdgaLwyx, because
            // the forced-server checks run before the Qihoo360 test.
            if (Config.Instance.forceLoginServerEnum == ForceLoginServerEnum.ForceLoginServerEnumLiantongOnline)
            {
                return mLiantongTdgaJzsg;
            }

            if (Config.Instance.forceLoginServerEnum == ForceLoginServerEnum.ForceLoginServerEnumChinaOnline)
            {
                return mLiantongTdgaLwyx;
            }

            if (Config.Instance.forceLoginServerEnum == ForceLoginServerEnum.ForceLoginServerEnumHgOnline)
            {
                return mHgTdgaRxsg;
            }

            if (crtEnum == PlatEnum.PlatEnumQihoo360)
            {
                return mSnsgz360;
            }

            if (Config.Instance.forceLoginServerEnum == ForceLoginServerEnum.ForceLoginServerEnumSnsgzOnline)
            {
                return mSnsgzTdga;
            }

			return string.Empty;
        }
    }

    public string GetTGAAccountName()
    {
        // Joins account and server id with a pipe. For example, account "abc" on server 3 gives
        // "abc|3".
        return (MyPlayerPrefs.GetAccount() + "|" + MyPlayerPrefs.GetServerId().ToString());
    }

    /// <summary>
    /// Only 1SDK and Oppo query an SDK. Every other platform reports logged in, so LoginByType goes
    /// straight to the id lookup for them.
    /// </summary>
    public bool IsLogin(PlatEnum plat)
    {
        switch (plat)
        {
            case PlatEnum.PlatEnum1SDK:
                return OneSdkBridge.Instance.isLogin;
            case PlatEnum.PlatEnumOppo:
                return SDKBridge.Instance.isLogin;
            default:
                return true;
        }
    }

    /// <summary>
    /// Only Oppo has an id source here. Every other platform gets an empty string, which makes
    /// LoginByType call PlatCallLogin instead of sending a packet.
    /// </summary>
    private string GetPlatId(PlatEnum plat)
    {
        switch (plat)
        {
            case PlatEnum.PlatEnumOppo:
                return SDKBridge.Instance.userId;
        }
        return String.Empty;
    }

    /// <summary>
    /// Only Oppo starts an SDK login. For every other platform this does nothing.
    /// </summary>
    private void PlatCallLogin(PlatEnum plat)
    {
        switch (plat)
        {
            case PlatEnum.PlatEnumOppo:
                SDKBridge.Instance.LoginSdk(string.Empty);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Generic login built from IsLogin, GetPlatId and PlatCallLogin. A login packet goes out only
    /// when the player is logged in, the Login scene is loaded and a non-empty id was found; any
    /// other case either loads the level or calls PlatCallLogin.
    /// </summary>
    public void LoginByType()
    {
        PlatEnum tCrtEnum = CurrentPlatEnum;
        bool tIslogined = IsLogin(tCrtEnum);
        if (tIslogined)
        {
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                string tPlatId = GetPlatId(tCrtEnum);
                // An empty id while logged in asks the SDK to log in again rather than sending an
                // empty id.
                if (String.IsNullOrEmpty(tPlatId))
                {
                    PlatCallLogin(tCrtEnum);
                    return;
                }
                if (tCrtEnum == PlatEnum.PlatEnum1SDK)
                {
                    Singleton<SendPacket>.Instance.LOGIN_PLAT_BY_TYPE(mPlat1SdkSubEnum, tPlatId);
                }
                else if (tCrtEnum == PlatEnum.PlatEnumTorreTor)
                {
                    Singleton<SendPacket>.Instance.LOGIN_PLAT_BY_TYPE(mPlatTorreTorSubEnum, tPlatId);
                }
                else
                {
                    // Sending the top-level plat as the login type assumes PlatTorreTorSubEnum and
                    // PlatEnum share numeric values for this plat.
                    Singleton<SendPacket>.Instance.LOGIN_PLAT_BY_TYPE((PlatTorreTorSubEnum)tCrtEnum, tPlatId);
                }
            }
        }
        else
        {
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                PlatCallLogin(tCrtEnum);
            }
            Debuger.LogError("unity init finish login ");
        }
    }
}

/// <summary>
/// One platform's version entry for one runtime. The update fields stay at their defaults until
/// ChangePlatVersionCode writes them.
/// </summary>
public class PlatVersionCodeForRuntime
{
    private MyRuntimePlatform myRuntimePlatform;

    public int tVersion;
    public bool tIsFoceUpdate;
    public string tUpdateUrl;
    public bool tIsUseSelfUpdate;

    /// <summary>
    /// The setter stores the runtime key. The getter can report the configured regional runtime
    /// instead, as described below.
    /// </summary>
    public MyRuntimePlatform mMyRuntimePlatform
    {
        set 
        {
            myRuntimePlatform = value;
        }
        get
        {
            MyRuntimePlatform mReturnVal = GlobalModule.Instance.mPlatDataManager.mMyRuntimePlatform;
            // On Pelranex builds, an Android entry reports the configured regional platform
            // instead of plain Android, but only when that value lies between
            // JapanRuntimePlatformAndroid and TaiwanRuntimePlatformCenter. This relies on the
            // regional members being declared contiguously in MyRuntimePlatform; reordering that
            // enum changes which values pass.
            if ((GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatEnumPelranex) && (myRuntimePlatform == MyRuntimePlatform.RuntimePlatformAndroid) 
                    && (mReturnVal >= MyRuntimePlatform.JapanRuntimePlatformAndroid) && (mReturnVal <= MyRuntimePlatform.TaiwanRuntimePlatformCenter))
            {
                return mReturnVal;
            }
            return myRuntimePlatform;
        }
    }
}

/// <summary>
/// Maps a runtime to its version entry for one platform. AddPlatVersionCode fills only the iOS and
/// Android keys.
/// </summary>
public class PlatVersionCode
{
    public PlatEnum mPlatEnum;
    public Dictionary<MyRuntimePlatform, PlatVersionCodeForRuntime> mPlatVersionCodeForRuntimeDic = new Dictionary<MyRuntimePlatform, PlatVersionCodeForRuntime>();

    /// <summary>
    /// The runtime is keyed once in the dictionary and also stored on the entry. Adding the same
    /// runtime again replaces the earlier entry.
    /// </summary>
    public void AddRuneTimePlat(MyRuntimePlatform runTimePlat, int version)
    {
        PlatVersionCodeForRuntime mPlatVersionCodeRun = new PlatVersionCodeForRuntime();
        mPlatVersionCodeRun.mMyRuntimePlatform = runTimePlat;
        mPlatVersionCodeRun.tVersion = version;

        mPlatVersionCodeForRuntimeDic[runTimePlat] = mPlatVersionCodeRun;
    }

    /// <summary>
    /// Base uses the iOS entry whatever the device. Other platforms look up the device runtime; on
    /// anything other than Android or iPhone that is RuntimePlatformBase, which has no entry, so an
    /// error is logged and null is returned.
    /// </summary>
    public PlatVersionCodeForRuntime GetPlatVersionCodeForRuntime()
    {
        PlatVersionCodeForRuntime platVersionCodeForRuntime = null;

        if (mPlatEnum == PlatEnum.PlatEnumBase)
        {
            platVersionCodeForRuntime = mPlatVersionCodeForRuntimeDic[MyRuntimePlatform.RuntimePlatformIos];
        }
        else
        {
            MyRuntimePlatform runtimePlatformType = GlobalModule.Instance.mPlatDataManager.mPlatVersionCodeManager.GetCurMyRuntimePlatform();
            if (mPlatVersionCodeForRuntimeDic.ContainsKey(runtimePlatformType))
            {
                platVersionCodeForRuntime = mPlatVersionCodeForRuntimeDic[runtimePlatformType];
            }
            else
            {
                Debug.LogError("PlatVersionCodeForRuntime PlatVersionCodeForRuntime err, runEnum = " + runtimePlatformType);
            }
        }

        return platVersionCodeForRuntime;
    }
}

/// <summary>
/// Holds one PlatVersionCode per platform and resolves the one for the running build.
/// </summary>
public class PlatVersionCodeManager
{
    public Dictionary<PlatEnum, PlatVersionCode> mPlatVersionCode = new Dictionary<PlatEnum, PlatVersionCode>();

    /// <summary>
    /// Rebuilds the table from config. If the config list names the same platform twice, the later
    /// entry replaces the earlier one.
    /// </summary>
    public void ResetPlatVersionInfo()
    {
        mPlatVersionCode.Clear();

        foreach (var mConfigVersionInfo in Config.Instance.jsConfig.configVersionCodeList)
        {
            AddPlatVersionCode(mConfigVersionInfo.targetPlat, mConfigVersionInfo.iosVersion, mConfigVersionInfo.androidVersion);
        }
    }

    /// <summary>
    /// Resolves the platform after the substitutions below, then looks it up in the table.
    /// </summary>
    public PlatVersionCode GetPlatVersionCode()
    {
        // The lookup key is the concrete channel. TorreTor and 1SDK are replaced by their manifest
        // sub-code, and IOS91 shares the BDY entry. For example, a 1SDK build whose manifest
        // PlatCode is the Mi code reads the Mi version entry.
        PlatEnum platEnum = GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum;
        PlatVersionCode retPlatVersionCode = null;
        if (platEnum == PlatEnum.PlatEnumTorreTor)
        {
            // This cast assumes each PlatTorreTorSubEnum value has the same number as the matching
            // PlatEnum member.
            platEnum = (PlatEnum)GlobalModule.Instance.mPlatDataManager.mPlatTorreTorSubEnum;
        }
        if (platEnum == PlatEnum.PlatEnum1SDK)
        {
            platEnum = (PlatEnum)GlobalModule.Instance.mPlatDataManager.mPlat1SdkSubEnum;
        }

        if (platEnum == PlatEnum.PlatEnumIOS91)
        {
            platEnum = PlatEnum.PlatEnumBDY;
        }

        if (mPlatVersionCode.ContainsKey(platEnum))
        {
            retPlatVersionCode = mPlatVersionCode[platEnum];
        }
        else
        {
            // The log comes first, and the indexer read that follows throws KeyNotFoundException
            // because the key is missing.
            Debug.LogError("GetPlatVersionCode PlatVersionCode not found, platEnum = " + platEnum);
            retPlatVersionCode = mPlatVersionCode[platEnum];
        }

        return retPlatVersionCode;
    }

    /// <summary>
    /// Each click opens the URL and shows the same tips again with the same arguments, so the
    /// prompt comes back after every click.
    /// </summary>
    private void ShowUpdateTips(string title, string str, string openUrl)
    {
        GlobalModule.Instance.ShowUpdateTips(title, str, false, OnUpdateButtonClick);

        void OnUpdateButtonClick()
        {
            Application.OpenURL(openUrl);

            ShowUpdateTips(title, str, openUrl);
        }
    }

    /// <summary>
    /// Reads, in order: platform int, runtime int, force flag int, URL string, self-update flag
    /// int, version int, title string, description string. This order must match the sender. The
    /// entry updated is the one GetPlatVersionCode resolves for the running build.
    /// </summary>
    public void ChangePlatVersionCode(BinaryReader br)
    {
        PlatEnum targetPlat = (PlatEnum)br.ReadInt32();
        MyRuntimePlatform runTimeType = (MyRuntimePlatform)br.ReadInt32();
        PlatVersionCode mPlatVersionCode = GetPlatVersionCode();

        // A flag is true only when the int is 1; any other value gives false. A runtime value that
        // is neither the iOS nor the Android key throws KeyNotFoundException here.
        mPlatVersionCode.mPlatVersionCodeForRuntimeDic[runTimeType].tIsFoceUpdate = (br.ReadInt32() == 1) ? true : false;
        mPlatVersionCode.mPlatVersionCodeForRuntimeDic[runTimeType].tUpdateUrl = Singleton<PacketManager>.Instance.GetString(br);
        mPlatVersionCode.mPlatVersionCodeForRuntimeDic[runTimeType].tIsUseSelfUpdate = (br.ReadInt32() == 1) ? true : false;
        mPlatVersionCode.mPlatVersionCodeForRuntimeDic[runTimeType].tVersion = br.ReadInt32();
        
        string updateTitle = Singleton<PacketManager>.Instance.GetString(br);
        string updateDesc = Singleton<PacketManager>.Instance.GetString(br);

        bool isFoceUpdate = mPlatVersionCode.mPlatVersionCodeForRuntimeDic[runTimeType].tIsFoceUpdate;
        string updateText = Singleton<UserDataManager>.Instance.downLoadDataManager.mErrCodeProList[Errcode.ERR_PLAT_VERSION_TOO_LESS].mErrCodeStr;
        // The URL is read back through the device's runtime entry. It matches the URL just written
        // only when the packet's runtime is the device's own runtime, or when the platform is Base
        // and the packet names iOS.
        string openUrl = GlobalModule.Instance.mPlatDataManager.mPlatVersionCodeManager.GetPlatVersionCode().GetPlatVersionCodeForRuntime().tUpdateUrl;
        Debuger.Log("openUrl = " + openUrl);

        // A forced update passes false and re-shows the prompt after each click. A normal update
        // passes true, and its click only opens the URL.
        if (isFoceUpdate)
        {
            GlobalModule.Instance.ShowUpdateTips(updateTitle, updateDesc, false, OnUpdateButtonClick);


            void OnUpdateButtonClick()
            {
                Application.OpenURL(openUrl);

                ShowUpdateTips(updateTitle, updateDesc, openUrl);
            }
        }
        else
        {
            GlobalModule.Instance.ShowUpdateTips(updateTitle, updateDesc, true, OnUpdateButtonClick);


            void OnUpdateButtonClick()
            {
                Application.OpenURL(openUrl);
            }
        }

        
    }

    /// <summary>
    /// Every platform gets both an iOS and an Android entry, and it replaces any entry already
    /// stored for that platform.
    /// </summary>
    private void AddPlatVersionCode(PlatEnum platEnum, int iosVersion, int androidVersion)
    {
        PlatVersionCode mPlatVersionCode = new PlatVersionCode();
        mPlatVersionCode.mPlatEnum = platEnum;

        mPlatVersionCode.AddRuneTimePlat(MyRuntimePlatform.RuntimePlatformIos, iosVersion);

        mPlatVersionCode.AddRuneTimePlat(MyRuntimePlatform.RuntimePlatformAndroid, androidVersion);


        this.mPlatVersionCode[platEnum] = mPlatVersionCode;
    }

    /// <summary>
    /// Only Android and iPhone map to a real runtime key. The editor and every other platform give
    /// RuntimePlatformBase.
    /// </summary>
    public MyRuntimePlatform GetCurMyRuntimePlatform()
    {
        MyRuntimePlatform runtimePlatformType = MyRuntimePlatform.RuntimePlatformBase;
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                runtimePlatformType = MyRuntimePlatform.RuntimePlatformAndroid;
                break;
            case RuntimePlatform.IPhonePlayer:
                runtimePlatformType = MyRuntimePlatform.RuntimePlatformIos;
                break;
            default:
                break;
        }
        return runtimePlatformType;
    }

}




/// <summary>
/// MonoBehaviour whose private methods handle Xy SDK init, login and logout finish notifications.
/// The static methods only log or return defaults.
/// </summary>
public class XyConnect : MonoBehaviour
{

    /// <summary>
    /// Once init finishes, loading of the error-code table starts.
    /// </summary>
    void InitXyFinish()
    {
        Debuger.Log("unity receive InitXyFinish");
        GlobalModule.Instance.LoadErrCodeCor();
    }

    /// <summary>
    /// Inside the Login scene, this sends the login packet, with the current platform cast to the
    /// login-type enum. Outside it, it loads the Login level instead.
    /// </summary>
    void LoginXyFinish()
    {
        if (GameObject.Find("LoginManager") != null)
        {
            Debuger.Log("unity receive LoginXyFinish");
            Singleton<SendPacket>.Instance.LOGIN_PLAT_BY_TYPE((PlatTorreTorSubEnum)GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum, GetXyUid());
        }
        else
        {
            GlobalModule.Instance.LoadLevel("Login");
        }
    }

    /// <summary>
    /// Logout always returns to the Login level.
    /// </summary>
    void LogoutXyFinish()
    {
        Debuger.Log("unity receive LogoutXyFinish");
        GlobalModule.Instance.LoadLevel("Login");
    }

    public static void XyInit()
    {
        Debuger.Log("unity call xyInit ");
    }

    public static void XyAutoLogin()
    {
        Debuger.Log("unity call XyAutoLogin");
    }

    public static string GetXyUid()
    {
        string uid = string.Empty;
        return uid;
    }

    public static void PaywithAmount(string amount, string serverID, string orderId)
    {
    }
}
