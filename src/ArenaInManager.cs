/*
 * Runs the arena hub screen. It wires the hub buttons and uses player level and downloaded config
 * to decide which of arena, plunder and chip plunder are unlocked. It opens each feature as a
 * child pop panel under this transform, created the first time it is needed. Opening the arena or
 * the ranking screen takes two steps: the tap sends ARENA_ENTER, and when the reply reaches
 * OnReceive the isWaitInRanker flag picks the panel. Three coroutines restart themselves each
 * second to refresh the arena attack count, the plunder cooldown and the protection countdown, and
 * they are restarted when the server confirms a purchase. currentShow records the panel in front;
 * IsNeedShow tests and updates it, and Close uses it to choose how to leave.
 */
using ProtocalType;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// 竞技场界面管理
/// </summary>
public class ArenaInManager : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable and cleared in OnDisable, so it is null whenever no hub is enabled; callers
    /// must check it before use.
    /// </summary>
    public static ArenaInManager Instance = null;

    //控件
    public GameObject arenaBtn;
    /// <summary>
    /// EnterFunc dispatches on GameObject.name, so these buttons must carry the names matched in
    /// its switch; a button with any other name just hides the menu and opens nothing.
    /// </summary>
    public GameObject robBtn;
    public GameObject rankingBtn;
    public GameObject buyCountBtn;
    public GameObject backBtn;
    public GameObject shopBtn;
    public GameObject PlunderBtn;
    public GameObject buyPlunderCountBtn;
    public GameObject buyProtectBtn;
    /// <summary>
    /// Atlas for the full-screen sprite that ShowHeroDetail adds behind the lineup panel when it
    /// first builds it.
    /// </summary>
    public UIAtlas commonAtlas;
    /// <summary>
    /// Played forward in Start and reversed in Close when the hub itself is leaving.
    /// </summary>
    public TweenPosition downTween;
    public GameObject centerPanel;
    public GameObject arenaNewSprite;
    public GameObject plunderNewSprite;
    public GameObject robNweSprite;
    /// <summary>
    /// Hidden in Awake and Close and shown only by EnterArena, which hides the ranking button in
    /// its place.
    /// </summary>
    public GameObject arenaChallengeCount;
    public UILabel timeLabel;  // 竞技场计时和体力显示
    public UILabel plunderCountLabel;
    public UILabel plunderTimeCountDownLabel;
    public UILabel plunderProtectTimeLabel;

    //判断显示状态
    private GameObject currentShow;

    //管理器
    private ArenaManager arenaManager;
    /// <summary>
    /// Each panel field stays null until its feature is first opened; the matching Enter method
    /// creates it once under this transform and reuses it after.
    /// </summary>
    private ArenaRankingManager arenaRankingManager;
    private NewHonorManager newHonorManger;
    private HeroShowManger heroShowManager;
    private PlunderManager plunderManager;
    private RobManager robManager;
    //系统是否开启
    bool isArenaOpen = true;
    /// <summary>
    /// Start true and are cleared only by SetBtnState when a level or config gate fails; ArenaEnter
    /// and EnterRob read them to choose between opening and showing a lock tip.
    /// </summary>
    bool isPlunderOpen = true;
    bool isRobOpen = true;
    //等待查看阵容的玩家
    public ArenaHero waitShowArenaHero;
    //等待查看阵容的玩家展示数据
    public ArenaShowData waitShowArenaShowData;
    //等待进入排行界面
    bool isWaitInRanker = false;
    /// <summary>
    /// When set, the next ARENA_BATTLE_ENEMY reply opens the chip-plunder fight confirmation
    /// instead of the lineup view, and the flag is cleared there.
    /// </summary>
    public bool isWaitBeginChipPlunder = false;
    /// <summary>
    /// Static, so the value outlives any one hub instance; WaitEnterChipPlunder passes it to
    /// RobManager.RobingEnter.
    /// </summary>
    public static int chipPlunderChipId;

    private static Dictionary<string, int> rb;

    /// <summary>
    /// Runs before Start and before any packet reply, so the hub starts with the ranking button
    /// shown and the challenge-count widget hidden; EnterArena swaps them and Close restores them.
    /// </summary>
    void Awake()
    {
        //初始化
        arenaChallengeCount.SetActive(false);
        rankingBtn.SetActive(true);

    }
   
    void Start()
    {
        //按钮事件
        UIEventListener.Get(arenaBtn).onClick += EnterFunc;
        UIEventListener.Get(rankingBtn).onClick += EnterFunc;
        UIEventListener.Get(shopBtn).onClick += EnterFunc;
        UIEventListener.Get(buyCountBtn).onClick += AddFightingCount;
        UIEventListener.Get(backBtn).onClick += Close;
        UIEventListener.Get(PlunderBtn).onClick += EnterFunc;
        UIEventListener.Get(robBtn).onClick += EnterFunc;
        UIEventListener.Get(buyPlunderCountBtn).onClick += AddPlunder;
        UIEventListener.Get(buyProtectBtn).onClick += AddProtect;
        //跳屏管理
        RefreshBaseInfo();
        RefeshTimes();
        // currentShow must be centerPanel before any IsNeedShow call, so the first feature panel
        // counts as a change and ShowMenu can later tell the menu is already in front.
        currentShow = centerPanel;
        // After a battle the menu is skipped and ARENA_ENTER is resent; isWaitInRanker is false,
        // so the reply opens the arena panel directly. Clearing the static flag makes the next
        // normal open show the menu.
        if (ArenaManager.isReturnFromFighting)
        {
            HideMenu();
            ArenaManager.isReturnFromFighting = false;
            Singleton<SendPacket>.Instance.ARENA_ENTER();
        }
        //背景动画
        downTween.PlayForward();
        //界面动画
        PopViewAnimManager.PlayIn(centerPanel, PopViewInOutAnim.UpToDown);
        //刷新
        int remainCd = Singleton<UserDataManager>.Instance.mArenaDataManager.GetAtkCdCoundDown();
        // Recovery is requested only when the cooldown is over and the count is under the initial
        // maximum: with maximum 5, count 3 and cooldown 0 the request goes out; with count 5 it
        // does not.
        if (remainCd <= 0 && Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM) < Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_INIT_ATK_NUM))
        {
            Singleton<SendPacket>.Instance.ARENA_ATK_NUM_RECOVER();
        }
        // Started by string name so OnReceive can stop and restart each chain by the same name.
        StartCoroutine("UpdatePlunderTimeCount");
        StartCoroutine("UpdateProtectCount");
        SetBtnState();
    }
    //购买被掠夺保护时间
    private void AddProtect(GameObject go)
    {
        // Only shows a confirmation with the cost and the added time formatted as "HH"; the
        // purchase happens in EnsureBuyProtectTime if the player confirms, while the click
        // tracking below is sent at tap time.
        int costDiamond = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntBaseProValue(IntBaseProEnum.IntBaseProEnumPlunderBuyCdCostGold);
        int getSecond = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntBaseProValue(IntBaseProEnum.IntBaseProEnumPlunderBuyCdAddSecond);
        string getTime = TimeManager.GetTimeString(getSecond, "HH");
        GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("ArenaInManager_BuyProtectTimeTips"), costDiamond, getTime), EnsureBuyProtectTime);
        //埋点购买防卫时间
        Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumBuyPlunderWarCd, 1);//购买类型根据统计服务器数据库表修改
    }

    private void EnsureBuyProtectTime()
    {
        // Cost is read again at confirm time and checked with IsGoldEnough before sending; the
        // PLUNDER_BUY_WAR_CD reply restarts the protection countdown in OnReceive.
        int costDiamond = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntBaseProValue(IntBaseProEnum.IntBaseProEnumPlunderBuyCdCostGold);
        if (GlobalModule.Instance.IsGoldEnough(costDiamond))
        {
           
            Singleton<SendPacket>.Instance.PLUNDER_BUY_WAR_CD();
        }
    }

    /// <summary>
    /// Used after a chip-plunder fight: EnterFunc(robBtn) reaches EnterRob only if robBtn is named
    /// "ChipPlunderBtn", and WaitEnterChipPlunder then reopens the remembered chip.
    /// </summary>
    public void FightingBackFromChipPlunder()
    {
            HideMenu();
        EnterFunc(robBtn);
        StartCoroutine(WaitEnterChipPlunder());
            
       
       
    }
    IEnumerator WaitEnterChipPlunder()
    {
        // Two frames pass before robManager is used, so the panel EnterRob has just created has
        // run its first frames before RobingEnter is called.
        yield return null; yield return null;

        int own = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_CHIP_PLUNDER_NUM);
        int total = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntBaseProValue(IntBaseProEnum.IntBaseProEnumChipDailyGiveNum);
        // With no chip-plunder attempts left the coroutine ends and the player stays on the rob
        // panel.
        if (own <= 0 )
        {
            yield break;
        }
        robManager.RobingEnter(chipPlunderChipId);

    }
    
    /// <summary>
    /// 根据等级解锁设置按钮的状态
    /// </summary>
    private void SetBtnState()
    {
        //竞技场按钮
        int userLevel = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        int unlockLevel = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_UN_LOCK_LV);
        // All three new-feature badges are hidden first; each is shown again only for an unlocked
        // feature whose tIsEnter is still 0.
        arenaNewSprite.gameObject.SetActive(false);
        plunderNewSprite.gameObject.SetActive(false);
        robNweSprite.gameObject.SetActive(false);
        // A locked feature gets half alpha and a cleared flag, but the button stays clickable so a
        // tap can show the unlock tip; its badge stays hidden.
        if (userLevel < unlockLevel)
        {
            isArenaOpen = false;
            SetBtnAlpha(arenaBtn.GetComponent<UIButton>(), 0.5f);                       
        }
        else if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumArena].tIsEnter == 0)
        {
            arenaNewSprite.gameObject.SetActive(true);
        }

        //掠夺界面按钮
        int plunderOpen = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.PLUNDER_OPEN_LV);
        if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV) < plunderOpen)
        {
            isPlunderOpen = false;
            SetBtnAlpha(PlunderBtn.GetComponent<UIButton>(), 0.5f);
        }
        else if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumPlunder].tIsEnter == 0)
        {
            plunderNewSprite.gameObject.SetActive(true);
        }
        //碎片掠夺按钮
        int robOpenLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntBaseProValue(IntBaseProEnum.IntBaseProEnumChipOpenLV);
        
        Debuger.LogError("RobOpenLv = " + robOpenLv);
        // Chip plunder has two gates, a base-config level and a global switch; either one closes
        // it, and EnterRob later tells them apart to pick its tip.
        if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV) < robOpenLv || Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumPlunderChipIsOpen)==0)
        {
            isRobOpen = false;
            SetBtnAlpha(robBtn.GetComponent<UIButton>(), 0.5f);
        }
        else if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumChipPlunder].tIsEnter == 0)
        {
            robNweSprite.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 设置不可用状态
    /// </summary>
    /// <param name="mButton"></param>
    /// <param name="value"></param>
    private void SetBtnAlpha(UIButton mButton, float value)
    {
        // Alpha is set on the default, hover and pressed tints, because UIButton changes to the
        // hover or pressed tint on interaction and would otherwise show full opacity there.
        Color alpha = mButton.defaultColor;
        alpha.a = value;
        mButton.defaultColor = alpha;

        alpha = mButton.hover;
        alpha.a = value;
        mButton.hover = alpha;

        alpha = mButton.pressed;
        alpha.a = value;
        mButton.pressed = alpha;
    }

    //进入功能界面
    private void EnterFunc(GameObject sender)
    {
        // The four feature cases return before HideMenu, because each hides the menu only if it
        // actually opens something: arena and ranking in the ARENA_ENTER reply, plunder in
        // EnterPlunder, chip plunder in EnterRob. Shop and unmatched names fall through to
        // HideMenu.
        switch (sender.name)
        {
            case "ChallengeBtn":
                ArenaEnter();
                return;
            case "RankingBtn":
                Singleton<SendPacket>.Instance.ARENA_ENTER();
                // Makes the ARENA_ENTER reply open the ranking panel instead of the arena panel.
                isWaitInRanker = true;
                return;
            case "PlunderBtn":
                PillageFunc();
                return;
            case "ChipPlunderBtn":
                EnterRob();
                return;
            case "ShopBtn":
                // Fades out the arena and ranking panels if they exist, then opens the honor shop;
                // newHonorManger is non-null at Change because EnterShop has just created it if
                // needed.
                if (arenaManager != null)
                {
                    PopViewAnimManager.PlayOut(arenaManager.gameObject, PopViewInOutAnim.FadeOut, 0.1f);
                }
                if (arenaRankingManager != null)
                {
                    PopViewAnimManager.PlayOut(arenaRankingManager.gameObject, PopViewInOutAnim.FadeOut, 0.1f);
                }
                EnterShop();
                newHonorManger.Change();
                break;
        }
        HideMenu();
    }

    #region 跳屏管理
    /// <summary>
    /// 打开竞技场
    /// </summary>
    private void ArenaEnter()
    {
        // Opens nothing directly: it marks first entry, clears the badge and sends ARENA_ENTER,
        // and EnterArena runs when OnReceive gets the reply. When locked, the tip shows the unlock
        // level.
        if (isArenaOpen)
        {
            if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumArena].tIsEnter == 0)
            {
                Singleton<SendPacket>.Instance.FEATURE_ENTER_FINISH(FeatureEnterProIdEnum.FeatureEnterProIdEnumArena);
                arenaNewSprite.gameObject.SetActive(false);
            }
            Singleton<SendPacket>.Instance.ARENA_ENTER();
        }
        else
        {
            int lockLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_UN_LOCK_LV);
            string str = LabelDescManager.GetStr("PopJumpControl_EnterArenaPop_showTextFormat");
            string showText = string.Format(str, lockLv);
            GlobalModule.Instance.ShowTextTips(showText);

        }
    }

    /// <summary>
    /// 打开掠夺界面
    /// </summary>
    public void PillageFunc()
    {
        // Checks the plunder level again rather than reading isPlunderOpen; OnReceive also calls
        // this after PLUNDER_CLEAR_ATK_CD to retry entry.
        int plunderOpen = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.PLUNDER_OPEN_LV);
        if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV) < plunderOpen)
        {
            string sText = LabelDescManager.GetStr("PlunderInManager_PillageOpentips");
            string sOpenTip = string.Format(sText, plunderOpen);
            GlobalModule.Instance.ShowTextTips(sOpenTip);
            return;
        }
        // GetFitureSyn turns the stored expiry into the remaining seconds, the same value the
        // protection countdown shows. While it is positive the player is asked first, and
        // confirming runs ContinuePlunder, which skips the first-entry marking.
        int second = TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_AVOID_WAR_EXPIRE));
        if (second > 0)//check保护时间，如果时间大于0则根据是否点击确定进入掠夺界面
        {
            GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("PlunderInManager_ProtectTips"), ContinuePlunder);
        }
        else
        {
            if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumPlunder].tIsEnter == 0)
            {
                Singleton<SendPacket>.Instance.FEATURE_ENTER_FINISH(FeatureEnterProIdEnum.FeatureEnterProIdEnumPlunder);
                plunderNewSprite.gameObject.SetActive(false);
            }
            bool isShowErr = true;
            // PLUNDER_ENTER returns an error code at once; isShowErr is passed by ref so the
            // sender can turn off the generic error popup. Only PROC_CLIENT_SUCCESS goes on to
            // open the panel.
            Errcode enterErrcode = Singleton<SendPacket>.Instance.PLUNDER_ENTER(ref isShowErr);
            if (enterErrcode != Errcode.PROC_CLIENT_SUCCESS)
            {
                if (isShowErr)
                {
                    Singleton<PacketManager>.Instance.ShowErrCode(enterErrcode);
                }
                return;
            }
            EnterPlunder();
        }
    }
    /// <summary>
    /// 继续掠夺
    /// </summary>
    private void ContinuePlunder()
    {
        // Same enter request as PillageFunc's unprotected branch, reached from the protection
        // confirmation.
        bool isShowErr = true;
        Errcode enterErrcode = Singleton<SendPacket>.Instance.PLUNDER_ENTER(ref isShowErr);
        if (enterErrcode != Errcode.PROC_CLIENT_SUCCESS)
        {
            if (isShowErr)
            {
                Singleton<PacketManager>.Instance.ShowErrCode(enterErrcode);
            }
            return;
        }
        EnterPlunder();
    }
    /// <summary>
    /// 进入掠夺界面
    /// </summary>
    private void EnterPlunder()
    {
        // Enter runs only when IsNeedShow reports the plunder panel was not already in front, so
        // calling this twice does not replay the fade or re-enter.
        HideMenu();
        if (plunderManager == null)
        {
            plunderManager = PopViewManager.CreateChildPopPanel("Lobby/PlunderPop", transform).GetComponent<PlunderManager>();
        }
        if (IsNeedShow(plunderManager.gameObject))
        {
            PopViewAnimManager.PlayIn(plunderManager.gameObject, PopViewInOutAnim.FadeIn);
            plunderManager.Enter();
        }
    }

    //刷新掠夺次数
    private void RefeshTimes()
    {
        // Shows attempts as "own/total", for example 3 of 5 as "3/5"; called in Start and again
        // after PLUNDER_BUY_ATK_NUM.
        int own = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PLUNDER_ATK_NUM);
        int total = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.PLUNDER_ATK_NUM_MAX);
        plunderCountLabel.text = (own + "/" + total);
    }
    /// <summary>
    /// 更新掠夺倒计时
    /// </summary>
    /// <returns></returns>
    private IEnumerator UpdatePlunderTimeCount()
    {
        // Each run reads the attribute again, shows the remaining time, waits a second and starts
        // a fresh copy of itself by name; at zero it writes "00:00" and the chain ends. For
        // example, 75 seconds shows "01:15".
        int second = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PLUNDER_ATK_CD);
        second = TimeManager.GetFitureSyn(second);
        if (second > 0)
        {
            plunderTimeCountDownLabel.text = TimeManager.GetTimeString(second, "mm:ss");
            yield return new WaitForSeconds(1f);
            StartCoroutine("UpdatePlunderTimeCount");
        }
        else
        {
            plunderTimeCountDownLabel.text = "00:00";
        }
    }
    /// <summary>
    /// 更新保护倒计时
    /// </summary>
    /// <returns></returns>
    private IEnumerator UpdateProtectCount()
    {
        // Same self-restarting pattern for protection, prefixed with a localized label; for
        // example, 3700 seconds shows "01:01:40".
        int protectTime = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_AVOID_WAR_EXPIRE);
        protectTime = TimeManager.GetFitureSyn(protectTime);
        if (protectTime > 0)
        {
            plunderProtectTimeLabel.text = LabelDescManager.GetStr("FrequencyTiming_RefreshLabel_frequcencyType_ChipProtect_timeLabel") + TimeManager.GetTimeString(protectTime, "HH:mm:ss");
            yield return new WaitForSeconds(1f);
            StartCoroutine("UpdateProtectCount");
        }
        else
        {
            plunderProtectTimeLabel.text = LabelDescManager.GetStr("FrequencyTiming_RefreshLabel_frequcencyType_ChipProtect_timeLabel") + "00:00:00";
        }
    }

    /// <summary>
    /// 更新时间倒数
    /// </summary>
    /// <returns>The time count.</returns>
    private IEnumerator UpdateTimeCount()
    {
        // The label takes the "current/initial" text, for example "2/5". While the cooldown is
        // positive and the count is below the maximum, it shows that text with the time, for
        // example 90 seconds as "00:01:30". Otherwise it requests recovery and shows the count
        // alone.
        string countStr = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM) + "/" + Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_ARENA_INIT_ATK_NUM].tValue;
        int second = Singleton<UserDataManager>.Instance.mArenaDataManager.GetAtkCdCoundDown();
        if (second > 0 && Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM) < Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_INIT_ATK_NUM))
        {
            string timStr = TimeManager.GetTimeString(second, "HH:mm:ss");
            timeLabel.text = string.Format(LabelDescManager.GetStr("ArenaInManager_UpdateTimeCount_timeLabel"), countStr, timStr);
            yield return new WaitForSeconds(1);
            StartCoroutine("UpdateTimeCount");
        }
        else
        {
            Singleton<SendPacket>.Instance.ARENA_ATK_NUM_RECOVER();
            timeLabel.text = countStr;
            StopCoroutine("UpdateTimeCount");
        }
    }

    /// <summary>
    /// 刷新竞技场界面信息
    /// </summary>
    public void RefreshBaseInfo()
    {
        // Stopping first keeps a single chain writing timeLabel, whatever number of times a
        // refresh is requested.
        StopCoroutine("UpdateTimeCount");
        StartCoroutine("UpdateTimeCount");
    }

    /// <summary>
    /// 进入竞技场界面
    /// </summary>
    private void EnterArena()
    {
        // Runs from the ARENA_ENTER reply, not from the button. It also swaps the ranking button
        // for the challenge-count widget, which Close swaps back.
        if (arenaManager == null)
        {
            arenaManager = PopViewManager.CreateChildPopPanel("Lobby/ArenaPop", transform).GetComponent<ArenaManager>();
        }
        else
        {
            arenaManager.MoveToSelf();
        }
        if (IsNeedShow(arenaManager.gameObject))
        {
            PopViewAnimManager.PlayIn(arenaManager.gameObject, PopViewInOutAnim.FadeIn);
        }
        rankingBtn.gameObject.SetActive(false);
        arenaChallengeCount.SetActive(true);
    }
   

    /// <summary>
    /// 进入竞技场排名界面
    /// </summary>
    private void EnterRanking()
    {
        // When ranking comes to the front it fades out the arena panel, plus the honor shop if it
        // was ever created, or else the hero detail panel.
        if (arenaRankingManager == null)
        {
            arenaRankingManager = PopViewManager.CreateChildPopPanel("Lobby/ArenaRankingPop", transform).GetComponent<ArenaRankingManager>();
        }
        if (IsNeedShow(arenaRankingManager.gameObject))
        {
            PopViewAnimManager.PlayIn(arenaRankingManager.gameObject, PopViewInOutAnim.FadeIn);
            if (arenaManager != null)
            {
                PopViewAnimManager.PlayOut(arenaManager.gameObject, PopViewInOutAnim.FadeOut, 0.1f);
            }
            if (newHonorManger != null)
            {
                PopViewAnimManager.PlayOut(newHonorManger.gameObject, PopViewInOutAnim.ZoomOut, 0.1f);
            }
            else if (heroShowManager != null)
            {
                PopViewAnimManager.PlayOut(heroShowManager.gameObject, PopViewInOutAnim.FadeOut, 0.1f);
            }
        }
    }

    /// <summary>
    /// 检查是不是已经显示状态
    /// </summary>
    /// <returns><c>true</c>, if need show was ised, <c>false</c> otherwise.</returns>
    /// <param name="target">Target.</param>
    private bool IsNeedShow(GameObject target)
    {
        // Test-and-set: it returns false if the target is already in front; otherwise it records
        // the target and returns true. Calling it therefore changes state, so every show path
        // calls it only when it is about to show that panel.
        if (currentShow == target)
        {
            return false;
        }
        else
        {
            currentShow = target;
            return true;
        }
    }

    private void AddPlunder(GameObject go)
    {
        // Tracking is sent with the ATTR_PLUNDER_HAS_ATK_NUM value plus one at tap time;
        // confirming the tip runs SendBuyPlunder.
        int costDiamond = Singleton<UserDataManager>.Instance.mPlunderDataManager.GetBuyAtkNumCostGold();
        //添加纯粹购买掠夺次数埋点
        Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumPlunderBuyAtk, Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PLUNDER_HAS_ATK_NUM) + 1);
        GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("PlunderInManager_BuyTips"), costDiamond), SendBuyPlunder);
    }

    /// <summary>
    /// 发送购买掠夺次数协议
    /// </summary>
    private void SendBuyPlunder()
    {
        // Cost is read again at confirm time; the PLUNDER_BUY_ATK_NUM reply restarts the cooldown
        // and refreshes the count label in OnReceive.
        int costDiamond = Singleton<UserDataManager>.Instance.mPlunderDataManager.GetBuyAtkNumCostGold();
        if (GlobalModule.Instance.IsGoldEnough(costDiamond))
        {
            Singleton<SendPacket>.Instance.PLUNDER_BUY_ATK_NUM();
        }
    }

    /// <summary>
    /// 打开商店
    /// </summary>
    private void EnterShop()
    {
        // The close button is enabled each time the shop comes to the front, and the shop panel is
        // reused after it is first created.
        if (newHonorManger == null)
        {
            newHonorManger = PopViewManager.CreateChildPopPanel("Lobby/HonorPop", transform).GetComponent<NewHonorManager>();
        }
        if (IsNeedShow(newHonorManger.gameObject))
        {
            PopViewAnimManager.PlayIn(newHonorManger.gameObject,PopViewInOutAnim.ZoomIn);
            newHonorManger.closeBtn.gameObject.SetActive(true);
        }
    }

    //进入碎片掠夺
    private void EnterRob()
    {
        // When open, it hides the menu plus the ranking and shop buttons (Close restores them),
        // marks first entry and shows the rob panel. When closed, the switch value picks the tip:
        // switch on means the level gate failed, switch off means the feature is closed.
        if (isRobOpen)
        {
            HideMenu();
            rankingBtn.SetActive(false);
            shopBtn.SetActive(false);
            if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumChipPlunder].tIsEnter == 0)
            {
                Singleton<SendPacket>.Instance.FEATURE_ENTER_FINISH(FeatureEnterProIdEnum.FeatureEnterProIdEnumChipPlunder);
                robNweSprite.gameObject.SetActive(false);
            }
            if (robManager == null)
            {
                robManager = PopViewManager.CreateChildPopPanel("Lobby/RobPanel", transform).GetComponent<RobManager>();
            }
            if (IsNeedShow(robManager.gameObject))
            {
                PopViewAnimManager.PlayIn(robManager.gameObject,PopViewInOutAnim.FadeIn);
            }
        }
        else
        {
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumPlunderChipIsOpen) != 0)
            {
                int OpenLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntBaseProValue(IntBaseProEnum.IntBaseProEnumChipOpenLV);
                string str = string.Format(LabelDescManager.GetStr("PopJumpControl_EnterArenaPop_showTextFormat"), OpenLv);
                string showText = String.Format(str, OpenLv);
                GlobalModule.Instance.ShowTextTips(showText);
              
            }
            else
            {
                string showText = string.Format(LabelDescManager.GetStr("ArenaInManager_PlunderChipIsClose"));
                GlobalModule.Instance.ShowTextTips(showText);
            }
            return;
        }
    }

    /// <summary>
    /// 关闭
    /// </summary>
    private void Close(GameObject sender)
    {
        // The buttons are restored first. What happens next depends on currentShow: from the menu,
        // centerPanel slides out with "Destroy" passed to PlayOut, the background reverses and the
        // lobby menu returns. From the honor shop or any other panel, that panel leaves with
        // "ShowMenu" passed instead, bringing the menu back.
        rankingBtn.gameObject.SetActive(true);
        shopBtn.SetActive(true);
        arenaChallengeCount.gameObject.SetActive(false);
        if (currentShow == centerPanel)
        {
            PopViewAnimManager.PlayOut(centerPanel, PopViewInOutAnim.DownToUp, 0.5f, gameObject, "Destroy");
            downTween.PlayReverse();
            LobbyManager.Instance.ShowMenuScrollView(0.3f);
            AudioManager.Instance.PlayAudio(1005);
       
        }
        else if (newHonorManger != null && newHonorManger.gameObject == currentShow)
        {
            PopViewAnimManager.PlayOut(currentShow, PopViewInOutAnim.DownToUp, 0.5f, gameObject, "ShowMenu");
            AudioManager.Instance.PlayAudio(1015);
        }
        else
        {
            PopViewAnimManager.PlayOut(currentShow, PopViewInOutAnim.FadeOut, 0.5f, gameObject, "ShowMenu");
            AudioManager.Instance.PlayAudio(1015);
        }
       
    }

    /// <summary>
    /// 销毁竞技场界面
    /// </summary>
    private void Destroy()
    {
        // Reached only through the method name that Close passes to PlayOut after the menu slides
        // out.
        PopViewManager.ClosePopPanel(gameObject);
    }

    private void AddFightingCount(GameObject sender)
    {
        // A purchase is offered only while the count is below the initial maximum; with maximum 5
        // and count 5 the max tip shows instead. Confirming runs the parameterless overload.
        int attrNum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM);
        if (attrNum < Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_INIT_ATK_NUM))//当前竞技场可打次数没有达到初始竞技场次数。
        {
            //埋点
            Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumBuyArenaAtkNum, 1);
            GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("ArenaInManager_AddFightingCount_ShowTips"), Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_BUY_COST_MONEY)), AddFightingCount);
        }
        else
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("BuyCount_CountMax"));
        }
    }

    /// <summary>
    /// 购买竞技场挑战次数
    /// </summary>
    public void AddFightingCount()
    {
        // Checks gold before sending; the ARENA_BUY_ATK_NUM reply triggers RefreshBaseInfo in
        // OnReceive.
        if (GlobalModule.Instance.IsGoldEnough(Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_BUY_COST_MONEY)))
        {
            Singleton<SendPacket>.Instance.ARENA_BUY_ATK_NUM();
        }
    }

    /// <summary>
    /// 背景动画消失后显示按钮
    /// </summary>
    private void ShowMenu()
    {
        // IsNeedShow makes centerPanel current again, so the next Close leaves the hub instead of
        // a panel.
        if (IsNeedShow(centerPanel.gameObject))
        {
            backBtn.gameObject.SetActive(true);
            PopViewAnimManager.PlayIn(centerPanel.gameObject,PopViewInOutAnim.ZoomIn);
        }
    }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    private void HideMenu()
    {
        // Only animates the menu out; currentShow changes when the next panel's IsNeedShow runs.
        PopViewAnimManager.PlayOut(centerPanel.gameObject, PopViewInOutAnim.ZoomOut, 0.1f);
    }

    #endregion

    #region 事件处理
    private void OnEnable()
    {
        // The Instance pointer and the packet subscription follow enable state, so a disabled hub
        // gets no replies and is not reachable through Instance.
        Instance = this;
        PacketManager.OnReceiveEvent += OnReceive;
    }
    private void OnDisable()
    {
        Instance = null;
        PacketManager.OnReceiveEvent -= OnReceive;
    }
   
    /// <summary>
    /// Server replies drive most panel changes here; the buttons only send requests.
    /// </summary>
    private void OnReceive(Opcodes protocolID)
    {
        switch (protocolID)
        {
            case Opcodes.ARENA_ENTER:
                // For ranking, the rob panel is faded out too, since EnterRob does not pass
                // through this path.
                if (isWaitInRanker)
                {
                    if (robManager != null)
                    {
                        PopViewAnimManager.PlayOut(robManager.gameObject,PopViewInOutAnim.FadeOut,0.1f);
                    }
                    EnterRanking();
                    HideMenu();
                    isWaitInRanker = false;
                }
                else
                {
                    HideMenu();
                    EnterArena();
                }
                break;
            // All three arena count changes restart the arena countdown so the label reads the new
            // values.
            case Opcodes.ARENA_BUY_ATK_NUM:
            case Opcodes.ARENA_EXCHANGE:
            case Opcodes.ARENA_ATK_NUM_RECOVER:
                RefreshBaseInfo();
                break;
            case Opcodes.ARENA_BATTLE_ENEMY:
                if (!isWaitBeginChipPlunder)
                {
                    ShowHeroDetail();
                }
                else
                {
                    // The fight target type is set before the confirmation popup is created and
                    // given waitShowArenaShowData.
                    GlobalModule.Instance.playerFightingWith = FightingWith.ChipPlunder;
                    PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop").GetComponent<EnsurePopManager>().InitChipPlunderFighting(waitShowArenaShowData);
                    isWaitBeginChipPlunder = false;
                }
                break;
            case Opcodes.PLUNDER_BUY_ATK_NUM:
                StopCoroutine("UpdatePlunderTimeCount");
                StartCoroutine("UpdatePlunderTimeCount");
                RefeshTimes();
                break;
            // After the plunder cooldown is cleared, entry is retried and the cooldown countdown
            // restarts.
            case Opcodes.PLUNDER_CLEAR_ATK_CD:
                PillageFunc();
                StopCoroutine("UpdatePlunderTimeCount");
                StartCoroutine("UpdatePlunderTimeCount");
                break;
            case Opcodes.PLUNDER_BUY_WAR_CD:
                StopCoroutine("UpdateProtectCount");
                StartCoroutine("UpdateProtectCount");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 请求玩家详情
    /// </summary>
    public void ShowHeroDetail()
    {
        // Needs waitShowArenaHero, and its mSeatId must exist in the enemy seat data; otherwise
        // nothing is shown. The first time, the panel is built at depth 14 with a 1140 by 720
        // sprite at depth 1 whose collider closes it on click.
        if (waitShowArenaHero == null)
        {
            return;
        }
        TroopSeatData playerSeatData = null;
        if (Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList.ContainsKey(waitShowArenaHero.mSeatId))
        {
            playerSeatData = Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList[waitShowArenaHero.mSeatId];
        }
        if (playerSeatData != null)
        {
            if (heroShowManager == null)
            {
                heroShowManager = PopViewManager.CreateChildPopPanel("Lobby/HeroPop", transform).GetComponent<HeroShowManger>();
                //背景
                UIPanel mPanel = heroShowManager.GetComponent<UIPanel>();
                mPanel.depth = 14;
                UIWidget backSprite = NGUITools.AddSprite(heroShowManager.gameObject, commonAtlas, "heiszezao");
                backSprite.depth = 1;
                backSprite.width = 1140;
                backSprite.height = 720;
                backSprite.gameObject.AddComponent<BoxCollider>();
                PopViewAnimManager detailAnim = heroShowManager.GetComponent<PopViewAnimManager>();
                // The panel's own PopViewAnimManager has playStart turned off; the fade-in here
                // uses TweenAlpha instead.
                detailAnim.playStart = false;

                backSprite.autoResizeBoxCollider = true;
                backSprite.ResizeCollider();
                UIEventListener.Get(backSprite.gameObject).onClick = CloseDetail;
            }
            heroShowManager.gameObject.SetActive(true);
            heroShowManager.playerNameLabel.text = string.Format(LabelDescManager.GetStr("ArenaInManager_ShowHeroDetail_text"), waitShowArenaShowData.tNickName);
            heroShowManager.playerNameLabel.gameObject.SetActive(true);
            heroShowManager.UpdateArenaShow(playerSeatData, waitShowArenaShowData.tLv);

            // Resetting before PlayForward makes every open fade in from the tween's start value
            // to 1.
            TweenAlpha alpha = heroShowManager.GetComponent<TweenAlpha>();
            if (alpha != null)
            {
                alpha.to = 1;
                alpha.ResetToBeginning();
                alpha.PlayForward();
            }
        }
    }
    /// <summary>
    /// 退出英雄详情界面
    /// </summary>
    /// <param name="detail"></param>
    private void CloseDetail(GameObject detail)
    {
        // The panel is only deactivated and kept for reuse; it never passes through IsNeedShow, so
        // currentShow is unchanged.
        heroShowManager.gameObject.SetActive(false);
    }
    #endregion
}
