/*
 * Runs the popup where the player picks a quantity and confirms a purchase from one of four
 * sources: the ordinary shop, the prestige shop, the practice-tower shop or quick buy. The Init
 * overload that matches the source fills the icon, name, owned count and unit price. It also
 * records which source is active and derives canBuyMax from the player's currency and any buy
 * limit, clamped to 1..999. Add, Sub and Max step or set buyNum, and OnSubmit clamps typed text to
 * 1..canBuyMax; each writes the result back into numInput. Buy clamps once more, runs any currency
 * check for the source, then sends that source's request packet and closes the popup.
 */
using UnityEngine;

public class BuyManager : MonoBehaviour {

	public UISprite  goodsSprite;
	public UISprite  moneySprite;
	public UILabel	 ownNumLabel;
	public UILabel	 nameLab;
	public UILabel	 priceLab;
	public UIInput	 numInput;
	public GameObject AddBtn;
	public GameObject MaxBtn;
	public GameObject SubBtn;
	public GameObject GrayBagd;
	public GameObject buyBtn;
	public UISprite   mMoneySprite;
 
	/// <summary>
	/// Only the prestige Init sets this; Buy's prestige branch reads its tId.
	/// </summary>
	public PrestigeShopPro mPrestigeShopPro;
	/// <summary>
	/// Only the practice-tower Init sets this; Buy's practice branch reads its tId.
	/// </summary>
	PracticeTowerShopPro mPracticeTowerShopPro;
	/// <summary>
	/// Whichever Init ran last sets this, and Buy switches on it to choose the packet, so Buy only
	/// works after exactly one Init call.
	/// </summary>
	BuyManangerTypeEnum mBuyManangerTypeEnum;
	/// <summary>
	/// Only the quick-buy Init sets this; Buy reads it for the unit price check and the request id.
	/// </summary>
	public QuickBuyPro mQuickBuyPro;

	/// <summary>
	/// The quantity currently chosen, kept equal to the text in numInput after every button press.
	/// </summary>
	int buyNum = 0;
	int ownNum = 0;
	/// <summary>
	/// Upper bound for buyNum; every Init leaves it in 1..999, so a player who can afford nothing
	/// still sees 1.
	/// </summary>
	int canBuyMax = 0;
	/// <summary>
	/// Only the ordinary-shop Init sets this; Buy's shop branch reads its price type, price and id.
	/// </summary>
	ShopShowData shopShowData;
	/// <summary>
	/// Button handlers are wired here regardless of which Init fills the data.
	/// </summary>
	void Start()
	{
		UIEventListener.Get(GrayBagd).onClick = GetClose;
		UIEventListener.Get(AddBtn).onClick   = Add;
		UIEventListener.Get(SubBtn).onClick   = Sub;
		UIEventListener.Get(MaxBtn).onClick   = Max;
		UIEventListener.Get(buyBtn).onClick   = Buy;
	}
   /// <summary>
   /// 初始化威望商店界面  
   /// </summary>
   /// <param name="prestigeShopPro"></param>
	public void InitPrestigeBuy(PrestigeShopPro prestigeShopPro)
	{
        // Raises the panel to the next unused NGUI depth so it draws above panels that are already
        // open.
        this.GetComponent<UIPanel>().depth = UIPanel.nextUnusedDepth;
		mPrestigeShopPro = prestigeShopPro;
		mBuyManangerTypeEnum = BuyManangerTypeEnum.BuyManangerTypeEnumPrestige;

		KitBagAtlasManager.Instance.SetSprite(goodsSprite, prestigeShopPro.mRewardGoodPro.mCard.GetImg ());

		nameLab.text = prestigeShopPro.mRewardGoodPro.mCard.GetName();
		
		ownNum = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(prestigeShopPro.mRewardGoodPro.mCard.GetTableType(),prestigeShopPro.mRewardGoodPro.mCard.GetId());
		ownNumLabel.text = string.Format(LabelDescManager.GetStr("BuyManager_InitPrestigeBuy_ownNumLabel"),"[00FF00]",ownNum.ToString());
		priceLab.text = LabelDescManager.GetStr("BuyManager_InitPrestigeBuy_priceLab") + prestigeShopPro.tCostPrestige.ToString();

		// The starting quantity comes from whatever numInput already shows; int.Parse throws if
		// that text is not an integer.
		buyNum = int.Parse(numInput.value);

		int ShowUserPrestige = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PRESTIGE);
		// Integer division gives how many the player can afford, e.g. 250 prestige at 30 each
		// gives 8.
		int userCanBuyMax = ShowUserPrestige / prestigeShopPro.tCostPrestige;//钱 够不够

