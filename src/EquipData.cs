/*
 * Represents one owned piece of equipment: its config record mEquipPro, a level kept in an EncInt
 * wrapper, and four gem slots. The IsCan* properties read silver, bag contents, player level and
 * server switches from the UserDataManager singleton to decide whether leveling, evolving,
 * breaking or forging is allowed right now. GetAdditionData sums the item's stat bonuses. The
 * ICard methods mostly forward to mEquipPro, but the ownership lookups scan the troop seats for
 * this exact instance.
 */
using UnityEngine;

public class EquipData : ICard , ISendCard
{
	public int tEquipProId;
	public int tEquipId;
	private EncInt tLvEnc;
	public int tIsTemp;

	public EquipPro mEquipPro;
	public EquipSlotData[] mEquipSlotDataList;

	public EquipData()
	{
		mEquipSlotDataList = new EquipSlotData[4];
		for(int i = 0; i < 4; ++i)
		{
			mEquipSlotDataList[i] = new EquipSlotData();
		}
	}

	public int tLv
	{
		get
		{
			return tLvEnc.value;
		}
		set
		{
			tLvEnc.value = value;
		}
	}

	//是否等级到顶
	public bool IsLvFull()
	{
		// Full means the equipment level has reached the player's own level, e.g. player level 20
		// and equipment level 20 or higher returns true.
		if(tLv >= Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV))
		{
			return true;
		}
		return false;
	}

	//是否可以升级
	public bool IsCanLevelUp
	{
		get
		{
			// These rejections run before the cost lookup. A level over 25, the player-level cap
			// or the config's tMaxLv each end the check; level 10 with player level 30 and tMaxLv
			// 40 goes on to the silver check.
			if(tLv > 25)
			{
				return false;
			}

			if(IsLvFull())
			{
				return false;
			}

			if(tLv >= mEquipPro.tMaxLv)
			{
				return false;
			}

			int silver = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER);
			// The cost row is picked by the current level, so the upgrade from level 10 uses the
			// row at index 10.
			int cost = Singleton<UserDataManager>.Instance.downLoadDataManager.mLevelInfoProList[this.tLv].tEquipLvUpCostSliver;
			if(silver < cost)
			{
				return false;
			}

			return true;
		}
	}

	//是否可以进化
	public bool IsCanEvolve
	{
		get
		{
			// Relic items never pass: with the god-weapon switch on this check rejects them, and
			// the next check rejects them regardless of the switch.
			if(Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumGodWeaponIsOpen) == 1 && mEquipPro.tIsRelic)
			{
				return false;
			}

			if(mEquipPro.NextPro == null || mEquipPro.tIsRelic)
			{
				return false;
			}

			//银币是否足够
			int silver = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER);
			int cost = mEquipPro.tTurnCostPrice;
			if(silver < cost)
			{
				return false;
			}

			//材料是否足够
			System.Collections.Generic.List<EquipTurnShowData> listEquipTurnShowData = Singleton<UserDataManager>.Instance.mEquipTrainDataManager.GetEquipTurnShowDataList(this);
			System.Collections.Generic.Dictionary<int,ItemData> mItemDataList = Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList;
			// Each required material must be in the bag with at least the listed count. A missing
			// key or a short count fails at once, and an empty requirement list passes.
			foreach(EquipTurnShowData equipTurnShowData in listEquipTurnShowData)
			{
				if(mItemDataList.ContainsKey(equipTurnShowData.offerPro.mCard.GetId()) == false)
				{
					return false;
				}

				if(mItemDataList[equipTurnShowData.offerPro.mCard.GetId()].tNum < equipTurnShowData.offerPro.tNum)
				{
					return false;
				}
			}

			return true;
		}
	}

	//是否可以突破
	public bool IsCanBreak
	{
		get
		{
			if(Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumGodWeaponIsOpen) == 0)
			{
				return false;
			}

			if(mEquipPro.NextPro == null || mEquipPro.tIsRelic == false)
			{
				return false;
			}

			//银币是否足够
			int silver = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER);
			int cost = mEquipPro.tTurnCostPrice;
			if(silver < cost)
			{
				return false;
			}

			//材料是否足够
			System.Collections.Generic.List<RewardGoodPro> listRewardGoodPro = mEquipPro.mCostOfferPro.rewardGoodProList;
			bool flag = true;
			// The loop keeps going after a shortfall, but flag stays false once any entry is
			// short. The result is true only when every listed good is covered, and an empty list
			// returns true.
			for(int i = 0; i < listRewardGoodPro.Count; ++i)
			{
				int num1 = listRewardGoodPro[i].mRewardNum;
				int num2 = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(listRewardGoodPro[i].mCard);
				if(num1 > num2)
				{
					flag = false;
				}
			}
			return flag;
		}
	}

	//是否可以锻造
	public bool IsCanForge
	{
		get
		{
			if(Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumGodWeaponIsOpen) == 0)
			{
				return false;
			}

			if(mEquipPro.NextPro != null || mEquipPro.tIsRelic)
			{
				return false;
			}

			//银币是否足够
			int silver = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER);
			int cost = mEquipPro.tTurnCostPrice;
			if(silver < cost)
			{
				return false;
			}

			//要转化物是否足够
			int offerNum = mEquipPro.mOfferProList[0].tNum;
			// Only the first offer entry is checked, so mOfferProList must hold at least one
			// element.
			int personNum = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(mEquipPro.mOfferProList[0].mCard);
			if(personNum < offerNum)
			{
				return false;
			}

			//圣物是否足够
			System.Collections.Generic.List<RuleRelicForgePro> listRelic = Singleton<UserDataManager>.Instance.mEquipTrainDataManager.GetCanUseRelicForgePro(mEquipPro.tId);
			// A single usable relic option with enough items in the bag is enough to return true.
			// No options, or none satisfied, returns false.
			bool t = false;
			if(listRelic.Count > 0)
			{
				for(int i = 0; i < listRelic.Count; ++i)
				{
					int needNum = listRelic[i].tNum;
					ItemPro itemPro = listRelic[i].GetItemPro();
					int count = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(itemPro);
					if(count >= needNum)
						return true;
				}
			}
			return t;
		}
	}

	/***************************************help*********************************/
	//全部信息
	public AdditionData GetAdditionData()
	{
		// Stats add up in three layers: base gem effects scaled by level through SetEquipCal, then
		// gems in slots that are both open and filled, then the relic bonus.
		AdditionData tempAdditionData = new AdditionData();
		
		//我装备基础属性
		foreach(GemEffectPro gemEffectPro in mEquipPro.mGemEffectProList)
		{
			AdditionData tempAdditionDatan = new AdditionData(gemEffectPro);
			tempAdditionDatan.SetEquipCal(tLv, gemEffectPro.tGrowUpRate);
			tempAdditionData += tempAdditionDatan;
		}
		
		//镶嵌孔宝石属性
		foreach(EquipSlotData equipSlotData in mEquipSlotDataList)
		{
			if(equipSlotData.mIsOpen && equipSlotData.mGemData != null)
			{
				tempAdditionData += equipSlotData.mGemData.mGemPro.additionData;
			}
		}
		
		//遗物属性
		tempAdditionData += mEquipPro.mRelicAdditionData;
		
		return tempAdditionData;
	}

	private int GetEffectValue
	{
		get
		{
			UnityEngine.Debug.Log(tLv + "   " + mEquipPro.GetId() + "    ");

			return (tLv - 1) * mEquipPro.tLvGrowUpRate + mEquipPro.tInitValueRate;
		}
	}

	public int GetThisLvValue
	{
		get
		{
			UnityEngine.Debug.Log(tLv + "   " + mEquipPro.GetId() + "    ");
			// Growth is linear from level 1. Level 1 yields tInitValueRate, and level 5 with
			// growth 10 and initial 100 yields 4 × 10 + 100 = 140.
			return (tLv - 1) * mEquipPro.tLvGrowUpRate + mEquipPro.tInitValueRate;
		}
	}

	public int GetNextLvValue
	{
		get
		{
			// Same formula one level up: the level-5 example above gives 5 × 10 + 100 = 150.
			return tLv * mEquipPro.tLvGrowUpRate + mEquipPro.tInitValueRate;
		}
	}

	/************************************************************************/
	/*                          ICard相关方法                                */
	/************************************************************************/
	public TableType GetTableType()
	{
		return TableType.TABLE_TYPE_EQUIP;
	}

	public int GetId()
	{
		// Returns the instance id tEquipId, not the config id tEquipProId.
		return tEquipId;
	}

	public string GetName()
	{
		return mEquipPro.tName;
	}

	public string GetImg()
	{
		return mEquipPro.tImg;
	}

	public string GetDesc()
	{
		return mEquipPro.tDesc;
	}

	public int GetNum()
	{
		return 1;
	}

	public HeroData GetHeroData()
	{
		// Finds the wearer by reference equality against every equipment entry of every troop
		// seat. Returns null when no seat holds this instance.
		foreach(var pair in Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList)
		{
			foreach(var pair2 in pair.Value.mTroopEquipData)
			{
				if(pair2.Value.mEquipData == this)
				{
					return pair.Value.mHeroData;
				}
			}
		}

		return null;
	}

	public TroopSeatData GetTroopSeat()
	{
		foreach(var pair in Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList)
		{
			foreach(var pair2 in pair.Value.mTroopEquipData)
			{
				if(pair2.Value.mEquipData == this)
				{
					return pair.Value;
				}
			}
		}
		return null;
	}

	public int GetPrice(int num)
	{
		// The count argument is ignored: price is level times tSendPriceArgs, e.g. level 3 and 50
		// give 150.
		return tLv * mEquipPro.tSendPriceArgs;
	}

	//根据品阶获取颜色
	public string GetColorRGB()
	{
		return mEquipPro.GetColorRGB();
	}
	
	public CommonColorTypePro GetCommonColor()
	{
		return mEquipPro.mCommonColorTypePro;
	}
}
