/*
 * Drives one level button in the gate list, in either normal-gate or elite mode depending on
 * whether Init or InitElite ran last, which sets popType. Clicks go through OnClick to EnterLevel
 * or EnterElite, which store the target in GlobalModule and open the fight confirmation popup; the
 * sweep button goes to ShowSweep. When elite stamina runs out, the player can buy more, a waiting
 * flag is set, and the ELITE_BUY_ATK_NUM reply arriving through OnReceive resumes entry or sweep.
 * GetCanAtkNum is the shared count of remaining elite attempts used for display, entry and sweep.
 */
using UnityEngine;
using System.Collections.Generic;


public class GateBtn : MonoBehaviour {
	public UILabel titleLabel;
	public UILabel countLabel;
	/// <summary>
	/// Defaults to Gate; Init sets it to Gate and InitElite to Elite, and OnClick and ShowSweep
	/// read it to pick their branch.
	/// </summary>
	private GateInManager.PopType popType = GateInManager.PopType.Gate;

	/// <summary>
	/// Both Init methods set this sprite only when the main hero id is found in gateHeroProData;
	/// otherwise it keeps its previous image.
	/// </summary>
	[HideInInspector]
	public UISprite heroPortraitSprite;//英雄的头像

	public UISprite passSprite;
	public UISprite[] starSprite;
	public GameObject sweepBtn;
	public GameObject newSprite;					//新关卡图标
	/// <summary>
	/// Set by InitElite; GetCanAtkNum, EnterElite and ShowSweep all read it, so it must be
	/// initialized before an elite click.
	/// </summary>
	public EliteData eliteData;
	/// <summary>
	/// Set only by Init; isNeededGate and the normal-gate sweep read it.
	/// </summary>
	private GatePro mGatePro;
	private UIButton button;
	public GameObject itemGrid;
	public GameObject itemPrefab;

	private bool isWaitingElite = false;			//是否在购买精英关卡体力返回前等待。

	/// <summary>
	/// Pool of reward icons reused across InitReward calls; created lazily and only ever grown.
	/// </summary>
	private List<GoodPrefab> showGoodList = null;

	private int gateId = 0;

	public UILabel eliteLabel;
    private bool isWaitingSweep = false;			//是否在购买精英扫荡体力返回前等待。

    public bool mIsNew = false;

	private void Start () {
		if(sweepBtn != null)
		{
			// Registered once in Start, so the sweep handler stays attached once no matter how
			// many times the button is re-initialized.
			UIEventListener.Get (sweepBtn).onClick += this.ShowSweep;
		}
	}

	/// <summary>
	/// 判断传进来的关卡ID是否此按钮对应的关卡ID
	/// </summary>
	/// <param name="gateId">Gate identifier.</param>
	public bool isNeededGate(int gateId)
	{
		// Requires Init to have run first, since mGatePro is set only there.
		return  mGatePro.tId == gateId;
	}

