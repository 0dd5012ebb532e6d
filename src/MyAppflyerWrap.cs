/*
 * Static wrapper that forwards app-launch, registration, login and payment events to the AppsFlyer
 * SDK. Every call checks IsUseAppflyer first. That flag is false in the Windows or macOS editor
 * and otherwise follows the platform data manager's setting. TrackAppLaunch does its SDK setup
 * only on iOS, where it also sets the currency code.
 */
using UnityEngine;

public class MyAppflyerWrap {

    private static bool mIsUseAppflyer = true;
    /// <summary>
    /// Evaluated on each access rather than cached, so a change to the platform setting takes
    /// effect on the next call.
    /// </summary>
    private static bool IsUseAppflyer {
        get
        {
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
                return false;
            }

            return GlobalModule.Instance.mPlatDataManager.IsUseAppsFlyer;
        }
    }

    public static void TrackAppLaunch()
    {
        bool isUse = IsUseAppflyer;
        Debuger.Log("TrackAppLaunch isUse = " + isUse);
        if (IsUseAppflyer)
        {
            // Launch tracking, the app id and key setup and the currency code run only on the
            // iPhone player; other platforms just log that they finished.
            if (Application.platform == RuntimePlatform.IPhonePlayer) {
                AppsFlyer.trackAppLaunch();
                AppsFlyer.setAppID("YOUR_APPSFLYER_APP_ID");
                AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
                SetCurrencyCode();
            }

            Debuger.Log("MyAppflyerWrap TrackAppLaunch finish");
        }
    }

    /// <summary>
    /// Defaults to TWD; only the Pelranex platform with the English or Traditional Sanguo language
    /// switches to USD.
    /// </summary>
    static void SetCurrencyCode() {
        string currencyCode = "TWD";
        if (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatEnumPelranex)
        {
            LanguageEnum languageEnum = GlobalModule.Instance.mLanguageControlManager.mLanguageEnumCur;
            if (languageEnum == LanguageEnum.LanguageEnumEnglishSanguo || languageEnum == LanguageEnum.LanguageEnumTraditionalSanguo)
            {
                currencyCode = "USD";
            }
        }

        AppsFlyer.setCurrencyCode(currencyCode);
        Debuger.Log("MyAppflyerWrap SetCurrencyCode = " + currencyCode);
    }

    //登录次数
    public static void SetRegisterEvent(int loginSumNum) {
        if (loginSumNum != 1) {  //非第一次登录直接返回
            return;
        }

        if (IsUseAppflyer)
        {
            // The event value joins the saved account and server id with a bar, e.g. account a1 on
            // server 7 gives "a1|7".
            string account = MyPlayerPrefs.GetAccount() + "|" + MyPlayerPrefs.GetServerId().ToString();
            AppsFlyer.trackEvent("registration", account);
            Debuger.Log("MyAppflyerWrap SetRegisterEvent account = " + account);
        }
    }

    //统计任何登录
    public static void Login() {
        if (IsUseAppflyer) {
            // Every login sends the same event with an empty value.
            AppsFlyer.trackEvent("Login", string.Empty);
            Debuger.Log("MyAppflyerWrap SetRegisterEvent Logine ");
        }
    }

    //统计角色充值
    public static void SetPurchase(string money) {

        if (IsUseAppflyer) {

            // The Privezo Android build reports payments under the "charge" event name, every
            // other build under "purchase"; money is passed through unchanged.
            if (GlobalModule.Instance.mPlatDataManager.mMyRuntimePlatform == MyRuntimePlatform.RuntimePlatformAndroidPrivezo)
            {
                AppsFlyer.trackEvent("charge", money);                //使用charge数据
            }
            else {
                AppsFlyer.trackEvent("purchase", money);               //使用purchase
            }

            Debuger.Log("MyAppflyerWrap SetPurchase money = " + money);
        }
    }
}
