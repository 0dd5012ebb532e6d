/*
 * Runs the main lobby screen. It fills the player's name, level, resources, stamina and badge
 * counts from the UserDataManager singleton, and it wires every lobby button to a handler that
 * opens a pop panel. Start takes one of three entry routes: the full novice guide, a triggered
 * guide, or a return from battle that reopens the panel the fight came from before the
 * announcement is shown. While the component is enabled, OnReceive reacts to server opcodes by
 * refreshing labels, badges or chat, or by opening league panels. Self-restarting coroutines tick
 * the war-avoid timer and stamina recovery once per second. The menu scroll view slides away with
 * HideMenuScrollView and slides back with ShowMenuScrollView or BackToHome.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Net;
using System;

public class LobbyManager : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel levelLabel;
    public UILabel expLabel;
    public UILabel workerNameLabel;
    public UILabel workerNumLabel;
    public UILabel silverMaxNumLabel;
    public UILabel silverLabel;
    public UILabel forageMaxNumLabel;
    public UILabel forageLabel;
    public UILabel mailNumLab;
    public UILabel chatNumLab;
    public UILabel chatMiniLab;
    public UISprite chatBtnBackGround;
    public UILabel vipLevelLabel;
    public UILabel exploitMaxLabel;
    public UILabel exploitLabel;
    public UILabel heroBanneretLabel;
    public UILabel registNumLabel;
    public UILabel missionNumLabel;
    public UILabel totalTipsNumLabel;
    public UILabel defendTimeLabel;
    public UILabel muscleLabel;
    public UILabel RewardLabel;
    public UILabel PayNumLabel;
    public UILabel fightingEffectLabel;
    public UILabel lobbyBtnTipsLabel;
    public UILabel heroBtnTipsLabel;
    public UILabel funcBtnTipsLabel;
    public GameObject menuScrollView;
    public BoxCollider menuCollider;
    public TweenPosition bottomBtns;
    public GameObject troopSettingsBtn;
    public GameObject MissionBtn;
    public GameObject gateSelectBtn;
    public GameObject addWorkerBtn;
    public GameObject addGoldBtn;
    public GameObject vipBtn;
    public GameObject firstDouble;
    public GameObject openMailBox;
    public GameObject openChatWindow;
    public GameObject openChatMini;
    public GameObject chatNumsprite;
    public UILabel fightingBtnTipsLabel;
    public GameObject mailNumSprite;
    public GameObject LuckyBox;
    public GameObject payAndVipPanel;
    public GameObject registerBtn;
    public SystemChat systemChat;
    public GameObject RankBtn;
    public GameObject PlotBtn;
    public GameObject SetupBtn;
    public GameObject addMuscleBtn;
    public GameObject buySliverBtn;
    public GameObject buyExploitBtn;
    public GameObject settingsBtn;
    public GameObject homeBtn;
    public GameObject userInfoBtn;
    /// <summary>
    /// Set in Awake and set back to null in OnDestroy or ResetInstance, so it is null before this
    /// lobby wakes and after it is destroyed.
    /// </summary>
    public static LobbyManager Instance = null;
    /// <summary>
    /// These UserAttrInfo widgets get Init once in InitStart and then ValueChange in
    /// InitValueChange. The exp widget uses ValueChangeForExp instead.
    /// </summary>
    public UserAttrInfo forageInfo;
    public UserAttrInfo sliverInfo;
    public UserAttrInfo exploitInfo;
    public UserAttrInfo expInfo;
    public UserAttrInfo goldInfo;
    public delegate void InfoChangeDelegate();
    /// <summary>
    /// Invoked at the end of InitStart and InitValueChange, after all labels hold the new values,
    /// so listeners read fresh data.
    /// </summary>
    public InfoChangeDelegate infoChange;

    public SelectLevelManager selectLevelManager;
    public WineManager wineManager;
    public ArenaManager arenaManager;
    public UIButton OpenBtn;
    public UIProgressBar expscroll;
    public UISprite headPic;

    public UIProgressBar exploitBar;
    /// <summary>
    /// Set after a return from a league boss fight sends LEAGUE_ENTER. It is consumed in OnReceive
    /// when the LEAGUE_ENTER reply arrives, and only then is the panel opened.
    /// </summary>
    private bool waitIntoLeagueBoss = false;
    /// <summary>
    /// Same as waitIntoLeagueBoss, but the LEAGUE_ENTER reply opens the GuildWar panel instead.
    /// </summary>
    private bool waitIntoLeagueWar = false;
    public GameObject chipUpBtn;
    private bool isMinChatWindowShow;
    /// <summary>
    /// Cached ATTR_PAY_GOLD, read by ShowFirstDouble outside the Korean-language branch. It is
    /// refreshed in InitStart and on every PAY_BUY reply.
    /// </summary>
    private int payGold;
    public void ResetInstance()
    {
        Instance = null;
        Debuger.LogError("Reset Lobby Instance");
    }

    void Awake()
    {
        // Instance is assigned in Awake so other scripts can reach the lobby during their own
        // Start. The collider's object is activated here, but the collider itself stays disabled
        // until Start turns it on.
        Instance = this;
        // MenuCenterOver runs whenever the centering scroll begins. It keeps the menu toggles in
        // step with the page being centered.
        mCenterOnChild.onStart += MenuCenterOver;
        menuCollider.enabled = false;
        menuCollider.gameObject.SetActive(true);
    }

    void OnDestroy()
    {
        Instance = null;
        // Stops the self-restarting countdown and stamina coroutines so none of them touch
        // destroyed labels.
        StopAllCoroutines();
    }

    void Start()
    {
        AudioManager.Instance.SetBool();
        homeBtn.gameObject.SetActive(false);
        settingsBtn.gameObject.SetActive(true);
        AudioManager.Instance.PlayMusic(PackMusicEnum.PackMusicEnumLobby);
        UIEventListener.Get(troopSettingsBtn).onClick = Shopping;
        UIEventListener.Get(gateSelectBtn).onClick = SelectLevel;
        menuCollider.enabled = true;
        UIEventListener.Get(openMailBox).onClick = MailBox;
        UIEventListener.Get(openChatWindow).onClick = ChatWindow;
        UIEventListener.Get(openChatMini).onClick = OpenChatMini;
        UIEventListener.Get(LuckyBox).onClick = LuckyBoxGame;
        UIEventListener.Get(payAndVipPanel).onClick = PayAndVid;
        UIEventListener.Get(registerBtn).onClick = GetRegister;
        UIEventListener.Get(RankBtn).onClick = OnCkickRankBtn;
        UIEventListener.Get(PlotBtn).onClick = OnCkickPlotBtn;
        UIEventListener.Get(SetupBtn).onClick = OnCkickSetupBtn;
        UIEventListener.Get(MissionBtn).onClick = OnClickMissionBtn;
        UIEventListener.Get(addWorkerBtn).onClick = AddWorker;

        UIEventListener.Get(addMuscleBtn).onClick = BuyMuscle;
        UIEventListener.Get(buySliverBtn).onClick = BuySliver;
        UIEventListener.Get(buyExploitBtn).onClick = BuyExploit;
        UIEventListener.Get(addGoldBtn).onClick = BuyGold;
        // This handler is added with += while the others are assigned, so any listener already on
        // homeBtn stays attached.
        UIEventListener.Get(homeBtn).onClick += BackToHome;

        UIEventListener.Get(chipUpBtn).onClick = ChipUp;
        InitStart();
        ChatMiniLab();
        RefreshChatNum();

        menuCollider.enabled = false;
        // Makes the chat manager's open flag match whether the chat window object starts active in
        // the scene.
        Singleton<UserDataManager>.Instance.mChatDataManager.SetIsOpen(openChatWindow.activeSelf);
        PopViewManager.CreateChildPopPanel("Lobby/BattaleEffectShow", transform);


        // Exactly one branch runs. If the main guide is active, the guide popup opens. If only a
        // triggered guide is set, CreateGuide runs. Otherwise the battle-return routing runs. Both
        // guide branches set isAnounced so the announcement never covers the guide.
        if (Singleton<UserDataManager>.Instance.mGuideDataManager.mGuideData.mGuildeProIdEnum != GuildeProIdEnum.GUILDE_PRO_ID_NONE)//新手引导放在推送界面之后
        {
            Singleton<UserDataManager>.Instance.isAnounced = true; // 停止弹出公告
            PopViewManager.CreateChildPopPanel("Lobby/NoviceLeadPop", PopViewManager.Instance.transform);
            Singleton<UserDataManager>.Instance.mActivityDataManager.ResetEneterSelect();
        }
        else if (Singleton<UserDataManager>.Instance.mGuideDataManager.mTriggerGuideEnum != GuildeProIdEnum.GUIDE_PRO_ID_BASE)
        {
            CreateGuide();

            Singleton<UserDataManager>.Instance.isAnounced = true; // 停止弹出公告
            Singleton<UserDataManager>.Instance.mActivityDataManager.ResetEneterSelect();


        }
        else
        {
            // FightingJump runs before IsBackToTeamBattleMap. When a multi-elite fight reopens
            // TeamBattleGame, EnterMutiElite clears mIsNeedBack, so the map check does not open
            // the same panel a second time.
            FightingJump();
            IsBackToTeamBattleMap();
            // isAnounced lives on the UserDataManager singleton, so the announcement pops at most
            // once until something sets the flag back to false.
            if (!Singleton<UserDataManager>.Instance.isAnounced)
            {
                PopViewManager.CreateSecondPopPanel("Lobby/Announcement");
                Singleton<UserDataManager>.Instance.isAnounced = true;
            }

        }
    }
    void ChipUp(GameObject go)
    {
        PopViewManager.CreatePopPanel("Lobby/ChipUpPanel");
    }
    void GetRewardFuc(GameObject go)
    {
        PopViewManager.CreatePopPanel("Lobby/OnLineRewardPanel");
    }

    /// <summary>
    /// Reuses a live NoviceLead by reactivating it and calling Create. With no instance, it builds
    /// the guide popup only when a triggered guide is pending, so calling this with nothing pending
    /// does nothing.
    /// </summary>
    public void CreateGuide()
    {
        if (NoviceLead.instance != null)
        {
            NoviceLead.instance.gameObject.SetActive(true);
            NoviceLead.instance.Create();
        }
        else
        {
            if (Singleton<UserDataManager>.Instance.mGuideDataManager.mTriggerGuideEnum != GuildeProIdEnum.GUIDE_PRO_ID_BASE)//新手引导放在推送界面之后
            {
                PopViewManager.CreateChildPopPanel("Lobby/NoviceLeadPop", PopViewManager.Instance.transform);
            }
        }
    }

    /// <summary>
    /// Callbacks accumulate in JumpToTargetFinishAction. If this is called twice before centering
    /// ends, both callbacks run together on the first onFinished. The scroll centers on the
    /// target's parent transform, not on the target itself.
    /// </summary>
    public void JumpToTarget(GameObject target, Action onFinish)
    {
        JumpToTargetFinishAction += onFinish;
        mCenterOnChild.onFinished += JumpToTargetFinish;
        mCenterOnChild.CenterOn(target.transform.parent);
    }
    Action JumpToTargetFinishAction;
    /// <summary>
    /// Runs every queued callback once, then clears the queue and unsubscribes. A later centering
    /// that did not come from JumpToTarget therefore triggers nothing.
    /// </summary>
    void JumpToTargetFinish()
    {
        if (JumpToTargetFinishAction != null)
        {
            Debuger.LogError("JumpToTargetFinishAction");
            JumpToTargetFinishAction();
        }

        JumpToTargetFinishAction = null;
        mCenterOnChild.onFinished -= JumpToTargetFinish;
    }
    /// <summary>
    /// Any fight other than None or the guide fight hides the menu first, so the reopened panel
    /// shows over the cleared lobby. ResetFightingInfo runs after the switch, because the switch
    /// and FightingJumpLobby read fightingJumpTo and playerFightingWith.
    /// </summary>
    private void FightingJump()
    {
        if (GlobalModule.Instance.playerFightingWith != FightingWith.None && GlobalModule.Instance.playerFightingWith != FightingWith.GuideFighting)
        {
            HideMenuScrollView(null);
        }
        switch (GlobalModule.Instance.fightingJumpTo)
        {
            case FightingJumpTo.JumpToLobby:
                FightingJumpLobby();
                break;
            case FightingJumpTo.JumpToStarSoul:
                PopViewManager.CreatePopPanel("Lobby/StarSoulPanel");
                break;
            case FightingJumpTo.JumpToWineHouse:
                PopViewManager.CreatePopPanel("Lobby/WinePanel");
                break;
            case FightingJumpTo.JumpToHeroHouse:
                PopViewManager.CreatePopPanel("Lobby/SelectHeroPop");
                break;
            default:
                break;
        }
        GlobalModule.Instance.ResetFightingInfo();
    }



    /// <summary>
    /// Reopens the screen the fight was launched from, chosen by playerFightingWith. Actity and
    /// PracticeGate both go through OnCkickPlotBtn, so its level gate still applies. The league
    /// cases open nothing yet: they send LEAGUE_ENTER, set a wait flag, and let OnReceive open the
    /// panel when the reply arrives.
    /// </summary>
    private void FightingJumpLobby()
    {
        switch (GlobalModule.Instance.playerFightingWith)
        {
            case FightingWith.Level:
                EnterChapter(FightingWith.Level);
                break;
            case FightingWith.Arena:
                EnterArena();
                break;
            case FightingWith.Plunder:
                PillageFunc();
                break;
            case FightingWith.Elite:
                EnterChapter(FightingWith.Elite);
                break;
            case FightingWith.Actity:
                OnCkickPlotBtn(gameObject);
                break;
            case FightingWith.PracticeGate:
                OnCkickPlotBtn(gameObject);
                break;
            case FightingWith.LeagueBoss:
                Singleton<SendPacket>.Instance.LEAGUE_ENTER();//历练完成后，进入军团也跳转有数据回来
                waitIntoLeagueBoss = true;
                break;
            case FightingWith.LeagueWar:
                Singleton<SendPacket>.Instance.LEAGUE_ENTER();//历练完成后，进入军团也跳转有数据回来   
                waitIntoLeagueWar = true;
                break;
            case FightingWith.MutiEliteSmallBoss:
            case FightingWith.MutiEliteBoss:
                EnterMutiElite();
                break;
            case FightingWith.ChipPlunder:
                // The panel is created first and then told about the chip-plunder return, so the
                // component already exists when FightingBackFromChipPlunder runs.
                ArenaInManager chipm = PopViewManager.CreatePopPanel("Lobby/ArenaInPanel").GetComponent<ArenaInManager>();
                chipm.FightingBackFromChipPlunder();
                break;
            case FightingWith.MagicChipPlunder:
                GameObject go = PopViewManager.CreatePopPanel(PopViewEnum.Lobby_MagicPanel);
                MagicManager manager = go.GetComponent<MagicManager>();
                manager.FightingJump();          
                break;
            default:
                break;
        }
    }

    private void EnterMutiElite()
    {
        PopViewManager.CreatePopPanel("Lobby/TeamBattleGame");
        // Clearing mIsNeedBack here matters because Start calls IsBackToTeamBattleMap right after
        // FightingJump.
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.mIsNeedBack = false;
    }

    /// <summary>
    /// 多人野望是循环模式
    /// 通过判断IsNeedBack来决定当前是否需要从军团野望界面返回军团地图界面
    /// </summary>
    private void IsBackToTeamBattleMap()
    {
        // The flag is cleared once the team battle map is opened, so a later lobby Start does not
        // return to it again.
        if (Singleton<UserDataManager>.Instance.mTeamBattleDataManager.mIsNeedBack)
        {
            PopViewManager.CreatePopPanel("Lobby/TeamBattleGame");
            Singleton<UserDataManager>.Instance.isAnounced = true; // 停止弹出公告
            Singleton<UserDataManager>.Instance.mTeamBattleDataManager.mIsNeedBack = false;
        }
    }


    private void OnClickShowChongBtn(GameObject go)
    {
        PopViewManager.CreatePopPanel("Lobby/RechargePanel");
    }

    private void OnClickMissionBtn(GameObject go)
    {
        PopViewManager.CreatePopPanel("Lobby/MissionPanel");
    }

    private void QuicklyBuyWorker(GameObject go)
    {
    }


    /// <summary>
    /// Recounts all three badge groups and then fires tipsCountChange. It is called from InitStart,
    /// InitValueChange, ShowMenuScrollView and many OnReceive opcodes.
    /// </summary>
    public void RefreshTipsNum()
    {

        RefreshLobbyTipsCount();
        RefreshFuncTipsCount();
        RefreshFightingTipsCount();
        if (tipsCountChange != null)
        {
            tipsCountChange();
        }

    }
    public Action tipsCountChange;

    /// <summary>
    /// Sums the claimable rewards shown on the lobby button. For example, 2 daily tasks, 1 main
    /// task, 1 month card and one free lucky box, with first pay made but not yet claimed, gives
    /// 2+1+1+1+1 = 6. A total of 0 hides the badge by deactivating the label's parent.
    /// </summary>
    private void RefreshLobbyTipsCount()
    {
        int totalCount = 0;
        totalCount += Singleton<UserDataManager>.Instance.mTaskDataManager.GetDailyTaskWaitRewardNum();
        totalCount += Singleton<UserDataManager>.Instance.mTaskDataManager.GetMainTaskWaitRewardNum();
        totalCount += Singleton<UserDataManager>.Instance.mPayOneRewardDataManager.GetOnePay;
        totalCount += Singleton<UserDataManager>.Instance.mPayOneRewardDataManager.GetSumPay;
        totalCount += Singleton<UserDataManager>.Instance.mMonthCardDataManager.GetCanGetRewardNum();
        PayFirstStatusEnum firstPayStatus = Singleton<UserDataManager>.Instance.mPaymentDataManager.GetPayFirstStatus();
        foreach (LuckyBoxData luckyBoxData in Singleton<UserDataManager>.Instance.mLuckyBoxDataManager.mLuckyBoxDataDic.Values)
        {
            // A lucky box whose single-draw price is 0 counts as one waiting reward.
            if (luckyBoxData.GetPriceOne() == 0)
            {
                totalCount++;
            }
        }
        int taskReward = 0;
        // Any first-pay status other than "reward already taken" or "never paid" adds exactly one
        // to the count.
        if (firstPayStatus != PayFirstStatusEnum.PAY_FIRST_STATUS_HAS_GET_REWARD && firstPayStatus != PayFirstStatusEnum.PAY_FIRST_STATUS_NOT_PAY)
        {
            taskReward = 1;
        }
        totalCount += taskReward;
        if (totalCount > 0)
        {
            lobbyBtnTipsLabel.transform.parent.gameObject.SetActive(true);
            lobbyBtnTipsLabel.text = totalCount.ToString();
        }
        else
        {
            lobbyBtnTipsLabel.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Counts unopened mail, online rewards, the new-player reward, and sign-ins. VIP sign-in and
    /// the five-star reward are added only when their server switch equals 1.
    /// </summary>
    private void RefreshFuncTipsCount()
    {
        int totalCount = 0;

        totalCount += Singleton<UserDataManager>.Instance.mSystemMailManager.GetAllMailUnOpenNum();
        totalCount += Singleton<UserDataManager>.Instance.mOnlineRewardDataManager.GetRewardNum();
        // Adds one unless tIsGetNewReward is exactly 1, so any other value counts as an unclaimed
        // reward.
        totalCount += Singleton<UserDataManager>.Instance.mNewRewardDataManager.tIsGetNewReward == 1 ? 0 : 1;
        totalCount += Singleton<UserDataManager>.Instance.mSignInDataManager.GetWaitOpenNum();
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntBaseProEnumVIPSignIsOpen) == 1)
        {
            totalCount += Singleton<UserDataManager>.Instance.mSignInDataManager.GetVipWaitOpenNum();
        }
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_FIVE_STAR_IS_NEED_SHOW) == 1)
        {
            totalCount += (Singleton<UserDataManager>.Instance.mFiveStarRewardDataManager.CanGetReward() ? 1 : 0);
        }
        if (totalCount > 0)
        {
            funcBtnTipsLabel.transform.parent.gameObject.SetActive(true);
            funcBtnTipsLabel.text = totalCount.ToString();
        }
        else
        {
            funcBtnTipsLabel.transform.parent.gameObject.SetActive(false);
        }
    }

    private void RefreshFightingTipsCount()
    {
        int tipsLebvelTotalCount = 0;
        if (tipsLebvelTotalCount > 0)
        {
            fightingBtnTipsLabel.transform.parent.gameObject.SetActive(true);
            fightingBtnTipsLabel.text = tipsLebvelTotalCount.ToString();
        }
        else
        {
            fightingBtnTipsLabel.transform.parent.gameObject.SetActive(false);
        }

        int totalCount = 0;
        if (totalCount > 0)
        {
            heroBtnTipsLabel.transform.parent.gameObject.SetActive(true);
            heroBtnTipsLabel.text = totalCount.ToString();
        }
        else
        {
            heroBtnTipsLabel.transform.parent.gameObject.SetActive(false);
        }

    }
    private IEnumerator Timing(int time)
    {
        yield return new WaitForSeconds(time + 1);

    }
    /// <summary>
    /// Runs once per lobby start. It fills every label and widget from UserAttr and the download
    /// tables, then starts the war-avoid countdown and the stamina coroutine. InitValueChange
    /// repeats the value part on later updates.
    /// </summary>
    private void InitStart()
    {
        // mIsCheckTableVesion lives on GlobalModule, so the local table version request goes out
        // only once, however many times the lobby is rebuilt.
        if (!GlobalModule.Instance.mIsCheckTableVesion)
        {
            GlobalModule.Instance.mIsCheckTableVesion = true;
            Singleton<SendPacket>.Instance.USER_LOACL_TABLE_VERSION();
        }

        int headImgId = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_HEAD_IMG_ID);
        // The head image id indexes heroProList directly, and the entry's image name becomes the
        // sprite.
        headPic.spriteName = Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList[headImgId].GetImg();

        RefreshMailNum();

        StartCoroutine("AvoidTimeCountDown");
        UserAttr mUserAttr = Singleton<UserDataManager>.Instance.mUserAttr;
        int lv = mUserAttr.GetAttr(AttrType.ATTR_LV);
        nameLabel.text = mUserAttr.tNickName;
        levelLabel.text = lv.ToString();

        int exp = mUserAttr.GetAttr(AttrType.ATTR_EXP);

        // The level table is indexed by the current level, and its tExp is the exp bar's maximum.
        int mMaxExp = Singleton<UserDataManager>.Instance.downLoadDataManager.mLevelInfoProList[lv].tExp;

        heroBanneretLabel.text = Singleton<UserDataManager>.Instance.mUserAttr.mBanneretPro.tName.Trim();
        expInfo.Init(mMaxExp, exp);
        workerNameLabel.text = ("建筑工匠");

        FloorDataManager mFloorDataManager = Singleton<UserDataManager>.Instance.mFloorDataManager;
        int workerNumCur = 0;
        // Counts floors with a non-zero tFloorProId as working. For example, floor ids 5, 0 and 7
        // give workerNumCur 2 and the label "2/3".
        foreach (FloorCd floor in mFloorDataManager.mFloorCdDataList.Values)
        {
            if (floor.tFloorProId != 0)
            {
                workerNumCur++;
            }
        }
        payGold = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PAY_GOLD);
        ShowFirstDouble(true);
        workerNumLabel.text = workerNumCur + "/" + mFloorDataManager.mFloorCdDataList.Count;
        // Silver uses int.MaxValue as its maximum, so the silver widget is effectively uncapped.
        int silverMaxNum = int.MaxValue;
        int silverCur = mUserAttr.GetAttr(AttrType.ATTR_SILVER);
        sliverInfo.Init(silverMaxNum, silverCur);
        int forageMaxNum = BuildingInfoPop.GetForageHouseVolume(int.MaxValue);
        exploitInfo.Init(forageMaxNum, mUserAttr.GetAttr(AttrType.ATTR_EXPLOLT));
        vipLevelLabel.text = mUserAttr.GetAttr(AttrType.ATTR_VIP_LV).ToString();
        // Gold passes its current value as both max and current, so the widget always shows it as
        // full.
        goldInfo.Init(mUserAttr.GetAttr(AttrType.ATTR_GOLD), mUserAttr.GetAttr(AttrType.ATTR_GOLD));
        int muscleNumCur = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE);
        // Stamina cap = INT_USER_MUSCLE_MAX_INIT - 1 + level. With a config of 60 at level 10, the
        // cap is 69, so the label reads like "45/69". The same formula appears in InitValueChange
        // and RefreshMuscleNum.
        int maxNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT) - 1 + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        muscleLabel.text = string.Format("{0}/{1}", muscleNumCur, maxNum);
        if (infoChange != null)
        {
            infoChange();
        }
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_PAY_IS_HIDE_ONE_AND_SUM_REWARD) != 1)
        {

        }
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_PAY_IS_HIDE_FIRST_PAY_REWARD) != 1)
        {

        }
        RefreshTipsNum();


        // The add-worker button is hidden when the shop cannot build show data for this entry.
        // InitValueChange repeats the check on later updates.
        ShopPro shopPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mShopProList[999];
        ShopShowData shopShowData = Singleton<UserDataManager>.Instance.mShopDataManager.CreateShopShowData(shopPro);
        if (shopShowData == null)
        {
            addWorkerBtn.gameObject.SetActive(false);
        }
        // Started by name so OnReceive can stop and restart it by the same name on
        // USER_MUSCLE_RECOVER.
        StartCoroutine("RefreshMuscleNum");
    }

    /// <summary>
    /// Shows the value from TimeManager.GetFitureSyn for the avoid-war expiry as HH:mm:ss. While it
    /// stays positive, the routine waits one second and starts a fresh copy of itself, so the label
    /// ticks every second until it reaches zero or below.
    /// </summary>
    IEnumerator AvoidTimeCountDown()
    {
        int avoidTime = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_AVOID_WAR_EXPIRE);
        int lessTime = TimeManager.GetFitureSyn(avoidTime);
        defendTimeLabel.text = TimeManager.GetTimeString(lessTime, "HH:mm:ss");
        if (lessTime > 0)
        {
            yield return new WaitForSeconds(1);
            StartCoroutine(AvoidTimeCountDown());
        }

    }
    /// <summary>
    /// Called for floor and user-attribute opcodes. It repeats InitStart's value updates, using
    /// ValueChange instead of Init. It skips the one-time work: the table check, head image, name,
    /// title, pay-gold cache and stamina coroutine.
    /// </summary>
    private void InitValueChange()
    {
        FloorDataManager mFloorDataManager = Singleton<UserDataManager>.Instance.mFloorDataManager;
        UserAttr mUserAttr = Singleton<UserDataManager>.Instance.mUserAttr;
        int lv = mUserAttr.GetAttr(AttrType.ATTR_LV);
        int exp = mUserAttr.GetAttr(AttrType.ATTR_EXP);
        int mMaxExp = Singleton<UserDataManager>.Instance.downLoadDataManager.mLevelInfoProList[lv].tExp;
        levelLabel.text = lv.ToString();
        StartCoroutine("AvoidTimeCountDown");
        expInfo.ValueChangeForExp(mMaxExp, exp);
        int silverMaxNum = int.MaxValue;
        int silverCur = mUserAttr.GetAttr(AttrType.ATTR_SILVER);
        sliverInfo.ValueChange(silverMaxNum, silverCur);
        goldInfo.ValueChange(mUserAttr.GetAttr(AttrType.ATTR_GOLD), mUserAttr.GetAttr(AttrType.ATTR_GOLD));
        int exploitMaxNum = int.MaxValue;
        int forageMaxNum = BuildingInfoPop.GetForageHouseVolume(exploitMaxNum);
        exploitInfo.ValueChange(forageMaxNum, mUserAttr.GetAttr(AttrType.ATTR_EXPLOLT));
        vipLevelLabel.text = mUserAttr.GetAttr(AttrType.ATTR_VIP_LV).ToString();
        workerNameLabel.text = ("建筑工匠");
        int muscleNumCur = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE);
        int maxNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT) - 1 + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        muscleLabel.text = string.Format("{0}/{1}", muscleNumCur, maxNum);
        int workerNumCur = 0;
        foreach (FloorCd floor in mFloorDataManager.mFloorCdDataList.Values)
        {
            if (floor.tFloorProId != 0)
            {
                workerNumCur++;
            }
        }
        workerNumLabel.text = workerNumCur + "/" + mFloorDataManager.mFloorCdDataList.Count;
        if (infoChange != null)
        {
            infoChange();
        }
        RefreshTipsNum();


        ShopPro shopPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mShopProList[999];
        ShopShowData shopShowData = Singleton<UserDataManager>.Instance.mShopDataManager.CreateShopShowData(shopPro);
        if (shopShowData == null)
        {
            addWorkerBtn.gameObject.SetActive(false);
        }
    }
    void Update()
    {
    }


    /// <summary>
    /// Each run shows stamina, reads the remaining recovery time, and waits one second. It then
    /// recomputes the cap, because the level may have changed during the wait. If time is still
    /// left, it restarts itself. Once the time is up, it asks the server to recover only when
    /// stamina is below the cap, and the chain ends there until OnReceive restarts it on
    /// USER_MUSCLE_RECOVER.
    /// </summary>
    IEnumerator RefreshMuscleNum()
    {
        int muscleNumCur = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE);
        int maxNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT) - 1 + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        muscleLabel.text = string.Format("{0}/{1}", muscleNumCur, maxNum);

        // nextTime is read before the one-second wait. A value of 1 therefore causes one restart,
        // and the run that reads 0 sends the request after its own wait.
        int nextTime = TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mUserAttr.tMuscleCd);

        yield return new WaitForSeconds(1);
        maxNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT) - 1 + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        if (nextTime <= 0)
        {
            if (muscleNumCur < maxNum)
            {
                Singleton<SendPacket>.Instance.USER_MUSCLE_RECOVER();
            }
        }
        else
        {
            StartCoroutine("RefreshMuscleNum");
        }
    }

    /// <summary>
    /// The badge sprite is shown only when the unread-count string is non-empty.
    /// </summary>
    public void RefreshChatNum()
    {
        chatNumLab.text = Singleton<UserDataManager>.Instance.mChatDataManager.GetNotSeeMsgNumStr();
        if (chatNumLab.text == string.Empty)
        {
            chatNumsprite.SetActive(false);
        }
        else
        {
            chatNumsprite.SetActive(true);
        }
    }

    /// <summary>
    /// Same rule as RefreshChatNum: an empty unopened-mail string hides the badge.
    /// </summary>
    public void RefreshMailNum()
    {
        mailNumLab.text = Singleton<UserDataManager>.Instance.mSystemMailManager.GetAllMailUnOpenNumStr();
        if (mailNumLab.text != string.Empty)
        {
            mailNumSprite.SetActive(true);
        }
        else
        {
            mailNumSprite.SetActive(false);
        }
    }


    void OnEnable()
    {
        // PacketManager.OnReceiveEvent is static, so the handler must be removed in OnDisable.
        // Otherwise packets would still reach a disabled or destroyed lobby.
        PacketManager.OnReceiveEvent += OnReceive;
    }
    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    /// <summary>
    /// Dispatches each server opcode to the matching refresh. Opcodes not listed are ignored.
    /// </summary>
    void OnReceive(Opcodes protocolID)
    {
        switch (protocolID)
        {
            case Opcodes.FLOOR_BUILD_UP_LV:
            case Opcodes.FLOOR_FIHISH_UP_LV:
            case Opcodes.FLOOR_BUILD_CREATE:
            case Opcodes.USER_ATTR_CHANGE:
                InitValueChange();
                break;
            case Opcodes.CHAT_MSG_ADD_ONE:
                RefreshChatNum();
                ChatMiniLab();
                // A GM message shows in the system banner at once. An item-box notice shows after
                // a 5-second delay. Other notices show at once, and other message types show no
                // banner.
                ChatMsg msg = Singleton<UserDataManager>.Instance.mChatDataManager.mNocticeMsg;
                if (msg != null)
                {
                    if (msg.mChatMsgTypeEnum == ChatMsgTypeEnum.CHAT_MSG_TYPE_GM_SAY)
                    {
                        systemChat.GetStart(Singleton<UserDataManager>.Instance.mChatDataManager.mNocticeMsg.GetMsgText());
                    }
                    else if (msg.mChatMsgTypeEnum == ChatMsgTypeEnum.CHAT_MSG_TYPE_NOTICE)
                    {

                        if (msg.mChatMsgIncValue.mNoticeMsgTypeEnum == NoticeMsgTypeEnum.NOTICE_MSG_ITEM_BOX)
                        {
                            StartCoroutine(ShowItemBoxNotice(msg.GetMsgText()));
                        }
                        else
                        {
                            systemChat.GetStart(msg.GetMsgText());
                        }

                    }
                }
                // The pending notice is cleared after handling, so the next CHAT_MSG_ADD_ONE does
                // not show it again.
                Singleton<UserDataManager>.Instance.mChatDataManager.mNocticeMsg = null;
                break;
            case Opcodes.PAY_BUY:
                payGold = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PAY_GOLD);
                // Passes false, so the VIP or first-double button that ShowFirstDouble shows is
                // hidden, or left visible with its collider off.
                ShowFirstDouble(false);
                RefreshTipsNum();

                PayFirstStatusEnum payStatus = Singleton<UserDataManager>.Instance.mPaymentDataManager.GetPayFirstStatus();
                if (payStatus == PayFirstStatusEnum.PAY_FIRST_STATUS_HAS_PAY_NOT_REWARD)
                {
                }
                break;
            case Opcodes.USER_MUSCLE_RECOVER:
                // Stop and start by name, so only one stamina chain runs after the server reports
                // a recovery.
                StopCoroutine("RefreshMuscleNum");
                StartCoroutine("RefreshMuscleNum");
                break;
            case Opcodes.ONLINE_REWARD_CHANGE:
            case Opcodes.ONLINE_REWARD_GET:
            case Opcodes.NEW_REWARD_INIT:
            case Opcodes.NEW_REWARD_GET:
            case Opcodes.PAY_FIRST_GET_REWARD:
            case Opcodes.SIGN_IN_GET_REWARD:
            case Opcodes.TASK_MAIN_CHANGE:
            case Opcodes.TASK_DAILY_CHANGE:
            case Opcodes.MAIL_CHANGE:
            case Opcodes.MONTH_CARD_INIT:
            case Opcodes.LUCKY_BOX_GET_REWARD_ONE:
            case Opcodes.PAY_ONE_REWARD_GET:
            case Opcodes.PAY_SUM_GET_REWARD:
                RefreshTipsNum();
                break;
            case Opcodes.LEAGUE_ENTER://进入军团协议返回
                // Each flag is true inside its branch, so the toggle sets it back to false. Both
                // panels open if both flags were set.
                if (waitIntoLeagueBoss)
                {
                    waitIntoLeagueBoss = !waitIntoLeagueBoss;
                    PopViewManager.CreatePopPanel("Lobby/GuildBossPanel");
                }
                if (waitIntoLeagueWar)
                {
                    waitIntoLeagueWar = !waitIntoLeagueWar;
                    PopViewManager.CreatePopPanel("Lobby/GuildWar");
                }
                break;
            case Opcodes.SET_CHANGE_NICKNAME:
                nameLabel.text = Singleton<UserDataManager>.Instance.mUserAttr.tNickName;
                break;
        }
    }

    private void UpdateSplash()
    {
    }

    IEnumerator ShowItemBoxNotice(string msg)
    {
        // Waits 5 seconds before sending the item-box notice text to the system banner.
        yield return new WaitForSeconds(5);
        systemChat.GetStart(msg);
    }

    /// <summary>
    /// Does nothing unless gold covers the recovery cost. The tip shows the cost and the buy limit,
    /// and USER_MUSCLE_BUY is handed to ShowTips as its action. The buy-tracking packet, with the
    /// buy count plus one, is sent on every such click, not from that action.
    /// </summary>
    private void BuyMuscle(GameObject sender)
    {
        int needGold = Singleton<UserDataManager>.Instance.mUserAttr.RecoverMuscleNeedGold();
        if (GlobalModule.Instance.IsGoldEnough(needGold))
        {
            int buyMuscleMaxNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_BUY_NUM);
            GlobalModule.Instance.ShowTips(string.Format(
                LabelDescManager.GetStr("LobbyManager_BuyMuscle_ShowTips"),
                "[FF0000]", needGold, buyMuscleMaxNum),
                Singleton<SendPacket>.Instance.USER_MUSCLE_BUY);
            Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumMuscle,
                Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE_BUY_NUM) + 1);
        }
    }

    private void Shopping(GameObject sender)
    {
        PopViewManager.CreatePopPanel("Lobby/MallPanel");
    }

    private void SelectLevel(GameObject sender)
    {
        // The created panel's manager is stored in the public field before Init runs, so other
        // code can reach the open level picker.
        selectLevelManager = PopViewManager.CreatePopPanel("Lobby/SelectLevelPop").GetComponent<SelectLevelManager>();
        selectLevelManager.Init();
    }
    private void BuyGold(GameObject sender)
    {
        PopViewManager.CreatePopPanel("Lobby/VipPanel");
    }

    /// <summary>
    /// Uses the same shop entry as InitStart. The confirm panel opens only when IsNeedShowBuyBtn is
    /// true; otherwise the click does nothing.
    /// </summary>
    private void AddWorker(GameObject sender)
    {
        ShopPro mShopPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mShopProList[999];
        ShopShowData shopShowData = Singleton<UserDataManager>.Instance.mShopDataManager.CreateShopShowData(mShopPro);
        if (shopShowData.IsNeedShowBuyBtn())
        {
            BuyManager mBuyManager = PopViewManager.CreateSecondPopPanel("Lobby/BuyEnsurePanel").GetComponent<BuyManager>();
            mBuyManager.Init(shopShowData);
        }

    }
    private void EnterChapter(FightingWith fightingWith)
    {
        GateInManager gateInManager = PopViewManager.CreatePopPanel("Lobby/GateInPanel").GetComponent<GateInManager>();
        gateInManager.FightingBack();
    }

    private void EnterArena()
    {
        // The static flag is set before the arena panel is created, so it already holds when that
        // panel's components start.
        ArenaManager.isReturnFromFighting = true;
        ArenaInManager arenaIn = PopViewManager.CreatePopPanel("Lobby/ArenaInPanel").GetComponent<ArenaInManager>();
    }

    public void PillageFunc()
    {
        ArenaInManager arenaIn = PopViewManager.CreatePopPanel("Lobby/ArenaInPanel").GetComponent<ArenaInManager>();
    }

    private void MailBox(GameObject sender)
    {
        PopViewManager.CreatePopPanel("Lobby/MailBoxPanel");
    }
    private void PayAndVid(GameObject sender)
    {
        PopViewManager.CreatePopPanel("Lobby/VipPanel");
    }
    private void GetRegister(GameObject sender)
    {
        PopViewManager.CreatePopPanel("Lobby/RegisterPanel");
    }
    /// <summary>
    /// Marks chat as open and hides the badge. RefreshChatNum may show the badge again if the
    /// manager still reports unseen messages.
    /// </summary>
    private void ChatWindow(GameObject sender)
    {
        Singleton<UserDataManager>.Instance.mChatDataManager.SetIsOpen(true);
        chatNumsprite.SetActive(false);
        RefreshChatNum();
    }
    private void LuckyBoxGame(GameObject sender)
    {
        PopViewManager.CreatePopPanel("Lobby/LuckyBoxPanel");
    }
    /// <summary>
    /// Toggles the chat window and swaps the button's background sprite. SetIsOpen is called before
    /// RefreshChatNum, so the unread count reflects the new open state.
    /// </summary>
    public void OpenChatMini(GameObject sender)
    {
        //打开后聊天窗口不再是关闭状态
        if (NGUITools.GetActive(openChatWindow))
        {
            Singleton<UserDataManager>.Instance.mChatDataManager.SetIsOpen(false);
            openChatWindow.SetActive(false);
            chatBtnBackGround.spriteName = "liaotian01";
            RefreshChatNum();
        }
        else
        {
            Singleton<UserDataManager>.Instance.mChatDataManager.SetIsOpen(true);
            openChatWindow.SetActive(true);
            chatBtnBackGround.spriteName = "liaotian02";
            RefreshChatNum();
        }
    }
    /// <summary>
    /// "排行榜"按钮点击事件
    /// </summary>
    public void OnCkickRankBtn(GameObject sender)
    {
        PopViewManager.CreatePopPanel("Lobby/RankingPanel");
    }
    /// <summary>
    /// 通用面板
    /// </summary>
    /// <param name="sender"></param>
    public void OnCkickSetupBtn(GameObject sender)
    {
        settingsBtn.gameObject.SetActive(false);
    }
    public void OnCkickPlotBtn(GameObject sender)
    {
        int lv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        int levelReq = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ACTIVITY_OPEN_LV);
        // For example, level 9 with a requirement of 10 shows the formatted tip instead of opening
        // the plot panel.
        if (lv < levelReq)
        {
            GlobalModule.Instance.ShowTextTips(string.Format(LabelDescManager.GetStr("LobbyManager_OnCkickPlotBtn_ShowTextTips"), levelReq));
        }
        else
        {
            PopViewManager.CreatePopPanel("Lobby/PlotPanel");
        }

    }
    ///排序聊天数据
    private int SortByMsgId(ChatMsg c1, ChatMsg c2)
    {
        if (c1.mMsgId < c2.mMsgId)
        {
            return -1;
        }
        else if (c1.mMsgId > c2.mMsgId)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// 底部聊天
    /// </summary>
    public void ChatMiniLab()
    {
        List<ChatMsg> allChatMsgList = Singleton<UserDataManager>.Instance.mChatDataManager.mAllChatMsgList;
        string miniChat = string.Empty;
        List<ChatMsg> chatMsgs = new List<ChatMsg>();
        if (allChatMsgList.Count != 0)
        {
            for (int i = allChatMsgList.Count - 1; i > allChatMsgList.Count - 4; i--)
            {
                if (i >= 0)
                {
                    chatMsgs.Add(allChatMsgList[i]);
                }
            }
        }
        chatMsgs.Sort(SortByMsgId);

        int j = 0;//次数为最后一条数据输出的时候不用回车
        foreach (ChatMsg chatMsg in chatMsgs)
        {
            string miniChatTemp = chatMsg.GetMsgText();
            if (string.Empty == miniChatTemp)
            {
                continue;
            }
            else
            {
                miniChat += miniChatTemp;
            }
            if (j < chatMsgs.Count - 1)
            {
                miniChat += "\n";
            }
            j++;
        }
        chatMiniLab.text = miniChat;
        // After the text is set, a label wider than twice its font size is anchored at the bottom
        // right; otherwise at the top left. With fontSize 20, the threshold is 40.
        if (chatMiniLab.width > chatMiniLab.fontSize * 2)
        {
            chatMiniLab.pivot = UIWidget.Pivot.BottomRight;
        }
        else
        {
            chatMiniLab.pivot = UIWidget.Pivot.TopLeft;
        }
    }

    /// <summary>
    /// Silver and exploit buying share GoldPointPanel; only the AttrType passed to Init differs.
    /// </summary>
    private void BuySliver(GameObject sender)
    {
        GameObject btn = PopViewManager.CreateSecondPopPanel("Lobby/GoldPointPanel", PopViewInOutAnim.ZoomIn, PopViewInOutAnim.ZoomOut, 0.5f);
        btn.GetComponent<GoldPointManager>().Init(AttrType.ATTR_SILVER);
    }

    private void BuyExploit(GameObject sender)
    {
        GameObject btn = PopViewManager.CreateSecondPopPanel("Lobby/GoldPointPanel", PopViewInOutAnim.ZoomIn, PopViewInOutAnim.ZoomOut, 0.5f);
        btn.GetComponent<GoldPointManager>().Init(AttrType.ATTR_EXPLOLT);
    }

    public List<LobbyMenuToggle> lobbyMenuToggleList;
    public UICenterOnChild mCenterOnChild;
    /// <summary>
    /// Finds the toggle whose controledObj has the same name as the centered object, and turns it
    /// on if it is off. Every page that mCenterOnChild can center needs a toggle entry with a
    /// matching name.
    /// </summary>
    void MenuCenterOver()
    {
        LobbyMenuToggle lobbyMenuToggle = lobbyMenuToggleList.Find(o => o.controledObj.name == mCenterOnChild.centeredObject.name);
        if (!lobbyMenuToggle.controlToggle.value)
        {
            lobbyMenuToggle.controlToggle.value = true;
        }
    }
    /// <summary>
    /// Restores the top-bar buttons and swaps home for settings right away, then slides the menu
    /// back after the given delay through ShowMenuWait.
    /// </summary>
    public void ShowMenuScrollView(float time)
    {
        HideOrShowBtns(true);
        homeBtn.gameObject.SetActive(false);
        settingsBtn.gameObject.SetActive(true);
        StartCoroutine(ShowMenuWait(time));
        RefreshTipsNum();
    }
    /// <summary>
    /// The collider is on while waiting. If any pop view is still open after the delay, the slide
    /// is cancelled and the menu stays hidden. Otherwise the menu moves to its parent's origin over
    /// 0.5 s, and iTween calls HideBoxCollider when the move finishes.
    /// </summary>
    IEnumerator ShowMenuWait(float time)
    {
        menuCollider.enabled = true;
        yield return new WaitForSeconds(time);
        if (PopViewManager.allPopViewList.Count > 0)
        {
            yield break;
        }
        Hashtable hash = iTween.Hash("position", menuScrollView.transform.parent.TransformPoint(new Vector3(0f, 0f, 0f)), "time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "HideBoxCollider");
        iTween.MoveTo(menuScrollView.gameObject, hash);
        bottomBtns.PlayReverse();
    }

    /// <summary>
    /// Disables the top-bar buttons and starts the slide-out. showMethod runs after a 0.3-second
    /// wait, so the opened panel appears once the buttons have moved. FightingJump passes null.
    /// </summary>
    public void HideMenuScrollView(Action showMethod)
    {
        menuCollider.enabled = true;
        settingsBtn.gameObject.SetActive(false);
        HideOrShowBtns(false);
        StartCoroutine(HideMenuWait(showMethod));
    }
    IEnumerator HideMenuWait(Action showMethod)
    {
        menuCollider.enabled = true;
        // The menu moves to (0, 720, 0) in its parent's space over 0.5 s. As in ShowMenuWait,
        // HideBoxCollider runs on completion.
        Hashtable hash = iTween.Hash("position", menuScrollView.transform.parent.TransformPoint(new Vector3(0f, 720f, 0f)), "time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "HideBoxCollider");
        iTween.MoveTo(menuScrollView.gameObject, hash);
        bottomBtns.PlayForward();
        bottomBtns.duration = 0.3f;
        yield return new WaitForSeconds(0.3f);
        settingsBtn.gameObject.SetActive(false);
        homeBtn.gameObject.SetActive(true);
        if (showMethod != null)
            showMethod();
    }

    void HideBoxCollider()
    {
        menuCollider.enabled = false;
    }

    /// <summary>
    /// Destroys every pop view and clears the list before calling ShowMenuScrollView. With a delay
    /// of 0, ShowMenuWait checks allPopViewList after one frame, and any entry left in it would
    /// cancel the slide back.
    /// </summary>
    public void BackToHome(GameObject sender)
    {
        for (int i = 0; i < PopViewManager.allPopViewList.Count; i++)
        {
            Destroy(PopViewManager.allPopViewList[i]);
        }
        PopViewManager.allPopViewList.Clear();
        ShowMenuScrollView(0.0f);
        homeBtn.gameObject.SetActive(false);
        settingsBtn.gameObject.SetActive(true);
    }

    public void HideHomeBtns()
    {
        StartCoroutine(HideHomeBtn());
    }

    /// <summary>
    /// After 0.3 s, hides both the home and settings buttons.
    /// </summary>
    IEnumerator HideHomeBtn()
    {
        yield return new WaitForSeconds(.3f);
        homeBtn.gameObject.SetActive(false);
        settingsBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// The same state drives the silver, gold and exploit buttons, the VIP or first-double choice,
    /// and whether the user-info button takes clicks.
    /// </summary>
    private void HideOrShowBtns(bool state)
    {
        buySliverBtn.SetActive(state);
        addGoldBtn.SetActive(state);
        buyExploitBtn.SetActive(state);
        ShowFirstDouble(state);
        userInfoBtn.collider.enabled = state;
    }
    /// <summary>
    /// Chooses between the VIP button and the first-double button. In the LanguageEnumHanGuo case,
    /// the choice depends on tPayCntNotMonth being 0 or less. Elsewhere, any pay gold shows VIP,
    /// and with none only PlatEnumPelranex shows first-double. When first-double is chosen, it
    /// stays visible and isShow only switches its collider; the VIP button's visibility follows
    /// isShow.
    /// </summary>
    void ShowFirstDouble(bool isShow)
    {
        if (GlobalModule.Instance.mLanguageControlManager.mLanguageEnumCur == LanguageEnum.LanguageEnumHanGuo)
        {
            if (Singleton<UserDataManager>.Instance.mPaymentDataManager.tPayCntNotMonth <= 0)
            {
                vipBtn.SetActive(false);
                firstDouble.SetActive(true);
                firstDouble.collider.enabled = isShow;
            }
            else
            {
                vipBtn.SetActive(isShow);
                firstDouble.SetActive(false);
            }
        }
        else
        {
            if (payGold > 0)
            {
                vipBtn.SetActive(isShow);
                firstDouble.SetActive(false);
            }
            else
            {
                if (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatEnumPelranex)
                {
                    vipBtn.SetActive(false);
                    firstDouble.SetActive(true);
                    firstDouble.collider.enabled = isShow;
                }
                else
                {
                    vipBtn.SetActive(isShow);
                    firstDouble.SetActive(false);
                }

            }
        }
    }
}