	/// <summary>
	/// 初始化按钮的信息
	/// </summary>
	/// <param name="gatePro">Gate pro.</param>
	public void Init(GatePro gatePro,bool isPass,bool isNew=false)
	{
        // Stored so EnterLevel can report the first entry once and clear the icon.
        this.mIsNew = isNew;
        if (isNew)
            newSprite.gameObject.SetActive(true);
        else
            newSprite.gameObject.SetActive(false);

		this.popType = GateInManager.PopType.Gate;
		this.gateId = gatePro.tId;
		this.mGatePro = gatePro;

		if(this.button == null)
		{
			this.button = this.GetComponent<UIButton>();
		}

		if(isPass)
		{
			passSprite.gameObject.SetActive(true);
			// Passed gates are drawn at half opacity and unpassed ones reset to full, which
			// matters when a button is re-initialized with a different gate.
			SetBtnAlpha(this.button,0.5f);
		}
		else
		{
			passSprite.gameObject.SetActive(false);
			SetBtnAlpha(this.button,1);
		}

		titleLabel.text = gatePro.tName;

		GateData bossGateData = UserDataManager.Instance.mGateDataManager.mGateDataDic[gatePro.tId];
		// Star level from the player's saved record for this gate; three or more stars reveals the
		// sweep button, while 2 stars keeps it hidden.
		SetStar(bossGateData.tStarLv);
		if (bossGateData.tStarLv >= 3)
		{
			sweepBtn.gameObject.SetActive(true);
		} else 
		{
			sweepBtn.gameObject.SetActive(false);
		}

		GateData gateMaxPassed = UserDataManager.Instance.mGateDataManager.mGateData;
		// Overrides the star rule: while the highest passed gate's id is below the configured
		// minimum sweep gate id, sweep stays hidden even on three-star gates.
		if(gateMaxPassed.mGatePro.tId < UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_GATE_SWEEP_MIN_GATE_ID))
		{
			sweepBtn.gameObject.SetActive(false);
		}
		// The seat id is 1-based, hence the -1 when indexing mSeatHeroList; seat 2 reads element
		// 1.
		int seatId = gatePro.tMainHeroSeatId;
		if(UserDataManager.Instance.downLoadDataManager.gateHeroProData.ContainsKey(gatePro.mSeatHeroList[seatId-1]))
		{
			HeroData heroData = UserDataManager.Instance.downLoadDataManager.gateHeroProData[gatePro.mSeatHeroList[seatId-1]];
			KitBagAtlasManager.Instance.SetSprite(heroPortraitSprite,heroData.GetImg());
		}
	}

	private void SetBtnAlpha(UIButton mButton,float value)
	{
		// Only the default, hover and pressed colors get the new alpha, each keeping its RGB.
		Color color = mButton.defaultColor;
		color.a = value;
		mButton.defaultColor = color;
		
		color = mButton.hover;
		color.a = value;
		mButton.hover=color;
		
		color = mButton.pressed;
		color.a = value;
		mButton.pressed = color;
	}

	//关闭“new关卡”图标
	public void EnterLevel()
    {
        //记录新功能进入状态
        if (mIsNew)
        {
            // Reports the first entry to the server, then clears the local flag and icon and asks
            // the lobby popup to re-evaluate its gate new-feature icon.
            SendPacket.Instance.FEATURE_ENTER_FINISH(FeatureEnterProIdEnum.FeatureEnterProIdEnumGate);
            mIsNew = false;
            newSprite.gameObject.SetActive(false);
            GateInManager.Instance.SetGateNewSpriteState();
        }

		// The gate and its chapter, looked up in gateProList by gate id, are stored globally
		// before the confirmation popup opens.
		GlobalModule.Instance.currentGate = gateId;
		GlobalModule.Instance.currentChpater = UserDataManager.Instance.downLoadDataManager.gateProList[gateId].tChapterId;

		EnsurePopManager mEnsurePopManager = PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop").GetComponent<EnsurePopManager>();
		mEnsurePopManager.Init(gateId);
	}

	/// <summary>
	/// 获取可攻击次数
	/// </summary>
	/// <returns></returns>
	private int GetCanAtkNum()
	{
		int canAtkNum = 0;
		// A pending gold-paid attempt counts as exactly one; otherwise zero once daily wins are
		// used up, else unused daily wins plus bought gold attempts. With daily 3, used 1 and
		// bought 2 the result is 3-1+2 = 4.
		if(eliteData.tIsInGoldAtk == 1)
		{
			canAtkNum = 1;
		}
		else
		{
			//算出可攻打次数
			if(eliteData.tAtkNum>=eliteData.mElitePro.tDailyWinNum)
			{
				canAtkNum =  0;
			}
			else
			{
				canAtkNum =  eliteData.mElitePro.tDailyWinNum-eliteData.tAtkNum+eliteData.tGoldAtkNum;
			}
		}

		return canAtkNum;
	}

	/// <summary>
	/// 精英关卡的初始化
	/// </summary>
	public void InitElite(EliteData eliteData)
	{
        this.mIsNew = false;
        this.newSprite.gameObject.SetActive(false);

		this.popType = GateInManager.PopType.Elite;
		this.eliteData = eliteData;

		titleLabel.text = eliteData.mElitePro.tName;

		int freeCount = eliteData.mElitePro.tDailyWinNum - eliteData.tAtkNum+eliteData.tGoldAtkNum;
		// Gold attempts left today, one fewer if a paid attempt is pending: daily 5, bought 2, in
		// gold attack gives 5-2-1 = 2.
		int goldCount = eliteData.mElitePro.tDailyGoldAtkNum - eliteData.tGoldAtkNum;
		if(eliteData.tIsInGoldAtk == 1)
		{
			goldCount--;
		}
		// Sweep starts hidden and shows only after at least one win on this elite with the player
		// level at the configured limit; the label text switches once today's free wins are used
		// up.
		sweepBtn.gameObject.SetActive(false);
		if(eliteData.tAllAtkWinNum > 0)
		{
			sweepBtn.gameObject.SetActive(true);
			int limitLv = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ELITE_SWEEP_LV_LIMIT);
			if(UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV) < limitLv)
			{
				sweepBtn.gameObject.SetActive(false);
			}
			if(eliteData.tAtkNum >= eliteData.mElitePro.tDailyWinNum)
			{
				eliteLabel.text=LabelDescManager.GetStr("GateBtn_InitElite_ybsd");
			}
			else
			{
				eliteLabel.text=LabelDescManager.GetStr("GateBtn_InitElite_sd");
			}
		}

		// Shows remaining attempts from GetCanAtkNum and remaining gold attempts in the localized
		// format.
		countLabel.text = string.Format(LabelDescManager.GetStr("GateBtn_EliteCount"),GetCanAtkNum(),goldCount);
		// Renames this GameObject to the elite id.
		base.name = eliteData.tEliteProId.ToString();
		passSprite.gameObject.SetActive(false);

		int seatId = eliteData.mElitePro.tMainHeroSeatId;
		if(UserDataManager.Instance.downLoadDataManager.gateHeroProData.ContainsKey(eliteData.mElitePro.mSeatHeroList[seatId-1]))
		{
			HeroData heroData = UserDataManager.Instance.downLoadDataManager.gateHeroProData[eliteData.mElitePro.mSeatHeroList[seatId-1]];
			KitBagAtlasManager.Instance.SetSprite(heroPortraitSprite,heroData.GetImg());
		}

		// Reward icons are filled only for elite buttons; Init does not call InitReward.
		InitReward(eliteData.mElitePro.mRewardGoodList);
	}

	/// <summary>
	/// 初始化显示的装备与角色
	/// </summary>
	public void InitReward(List<RewardGoodPro> rewardGoodProList)
	{
		if(showGoodList == null)
		{
			showGoodList = new List<GoodPrefab> ();
		}

		int showCount = 0;
		foreach(RewardGoodPro good in rewardGoodProList)
		{
			// Attribute-type cards are skipped and do not take a slot.
			if(good.mCard.GetTableType()==TableType.TABLE_TYPE_ATTR)
				continue;
			GoodPrefab goodPrefab = null;
			//如果已经有的情况下
			if(showCount < showGoodList.Count)
			{
				goodPrefab = showGoodList[showCount];
				goodPrefab.gameObject.SetActive (true);
			}
			else
			{
				GameObject gameObject = NGUITools.AddChild(itemGrid.gameObject,itemPrefab);
				goodPrefab = gameObject.GetComponent<GoodPrefab>();
				showGoodList.Add(goodPrefab);
			}
			goodPrefab.Init (good.mCard);
			goodPrefab.GetComponent<UISprite>().depth = 10;
			goodPrefab.transform.localScale = Vector3.one * 0.9f;
			// Icons are placed by hand 45 units apart, so the third shown reward sits at x = 90.
			goodPrefab.transform.localPosition = new Vector3(showCount*45,0,0);
			showCount++;
		}

		//隐藏其他物品
		for(int i=showCount;i<showGoodList.Count;i++)
		{
			showGoodList[i].gameObject.SetActive(false);
		}
	}

	public  void BuyAtkNum(int needGold)
	{
		// With enough gold the request is sent and the waiting flag stays set until OnReceive
		// handles the reply; otherwise both flags are cleared so a later reply resumes nothing.
		if(GlobalModule.Instance.IsGoldEnough(needGold)) //钻石是否足够
        {
            SendPacket.Instance.ELITE_BUY_ATK_NUM();
        }else
        {
            isWaitingSweep = false;
            isWaitingElite = false;
        }
	}

	private void EnterElite()
	{
        if (mIsNew)
        {
            SendPacket.Instance.FEATURE_ENTER_FINISH(FeatureEnterProIdEnum.FeatureEnterProIdEnumEliteGate);
            mIsNew = false;
            this.newSprite.gameObject.SetActive(false);
        }

		// Same counts as InitElite, recomputed from current data at click time.
		int freeCount = GetCanAtkNum();
		int goldCount = eliteData.mElitePro.tDailyGoldAtkNum - eliteData.tGoldAtkNum;
		if(eliteData.tIsInGoldAtk == 1)//说明是金币挑战过来的
		{
			goldCount--;
		}

		// Order of checks matters: no free attempts, gold attempts left and stamina available
		// prompts for the gold cost and enters on confirm; with no stamina this case falls through
		// to the stamina purchase below.
		if(freeCount==0 &&goldCount>0 && UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_ELITE_ATK_NUM)>0)//免费没挑战了并且金币挑战还存在,提示消耗金币大于0且体力不为0的情况下
		{
			int needGold = eliteData.mElitePro.tGoldAtkCost;
			string str =LabelDescManager.GetStr("GateBtn_EnsureEnter");
			SendPacket.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumGoldAtk,1);
			str = string.Format(str,needGold);
			GlobalModule.Instance.ShowTips(str,EnsureEnterElite);
			return;
		}

		// Nothing free or paid remains, so the server error text is shown and entry stops.
		if(freeCount<=0 && goldCount<=0)//免费次数、付费次数都没有了
		{
			PacketManager.Instance.ShowErrCode(Errcode.ERR_ELITE_ATK_WIN_FULL);
			return ;
		}
		
		// No elite stamina: offer the full refill, setting isWaitingElite before the purchase so
		// the reply re-runs EnterElite with the new stamina.
		if(UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_ELITE_ATK_NUM)<=0)//精英副本体力不足
		{
			int needGold = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ELITE_ATK_RECOVER_FULL_COST_GOLD);
			string tipsStr=LabelDescManager.GetStr("GateBtn_RecoveryCount");
			tipsStr = string.Format(tipsStr,needGold);
			GlobalModule.Instance.ShowTips(tipsStr,delegate{
				isWaitingElite = true;
				BuyAtkNum(needGold);
			});
			SendPacket.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumEliteAtkNum,1);
		}
		else
		{
			EnsureEnterElite();
		}		
	}

	/// <summary>
	/// Skips all count checks; reached either directly from EnterElite or from the gold-cost
	/// confirmation.
	/// </summary>
	private void EnsureEnterElite()
	{
		//存储精英关卡的ID
		GlobalModule.Instance.currentGate = eliteData.mElitePro.tId;
		//存储精英关卡的Chapter
		GlobalModule.Instance.currentChpater = eliteData.mElitePro.tChapterId;
		EnsurePopManager mEnsurePopManager = PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop").GetComponent<EnsurePopManager>();
		mEnsurePopManager.Init(eliteData);
	}

	/// <summary>
	/// 设置星星的显示的数目
	/// </summary>
	/// <param name="count">Count.</param>
	private void SetStar(int count)
	{
		// Indices below count get one sprite name and the rest the other: count 2 over 3 stars
		// sets indices 0 and 1 to the first name and index 2 to the second, while count 0 gives
		// every star the second.
		for(int i =0; i < starSprite.Length; i++)
		{
			if(i < count)
			{
				starSprite[i].spriteName = "xinxin";
			}
			else
			{
				starSprite[i].spriteName = "xingcao";
			}
		}
	}

	/// <summary>
	/// The click branch follows the mode set by the last Init or InitElite.
	/// </summary>
	private void OnClick()
	{
		switch(popType)
		{
		case GateInManager.PopType.Gate:
			EnterLevel();
			break;
		case GateInManager.PopType.Elite:
			EnterElite();
			break;
		}
	}

	void OnEnable()
	{
		// Subscribing only while enabled keeps hidden buttons from handling replies and drops the
		// static event's reference to this button on disable.
		PacketManager.OnReceiveEvent += OnReceive;
	}
	
	void OnDisable()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}

	/// <summary>
	/// Every enabled button gets the reply; only ones with a waiting flag set act on it, and the
	/// flag is cleared as it is handled.
	/// </summary>
	private void OnReceive(Opcodes protocolID)
	{
		switch(protocolID)
		{
		case Opcodes.ELITE_BUY_ATK_NUM:
        {
				if(isWaitingElite)
				{
					isWaitingElite = false;
					// Re-runs the full entry checks against the refreshed stamina.
					EnterElite();
				}
				if(isWaitingSweep)
				{
					isWaitingSweep = false;
                    NewEliteManager.Instance.sweepPanel.Init(eliteData);
				}
				break;
        }
		}
	}

	/// <summary>
	/// 显示扫荡
	/// </summary>
	/// <param name="sender">Sender.</param>
	private void ShowSweep(GameObject sender)
	{
		// Normal gates open the level list's sweep popup with no further checks here; elite sweep
		// passes several checks first.
		if(this.popType == GateInManager.PopType.Gate)
		{
            GateManager.Instance.levelListManager.sweepPop.Init(mGatePro);
		}
		else
		{
			int vipLimitLv = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ELITE_SWEEP_VIP_LV_LIMIT);
			int limitLv = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ELITE_SWEEP_LV_LIMIT);
			// Below the level limit, elite sweep is refused outright.
			if(UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV) < limitLv)
			{
				GlobalModule.Instance.ShowTextTips(string.Format(LabelDescManager.GetStr("GateBtn_EliteSweep_LvNotEnough"),limitLv));
				return;
			}
			int alwaysOpenLimit = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ELITE_SWEE_ALWAYS_OPEN_SWEEP);
			// Reaching either the always-open level or the VIP limit is enough; sweep is refused
			// only when both fall short.
			if(UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV) < alwaysOpenLimit && UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV) < vipLimitLv)
			{
				GlobalModule.Instance.ShowTextTips(string.Format(LabelDescManager.GetStr("GateBtn_EliteSweepVipNotEnough"),alwaysOpenLimit,vipLimitLv));
				return;
			}



			int freeCount = GetCanAtkNum();
			//金币剩余的次数
			if(eliteData.tGoldAtkNum == eliteData.mElitePro.tDailyGoldAtkNum && freeCount == 0)
			{
				GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("SweepPop_SweepOne_1"));
				return ;
			}
			//判断是否有次数可以不购买体力进行挑战
			if(UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_ELITE_ATK_NUM)<=0)
			{

				int needGold = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ELITE_ATK_RECOVER_FULL_COST_GOLD);
				string tipsStr=LabelDescManager.GetStr("GateBtn_RecoveryCount");
				tipsStr = string.Format(tipsStr,needGold);
				GlobalModule.Instance.ShowTips(tipsStr,delegate{
                    isWaitingSweep = true;
					BuyAtkNum(needGold);
				});

				SendPacket.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumEliteAtkNum,1);
			}
			else
			{
                NewEliteManager.Instance.sweepPanel.Init(eliteData);
			}
		}
	}
}
