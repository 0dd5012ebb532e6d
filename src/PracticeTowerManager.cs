/*
 * Drives the practice tower main panel. Init(ActivityPro) writes the header labels from the
 * player's tower data, picks what the shared reset/sweep button does, shows the fail or clear
 * tips, opens the layer reward box when one is pending, and then fills each gate slot. Buttons
 * open child popups that are created on first use and reused afterwards. While the panel is
 * enabled, server replies arrive through PacketManager.OnReceiveEvent; rank replies open the rank
 * popup, and refresh, shop, sweep and layer-reward replies re-run Init with the stored
 * mActivityPro.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PracticeTowerManager : MonoBehaviour
{
    public UILabel maxStarLabel;
    public UILabel canUseStarlabel;
    public UILabel currentLayerStarLabel;
    public GameObject instructionBtn;
    public UILabel willSoulLabel;
    public UILabel reSetNeedGoldLabel;
    public UILabel conditionsLabel;
    public UILabel resetOrSweepLabel;
    public GameObject rewardBtn;
    public GameObject rankBtn;
    public GameObject magicShopBtn;
    public GameObject reSetOrSweepBtn;
    public UISprite reSetOrSweepDiscountSprite;
    public GameObject backBtn;
    public GameObject homeBtn;
    public GameObject starInfo;
    public UILabel overTips;
    public GameObject notLoseTips;

    /// <summary>
    /// Set in Start and cleared in OnDestroy, so it is null before this panel's first Start.
    /// </summary>
    public static PracticeTowerManager Instance;
    /// <summary>
    /// Gate slots of the current layer. Init(PracticeTowerLayerInfo) gives slot i the gate number
    /// i+1.
    /// </summary>
    public PracticeGateInfo[] practiceGateInfoList;
    private PracticeTowerLayerInfo mPracticeTowerLayerInfo;
    private RewadShowManager mReviewRewardShow;   
    private PracticeTowerGateSeletInit mPracticeTowerGateSeletInit;
    private PracticeStoreManager mPracticeStoreManager;
    private RankOfTowerManager mRankOfTowerManager;
    private BoxRewardPanelManager boxRewardManager;
    private PracticeSweep mPracticeSweep;
    //活动数据
    public ActivityPro mActivityPro;

   
    //重置扫荡按钮状态
    private SweepOrResetBtnState btnState;
    public enum SweepOrResetBtnState
    { 
        ResetFree,
        ResetUseGold,
        CanSweep,
    }


    void Start()
    {
        Instance = this;
        UIEventListener.Get(rewardBtn).onClick += ShowReward;
        UIEventListener.Get(rankBtn).onClick += ShowRank;
        UIEventListener.Get(magicShopBtn).onClick += EnterShop;
        UIEventListener.Get(reSetOrSweepBtn).onClick += ReSetOrSween;
        UIEventListener.Get(backBtn).onClick += Close;
        UIEventListener.Get(homeBtn).onClick += BackHome;
        UIEventListener.Get(instructionBtn).onClick += InstructionShow;
    }
    //军情小百科
    void InstructionShow(GameObject go)
    {
        GameObject obj = PopViewManager.CreatePopPanel(PopViewEnum.Lobby_InstructionBookPanel);
        obj.GetComponent<InstructionBook>().mBookType = InstructionBook.BookType.PracticeTower;

    }
    //回到主页
    void BackHome(GameObject go)
    {
        LobbyManager.Instance.BackToHome(gameObject);
       
    }
    //重置或扫荡
    void ReSetOrSween(GameObject go)
    {  
        String str = string.Empty;
        switch (btnState)
        {
            case SweepOrResetBtnState.CanSweep:
				ShowSweep();
                break;
            case SweepOrResetBtnState.ResetFree:
                str = string.Format(LabelDescManager.GetStr("PracticeTowerResetTips"), 0);
                GlobalModule.Instance.ShowTips(str, () => { Reset(0); });
                break;
            case SweepOrResetBtnState.ResetUseGold:
                // The cost is read once and captured by the callback, so the confirm charges the
                // amount shown in the tip. The purchase-click stat is sent when the tip appears,
                // before the player confirms.
                int needGold = GetRefreshNeedGold();
                str = string.Format(LabelDescManager.GetStr("PracticeTowerResetTips"), needGold);
                GlobalModule.Instance.ShowTips(str, () => { Reset(needGold); });
                if (needGold > 0)
                {
                   Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumPracticeTowerRefresh, 1);
                   }
                break;
        }
    }

    private void Reset(int needGold)
    {
        // The refresh is sent only if IsGoldEnough(needGold) passes. Its PRACTICE_TOWER_REFRESH
        // reply then re-runs Init through OnRecive.
        if (GlobalModule.Instance.IsGoldEnough(needGold))
        {
            Singleton<SendPacket>.Instance.PRACTICE_TOWER_REFRESH();
        }
    }
   
    public void ShowSweep()
    {

        // Returns without opening anything when the player has no history tower record. The sweep
        // panel is created once under this panel and re-initialised on every call.
        PracticeTowerPro proSweepGate = Singleton<UserDataManager>.Instance.mPracticeDataManager.GetHistoryTowerPro();//扫荡过关卡

        if (proSweepGate == null)
        {
            return;
        }
        if (mPracticeSweep == null)
        {
            mPracticeSweep = PopViewManager.CreateChildPopPanel(PopViewEnum.Lobby_PracticeSweepPanel, gameObject.transform).GetComponent<PracticeSweep>();
        }
        mPracticeSweep.gameObject.SetActive(true);
        mPracticeSweep.Init(proSweepGate);

    }

    void EnterShop(GameObject go)
    {
        if (mPracticeStoreManager == null)
        {
            mPracticeStoreManager = PopViewManager.CreateChildPopPanel(PopViewEnum.Lobby_PracticeStore, transform).GetComponent<PracticeStoreManager>();
        }
        mPracticeStoreManager.gameObject.SetActive(true);
    }
    void Close(GameObject go)
    {
        // Hands the panel to PlotManager and hides the header buttons and star info. Init turns
        // them back on.
        PlotManager.Instance.GetClose(gameObject);
		backBtn.gameObject.SetActive(false);
		homeBtn.gameObject.SetActive(false);
        starInfo.gameObject.SetActive(false);
        instructionBtn.gameObject.SetActive(false);
    }

    void ShowRank(GameObject go)
    {
        // The rank panel is opened only when the PRACTICE_TOWER_RANK reply reaches OnRecive.
        Singleton<SendPacket>.Instance.PRACTICE_TOWER_RANK();
    }
    void OnEnable()
    {
        // The handler is attached only while the panel is enabled, so replies that arrive while it
        // is hidden are not handled here.
        PacketManager.OnReceiveEvent += OnRecive;
    }
    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnRecive;
    }
    void OnRecive(Opcodes codes)
    {
        switch (codes)
        {
            //查看排行榜
            case Opcodes.PRACTICE_TOWER_RANK:
                if (mRankOfTowerManager == null)
                {
                    mRankOfTowerManager = PopViewManager.CreateChildPopPanel(PopViewEnum.Lobby_RankOfTower, transform).GetComponent<RankOfTowerManager>();
                }
                mRankOfTowerManager.gameObject.SetActive(true);
                mRankOfTowerManager.Init();
                break;
            //领取层奖励
            case Opcodes.PRACTICE_TOWER_GET_LAYER_REWARD:
                // boxRewardManager exists here because this request is sent from the box's own
                // confirm button, which is opened by ShowLayerReward.
                boxRewardManager.gameObject.SetActive(false);
                Init(mActivityPro);
                break;
            //刷新关卡
            case Opcodes.PRACTICE_TOWER_REFRESH:
            case Opcodes.PRACTICE_TOWER_SHOP_BUY:
                Init(mActivityPro);
                break;
            //扫荡
            case Opcodes.PRACTICE_TOWER_SWEEP:
                // Sweep rewards use a Sweep-type box, whose confirm only hides it. Init then
                // reloads the panel from the updated data.
                ShowLayerReward(Singleton<UserDataManager>.Instance.mPracticeDataManager.mRewardGoodProList,BoxRewardType.Sweep);
               Init(mActivityPro);
               break;
        }
    }
    void OnDestroy()
    {
        Instance = null;
    }
    void ShowReward(GameObject go)
    {
        if (mReviewRewardShow == null)
        {
            mReviewRewardShow = PopViewManager.CreateChildPopPanel(PopViewEnum.Lobby_RewardShow, transform).GetComponent<RewadShowManager>();
        }
        mReviewRewardShow.Init(mPracticeTowerLayerInfo);
        mReviewRewardShow.gameObject.SetActive(true);
    }
    public void Init(ActivityPro mActivityPro)
    {
        // The order matters: header labels, layer info, header buttons, button state, then the
        // status tips. Fail and WinAll return early, so in those states the layer reward box is
        // not shown and the gate slots are not re-initialised.
        this.mActivityPro = mActivityPro;

        //顶部基本信息初始化
        maxStarLabel.text = string.Format(LabelDescManager.GetStr("PracticeTowerPanel_HistoryTotal"), Singleton<UserDataManager>.Instance.mPracticeDataManager.tHistoryHighestStar);
        currentLayerStarLabel.text = string.Format(LabelDescManager.GetStr("PracticeTowerPanel_Current"), Singleton<UserDataManager>.Instance.mPracticeDataManager.tNowStar);
        willSoulLabel.text = Singleton<UserDataManager>.Instance.downLoadDataManager.mUserAttrProList[AttrType.ATTR_HERO_SOUL].GetName()+" " + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_HERO_SOUL);
        // The usable-star label is always formatted with 0.
        canUseStarlabel.text = string.Format(LabelDescManager.GetStr("PracticeTowerPanel_CanUsedStar"), 0);
        //获取数据
       mPracticeTowerLayerInfo = Singleton<UserDataManager>.Instance.mPracticeDataManager.GetNowPracticeTowerLayerInfo();
       if (mPracticeTowerLayerInfo.mPracticeTowerLayerConditionPro != null)
       {
           conditionsLabel.text = mPracticeTowerLayerInfo.mPracticeTowerLayerConditionPro.tDesc;
       }else
       {
           Debuger.LogError("出错，找不到条件");
       }

       
       backBtn.gameObject.SetActive(true);
	   homeBtn.gameObject.SetActive(true);
       starInfo.gameObject.SetActive(true);
       instructionBtn.gameObject.SetActive(true);
        //扫荡或者重置状态
        SetSweepOrResetState();
        overTips.gameObject.SetActive(false);
        notLoseTips.gameObject.SetActive(false);
        // Fail shows the lose tip, and WinAll shows the win-all tip. Any other status hides
        // overTips and shows notLoseTips.
        if (Singleton<UserDataManager>.Instance.mPracticeDataManager.mPracticeTowerStatus == PracticeTowerStatus.PracticeTowerStatusFail)
        {
            overTips.text = LabelDescManager.GetStr("PracticeTowerLoseTips");
            overTips.gameObject.SetActive(true);
            notLoseTips.gameObject.SetActive(false);
            return;
        }
        else
        {
            overTips.gameObject.SetActive(false);
            overTips.text = LabelDescManager.GetStr("PracticeTowerLoseTips");
            notLoseTips.gameObject.SetActive(true);    
        }

        if (Singleton<UserDataManager>.Instance.mPracticeDataManager.mPracticeTowerStatus == PracticeTowerStatus.PracticeTowerStatusWinAll)
        {
            overTips.text = LabelDescManager.GetStr("PracticeTowerWinOrTips");
            overTips.gameObject.SetActive(true);
            notLoseTips.gameObject.SetActive(false);
            return;
        }
        else
        {
            overTips.gameObject.SetActive(false);
            notLoseTips.gameObject.SetActive(true);
        }

        // Opens a Layer-type box. Its confirm sends PRACTICE_TOWER_GET_LAYER_REWARD, and the reply
        // hides the box and re-runs Init.
        if (Singleton<UserDataManager>.Instance.mPracticeDataManager.mPracticeTowerStatus == PracticeTowerStatus.PracticeTowerStatusWaitForGetLayerReward)
        {
            ShowLayerReward(Singleton<UserDataManager>.Instance.mPracticeDataManager.mLayerRewardPro.mRuleRewardPro.mRewardGoodProList,BoxRewardType.Layer);
        }

        //初始化关卡
        if (mPracticeTowerLayerInfo != null)
        {
            Init(mPracticeTowerLayerInfo);
        }
    }
    /// <summary>
    /// 显示层奖励
    /// </summary>
    private void ShowLayerReward(List<RewardGoodPro> rewardGoodList, BoxRewardType type)
    {
        // The box is created once as a child of this panel, then reused and re-filled on each
        // call.
        if (boxRewardManager == null)
        {
            boxRewardManager = PopViewManager.CreateChildPopPanel(PopViewEnum.Lobby_BoxReward, transform).GetComponent<BoxRewardPanelManager>();
        }
        boxRewardManager.gameObject.SetActive(true);
        boxRewardManager.Init(rewardGoodList,type);
    }

    /// <summary>
    /// 显示隐藏重置或者扫荡及消耗魔晶
    /// </summary>
    private void SetSweepOrResetState()
    {       
       PracticeTowerPro proSweepGate = Singleton<UserDataManager>.Instance.mPracticeDataManager.GetHistoryTowerPro();//扫荡过关卡
       int proSweepGateId=0;  
        if (proSweepGate != null)
        {
            proSweepGateId = (proSweepGate.tLayerId - 1) * 3 + proSweepGate.tGateId; 
        }

       // After a fail or a full clear, only a reset is offered. It is free while tRefreshNum > 0
       // and costs gold otherwise.
       if (Singleton<UserDataManager>.Instance.mPracticeDataManager.mPracticeTowerStatus==PracticeTowerStatus.PracticeTowerStatusFail||Singleton<UserDataManager>.Instance.mPracticeDataManager.mPracticeTowerStatus==PracticeTowerStatus.PracticeTowerStatusWinAll)
       {
           if (Singleton<UserDataManager>.Instance.mPracticeDataManager.tRefreshNum > 0)
           {
               btnState = SweepOrResetBtnState.ResetFree;
           }
           else
           {
               btnState = SweepOrResetBtnState.ResetUseGold;
           }
       }
       else
       {
           int userCurrentGate =(mPracticeTowerLayerInfo.mLayer - 1) * 3 + Singleton<UserDataManager>.Instance.mPracticeDataManager.tNowTowerGateId;
           Debuger.Log(userCurrentGate + "  " + proSweepGateId);
           // Sweep is offered only when a history record exists and it lies beyond the current
           // gate. For example, history 6 against current 4 gives CanSweep, while history 4
           // against current 4 falls back to reset.
           if (proSweepGate == null || (proSweepGate != null && proSweepGateId <= userCurrentGate))
           {
               if (Singleton<UserDataManager>.Instance.mPracticeDataManager.tRefreshNum > 0)
               {
                   btnState = SweepOrResetBtnState.ResetFree;
               }
               else
               {
                   btnState = SweepOrResetBtnState.ResetUseGold;
               }
           }
           else
           {
               btnState = SweepOrResetBtnState.CanSweep;
           }  
       }


        // Sweep shows the configured sweep gold cost. A free reset shows 0 and hides the discount
        // sprite. A paid reset shows GetRefreshNeedGold. Sweep and paid reset each read their own
        // discount flag.
        switch (btnState)
        {
            case SweepOrResetBtnState.CanSweep:
                int swipeGold = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_PRACTICE_TOWER_SWEEP_COST_GOLD); 
                reSetNeedGoldLabel.text = string.Format(LabelDescManager.GetStr("PracticeTowerSweepNeedGold"), swipeGold);//需要金币
                resetOrSweepLabel.text = LabelDescManager.GetStr("PracticeTowerPanel_SweepBtn");//扫荡              
                ShowHideControl(Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumPracticeSweepDiscountIsOpen));
                break;
            case SweepOrResetBtnState.ResetFree:
                resetOrSweepLabel.text = LabelDescManager.GetStr("PracticeTowerPanel_ResetBtn");//重置
                reSetNeedGoldLabel.text = string.Format(LabelDescManager.GetStr("PracticeTowerSweepNeedGold"), 0);//需要金币
                this.reSetOrSweepDiscountSprite.gameObject.SetActive(false);
                break;
            case SweepOrResetBtnState.ResetUseGold:
                int needGold = GetRefreshNeedGold();
                reSetNeedGoldLabel.text = string.Format(LabelDescManager.GetStr("PracticeTowerSweepNeedGold"), needGold);//需要金币
                resetOrSweepLabel.text = LabelDescManager.GetStr("PracticeTowerPanel_ResetBtn");//重置                   
                ShowHideControl(Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumPracticeResetDiscountIsOpen));
                break;
        }
    }
    /// <summary>
    /// 显示隐藏扫荡或者重置优惠提示
    /// </summary>
    private void ShowHideControl(int flag)
    {
        // Only a flag of 1 shows the discount sprite; 0 or any other value hides it.
        if (flag ==1)
        {
            this.reSetOrSweepDiscountSprite.gameObject.SetActive(true);
        }
        else//不开启
        {
            this.reSetOrSweepDiscountSprite.gameObject.SetActive(false);
        }
    }
    //根据重置次数获取需要金币消耗
    public int GetRefreshNeedGold()
    {
        // The VIP level indexes mVipLvProList directly, so it must be a valid key there.
        int vipLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV);
        VipLvPro vipLv2 = Singleton<UserDataManager>.Instance.downLoadDataManager.mVipLvProList[vipLv];
        int buyRefreshCount = Singleton<UserDataManager>.Instance.mPracticeDataManager.tTodayRefreshNum;
        // The price row is looked up by today's refresh count. When no row exists for that count,
        // the reset is treated as costing 0 gold.
        NumPricePro price = Singleton<UserDataManager>.Instance.downLoadDataManager.GetNumPricePro(NumPriceProTypeEnum.NumPriceProTypeEnumPracticeBuyRefreshNum, buyRefreshCount);
        if (price != null)
        {
            return price.tCostGold;
        }
        return 0;
    }
    private void Init(PracticeTowerLayerInfo info)
    {
        // Each slot receives the same layer info plus its own 1-based gate number. For example,
        // three slots get gates 1, 2 and 3.
        for (int i = 0; i < practiceGateInfoList.Length; i++)
        {
            practiceGateInfoList[i].Init(info,i+1);
        }
    }
    public void ShowSelectGate(int gateId)
    {
        if (mPracticeTowerGateSeletInit == null)
        {
            // Unlike the other popups, this one is created as a top-level pop panel rather than a
            // child. It is created once and re-initialised with the current layer info and the
            // chosen gateId.
            mPracticeTowerGateSeletInit = PopViewManager.CreatePopPanel(PopViewEnum.Lobby_SelectPracticeLevelPanel).GetComponent<PracticeTowerGateSeletInit>();
        }
        mPracticeTowerGateSeletInit.gameObject.SetActive(true);
        mPracticeTowerGateSeletInit.Init(mPracticeTowerLayerInfo, gateId);
    }
}