		canBuyMax = userCanBuyMax;

		mMoneySprite.spriteName = Singleton<UserDataManager>.Instance.downLoadDataManager.mUserAttrProList[AttrType.ATTR_PRESTIGE].tImg;

		// A positive tBuyLimit caps purchases. Example: limit 5 with 2 already bought gives canBuy
		// 3, which is below 5, so canBuyMax becomes 3 and replaces the affordability count. With
		// no record for this tId, canBuy equals the limit and the affordability count stays.
		if (prestigeShopPro.tBuyLimit > 0)
		{
			int canBuy = prestigeShopPro.tBuyLimit;
			if (Singleton<UserDataManager>.Instance.mPrestigeShopManager.mPrestigeShopDataDic.ContainsKey(prestigeShopPro.tId))
			{
				canBuy -= Singleton<UserDataManager>.Instance.mPrestigeShopManager.mPrestigeShopDataDic[prestigeShopPro.tId].tBuyNum;
			}

			if (canBuy < prestigeShopPro.tBuyLimit)
			{
				canBuyMax = canBuy;
			}
		}
		
		// Clamps into 1..999, the same as every other Init.
		if (canBuyMax > 999)
		{
			canBuyMax = 999;
		}

		if (canBuyMax <= 0)
		{
			canBuyMax = 1;
		}
		
	}
    /// <summary>
    /// 初始化普通购买
    /// </summary>
    /// <param name="shopShowData"></param>
	public void Init(ShopShowData shopShowData)
	{
		mBuyManangerTypeEnum = BuyManangerTypeEnum.BuyManangerTypeEnumShop;

		KitBagAtlasManager.Instance.SetSprite(goodsSprite, shopShowData.mImg);
		nameLab.text = shopShowData.mName;
        // A shop entry whose tId is 999 takes its owned count from the length of the floor CD list
        // rather than from the kit bag.
        if (shopShowData.mShopPro.tId == 999)
        {
            ownNum = Singleton<UserDataManager>.Instance.mFloorDataManager.mFloorCdDataList.Count;
        }
        else 
        {
            ownNum = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(shopShowData.mShopPro.tTableType, shopShowData.mShopPro.tGoodsId);
        }
        ownNumLabel.text = string.Format(LabelDescManager.GetStr("BuyManager_InitPrestigeBuy_ownNumLabel"), "[00FF00]", ownNum.ToString());
		priceLab.text = LabelDescManager.GetStr("BuyManager_InitPrestigeBuy_priceLab") + shopShowData.mShopPro.tPrice.ToString();

		buyNum = int.Parse(numInput.value);

		int ShowUserMoney = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr( AttrType.ATTR_GOLD);
		// Clamp keeps the shop's limit but never more than the player can afford. Limit 10 with 4
		// affordable gives 4; limit 3 with 4 affordable gives 3; 0 affordable gives 0, which the
		// check below raises to 1.
		int userCanBuyMax = ShowUserMoney / shopShowData.mShopPro.tPrice;
		canBuyMax = Mathf.Clamp(shopShowData.GetLimitNum(), 0, userCanBuyMax);
		
		mMoneySprite.spriteName = Singleton<UserDataManager>.Instance.downLoadDataManager.mUserAttrProList[AttrType.ATTR_GOLD].tImg;
		
		// Stored for Buy, which reads the price type and id from it.
		this.shopShowData = shopShowData;
		if (canBuyMax > 999)
		{
			canBuyMax = 999;
		}
		
		if (canBuyMax <= 0)
		{
			canBuyMax = 1;
		}
		// Reports the click on this shop item with the shop statistics type.
		Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK (StatShopBuyTypeEnum.StatShopBuyTypeEnumShop, shopShowData.mShopPro.tId);
	}
    /// <summary>
    /// 初始化试炼购买
    /// </summary>
    /// <param name="mPracticeTowerShopPro"></param>
	public void Init(PracticeTowerShopPro mPracticeTowerShopPro)
	{
		this.mPracticeTowerShopPro = mPracticeTowerShopPro;
        this.GetComponent<UIPanel>().depth = UIPanel.nextUnusedDepth;

		mBuyManangerTypeEnum = BuyManangerTypeEnum.BuyManangerTypeEnumPracticeShop;
		// Only the first reward in the rule's list is shown and bought.
		RewardGoodPro rewardGoodPro = mPracticeTowerShopPro.mRuleRewardPro.mRewardGoodProList[0];

		KitBagAtlasManager.Instance.SetSprite(goodsSprite, rewardGoodPro.mCard.GetImg ());
		
		nameLab.text = rewardGoodPro.mCard.GetName();
		
        ownNum = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(rewardGoodPro.mCard.GetTableType(), rewardGoodPro.mCard.GetId());
		ownNumLabel.text = string.Format(LabelDescManager.GetStr("BuyManager_InitPrestigeBuy_ownNumLabel"),"[00FF00]",ownNum.ToString());
		priceLab.text = LabelDescManager.GetStr("BuyManager_InitPrestigeBuy_priceLab") + mPracticeTowerShopPro.tCostHeroSoul;
		
		buyNum = int.Parse(numInput.value);
		
		// Affordability here is measured in hero soul divided by the per-item hero soul cost.
		int ShowUserhypokt = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_HERO_SOUL);
		int userCanBuyMax = ShowUserhypokt / mPracticeTowerShopPro.tCostHeroSoul;//钱 够不够
		
		canBuyMax = userCanBuyMax;
		
		// The currency icon is set through the kit-bag atlas manager here, unlike the other Init
		// overloads, which assign spriteName directly.
		KitBagAtlasManager.Instance.SetSprite(mMoneySprite, Singleton<UserDataManager>.Instance.downLoadDataManager.mUserAttrProList[AttrType.ATTR_HERO_SOUL].GetImg());
		
	
	
		if (canBuyMax > 999)
		{
			canBuyMax = 999;
		}

		if (canBuyMax <= 0)
		{
			canBuyMax = 1;
		}

	}
    /// <summary>
    /// 初始化快速购买
    /// </summary>
    /// <param name="quickBuyData"></param>
    public void Init(QuickBuyPro quickBuyData)
    {
        this.GetComponent<UIPanel>().depth = UIPanel.nextUnusedDepth;
        mBuyManangerTypeEnum = BuyManangerTypeEnum.BuyManangerTypeEnumQuickBug;

        KitBagAtlasManager.Instance.SetSprite(goodsSprite, quickBuyData.mRewardGoodPro.mCard.GetImg ());
        nameLab.text = quickBuyData.mRewardGoodPro.mCard.GetName();
        ownNum = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(quickBuyData.mRewardGoodPro.mCard.GetTableType(), quickBuyData.mRewardGoodPro.mCard.GetId());
        ownNumLabel.text = string.Format(LabelDescManager.GetStr("BuyManager_InitPrestigeBuy_ownNumLabel"), "[00FF00]", ownNum.ToString());
        priceLab.text = LabelDescManager.GetStr("BuyManager_InitPrestigeBuy_priceLab") + quickBuyData.tUnitPrice.ToString();
        buyNum = int.Parse(numInput.value);
        int ShowUserMoney = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_GOLD);
        int userCanBuyMax = ShowUserMoney / quickBuyData.tUnitPrice;
        // Quick buy has no per-item limit, so only affordability bounds the quantity.
        canBuyMax = userCanBuyMax;
        mMoneySprite.spriteName = Singleton<UserDataManager>.Instance.downLoadDataManager.mUserAttrProList[AttrType.ATTR_GOLD].tImg;
        mQuickBuyPro = quickBuyData;
        // Reports the click with the quick-buy statistics type.
        Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK (StatShopBuyTypeEnum.StatShopBuyTypeEnumQuickBuy, mQuickBuyPro.tId);
        if (canBuyMax > 999)
        {
            canBuyMax = 999;
        }
        if (canBuyMax <= 0)
        {
            canBuyMax = 1;
        }

    }
	/// <summary>
	/// Adds one until canBuyMax is reached. With canBuyMax 3, 2 becomes 3 and 3 stays 3. A zero
	/// result is lifted to 1.
	/// </summary>
	void Add(GameObject sender)
	{
		if (buyNum >= canBuyMax)
		{
			buyNum = canBuyMax;
		}
		else
		{
			buyNum += 1;
		}

		if (buyNum == 0)
		{
			buyNum = 1;
		}
		numInput.value = buyNum.ToString();
	}
	
	/// <summary>
	/// Removes one, with a floor of 1. For example 5 becomes 4, and 1 becomes 0 and then 1. The
	/// canBuyMax check only applies once the floor is reached.
	/// </summary>
	void Sub(GameObject sender)
	{
		buyNum -= 1;
		if (buyNum <= 1)
		{
			buyNum = 1;
			if (buyNum >= canBuyMax)
			{
				buyNum = canBuyMax;
			}
			
			numInput.value = buyNum.ToString();
			return;	
		}
		
		numInput.value = buyNum.ToString();
	}
	
	/// <summary>
	/// Jumps straight to the cap computed by Init.
	/// </summary>
	void Max(GameObject sneder)
	{
		buyNum = canBuyMax;
		
		numInput.value = buyNum.ToString();
	}
	
	/// <summary>
	/// Re-reads typed text and clamps it to 1..canBuyMax. With a cap of 999, typing 1200 gives 999
	/// and typing 0 gives 1. Non-numeric text makes int.Parse throw.
	/// </summary>
	public void OnSubmit()
	{
		buyNum = int.Parse(numInput.value);

		if (buyNum > canBuyMax)
		{
			buyNum = canBuyMax;
		}

		if (buyNum <= 0)
		{
			buyNum = 1;
		}

		numInput.value = buyNum.ToString();
	}

	void Buy(GameObject sender)
	{
		// Applies the clamp first so a typed value that was never submitted cannot exceed
		// canBuyMax in the request.
		OnSubmit();
		switch (mBuyManangerTypeEnum) {
		case BuyManangerTypeEnum.BuyManangerTypeEnumShop:
			// For gold-priced goods the popup closes only when IsGoldEnough passes; otherwise it
			// stays open.
			if (shopShowData.mShopPro.tPriceType == PriceType.PRICE_TYPE_GOLD) 
			{					//金钱不足 直接跳最近充值
				if (GlobalModule.Instance.IsGoldEnough(buyNum * shopShowData.mShopPro.tPrice)) {
					// Destiny goods also need remaining daily purchases for the player's VIP
					// level. An allowance of 3 with 3 already used leaves 0, so a tip is shown and
					// the popup closes without sending anything.
					if(shopShowData.mShopPro.tIsDestiny)
					{//命运点 判断VIP
						int userVipLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV);
						VipLvPro cuvipLvPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mVipLvProList[userVipLv];
						int otherDestinyBuyNum = Singleton<UserDataManager>.Instance.mIllustrationsDataManager.tShopBuyNum; 
						if(cuvipLvPro.tDailyFateShopBuyNum - otherDestinyBuyNum <= 0)
						{
							GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("DestinyBuyVipNotEnough"));
							this.GetClose(base.gameObject);
							return;
						}
					}
					Singleton<SendPacket>.Instance.SHOP_BUY(shopShowData.mShopPro.tId, buyNum);
					GetClose(base.gameObject);
				}
			} else {			//元宝不足 弹购买框
				// Any other price type is checked against ATTR_SILVER with the same total of
				// buyNum times the price.
				if (GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER, buyNum * shopShowData.mShopPro.tPrice)) {
					Singleton<SendPacket>.Instance.SHOP_BUY(shopShowData.mShopPro.tId, buyNum);
					GetClose(base.gameObject);
				}
			}
			break;
		// Prestige and practice purchases run no currency check here; only canBuyMax from Init
		// bounds the quantity.
		case BuyManangerTypeEnum.BuyManangerTypeEnumPrestige:
			Singleton<SendPacket>.Instance.PRESTIGE_SHOP_BUY(this.mPrestigeShopPro.tId, buyNum);
			GetClose(base.gameObject);
			break;
           
        case BuyManangerTypeEnum.BuyManangerTypeEnumQuickBug:
            if (GlobalModule.Instance.IsGoldEnough(buyNum * mQuickBuyPro.tUnitPrice))
            {
                Singleton<SendPacket>.Instance.SHOP_QUICK_BUY(this.mQuickBuyPro.tId, buyNum);
                GetClose(base.gameObject);
            }
            break;
				
		case BuyManangerTypeEnum.BuyManangerTypeEnumPracticeShop:
			Singleton<SendPacket>.Instance.PRACTICE_TOWER_SHOP_BUY(mPracticeTowerShopPro.tId, buyNum);
			GetClose(base.gameObject);
			break;
		// Reached when Buy runs before any Init has set the source.
		default :
			Debuger.LogError("Buy mBuyManangerTypeEnum err, mBuyManangerTypeEnum = " + mBuyManangerTypeEnum);
			break;
		}
	}

	/// <summary>
	/// Closes through ClosePopPanel, unlike the banneret popup, which uses CloseSecondPopPanel.
	/// </summary>
	void GetClose(GameObject sneder)
	{

		PopViewManager.ClosePopPanel(base.gameObject);
	}
	
	

}
