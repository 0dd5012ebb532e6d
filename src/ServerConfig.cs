/*
 * Holds login-server settings: a settable IP and port, a test flag read from Config, and
 * LoginServerUrl. LoginServerUrl builds the login-server lookup query from the forced-login-server
 * choice, platform, runtime platform and version code.
 */
using UnityEngine;

public class ServerConfig : Singleton<ServerConfig>
{
    public int localServerVersionId = 1;
    public bool mIsTest
    {
        get
        {
            // Read live from Config on every access.
            return Config.Instance.isTest;      
        }
    }

    public bool mIsCheckBattleEffect = true;

    string loginServerIp = "203.0.113.10";
    int loginServerPort = 6000;

    protected ServerConfig()
    {
    }

    public string LoginServerUrl
    {    
        get
        {
            string url = "http://203.0.113.11/platSelfControl/GetLoginServer.php?ForceLoginServerEnum={0}&platEnum={1}&MyRunTime={2}&versionCode={3}";
            // Both the host choice and the first query value come from
            // Config.Instance.forceLoginServerEnum.
            ForceLoginServerEnum forceLoginServerEnum = Config.Instance.forceLoginServerEnum;
            PlatEnum platEnum = GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum;
            // For the 1SDK platform, the sub-platform value is sent in the platEnum slot instead.
            if (platEnum == PlatEnum.PlatEnum1SDK)
            {
                platEnum = (PlatEnum)GlobalModule.Instance.mPlatDataManager.mPlat1SdkSubEnum;
            }

            // The Hg and KyDny online/review pairs each switch to their own host; any other value
            // keeps the default.
            if (Config.Instance.forceLoginServerEnum == ForceLoginServerEnum.ForceLoginServerEnumHgOnline  || Config.Instance.forceLoginServerEnum == ForceLoginServerEnum.ForceLoginServerEnumHgReview)
            {
                url = "http://203.0.113.12/platSelfControl/GetLoginServer.php?ForceLoginServerEnum={0}&platEnum={1}&MyRunTime={2}&versionCode={3}";
            }
            else if (Config.Instance.forceLoginServerEnum == ForceLoginServerEnum.ForceLoginServerEnumKyDnyOnline || Config.Instance.forceLoginServerEnum == ForceLoginServerEnum.ForceLoginServerEnumKyDnyReview)
            {
                url = "http://203.0.113.13/platSelfControl/GetLoginServer.php?ForceLoginServerEnum={0}&platEnum={1}&MyRunTime={2}&versionCode={3}";
            }

            MyRuntimePlatform myRuntimePlatform = GlobalModule.Instance.mPlatDataManager.mPlatVersionCodeManager.GetCurMyRuntimePlatform();
            int verionCode = GlobalModule.Instance.mPlatDataManager.mPlatVersionCodeManager.GetPlatVersionCode().GetPlatVersionCodeForRuntime().tVersion;
            // The placeholders take, in order, the forced-server enum, the platform enum and the
            // runtime platform as ints, and then the version code.
            string retrunUrl = string.Format(url, (int)forceLoginServerEnum, (int)platEnum, (int)myRuntimePlatform, verionCode);

            Debuger.Log(retrunUrl);
            return retrunUrl;
        }
    }

    public string LoginServerIp
    {
        get { return loginServerIp; }
        set { loginServerIp = value; }
    }

    public int LoginServerPort
    {
        get { return loginServerPort; }
        set { loginServerPort = value; }
    }
}
