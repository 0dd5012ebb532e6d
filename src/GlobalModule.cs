/*
 * Keeps one persistent object alive across scene changes and uses it as a shared hub. It loads
 * scenes through an intermediate "Loading" scene and connects, reconnects and keeps alive the
 * login and scene server sockets. It also reacts to pause, resume and Escape, and opens tip,
 * loading and quick-buy popups. Update pumps the socket every frame, and OnReceive reacts to a few
 * server opcodes. The quick-buy flow is stateful: an IsRequestEnough call stores quickBuyPro,
 * goodNeedGold and buyNum, and the tip's confirm button later reads them in BuyGoodsUseGold or
 * BuyGoodsUseSilver. quicklyBuySuccess fires once when the SHOP_QUICK_BUY reply arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using JPush;
//全局单例类
public class GlobalModule : MonoBehaviour
{
    AsyncOperation mAsyncOperation;
    #region 变量
    //当前关卡ID
    public int currentGate;
    //当前章节ID
    public int currentChpater;
    //正在进行的对战类型
    public FightingWith playerFightingWith;
    /// <summary>
    /// 当前练习的层数
    /// </summary>
    public int practiceLayerId;
    /// <summary>
    /// 当前战斗的对象名字
    /// </summary>
    public string fightingTargetUserNickName;
    /// <summary>
    /// 当前战斗的对象ID
    /// </summary>
    public int fightingTargetUserId;
    /// <summary>
    /// 当前战斗对象的排名
    /// </summary>
    public int fightingTargetUserRanking;
    /// <summary>
    /// 战斗结束返回地点
    /// </summary>
    public FightingJumpTo fightingJumpTo;
    /// <summary>
    /// 进度条背景
    /// </summary>
    public UITexture warmingTex;
    /// <summary>
    /// Start sets this to false; nothing else in this class changes it.
    /// </summary>
    public bool isTestLevel;
    RuntimePlatform platform;
    /// <summary>
    /// Cached by the Instance getter and cleared in OnDisable, so the next access searches the
    /// scene again.
    /// </summary>
    private static volatile GlobalModule mInstance = null;
    public PlatDataManager mPlatDataManager = new PlatDataManager();
    public LanguageControlManager mLanguageControlManager = new LanguageControlManager();
    /// <summary>
    /// 配置文件
    /// </summary>
    public TextAsset config;

    #endregion

    #region 快速购买相关
    /// <summary>
    /// The price of the last quick-buy shortfall, in gold or silver depending on the price type.
    /// Set by IsRequestEnough and read by the buy handlers when the tip is confirmed.
    /// </summary>
    int goodNeedGold;

    /// <summary>
    /// The quick-buy table row matched by the most recent IsRequestEnough call. BuyGoodsUseGold,
    /// BuyGoodsUseSilver and IsNeedMoreThanStorage read it, so it must already be set when they
    /// run.
    /// </summary>
    QuickBuyPro quickBuyPro;

    /// <summary>
    /// How many units to buy, counted in purchase units for buy type 2 and as the raw shortfall for
    /// other types. It is sent with SHOP_QUICK_BUY.
    /// </summary>
    int buyNum;

    #endregion

    /// <summary>
    /// Callback run once when the server answers SHOP_QUICK_BUY, then cleared. Set by the
    /// IsRequestEnough(ICard, int, Action) and IsGoldEnough(int, Action) overloads.
    /// </summary>
    System.Action quicklyBuySuccess;

    /// <summary>
    /// 当前场景
    /// </summary>
    public string currentScene;
    public string lastScene;
    public int devilMuti = 1;

    /// <summary>
    /// 正在退出
    /// </summary>
    public bool isWaitingQuit = false;

    /// <summary>
    /// 是否进入Lobby
    /// </summary>
    public bool isEnterLobby = false;

    /// <summary>
    /// 已经对用户显示服务器维护提示
    /// </summary>
    public bool isShowWarming;

    /// <summary>
    /// Starts false and is not changed inside this class.
    /// </summary>
    public bool mIsCheckTableVesion = false;

    /// <summary>
    /// Computed once in Awake and read in Start, so Awake has to run first. When it is true, both
    /// methods skip all normal startup work.
    /// </summary>
    bool isNeedDownloadObb;

    /// <summary>
    /// Becomes false on the first OnApplicationPause call and stays false afterwards.
    /// </summary>
    bool isFirstInit = true;

    /// <summary>
    /// Read from Config on every access, so it is not cached here.
    /// </summary>
    bool isUseObb { get{ return Config.Instance.isUseObb; } }

    #region 单例部分
    //单例实现
    public static GlobalModule Instance
    {
        get
        {
            if (mInstance == null)
            {
                // Requires a GameObject named exactly "GlobalModule" that carries this component.
                // If none exists, Find returns null and the next line throws.
                GameObject obj = GameObject.Find("GlobalModule");
                mInstance = obj.GetComponent<GlobalModule>();
            }
            return mInstance;
        }
    }
    #endregion

    #region  #region #GlobalModule加载场景相关
    /// <summary>
    /// 加载场景，Loading中如果没有Login进度条，则会链接一个进度条显示
    /// </summary>
    public void LoadLevel(string _LevelName)
    {
        Debuger.Log("LoadLevel _LevelName = " + _LevelName);
        // Any pending quit confirmation no longer blocks Escape after a scene change.
        isWaitingQuit = false;
        // Outside the "LoadData" scene the target name is only recorded, and the coroutine loads
        // the generic "Loading" scene. Inside "LoadData" the LoadingManger loads the target
        // directly. If it is absent, nothing loads and currentScene keeps its old value.
        if (currentScene != "LoadData")
        {
            currentScene = _LevelName;
            StartCoroutine(LoadLevelFunc(_LevelName));
        }
        else
        {
            if (LoadingManger.Instance != null)
            {
                currentScene = _LevelName;
                LoadingManger.Instance.Load(_LevelName);
            }
        }
    }

    IEnumerator LoadLevelFunc(string _LevelName)
    {
        double time = TimeManager.GetEpochMill();
        Debuger.Log("LoadLevelFunc _LevelName = " + _LevelName);
        // Hides both kinds of loading overlay before the scene swap.
        CloseSceneLoading();
        CloseLoading();
        // Always loads the "Loading" scene rather than _LevelName. The target only travels through
        // currentScene.
        AsyncOperation async = Application.LoadLevelAsync("Loading");
        yield return async;
        // The elapsed time is in milliseconds, measured from the epoch timestamp taken at the
        // start of the coroutine.
        Debuger.Log("Loading complete cost " + (TimeManager.GetEpochMill() - time) + " mill sec");
    }

    void ResetInstance(string _LevelName)
    {
        // Any pending quick-buy callback is dropped so it cannot fire after the scene it belongs
        // to is gone.
        quicklyBuySuccess = null;
        // Clears the static instances of managers that belong to the scene being left. Going to
        // Lobby also caps the frame rate at 30.
        if (_LevelName == "Fighting")
        {
            if (LobbyManager.Instance != null)
            {
                LobbyManager.Instance.StopAllCoroutines();
            }
            LobbyManager.Instance = null;
            LoginManager.Instance = null;
        }
        else if (_LevelName == "Lobby")
        {
            Application.targetFrameRate = 30;
            FightingManager.Instance = null;
            ShowNumberManager.instance = null;
            EffectManager.instance = null;
            LoginManager.Instance = null;
        }
    }
    #endregion

    #region 连接登陆服务器
    /// <summary>
    /// 连接登陆服务器
    /// </summary>
    public bool ConnectLoginServer()
    {
        // Any open socket is closed first, so one connection at a time goes through UnitySocket.
        if (UnitySocket.IsConnect())
        {
            Instance.CloseSocket();
        }
        if (UnitySocket.SocketConnection(ServerConfig.Instance.LoginServerIp, ServerConfig.Instance.LoginServerPort))
        {
            Debuger.Log("connect loginServer success ip = " + ServerConfig.Instance.LoginServerIp + " port = " + ServerConfig.Instance.LoginServerPort);
        }
        else
        {
            Debuger.LogError("connect loginServer err ip = " + ServerConfig.Instance.LoginServerIp + " port = " + ServerConfig.Instance.LoginServerPort);
            // The last argument is false for enableQuit. Confirming reloads the Login scene.
            Instance.ShowTips(LabelDescManager.GetStr("GlobalModule_ConnectLoginServer_ShowTextTips"),delegate {
                Instance.LoadLevel("Login");
            },false);
            return false;
        }
        // After a successful connect, a keep-alive is sent first and then the language setting.
        SendPacket.Instance.KEEP_ALIVE();
        //SendPacket出发
        SendPacket.Instance.SET_LANGUAGE();
     
        return true;
    }
    #endregion

    #region 连接场景服务器
    /// <summary>
    /// 连接场景服务器
    /// </summary>
    public bool ConnectSecneSvr()
    {
        if (UnitySocket.IsConnect())
        {
            Instance.CloseSocket();
        }
        // The address and port come from the last server saved in MyPlayerPrefs.
        if (UnitySocket.SocketConnection(MyPlayerPrefs.GetLastServerIpAddr(), MyPlayerPrefs.GetLastServerPort()))
        {
            Debuger.Log("connect scenesvr success ip = " + MyPlayerPrefs.GetLastServerIpAddr() + " port = " + MyPlayerPrefs.GetLastServerPort());
        }
        else
        {
            // Confirming calls RepeatConnect, which calls this method again while isEnterLobby is
            // true. Each failure therefore shows another tip, and retries go on for as long as the
            // user confirms.
            Instance.ShowTips(LabelDescManager.GetStr("GlobalModule_ConnectLoginServer_ShowTextTips"),delegate {
                Instance.RepeatConnect();
            },false);
            Debuger.LogError(" ENTER_GAME connect scenesvr err ip = " + MyPlayerPrefs.GetLastServerIpAddr() + " port = " + MyPlayerPrefs.GetLastServerPort());
            return false;
        }
        SendPacket.Instance.KEEP_ALIVE();
        return true;
    }
    #endregion

    #region 断开连接后重新进入
    public bool RepeatConnect()
    {
        // Once in the lobby, a reconnect also re-enters the lobby with the stored account. This
        // happens only if the socket connects.
        if (Instance.isEnterLobby == true)
        {
            bool isConnect = ConnectSecneSvr();
            if (isConnect == true)
            {
                SendPacket.Instance.USER_ENTER_LOBBY_WITH_LANGUAGE(MyPlayerPrefs.GetAccount());
            }
            return isConnect;
        }
        else
        {
            //登陆界面，断网进行
            if (isShowWarming == true)
            {
                Instance.LoadLevel("Login");
            }
            return false;
        }
    }
    #endregion

    /// <summary>
    /// Wraps RepeatConnect as a void method so it can be passed where an Action is expected, as in
    /// RepeatConnectShow.
    /// </summary>
    public void RepeatConnectVoid()
    {
        RepeatConnect();
    }

    /// <summary>
    /// 显示服务器断开连接
    /// </summary>
    public void RepeatConnectShow()
    {
        // Confirming retries the connection and the other button quits the application.
        Instance.ShowTips(LabelDescManager.GetStr("GlobalModule_RepeatConnectShow_ShowTips"),RepeatConnectVoid,Application.Quit);
    }
    #region 暂停/返回
    private void OnApplicationPause(bool pauseStatus)
    {
        Debuger.Log("OnApplicationPause pauseStatus = " + pauseStatus + " isFirstInit = " + isFirstInit);
        // Flips a true value to false and leaves false unchanged. Nothing in this class reads it
        // afterwards except the log line above.
        if (isFirstInit)
        {
            isFirstInit = !isFirstInit;
        }
        if (pauseStatus)//暂停
        {
            Debuger.Log("user pause isEnterLobby = " + isEnterLobby);
            // USER_PAUSE is sent only when the player is in the lobby and the socket is still up.
            if (isEnterLobby && UnitySocket.IsConnect())
            {
                Debuger.Log("user pause connect already, send USER_PAUSE msg ");
                SendPacket.Instance.USER_PAUSE();
            }
            if (mPlatDataManager.IsUseTalkData == true)
            {
                TalkingDataGA.OnEnd();
            }
        }
        else
        {
            Debuger.Log("pause back");
            // On resume, the IOS91 platform gets its SDK pause call first.
            if (mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatEnumIOS91)
            {
                SdkConector.NdPause();
            }
            Debuger.Log("before is Connect");
            bool isConnect = UnitySocket.IsConnect();
            Debuger.Log("pause back is connect = " + isConnect);
            // A dropped connection goes through RepeatConnect. A live connection in the lobby
            // sends the resume message followed by the local table version.
            if (!isConnect)
            {
                Debuger.Log("pause back not connect ");
                RepeatConnect();
            }
            else
            {
                if (isEnterLobby)
                {
                    Debuger.Log("pause back connect send pause back");
                    SendPacket.Instance.USER_PAUSE_BACK();
                    Debuger.Log("pause back send local table version ");
                    SendPacket.Instance.USER_LOACL_TABLE_VERSION();
                }
            }
            
        }
    }
    #endregion

    #region Init
    void Awake()
    {
        // Language setup runs before the OBB check, so it happens even when startup stops early.
        mLanguageControlManager.InitLanagerControl();
        // Keeps this object alive across scene loads, which is what makes it a global hub.
        DontDestroyOnLoad(this.gameObject);
        Application.runInBackground = true;
        // Logging is switched on only in test server configurations.
        Debuger.EnableLog = ServerConfig.Instance.mIsTest;
        isNeedDownloadObb = IsNeedDownloadObb();
        // When the expansion file is missing, every SDK setup below is skipped. Start then only
        // fetches the OBB.
        if (isNeedDownloadObb == true)
        {
            Debuger.LogError(" 需要下载OBB ");
            return;
        }
        // Each optional SDK (push, log SDK, TNK) starts only if its Config flag is set.
        if (Config.Instance.isUsePush == true)
        {
            JPushBinding.setDebug(Config.Instance.isTest);
            JPushBinding.initJPush();
        }
        if (Config.Instance.isUseXWLogSdk == true)
        {
            BrivezaLogSdk.Init(Instance.mPlatDataManager.PlatName);
            // The log SDK receives "1" here; OnApplicationQuit sends "2" and "3".
            BrivezaLogSdk.LogTime("1");
            BrivezaLogSdk.LogLogin("1");
        }
        if (Config.Instance.isUseTNK == true)
        {
            TnkAd.Plugin.Instance.applicationStarted();
        }
    }

    /// <summary>
    /// Shows the warming texture for two seconds, then starts the normal error-code load and Login
    /// transition. isShowWarming is set only after that.
    /// </summary>
    IEnumerator ShowWarming()
    {
        warmingTex.gameObject.SetActive(true);
        yield return new WaitForSeconds(2);
        LoadErrCodeCor();
        isShowWarming = true;
    }

    void Start()
    {
        // Runs before the OBB check, so version info is reset even when startup stops to download.
        mPlatDataManager.mPlatVersionCodeManager.ResetPlatVersionInfo();
        // Hidden by default; only the HG path in ShowWarming shows it.
        warmingTex.gameObject.SetActive(false);
        if (isNeedDownloadObb == true)
        {
            GooglePlayDownloader.FetchOBB();
            return;
        }
        MyAppflyerWrap.TrackAppLaunch();
        platform = Application.platform;
        isTestLevel = false;
        Application.targetFrameRate = 30;
        Debuger.Log("Init globalModule a");
        // The keep-alive loop starts before the platform switch, so it runs on every platform that
        // gets past the OBB check.
        StartCoroutine(KeepAlive());
        if (Instance.mPlatDataManager.IsUseTalkData == true)
        {
            TalkingDataGA.OnStart();
        }
        #region 平台特殊处理
        // Some platforms return here after SDK setup and so skip LoadErrCodeCor and the Login load
        // below: IOS91, Tbt, BDY, UC, Wdj, Xy and Oppo. Others break and fall through to the load:
        // TStore, 1SDK, Qihoo360 and HGIOS. Platforms with no case also fall through.
        switch (mPlatDataManager.CurrentPlatEnum)
        {
            case PlatEnum.PlatEnumIOS91:
                Debuger.Log("globalmodule start isIos91 before Bonjour.init()");  
                SdkConector.NdInit();
                Debuger.Log("globalmodule start isIos91 after Bonjour.init()");
                return;
            case PlatEnum.PlatEnumTbt:
                {
                    TbtSdkCallBack.TBInit();
                    Debuger.Log("isTbt");
                }
                return;
            case PlatEnum.PlatEnumBDY:
                BdGameSdk.BdInit();
                return;
            case PlatEnum.PlatEnumUC:
                Debuger.Log("UC INIT");
                UCGameSdk.Init();
                return;
            case PlatEnum.PlatWdj:
                WdjGameSdk.Init();
                return;
            case PlatEnum.PlatEnumTStore:
                TStoreBridge.Init();
                break;
            case PlatEnum.PlatEnum1SDK:
                OneSdkBridge.Instance.Init();
                break;
            case PlatEnum.PlatEnumXy:
                XyConnect.XyInit();
                return;
            case PlatEnum.PlatEnumQihoo360:
                QihooBridge.Init();
                break;
            case PlatEnum.PlatEnumHGIOS:
                AppStorePurchase.Instance.Init();
                break;
            case PlatEnum.PlatEnumOppo:
                SDKBridge.Instance.InitSdk(string.Empty);
                return;
        }
        #endregion
       
        Debuger.Log("Init globalModule");
        // HG builds wait through the warming texture before loading. All other builds load at
        // once.
        if (mPlatDataManager.isHG())
        {
            StartCoroutine(ShowWarming());
        }
        else
        {
            LoadErrCodeCor();
            isShowWarming = true;
        }
    }
    #endregion

    #region 下载OBB相关
    //不是使用OBB或者是OBB存在，返回false
    public bool IsNeedDownloadObb()
    {
        // Returns true only when OBB use is on, storage is available and the main OBB path cannot
        // be found. Unavailable storage returns false, so startup goes on without downloading.
        if (isUseObb == false)
        {
            return false;
        }
        // Calculate the absolute path from the path returned by GetExpansionFilePath
        string path = GooglePlayDownloader.GetExpansionFilePath();
        // First determine whether the storage is available.
        if (path == null)
        {
            Debuger.LogError("External storage is not available!");
            return false;
        }
        string strPath = GooglePlayDownloader.GetMainOBBPath(path);
        if (strPath == null)
        {
            Debuger.LogError(" Need ReDownload ");
            return true;
        }
        return false;
    }
    #endregion

    #region 下载表格
    public void LoadErrCodeCor()
    {
        // Loads the error-code table from local data before switching to the Login scene.
        UserDataManager.Instance.downLoadDataManager.LoadErrcodeLocal();
        LoadLevel("Login");
    }
    #endregion

    /// <summary>
    /// 重置与战斗相关的信息（章节名，关卡名）
    /// </summary>
    public void ResetFightingInfo()
    {
        currentGate = 0;
        currentChpater = 0;
        // Only these fields are reset. practiceLayerId and the target's ID and ranking keep their
        // values.
        fightingTargetUserNickName = string.Empty;
        playerFightingWith = FightingWith.None;
        fightingJumpTo = FightingJumpTo.JumpToLobby;
    }

    /// <summary>
    /// Runs for the life of this object with no exit. Every 120 seconds it sends a keep-alive if a
    /// socket object exists.
    /// </summary>
    IEnumerator KeepAlive()
    {
        while (true)
        {
            yield return new WaitForSeconds(120);
            if (UnitySocket.clientSocket != null)
            {
                SendPacket.Instance.KEEP_ALIVE();
            }
        }
    }

    /// <summary>
    /// update函数
    /// </summary>
    void Update()
    {
        // Socket data is read once per frame on the main thread, so receive handling depends on
        // this object being active.
        UnitySocket.Receive();
        //检测退出
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // isWaitingQuit stops repeated Escape presses from opening more quit dialogs while one
            // is shown.
            if (!isWaitingQuit)
            {
                // Platforms with their own exit flow use their SDK. All others show the in-game
                // quit confirmation.
                switch (mPlatDataManager.CurrentPlatEnum)
                {
                    case PlatEnum.PlatEnumIOS91:
                        SdkConector.NdExit();
                        break;
                    case PlatEnum.PlatEnumUC:
                        UCGameSdk.ExitSDK();
                        break;
                    case PlatEnum.PlatEnumTorreTor:
                        LJSDK.Instance.exit();
                        break;
                    case PlatEnum.PlatEnum1SDK:
                        OneSdkBridge.Instance.Exit();
                        break;
                    case PlatEnum.PlatEnumQihoo360:
                        QihooBridge.Quit();
                        break;
                    default:
                        ShowQuit();
                        break;
                }
            }
        }
    }
    IEnumerator GetUcid(string url)
    {
        WWW request = new WWW(url);
        yield return request;
        // On a request error nothing happens; on success the UC login runs.
        if (!string.IsNullOrEmpty(request.error))
        {
        }
        else
        {
            Instance.mPlatDataManager.LoginUC();
        }
    }

    public void ShowQuit()
    {
        ShowTips(LabelDescManager.GetStr("GlobalModule_ShowQuit_ShowTips"), EnsureQuitGame, QuitQuitGame);
        // Set after the tip opens. Both dialog buttons clear it again.
        isWaitingQuit = true;
    }

    void EnsureQuitGame()
    {
        Application.Quit();
        isWaitingQuit = false;
    }

    void QuitQuitGame()
    {
        isWaitingQuit = false;
    }

    public void CloseSocket()
    {
        // The socket is also set to null, so the null checks in KeepAlive and OnApplicationQuit
        // treat it as closed.
        if (UnitySocket.clientSocket != null)
        {
            UnitySocket.clientSocket.Close();
            UnitySocket.clientSocket = null;
        }
        else
            Debuger.LogError("want close socket but close is null");
    }

    void OnApplicationQuit()
    {

        if (UnitySocket.clientSocket != null)
        {
            CloseSocket();
        }
        if (Instance.mPlatDataManager.IsUseTalkData == true)
        {
            TalkingDataGA.OnEnd();
        }
        if (Config.Instance.isUseXWLogSdk == true)
        {
            // The log SDK is initialised again before the quit events are logged.
            BrivezaLogSdk.Init(Instance.mPlatDataManager.PlatName);
            BrivezaLogSdk.LogTime("2");
            BrivezaLogSdk.LogLogin("3");
        }
        if (Config.Instance.isUseTNK == true)
        {
            TnkAd.Plugin.Instance.actionCompleted(TnkAction.quit);
        }
    }

    #region 显示隐藏进度条

    /// <summary>
    /// Closing the small loading indicator means only the scene loading overlay is left showing.
    /// Each of these helpers does nothing when PopViewManager has no instance.
    /// </summary>
    public void ShowSceneLoading()
    {
        if(PopViewManager.Instance != null)
        {
            PopViewManager.Instance.ShowSceneLoading();
            CloseLoading();
        }
    }

    public void CloseSceneLoading()
    {
        if (PopViewManager.Instance != null)
        {
            PopViewManager.Instance.CloseSceneLoading();
        }
    }

    public void ShowLoading()
    {
        if (PopViewManager.Instance != null)
        {
            PopViewManager.Instance.ShowLoading();
        }
    }

    public void CloseLoading()
    {
        if (PopViewManager.Instance != null)
        {
            PopViewManager.Instance.CloseLoading();
        }
    }
    #endregion

    #region 显示删除提示框
    /// <summary>
    /// Each ShowTips overload creates a new "Ini/WindowTips" panel and passes its arguments to the
    /// matching TipsManager.Init. Repeated calls stack separate panels.
    /// </summary>
    public void ShowTips(string tipsInfo)
    {
        GameObject go = PopViewManager.CreateSecondPopPanel("Ini/WindowTips");
        TipsManager tmpManager = go.GetComponent<TipsManager>();
        tmpManager.Init(tipsInfo);
    }

    public void ShowTips(string tipsInfo, Color color)
    {
        GameObject go = PopViewManager.CreateSecondPopPanel("Ini/WindowTips");
        TipsManager tmpManager = go.GetComponent<TipsManager>();
        tmpManager.Init(tipsInfo, color);
    }

    public void ShowTips(string tipsInfo, Action tipsEnsure)
    {
        GameObject go = PopViewManager.CreateSecondPopPanel("Ini/WindowTips");
        TipsManager tmpManager = go.GetComponent<TipsManager>();
        tmpManager.Init(tipsInfo, tipsEnsure);
    }

    public void ShowTips(string tipsInfo, Action tipsEnsure, bool enableQuit)
    {
        GameObject go = PopViewManager.CreateSecondPopPanel("Ini/WindowTips");
        TipsManager tmpManager = go.GetComponent<TipsManager>();
        tmpManager.Init(tipsInfo, tipsEnsure,enableQuit);
    }

    /// <summary>
    /// Unlike ShowTips, this uses CreatePopPanel and a different prefab.
    /// </summary>
    public void ShowUpdateTips(string title, string content, bool isShowQuit, Action tipsEnsure)
    {
        GameObject go = PopViewManager.CreatePopPanel("Lobby/UpdateTips");
        UpdateTips updateTip = go.GetComponent<UpdateTips>();
        updateTip.InitLabel(title, content, isShowQuit, tipsEnsure);
    }

    public void ShowTips(string tipsInfo, Action tipsEnsure, Action tipsQuit)
    {
        GameObject go = PopViewManager.CreateSecondPopPanel("Ini/WindowTips");
        TipsManager tmpManager = go.GetComponent<TipsManager>();
        tmpManager.Init(tipsInfo, tipsEnsure, tipsQuit);
    }

    public void ShowTips(string tipsInfo, Action<ArrayList> tipsEnsureWithParam, ArrayList paramList)
    {
        GameObject go = PopViewManager.CreateSecondPopPanel("Ini/WindowTips");
        TipsManager tmpManager = go.GetComponent<TipsManager>();
        tmpManager.Init(tipsInfo, tipsEnsureWithParam, paramList);
    }

    public void ShowTips(string tipsInfo, string buttonName, Action tipsEnsure)
    {
        GameObject go = PopViewManager.CreateSecondPopPanel("Ini/WindowTips");
        TipsManager tmpManager = go.GetComponent<TipsManager>();
        tmpManager.Init(tipsInfo, buttonName, tipsEnsure);
    }
    /// <summary>
    /// Quits no matter which object is passed in.
    /// </summary>
    void Quit(GameObject sender)
    {
        Application.Quit();
    }
    #endregion

    #region 弹出文字提示
    public void ShowTextTips(string tipsInfo, Color color)
    {
        // Unlike the loading helpers, this does not check PopViewManager.Instance for null first.
        PopViewManager.Instance.ShowTextTips(tipsInfo,color);
    }

    public void ShowTextTips(string tipsInfo)
    {
        ShowTextTips(tipsInfo, Color.white);
    }
    #endregion

    void OnEnable()
    {
        // The subscription made here is removed in OnDisable, so the handler is attached only
        // while this component is enabled.
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
        // Clearing the cache makes Instance search the scene again next time.
        mInstance = null;
    }

    void OnReceive(Opcodes protocolID)
    {
        switch (protocolID)
        {
            case Opcodes.SHOP_QUICK_BUY:
                // The callback runs at most once per reply and is cleared even when it was null.
                if (quicklyBuySuccess != null)
                {
                    quicklyBuySuccess();
                }
                quicklyBuySuccess = null;
                break;
            case Opcodes.USER_UP_LV:
                PopViewManager.CreateSecondPopPanel("Lobby/LvUpPanel");
                // On TorreTor, a level-up is also reported to that SDK.
                if(mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatEnumTorreTor)
                {
                    LJSDK.Instance.setExtData(LJExtDataID.levelUp);
                }
                break;
            case Opcodes.USER_BANNERET_LV_UP:
                PopViewManager.CreateSecondPopPanel("Lobby/BanLvUpPanel");
                Debuger.LogError("爵位升级");
                break;
            default:
                break;
        }
    }

    #region 快速购买
    public bool IsRequestEnough(AttrType attrType,int num, System.Action refresh)
    {
        // Delegates the check and the prompt to the two-argument overload. It clears
        // quicklyBuySuccess only when the amount is enough.
        bool bIsRequestEnough = IsRequestEnough(attrType, num);
        if (!bIsRequestEnough)
        {
        }
        else
        {
            quicklyBuySuccess = null;
        }
        return bIsRequestEnough;
    }

    public bool IsRequestEnough(AttrType attrType, int num)
    {
        // Returns true at once when the player already owns enough. In that case none of the
        // quick-buy fields change.
        int ownNum = UserDataManager.Instance.mUserAttr.GetAttr(attrType);
        if (ownNum >= num)
        {
            return true;
        }
        quickBuyPro = UserDataManager.Instance.downLoadDataManager.mQuickBuyProList.Find((QuickBuyPro o) => { return o.tTableType == TableType.TABLE_TYPE_ATTR && o.tGoodsId == (int)attrType; });
        goodNeedGold = 0;
        // If the attribute has no quick-buy row, the result is true even though the player is
        // short.
        if (quickBuyPro == null)
        {
            return true;
        }
        if(quickBuyPro.tBuyType == 2)
        {
            // Buy type 2 rounds the shortfall up to whole units. For example, a shortfall of 20
            // with unit 10 and price 3 gives (20 + 9) / 10 = 2 units, so 2 * 3 = 6.
            goodNeedGold = ((num - ownNum + quickBuyPro.tUnitNum - 1) / quickBuyPro.tUnitNum) * quickBuyPro.tUnitPrice;
        }
        else
        {
            // Other buy types charge the raw shortfall times the shop price and log a quick-buy
            // click with the row ID.
            goodNeedGold = (num - ownNum) * quickBuyPro.mShopPro.tPrice;

            SendPacket.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumQuickBuy, quickBuyPro.tId);
        }

        string showStr = LabelDescManager.GetStr("GlobalModule_IsRequestEnough_formatStr");

        // Ceiling division of the shortfall by the unit size. For example, 25 with unit 10 gives 2
        // with remainder 5, so 3. tUnitNum must not be zero, or the division throws.
        buyNum = (num - ownNum) / quickBuyPro.tUnitNum;
        if ((num - ownNum) % quickBuyPro.tUnitNum > 0)
        {
            buyNum += 1;
        }

        switch (attrType)
        {
            //行动力，体力， 都要走点金界面
            case AttrType.ATTR_FORAGE:
                // Forage shows a plain tip with no confirm action, so no purchase can follow from
                // it.
                ShowTips(string.Format(showStr, "粮草", "呵呵"));
                break;
            case AttrType.ATTR_SILVER:
                // Silver and this attribute open the gold-point panel on confirm instead of using
                // the quick-buy handlers.
                ShowTips(string.Format(showStr,LabelDescManager.GetStr("GlobalModule_ATTR_SILVER_string"), LabelDescManager.GetStr("GlobalModule_ATTR_SILVER_obj")), delegate
                {
                    ShowGoldPoint(attrType);
                });
                break;
            case AttrType.ATTR_EXPLOLT:
                ShowTips(string.Format(showStr, LabelDescManager.GetStr("GlobalModule_ATTR_EXPLOLT_string"), LabelDescManager.GetStr("GlobalModule_ATTR_EXPLOLT_obj")), delegate
                {
                    ShowGoldPoint(attrType);
                });
                break;
            default:
                // Attribute types with no case here count as enough, even after the cost was
                // computed above.
                return true;
        }
        return false;
    }
   
    void ShowGoldPoint(AttrType attr)
    {
        GameObject go = PopViewManager.CreateSecondPopPanel("Lobby/GoldPointPanel");
        GoldPointManager gpm = go.GetComponent<GoldPointManager>();
        gpm.Init(attr);
    }


    /// <summary>
    /// 判断获取该类型属性，会不会超出储藏量，除去 金币和积分，其余的超过了最大储藏量，会变成最大储藏量
    /// </summary>
    public bool IsRewardMoreThanStorage(AttrType attrType, int getNum, Action callBack)
    {
        // Returns true only after showing a tip. The first tip is used when the owned amount
        // already reaches the cap. The second reports the overflow and passes callBack as the
        // confirm action.
        string formatStr = LabelDescManager.GetStr("GlobalModule_IsRewardMoreThanStorage_formatStr");
         
        string noGetStr =  LabelDescManager.GetStr("GlobalModule_IsRewardMoreThanStorage_formatStr1");
        int storageNum = 0;
        int ownNum = UserDataManager.Instance.mUserAttr.GetAttr(attrType);
        switch(attrType)
        {
            case AttrType.ATTR_SILVER:
                storageNum = Int32.MaxValue;
                if (storageNum < ownNum + getNum)
                {
                    if (storageNum <= ownNum)
                    {
                        ShowTips(string.Format(noGetStr, LabelDescManager.GetStr("GlobalModule_IsRewardMoreThanStorage_ShowTips_formatStr1")));
                    }
                    else
                    {
                        ShowTips(string.Format(formatStr, LabelDescManager.GetStr("GlobalModule_IsRewardMoreThanStorage_ShowTips_formatStr1"), ownNum + getNum - storageNum), callBack);
                    }                    
                    return true;
                }
                break;
            case AttrType.ATTR_EXPLOLT:
                storageNum = Int32.MaxValue;
                if (storageNum < ownNum + getNum)
                {
                    if (storageNum <= ownNum)
                    {

                        ShowTips(string.Format(noGetStr, LabelDescManager.GetStr("GlobalModule_ATTR_EXPLOLT_string")));
                    }
                    else
                    {
                        ShowTips(string.Format(formatStr, LabelDescManager.GetStr("GlobalModule_ATTR_EXPLOLT_string"), ownNum + getNum - storageNum), callBack);
                    }                    
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Checks whether the pending purchase would push the stock past the building's capacity. If
    /// so, it shows a tip and returns true, which stops the buy handlers. For example, capacity
    /// 1000, owned 900, buyNum 2 and unit 100 give 900 + 200 = 1100 &gt; 1000, so the purchase is
    /// blocked. Goods of any other type always pass.
    /// </summary>
    bool IsNeedMoreThanStorage()
    {
        string formatStr = LabelDescManager.GetStr("GlobalModule_IsNeedMoreThanStorage_formatStr");
        int storageNum = 0;
        switch ((AttrType)quickBuyPro.tGoodsId)
        {
            case AttrType.ATTR_SILVER:
                // The capacity comes from a building's level via BuildingInfoPop. The dictionary
                // must contain this key, or the indexer throws.
                int goldHouseLv = UserDataManager.Instance.mFloorDataManager.mFloorDataList[504].tLv;
                storageNum = BuildingInfoPop.GetGoldHouseVolume(goldHouseLv);
                if (storageNum < buyNum * quickBuyPro.tUnitNum + UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER))
                {
                    ShowTips(string.Format(formatStr, LabelDescManager.GetStr("GlobalModule_ATTR_SILVER_string"), LabelDescManager.GetStr("GlobalModule_IsRewardMoreThanStorage_ShowTips_formatStr1")));
                    return true;
                }
                break;
            case AttrType.ATTR_EXPLOLT:
                int forageHouseLv = UserDataManager.Instance.mFloorDataManager.mFloorDataList[505].tLv;
                storageNum = BuildingInfoPop.GetForageHouseVolume(forageHouseLv);
                if (storageNum < buyNum * quickBuyPro.tUnitNum + UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_EXPLOLT))
                {
                    ShowTips(string.Format(formatStr, LabelDescManager.GetStr("GlobalModule_ATTR_EXPLOLT_string"), LabelDescManager.GetStr("GlobalModule_IsNeedMoreThanStorage_ATTR_EXPLOLT_ShowTips")));
                    return true;
                }
                break;
        }
        return false;
        
    }

    public bool IsRequestEnough(ICard good, int num, System.Action refresh)
    {
        // When the amount is short, refresh is stored and runs after a successful SHOP_QUICK_BUY
        // reply. When it is enough, any stored callback is cleared.
        bool bIsRequestEnough = IsRequestEnough(good, num);
        if (!bIsRequestEnough)
        {
            quicklyBuySuccess = refresh;
        }
        else
        {
            quicklyBuySuccess = null;
        }
        return bIsRequestEnough;
    }

    public bool IsRequestEnough(ICard good, int num)
    {
        // Finds the quick-buy row by the item's table type and ID. Without a row the item counts
        // as enough.
        quickBuyPro = UserDataManager.Instance.downLoadDataManager.mQuickBuyProList.Find((QuickBuyPro o) => { return o.tTableType == good.GetTableType() && o.tGoodsId == good.GetId(); });
        if (quickBuyPro == null)
        {
            quicklyBuySuccess = null;
            return true;
        }

       ICard ownCard = null;
       int ownNum = 0;

        switch (good.GetTableType())
        {
            case TableType.TABLE_TYPE_ATTR:
                // Attribute items are passed on to the attribute overload, which makes its own
                // lookup and prompt.
                return IsRequestEnough((AttrType)good.GetId(), num);
            case TableType.TABLE_TYPE_EQUIP:
           
                // An item missing from the kit bag leaves ownCard null, so the owned count stays
                // 0.
                if (UserDataManager.Instance.mKitBagDataManager.mEquipDataList.ContainsKey(good.GetId()) == true)
                {
                    ownCard = UserDataManager.Instance.mKitBagDataManager.mEquipDataList[good.GetId()];
                }
                break;
            case TableType.TABLE_TYPE_GEM:
                if (UserDataManager.Instance.mKitBagDataManager.mGemDataList.ContainsKey(good.GetId()) == true)
                {
                    ownCard = UserDataManager.Instance.mKitBagDataManager.mGemDataList[good.GetId()];
                }
                break;
            case TableType.TABLE_TYPE_NORMA_ITEM:
                if (UserDataManager.Instance.mKitBagDataManager.mItemDataList.ContainsKey(good.GetId()) == true)
                {
                    ownCard = UserDataManager.Instance.mKitBagDataManager.mItemDataList[good.GetId()];
                }
                break;
            default:
                // Table types with no case here count as enough.
                return true;
        }
        if (ownCard != null)
        {
            ownNum = ownCard.GetNum();
        }
        
        if (num <= ownNum)
        {
            return true;
        }

        string mStr = string.Empty;
        Action action = null;
        if (quickBuyPro.tBuyType == 2)
        {
            // For this buy type the price is the shortfall rounded up to whole units, times the
            // unit price. For example, a shortfall of 25, unit 10 and price 5 gives 3 * 5 =
            // 15.
            goodNeedGold = ((num - ownNum + quickBuyPro.tUnitNum - 1) / quickBuyPro.tUnitNum) * quickBuyPro.tUnitPrice;
            buyNum = (num - ownNum) / quickBuyPro.tUnitNum;
            if ((num - ownNum) % quickBuyPro.tUnitNum > 0)
            {
                buyNum += 1;
            }
            mStr = LabelDescManager.GetStr("GlobalModule_IsRequestEnough_quickBuyPro_formatStr");
            // Buy type 2 is always paid in gold.
            action = BuyGoodsUseGold;
            ShowTips(string.Format(mStr, good.GetName(), goodNeedGold, (buyNum * quickBuyPro.tUnitNum)), action);
            Debuger.LogError("IsRequestEnough");
        }
        else
        {
            // For other buy types, buyNum is the raw shortfall and is not rounded to units.
            buyNum = num - ownNum;
            goodNeedGold = quickBuyPro.mShopPro != null ? (num - ownNum) * quickBuyPro.mShopPro.tPrice : 0;
            // The shop price type chooses between the gold and silver prompt and between the two
            // buy handlers.
            if (quickBuyPro.mShopPro != null && quickBuyPro.mShopPro.tPriceType == PriceType.PRICE_TYPE_GOLD)
            {
                mStr = LabelDescManager.GetStr("GlobalModule_IsRequestEnough_quickBuyPro_formatStr");
                action = BuyGoodsUseGold;
            }
            else if (quickBuyPro.mShopPro != null && quickBuyPro.mShopPro.tPriceType == PriceType.PRICE_TYPE_SLIVER)
            {
                mStr = LabelDescManager.GetStr("GlobalModule_IsRequestEnough_PRICE_TYPE_SLIVER_formatStr");
                action = BuyGoodsUseSilver;
            }
            ShowTips(string.Format(mStr, good.GetName(), goodNeedGold, (num - ownNum)), action);
        }
        return false;
    }

    void BuyGoodsUseGold()
    {
        // The storage check runs before the currency check, so a purchase that would overflow
        // storage never reaches the gold check.
        bool isNeedMoreThanStorage = IsNeedMoreThanStorage();
        if (!isNeedMoreThanStorage)
        {
            if (IsGoldEnough(goodNeedGold))
            {
                // Sends the row and count stored by the IsRequestEnough call that opened this tip.
                SendPacket.Instance.SHOP_QUICK_BUY(quickBuyPro.tId, buyNum);
            }
        }
    }

    void BuyGoodsUseSilver()
    {
        bool isNeedMoreThanStorage = IsNeedMoreThanStorage();
        if (!isNeedMoreThanStorage)
        {
            // quickBuyPro is kept here because the silver check below can replace it with the
            // silver row, or with null, when silver is also short. goodNeedGold holds the silver
            // price in this path.
            QuickBuyPro pendingPro = quickBuyPro;
            if (IsRequestEnough(AttrType.ATTR_SILVER, goodNeedGold))
            {
                SendPacket.Instance.SHOP_QUICK_BUY(pendingPro.tId, buyNum);
            }
        }
    }

    public bool IsGoldEnough(int num, System.Action refresh)
    {
        // Stores refresh only when gold is short. A successful check leaves quicklyBuySuccess as
        // it was.
        bool bIsRequestEnough = IsGoldEnough(num);
        if (!bIsRequestEnough)
        {
            quicklyBuySuccess = refresh;
        }
        return bIsRequestEnough;
        
    }

    public bool IsGoldEnough(int num)
    {
        int ownNum = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_GOLD);
        if (ownNum >= num)
        {
            return true;
        }
        // The tip shows the required and owned gold. Confirming leads to the VIP panel.
        ShowTips(string.Format(LabelDescManager.GetStr("GlobalModule_IsGoldEnough_ShowTips_lab"), num,ownNum), GotoVip);
        return false;
    }

    public bool IsScorEnough(int num)
    {
        int ownNum = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_SCORE_BOX);
        if (ownNum >= num)
        {
            return true;
        }
        // Score shortfalls only show a text tip and offer no purchase.
        Instance.ShowTextTips(LabelDescManager.GetStr("GlobalModule_IsScorEnough_ShowTextTips"));
        return false;
    }

    void GotoVip()
    {
        // Closes every popup before opening the VIP panel. LobbyManager.Instance must be set,
        // which holds only in the lobby scene.
        PopViewManager.Instance.CloseAllPop();
        PopViewManager.CreatePopPanel("Lobby/VipPanel");
        LobbyManager.Instance.HideMenuScrollView(null);
    }

    #endregion
}
