/*
 * Runs the recharge popup: a left column with a payment tab and an activity tab, and a right area
 * that shows the chosen payment panel or activity text. Every payment panel switch follows the
 * same order. It records the choice, re-enables all tab buttons and disables the chosen one, moves
 * all panels to the hidden spot with HideAll, brings the chosen panel to the origin and replays
 * the slide tween in GetMove. The single-pay and cumulative reward lists are built the first time
 * their panel opens. While the popup is enabled, payment replies from the server refresh the badge
 * counts through RefreshTipsNum. Leaving the popup plays exit animations that call back by method
 * name into AddShow, VipShow or ClosePopPanel.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

/// <summary>
/// Panels are shown and hidden by position, not by activation: HideAll parks them at 1140 on x and
/// the chosen one is placed at zero.
/// </summary>
public class RechargeManager : MonoBehaviour
{
    public GameObject leftObj;
    public GameObject RightObj;
    public UIButton payToggel;
    public UIButton activityToggle;
    public GameObject payScrollBar;
    public GameObject activityScrollBar;
    public UIButton fToggle;  //首次按钮
    public UIButton mToggle;  //月卡按钮
    public UIButton dToggle;  //单笔按钮
    public UIButton aToggle;  //累计按钮
    public UIButton mrToggle;  //买就送按钮
    public UIButton exToggle;  //兑换按钮
    public UIButton addBtn; //充值按钮
    public UIButton vipBtn; //vip按钮
    public UIGrid payBtnGrid; //充值按钮grid
    public UIGrid activityBtnGrid; //活动按钮grid
    public GameObject payNumTips; //充值按钮tips
    public GameObject activityNumTips; //活动按钮Tips

	public UILabel activityTitleLabel;
	public UILabel payNumLab;
	public UILabel activityNumLab;
	public UILabel payLabel;
    
    public GameObject firstPay;  //首充面板
    public GameObject danObj;  //单笔
    public GameObject leiObj;  //累计
    public GameObject meiObj;   //买就送
    public GameObject exObj;   //兑换
    public GameObject NewActivityObj; //首冲上部灰色面板
    public UIProgressBar goldProgress; //绿色进度条
    public TweenPosition rightObjTween;
    public GameObject monthNumTips;
    /// <summary>
    /// Set in Start and again in OnEnable, so it refers to the most recently enabled popup.
    /// </summary>
    public static RechargeManager instance;
    
    public GameObject rightBackGroundA;
    public GameObject rightBackGroundB;

    public GameObject rechPanelObj;
    public GameObject closeBtn;

    public DailyBtnScript dailyBtn;
    public UIGrid dGrid;
    public UIGrid mGrid;
    public UIScrollView scro1;
    public UIScrollView scro2;
    public UILabel singleLab;
    public UILabel accumLab;
    public UILabel firstLab;

    public DailyBtnScript changeBtn;
    public RechargeScript activityBtn;

    public MissionTip missionTip;

    public UILabel goldNum;

    public UILabel one;
    public UILabel two;

    /// <summary>
    /// Null until the month panel is first opened; HideAll skips it while null.
    /// </summary>
    private MonthScript mMonthScript;

    //new activityLabel
    public UILabel activityTitleLab;
    public UILabel activityDescLab;
    public UIScrollView descScrollView;

    /// <summary>
    /// Month-card status cached by the last RefreshTipsNum; it only decides whether the month badge
    /// is shown.
    /// </summary>
    private MonthCardStatusEnum isGetReward;

    /// <summary>
    /// 0 before Start, 1 once Start has run and the list still has to be built, 2 after it is
    /// built. ShowDanFuc and ShowLeiFuc build their grids only on the 1 to 2 step, so later opens
    /// reuse the existing buttons.
    /// </summary>
    private int dGridIsNeedCreate = 0;
    private int mGridIsNeedCreate = 0;
    /// <summary>
    /// Last payment panel chosen. It defaults to firstPay, the first enum value, and ShowRecord
    /// uses it to reopen that panel when the pay tab is picked again. Activity entries never change
    /// it.
    /// </summary>
    private SelectPaynum sele;
    private enum SelectPaynum
    {
        firstPay,
        mounthCard,
        addPay,
        danPay,
        discountGoods,
        exchange
    }

    /// <summary>
    /// Written only by InitComActivity; ShowActivityBtnList reopens it on each visit to the
    /// activity tab.
    /// </summary>
    private SystemMail selectActivityNum = null; //当前点中的活动的activity

    /// <summary>
    /// Filled by RefreshTipsNum with the mails flagged tIsNeedShowActivities. ShowActivityBtnList
    /// needs it non-empty and shows its first entry by default.
    /// </summary>
    private List<SystemMail> mRecordList = null; //全部activityList

    // Use this for initialization
    void Start()
    {
        instance = this;
        mRecordList = new List<SystemMail>();
        // A disabled toggle marks the selected tab, so the pay tab starts out selected.
        payToggel.isEnabled = false;
        UIEventListener.Get(payToggel.gameObject).onClick = ShowPayBtnList;
        UIEventListener.Get(activityToggle.gameObject).onClick = ShowActivityBtnList;
        UIEventListener.Get(closeBtn.gameObject).onClick = GetClose;

        UIEventListener.Get(fToggle.gameObject).onClick = ShowFirst;
        UIEventListener.Get(mToggle.gameObject).onClick = ShowMonth;
        UIEventListener.Get(dToggle.gameObject).onClick = ShowDan;
        UIEventListener.Get(aToggle.gameObject).onClick = ShowLei;
        UIEventListener.Get(mrToggle.gameObject).onClick = ShowMei;
        UIEventListener.Get(exToggle.gameObject).onClick = ShowExchange;

        UIEventListener.Get(addBtn.gameObject).onClick = ShowAdd;
        UIEventListener.Get(vipBtn.gameObject).onClick = ShowVip;


        // Each flag comes from downloaded config; only the value 1 shows the matching tab, and any
        // other value hides it. The first-pay tab has no flag and is always left as is.
        int isShow1 = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_MONTH_BTN_IS_NEED_SHOW);
        int isShow2 = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_DAN_BTN_IS_NEED_SHOW);
        int isShow3 = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_LEI_BTN_IS_NEED_SHOW);
        int isShow4 = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumDiscountIsOpen);
        int isShow5 = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumExchangeIsOpen);

        mToggle.gameObject.SetActive(isShow1 == 1);
        dToggle.gameObject.SetActive(isShow2 == 1);
        aToggle.gameObject.SetActive(isShow3 == 1);
        mrToggle.gameObject.SetActive(isShow4 == 1);
        exToggle.gameObject.SetActive(isShow5 == 1);
        // Asks the grid to lay out its buttons again after their visibility changed.
        payBtnGrid.repositionNow = true;

        dGridIsNeedCreate = 1;
        mGridIsNeedCreate = 1;

        // Fills mRecordList here, before the activity tab can be opened, because
        // ShowActivityBtnList needs it to be non-empty.
        RefreshTipsNum();

        PopViewAnimManager.PlayIn(leftObj, PopViewInOutAnim.UpToDown, 0.4f, null, string.Empty);
        PopViewAnimManager.PlayIn(RightObj, PopViewInOutAnim.RightToLeft, 0.4f, null, string.Empty);

        // The default label is replaced by the green first-pay hint in two cases: Korean language
        // with no non-month-card payment yet, or zero paid gold on the platform checked below.
        // When both hold, the second branch writes the same text.
        payLabel.text = LabelDescManager.GetStr("Resources_PopView_Lobby@RechargePanel_RightObj_Right_AddBtn_Label");
        if (GlobalModule.Instance.mLanguageControlManager.mLanguageEnumCur == LanguageEnum.LanguageEnumHanGuo
            && Singleton<UserDataManager>.Instance.mPaymentDataManager.tPayCntNotMonth <= 0)
        {
            payLabel.text = "[00FF00]" + LabelDescManager.GetStr("RechargeManager_FirstPayTips");

        }


        if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PAY_GOLD) == 0 && GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatEnumKaiying)
        {
            payLabel.text = "[00FF00]" + LabelDescManager.GetStr("RechargeManager_FirstPayTips");
        }

    }
    //显示充值
    void ShowPayBtnList(GameObject go)
    {
        payToggel.isEnabled = false;
        activityToggle.isEnabled = true;
        payBtnGrid.gameObject.SetActive(true);
        activityBtnGrid.gameObject.SetActive(false);
        activityScrollBar.SetActive(false);
        payScrollBar.SetActive(true);
        // Reopens whichever payment panel was last chosen, through sele.
        ShowRecord();
    }

    //显示活动List
    void ShowActivityBtnList(GameObject go)
    {
        payToggel.isEnabled = true;
        activityToggle.isEnabled = false;
        List<SystemMail> tmpMailList = Singleton<UserDataManager>.Instance.mSystemMailManager.GetSystemMailList();


        // The tab contents switch only when the mail list and mRecordList are both non-empty.
        // Otherwise only the two toggles change state and the pay grid stays visible.
        if (tmpMailList.Count > 0 && mRecordList.Count > 0)
        {
            payBtnGrid.gameObject.SetActive(false);
            activityBtnGrid.gameObject.SetActive(true);
            payScrollBar.SetActive(false);
            activityScrollBar.SetActive(true);
			// Buttons are created only when the grid is still empty. Each flagged mail gets a
			// RechargeScript initialised with this manager, and the first flagged record is then
			// shown.
			if (activityBtnGrid.transform.childCount == 0)
			{
				foreach (SystemMail record in tmpMailList)
				{
					if (record.mSystemMailPro.tIsNeedShowActivities == true)
					{
						GameObject obj = NGUITools.AddChild(activityBtnGrid.gameObject, activityBtn.gameObject);
						RechargeScript rechargefun = obj.GetComponent<RechargeScript>();
						rechargefun.Init(this, record);
						mRecordList.Add(record);
					}
				}
				InitComActivity(mRecordList[0]);
				
			}
			
			// On every open, the last selected activity is shown again. On the first build this
			// repeats the entry the block above just showed.
			InitComActivity(selectActivityNum);

			activityBtnGrid.repositionNow = true;
		}
    }
    /// <summary>
    /// Called once from ShowDanFuc. It adds one button per single-pay reward entry, and each button
    /// gets manager2 pointing back here.
    /// </summary>
    void InitSingle()
    {
        foreach (var v in Singleton<UserDataManager>.Instance.mPayOneRewardDataManager.mPayOneRewardDic)
        {
            GameObject dailyObj = NGUITools.AddChild(dGrid.gameObject, dailyBtn.gameObject);
            DailyBtnScript daysc = dailyObj.GetComponent<DailyBtnScript>();
            daysc.manager2 = this;
            daysc.Init(v.Value);
        }
    }

    /// <summary>
    /// Called once from ShowLeiFuc. Entries already claimed (tIsGetReward == 1) get no button,
    /// which matches OnReceive destroying a button once its cumulative reward is claimed.
    /// </summary>
    void InitMultiple()
    {
        // The 1f factor forces float division: 300 gold paid against a maximum of 1000 gives 0.3
        // instead of integer 0.
        goldProgress.value = (float)(1f * Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PAY_SUM_GOLD) / Singleton<UserDataManager>.Instance.downLoadDataManager.mMaxPaySumGold);
        goldNum.text = string.Format(LabelDescManager.GetStr("RechargeManager_Charged"), Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PAY_SUM_GOLD).ToString());

        int num = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PAY_SUM_GOLD);
        foreach (var v in Singleton<UserDataManager>.Instance.mPayOneRewardDataManager.mPaySumRewardDataDic)
        {
            if (v.Value.tIsGetReward == 1)
            {

            }
            else
            {
                GameObject dailyObj = NGUITools.AddChild(mGrid.gameObject, dailyBtn.gameObject);
                DailyBtnScript daysc = dailyObj.GetComponent<DailyBtnScript>();
                daysc.manager2 = this;
                daysc.Init(v.Value);
            }
        }
    }
    //更新奖励预览界面
    internal void ShowTip(PayOneReward payOneReward)
    {
        missionTip.manager2 = this;
        missionTip.gameObject.SetActive(true);
        List<RewardGoodPro> nextList = payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList;
        foreach (RewardGoodPro checkRewards in nextList)
        {
            GameObject grid = NGUITools.AddChild(missionTip.grid.gameObject, missionTip.prefab);
            grid.GetComponent<GoodsScript>().Init(checkRewards);
        }

        missionTip.title.text = LabelDescManager.GetStr("RechargeManager_ShowTips") + changeBtn.nameLab.text;
        missionTip.Init();

    }
    /// <summary>
    /// Same steps for a cumulative-pay entry, reading its reward list from mPaySumRewardPro.
    /// </summary>
    internal void ShowTip(PaySumRewardData paySumRewardData)
    {
        missionTip.manager2 = this;
        missionTip.gameObject.SetActive(true);
        List<RewardGoodPro> nextList = paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList;
        foreach (RewardGoodPro checkRewards in nextList)
        {
            GameObject grid = NGUITools.AddChild(missionTip.grid.gameObject, missionTip.prefab);
            grid.GetComponent<GoodsScript>().Init(checkRewards);
        }

        missionTip.title.text = LabelDescManager.GetStr("RechargeManager_ShowTips") + changeBtn.nameLab.text;
        missionTip.Init();

    }


    void OnEnable()
    {
        // The reply handler is attached only while the popup is enabled, and OnDisable removes it.
        // A disabled popup therefore receives no refreshes, and the static event keeps no
        // reference to it.
        PacketManager.OnReceiveEvent += this.OnReceive;
        instance = this;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= this.OnReceive;
    }

    void OnDistroy()
    {
        instance = null;
    }

    /// <summary>
    /// Each handled reply ends in RefreshTipsNum, so badges follow the server state. The two claim
    /// replies also update the button stored in changeBtn.
    /// </summary>
    void OnReceive(Opcodes protocolID)
    {
        switch (protocolID)
        {
            case Opcodes.PAY_ONE_REWARD_GET:
                // Only the first reward good is checked; if it is a hero card, the hero popup
                // opens. Indexing [0] requires a non-empty reward list and a changeBtn that holds
                // the claimed reward.
                if (changeBtn.payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard is HeroPro)
                {
                    HeroPro hearData = changeBtn.payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard as HeroPro;

                    GameObject getOneHero = PopViewManager.CreatePopPanel("Lobby/GetHeroPop");
                    GetHeroManager getHeroScr = getOneHero.GetComponent<GetHeroManager>();
                    getHeroScr.Init(hearData);
                }
                // Single-pay buttons stay in the list and are re-initialised with their own data
                // to show the new state.
                changeBtn.Init(changeBtn.payOneReward);
                AudioManager.Instance.PlayAudio(1000);
                RefreshTipsNum();
                break;
            case Opcodes.PAY_SUM_GET_REWARD:
                if (changeBtn.paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard is HeroPro)
                {
                    HeroPro hearData = changeBtn.paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard as HeroPro;
                    GameObject getOneHero = PopViewManager.CreatePopPanel("Lobby/GetHeroPop");
                    GetHeroManager getHeroScr = getOneHero.GetComponent<GetHeroManager>();
                    // Cumulative rewards also pass the first good's star level to the hero popup.
                    getHeroScr.Init(hearData, changeBtn.paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0].tStarLv);
                }
                // A claimed cumulative reward is removed from the list. changeBtn is cleared so it
                // no longer refers to the destroyed object, and the grid is laid out again.
                Destroy(changeBtn.gameObject);
                changeBtn = null;
                mGrid.repositionNow = true;
                AudioManager.Instance.PlayAudio(1000);
                RefreshTipsNum();
                break;
            // Payment, month-card and first-pay replies change only badge counts.
            case Opcodes.PAY_FIRST_GET_REWARD:
                RefreshTipsNum();
                break;
            case Opcodes.PAY_BUY:
                RefreshTipsNum();
                break;
            case Opcodes.PAY_BUY_MONSCARD:
                RefreshTipsNum();
                break;
            case Opcodes.MONTH_CARD_GET_REWARD:
                RefreshTipsNum();
                break;


        }
    }

    //气泡
    public void RefreshTipsNum()
    {
        //单笔一次性充值
        int onePayNum = 0;
        //单笔累计充值
        onePayNum += Singleton<UserDataManager>.Instance.mPayOneRewardDataManager.GetOnePay;
        // The pay tab badge adds claimable single-pay, cumulative and month-card counts plus one
        // for first pay. For example, 2 single, 1 cumulative, 1 month card and a claimable first
        // pay give 5.
        onePayNum += Singleton<UserDataManager>.Instance.mPayOneRewardDataManager.GetSumPay;
        //月卡
        onePayNum += Singleton<UserDataManager>.Instance.mMonthCardDataManager.GetCanGetRewardNum();
        //首冲
        int firstNum = 0;
        PayFirstStatusEnum payFirstStatus = Singleton<UserDataManager>.Instance.mPaymentDataManager.GetPayFirstStatus();
        // First pay counts only when its status is neither NOT_PAY nor HAS_GET_REWARD.
        if (payFirstStatus != PayFirstStatusEnum.PAY_FIRST_STATUS_HAS_GET_REWARD && payFirstStatus != PayFirstStatusEnum.PAY_FIRST_STATUS_NOT_PAY)
        {
            firstNum = 1;
        }
        onePayNum += firstNum;

        //单笔
        int onePay = Singleton<UserDataManager>.Instance.mPayOneRewardDataManager.GetOnePay;
        //累计
        int sumPay = Singleton<UserDataManager>.Instance.mPayOneRewardDataManager.GetSumPay;


        // The activity badge text comes from the mail manager; an empty string hides the badge's
        // parent object.
        activityNumLab.text = Singleton<UserDataManager>.Instance.mSystemMailManager.GetActivityUnOpenStr();
        if (activityNumLab.text == string.Empty)
        {
            activityNumLab.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            activityNumLab.transform.parent.gameObject.SetActive(true);
        }

        //月卡
        isGetReward = Singleton<UserDataManager>.Instance.mMonthCardDataManager.GetMonthCardStatusEnum();
        if (isGetReward == MonthCardStatusEnum.MonthCardStatusEnumCanGetReward)
        {
            monthNumTips.SetActive(true);
        }
        else
        {
            monthNumTips.SetActive(false);
        }

        // Each numeric badge hides its parent object at zero and shows the count otherwise.
        if (onePayNum == 0)
        {
            payNumLab.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            payNumLab.transform.parent.gameObject.SetActive(true);
            payNumLab.text = onePayNum.ToString();
        }


        if (onePay == 0)
        {
            singleLab.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            singleLab.transform.parent.gameObject.SetActive(true);
            singleLab.text = onePay.ToString();
        }

        if (sumPay == 0)
        {
            accumLab.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            accumLab.transform.parent.gameObject.SetActive(true);
            accumLab.text = sumPay.ToString();
        }

        if (payFirstStatus != PayFirstStatusEnum.PAY_FIRST_STATUS_HAS_GET_REWARD && payFirstStatus != PayFirstStatusEnum.PAY_FIRST_STATUS_NOT_PAY)
        {
            // The first-pay badge can only ever show 1.
            firstLab.text = "1";
            firstLab.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            firstLab.transform.parent.gameObject.SetActive(false);
        }

		// Rebuilt on every refresh, so it follows the flagged mails after each reply. The tab
		// title key depends on whether any such mail exists.
		mRecordList.Clear();
		List<SystemMail> tmpMailList = Singleton<UserDataManager>.Instance.mSystemMailManager.GetSystemMailList();
		foreach (SystemMail record in tmpMailList)
		{
			if (record.mSystemMailPro.tIsNeedShowActivities == true)
			{
				mRecordList.Add(record);
			}
		}

		if (mRecordList.Count == 0)
		{
			activityTitleLabel.text = LabelDescManager.GetStr("RechargePanel_LeftObj_Sprite_GameObject_ActivityToggle_Label2");
		}
		else
		{
			activityTitleLabel.text = LabelDescManager.GetStr("RechargePanel_LeftObj_Sprite_GameObject_ActivityToggle_Label");
		}
    }

    //显示文字
    private void FreshLabel()
    {
        // An empty grid shows the all-claimed message in place of a list. It runs after ShowDanFuc
        // or ShowLeiFuc may have just built the grid.
        if (dGrid.transform.childCount == 0)
        {
            one.text = LabelDescManager.GetStr("RechargeManager_AllGetReward");
        }
        else
        {
            one.text = string.Empty;
        }

        if (mGrid.transform.childCount == 0)
        {
            two.text = LabelDescManager.GetStr("RechargeManager_AllGetReward");
        }
        else
        {
            two.text = string.Empty;
        }
    }

    void ShowFirst(GameObject sender)
    {
        ShowFirstFuc();
    }

    /// <summary>
    /// The order matters. CleanBtnEnd runs before the chosen toggle is disabled, and HideAll runs
    /// before the chosen panel is placed at zero. Swapping the last two would send the chosen panel
    /// straight back to the hidden spot.
    /// </summary>
    void ShowFirstFuc()
    {
        sele = SelectPaynum.firstPay;
        rightBackGroundB.SetActive(false);
        rightBackGroundA.SetActive(true);
        CleanBtnEnd();
        fToggle.isEnabled = false;
        HideAll();
        firstPay.transform.localPosition = Vector3.zero;
        StartCoroutine(GetMove());
    }

    void ShowExchange(GameObject go)
    {
        ShowExchangeFuc();
    }   //兑换面板

    /// <summary>
    /// Same steps as ShowFirstFuc, but exObj is also activated before it is moved into view.
    /// </summary>
    void ShowExchangeFuc()
    {
        sele = SelectPaynum.exchange;
        rightBackGroundB.SetActive(false);
        rightBackGroundA.SetActive(true);
        CleanBtnEnd();
        exToggle.isEnabled = false;
        exObj.SetActive(true);
        HideAll();
        exObj.transform.localPosition = Vector3.zero;
        StartCoroutine(GetMove());
    }

    void ShowMei(GameObject go)
    {
        ShowMeiFuc();
    }
    /// <summary>
    /// Same steps for the discount-goods panel, which is also activated before it is shown.
    /// </summary>
    void ShowMeiFuc() //买就送面板
    {
        sele = SelectPaynum.discountGoods;
        rightBackGroundB.SetActive(false);
        rightBackGroundA.SetActive(true);
        CleanBtnEnd();
        meiObj.SetActive(true);
        mrToggle.isEnabled = false;
        HideAll();
        meiObj.transform.localPosition = Vector3.zero;
        StartCoroutine(GetMove());
    }

    void ShowMonth(GameObject sender) //月卡面板
    {
        ShowMonthFuc();
    }
    void ShowMonthFuc()
    {
        sele = SelectPaynum.mounthCard;
        rightBackGroundB.SetActive(false);
        rightBackGroundA.SetActive(true);
        CleanBtnEnd();
        mToggle.isEnabled = false;
        // The month card panel is created once, as a child of rechPanelObj, and given this manager
        // as its parent. Later opens only move it into view.
        if (mMonthScript == null)
        {
            GameObject mCardObj = PopViewManager.CreateChildPopPanel("Lobby/MonthCard", rechPanelObj.transform);
            mMonthScript = mCardObj.GetComponent<MonthScript>();
            mMonthScript.Init();
            mMonthScript.parent = this;
        }
		HideAll();
        mMonthScript.transform.localPosition = Vector3.zero;
        StartCoroutine(GetMove());
    }

    void ShowDan(GameObject sender) //单笔充值
    {
        ShowDanFuc();
    }
    void ShowDanFuc()
    {
        sele = SelectPaynum.danPay;
        rightBackGroundB.SetActive(false);
        rightBackGroundA.SetActive(true);
        CleanBtnEnd();
        dToggle.isEnabled = false;
        // The list is built only on the first open after Start; see dGridIsNeedCreate.
        if (dGridIsNeedCreate == 1)
        {
            dGridIsNeedCreate = 2;
            danObj.SetActive(true);
            InitSingle();
        }
        HideAll();
        danObj.transform.localPosition = Vector3.zero;
        // The grid is laid out again on every open, after the panel is placed.
        dGrid.repositionNow = true;
        FreshLabel();
        StartCoroutine(GetMove());
    }

    void ShowLei(GameObject sender) //累计充值
    {
        ShowLeiFuc();
    }
    void ShowLeiFuc()
    {
        sele = SelectPaynum.addPay;
        rightBackGroundB.SetActive(false);
        rightBackGroundA.SetActive(true);
        CleanBtnEnd();
        aToggle.isEnabled = false;
        // The cumulative list and the progress bar are filled once. The bar keeps the value from
        // that first build until the popup is recreated.
        if (mGridIsNeedCreate == 1)
        {
            mGridIsNeedCreate = 2;
            leiObj.SetActive(true);

            goldProgress.gameObject.SetActive(true);
            InitMultiple();


        }
        HideAll();
        leiObj.transform.localPosition = Vector3.zero;
        // HideAll also parks the progress bar, so it is put back at its place in this panel after
        // HideAll.
        goldProgress.gameObject.transform.localPosition = new Vector3(-95, -235, 0);
        mGrid.repositionNow = true;
        FreshLabel();
        StartCoroutine(GetMove());
    }

    /// <summary>
    /// Shows one activity. It switches to background B, resets the description scroll view, stores
    /// the selection and fills in the title and description. It leaves sele and the payment toggles
    /// unchanged, so returning to the pay tab reopens the last payment panel.
    /// </summary>
    public void InitComActivity(SystemMail systemMail)
    {
        rightBackGroundA.SetActive(false);
        rightBackGroundB.SetActive(true);
        NewActivityObj.SetActive(true);
        descScrollView.ResetPosition();
        selectActivityNum = systemMail;
        activityTitleLab.text = systemMail.mSystemMailPro.tTitle;
        activityDescLab.text = systemMail.mSystemMailPro.tDesc;
        HideAll();
        NewActivityObj.transform.localPosition = Vector3.zero;
        StartCoroutine(GetMove());
    }


    /// <summary>
    /// The right-side exit passes this game object and the string AddShow, matching the private
    /// AddShow method below. Nothing else here calls that method, so renaming it would leave the
    /// string pointing at nothing.
    /// </summary>
    void ShowAdd(GameObject sender) //充值按钮
    {
        PopViewAnimManager.PlayOut(leftObj, PopViewInOutAnim.DownToUp, 0.4f, null, string.Empty);
        PopViewAnimManager.PlayOut(RightObj, PopViewInOutAnim.LeftToRight, 0.4f, gameObject, "AddShow");
    }

    /// <summary>
    /// Same exit as ShowAdd, but public and without a sender argument. The month card panel holds
    /// this manager as its parent.
    /// </summary>
    public void ShowAddByMonth()
    {
        PopViewAnimManager.PlayOut(leftObj, PopViewInOutAnim.DownToUp, 0.4f, null, string.Empty);
        PopViewAnimManager.PlayOut(RightObj, PopViewInOutAnim.LeftToRight, 0.4f, gameObject, "AddShow");
    }

    /// <summary>
    /// Opens the VIP panel with a zoom animation, then closes this popup.
    /// </summary>
    private void AddShow()
    {
        GameObject vipPanel = PopViewManager.CreatePopPanel("Lobby/VipPanel", PopViewInOutAnim.ZoomIn, PopViewInOutAnim.ZoomOut, 0.5f);
        PopViewManager.ClosePopPanel(gameObject);
    }

    /// <summary>
    /// Same as AddShow, but it also calls JumpToVip on the new panel.
    /// </summary>
    private void VipShow()
    {
        GameObject vipPanel = PopViewManager.CreatePopPanel("Lobby/VipPanel", PopViewInOutAnim.ZoomIn, PopViewInOutAnim.ZoomOut, 0.5f);
        VipManager objVip = vipPanel.GetComponent<VipManager>();
        objVip.JumpToVip();
        PopViewManager.ClosePopPanel(gameObject);
    }

    //显示vip界面
    void ShowVip(GameObject sender)
    {
        // Exits the same way as ShowAdd, but its callback name is VipShow.
        PopViewAnimManager.PlayOut(leftObj, PopViewInOutAnim.DownToUp, 0.4f, null, string.Empty);
        PopViewAnimManager.PlayOut(RightObj, PopViewInOutAnim.LeftToRight, 0.4f, gameObject, "VipShow");

    }

    //更新当前类型
    void ShowRecord()
    {
        // Reopens the panel recorded in sele; with no earlier choice, that is firstPay.
        switch (sele)
        {
            case SelectPaynum.firstPay:
                ShowFirstFuc();
                break;
            case SelectPaynum.mounthCard://月卡
                ShowMonthFuc();
                break;
            case SelectPaynum.danPay://单笔
                ShowDanFuc();
                break;
            case SelectPaynum.addPay://累计
                ShowLeiFuc();
                break;
            case SelectPaynum.discountGoods://打折商品
                ShowMeiFuc();
                break;
            case SelectPaynum.exchange://兑换面板
                ShowExchangeFuc();
                break;
        }
    }
    /// <summary>
    /// Moves every payment and activity panel, and the cumulative progress bar, to the hidden x
    /// position. The month panel is skipped until it exists.
    /// </summary>
    private void HideAll()
    {
        firstPay.transform.localPosition = new Vector3(1140, 0, 0);
        if (mMonthScript != null)
        {
            mMonthScript.gameObject.transform.localPosition = new Vector3(1140, 0, 0);
        }
        danObj.transform.localPosition = new Vector3(1140, 0, 0);
        leiObj.transform.localPosition = new Vector3(1140, 0, 0);
        meiObj.transform.localPosition = new Vector3(1140, 0, 0);
        exObj.transform.localPosition = new Vector3(1140, 0, 0);
        NewActivityObj.transform.localPosition = new Vector3(1140, 0, 0);
        goldProgress.gameObject.transform.localPosition = new Vector3(1140, 0, 0);

    }

    /// <summary>
    /// Rewinds the slide tween, waits one frame, then plays it forward, so each switch replays the
    /// slide from its start. Each call starts its own coroutine.
    /// </summary>
    private IEnumerator GetMove()
    {
        rightObjTween.ResetToBeginning();
        yield return null;
        rightObjTween.PlayForward();
    }

    //关闭充值界面
    void GetClose(GameObject sneder)
    {
        // Plays the close sound, then both exit animations; the right one calls ClosePopPanel by
        // name when it ends.
        AudioManager.Instance.PlayAudio(1015);
        PopViewAnimManager.PlayOut(leftObj, PopViewInOutAnim.DownToUp, 0.4f, null, string.Empty);
        PopViewAnimManager.PlayOut(RightObj, PopViewInOutAnim.LeftToRight, 0.4f, gameObject, "ClosePopPanel");


    }
    /// <summary>
    /// Restores the lobby menu scroll view, then closes this popup.
    /// </summary>
    public void ClosePopPanel()
    {
        LobbyManager.Instance.ShowMenuScrollView(0f);
        PopViewManager.ClosePopPanel(gameObject);

    }

    /// <summary>
    /// Re-enables every tab toggle and both action buttons. Callers then disable only the chosen
    /// toggle, which is how the selected tab is marked.
    /// </summary>
    private void CleanBtnEnd()
    {
        fToggle.isEnabled = true;
        mToggle.isEnabled = true;
        dToggle.isEnabled = true;
        aToggle.isEnabled = true;
        addBtn.isEnabled = true;
        vipBtn.isEnabled = true;
        mrToggle.isEnabled = true;
        exToggle.isEnabled = true;
    }
}
