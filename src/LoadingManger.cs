/*
 * Runs the loading screen. At Start it either loads the scene named by GlobalModule.currentScene
 * asynchronously or, in the "LoadData" case, starts the data download after a frame. Before each
 * scene load it clears open popups, nulls the singletons tied to the scene being left, unloads
 * unused assets and forces a garbage collection. The bar shows the raw load progress, or maps it
 * onto the upper half when data is being loaded. A random hero portrait and tip are shown while
 * waiting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 显示进度条。
/// </summary>
public class LoadingManger : MonoBehaviour {
    /// <summary>
    /// 进度条。
    /// </summary>
    public UIProgressBar bar;
    /// <summary>
    /// 进度文字。
    /// </summary>
    public UILabel progressLabel;
    /// <summary>
    /// 提示文字
    /// </summary>
    public UILabel tipsLabel;
    /// <summary>
    /// 后面图标
    /// </summary>
    public UITexture mTexture;
    ////////////////////////////////////////////
    public static LoadingManger Instance;
    protected void Awake()
    {
        Instance = this;
    }
    ////////////////////////////////////////////
    protected void OnEnable()
    {
        // Instance follows the enabled state: it is set on enable and cleared on disable.
        Instance = this;
    }

    protected void OnDisable()
    {
        Instance = null;
    }
    /// <summary>
    /// True only when Start runs for "LoadData"; it switches the bar to the half-range mapping.
    /// </summary>
    private bool loadData;
    /// <summary>
    /// Bar value shown at the start of LoadScene: 0 normally, 0.9 in data mode.
    /// </summary>
    private float progressValue;
    // Use this for initialization
    void Start()
    {
        Debuger.Log("LoadingManager 1");
        if (GlobalModule.Instance.currentScene != "LoadData")
        {
            loadData = false;
            progressValue = 0.0f;
            StartCoroutine(LoadScene(GlobalModule.Instance.currentScene));
        }
        else
        {
            loadData = true;
            progressValue = 0.9f;
            UpdateBar(0.0f);
            StartCoroutine(LoadData());
        }

        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mLoadingShowHeroProList.Count > 0)
        {
            
            // Random.Range with ints excludes the upper bound, so the index is always a valid
            // position in the list.
            int index = Random.Range(0, Singleton<UserDataManager>.Instance.downLoadDataManager.mLoadingShowHeroProList.Count);
            mTexture.mainTexture = Resources.Load("HeroTex/" + Singleton<UserDataManager>.Instance.downLoadDataManager.mLoadingShowHeroProList[index].tHeroNameProId.ToString()) as Texture;
        }
        RandomTips();
        GlobalModule.Instance.isWaitingQuit = false;
    }

    public void Load(string _LevelName)
    {
        StartCoroutine(LoadScene(_LevelName));
    }

    IEnumerator LoadData()
    {
        // Waiting for the end of the frame lets the loading screen render once before GetData
        // runs.
        yield return new WaitForEndOfFrame();
        Singleton<UserDataManager>.Instance.downLoadDataManager.GetData();
    }

    IEnumerator LoadScene(string _LevelName)
    {
        UpdateBar(progressValue);

        if (PopViewManager.allPopViewList != null)
        {
            PopViewManager.allPopViewList.Clear();
        }
        // Start time, used only for the duration log after loading.
        double time = TimeManager.GetEpochMill();
        // destory all the Singletons and reset the instance
        ResetInstance(_LevelName);
        // Freeing assets and memory before the load keeps the outgoing scene's leftovers out of
        // the new one.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        AsyncOperation async = Application.LoadLevelAsync(_LevelName);
        while (!async.isDone)
        {
            if (!loadData)
            {
                //没有数据的话   进度条为全进度条
                if (async != null)
                {
                    // Without data, the scene load fills the whole bar.
                    UpdateBar(async.progress);
                }
            }
            else
            {
                //有数据的话  进度条为进度条的一半
                if (async != null)
                {
                    // With data, the scene load fills only the upper half. For example, a progress
                    // of 0.4 shows 0.5 + 0.2 = 0.7.
                    UpdateBar(0.5f + async.progress * 0.5f);
                }
            }
            yield return null;
        }
        // Yielding the finished operation returns immediately, because the loop above has already
        // waited for isDone.
        yield return async;
        Debuger.Log(_LevelName + " Loading complete cost " + (TimeManager.GetEpochMill() - time) + " mill sec");
        GlobalModule.Instance.isWaitingQuit = false;
    }
    private void ResetInstance(string _LevelName)
    {
        if (_LevelName == "Fighting")
        {
            if(LobbyManager.Instance!=null)
            {
                LobbyManager.Instance.StopAllCoroutines();
            }
            
            // Entering "Fighting", the screen never sleeps (-1 is SleepTimeout.NeverSleep). The
            // lobby coroutines stop, and the lobby, elite and login singletons are nulled.
            Screen.sleepTimeout = -1;
            LobbyManager.Instance = null;
            EliteManager.instance = null;
            LoginManager.Instance = null;
        }
            //此处进入ui操作界面
        else if (_LevelName == "Lobby")
        {
            // Entering "Lobby", sleep follows the system setting (-2), the frame rate is capped at
            // 30, and the fight-scene singletons are nulled.
            Screen.sleepTimeout = -2;
            Application.targetFrameRate = 30;
            FightingManager.Instance = null;
            ShowNumberManager.instance = null;
            EffectManager.instance = null;
            LoginManager.Instance = null;
        }
    }

    public void UpdateBar(float value)
    {
        bar.value = value;

        // The cast truncates, so 0.456 becomes 45 and shows "45%".
        int progress = (int)(value * 100);

        progressLabel.text = string.Format("{0:0}%", progress);

        // Forces the bar to redraw now rather than waiting for its own update.
        bar.ForceUpdate();
    }

    private void RandomTips()
    {
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mLoadingShowTipsProList.Count > 0)
        {
            int index = Random.Range(0, Singleton<UserDataManager>.Instance.downLoadDataManager.mLoadingShowTipsProList.Count);
            
            tipsLabel.text = Singleton<UserDataManager>.Instance.downLoadDataManager.mLoadingShowTipsProList[index].tDesc;
        }
        else
            tipsLabel.text = string.Empty;
    }
    void Update()
    {
    }
}
