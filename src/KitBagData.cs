/*
 * Holds the player's bag contents (items, gems, equipment) plus separate enemy gem and equipment
 * tables, and keeps them in step with server data read from a BinaryReader. Each Init method
 * clears its dictionary and then calls the matching Change parser, while a Change method alone
 * merges updates and the Delete methods remove entries by key. Static config is resolved through
 * the download data manager of the UserDataManager singleton, and the query methods build fresh
 * counts or lists from the dictionaries. Three message objects keep the last chip-use hero,
 * gem-compose gem and equipment-transform state for later readers.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Bundles the lists of one bag view together with a display kind, so a single object can carry a
/// whole bag view.
/// </summary>
public class KitBagShowData
{
	public KitBagShowEnum mKitBagShowEnum;
	public List<ItemData> mItemList;
	public List<ItemData> mChipList;//碎片
	public List<GemData> mGemList;
	public List<EquipPro> mEquipList;//觉醒用
}

//仓库的数据传送
public class KitBagChipUseMsg
{
	public HeroData mHeroData;
}

public class KitBagGemComposeMsg
{
	public GemData mGemData;
}

//仓库数据管理器
public class KitBagDataManager
{
	/// <summary>
	/// These message objects are created once and reused; the Init methods overwrite their fields
	/// in place, and a failed lookup leaves the previous value.
	/// </summary>
	public KitBagChipUseMsg mKitBagChipUseMsg = new KitBagChipUseMsg();
	public EquipTurnSuccessMsg mEquipTurnSuccessMsg = new EquipTurnSuccessMsg();
	public KitBagGemComposeMsg mKitBagGemComposeMsg = new KitBagGemComposeMsg();

	//道具
	public Dictionary<int, ItemData> mItemDataList = new Dictionary<int, ItemData>();
	//宝石
	public Dictionary<int, GemData> mGemDataList = new Dictionary<int, GemData>();
	/// <summary>
	/// Keyed by gem pro id like mGemDataList; filled by GemEnemyInit, which calls GemChange with
	/// isSelf false.
	/// </summary>
	public Dictionary<int, GemData> mEnemyGemDataList = new Dictionary<int, GemData>();
	//装备
	public Dictionary<int, EquipData> mEquipDataList = new Dictionary<int, EquipData>();
	/// <summary>
	/// Equipment dictionaries are keyed by instance id (tEquipId), not pro id, so several copies of
	/// one equipment each get their own entry.
	/// </summary>
	public Dictionary<int, EquipData> mEnemyEquipDataList = new Dictionary<int, EquipData>();

	//初始化装备转化信息
	public void InitBeforeEquipTurnSuccessMsg(EquipData equipData)
	{
		// Captures the pro before the transform; call this with the old equipment before
		// InitAfterEquipTurnSuccessMsg runs on the result.
		mEquipTurnSuccessMsg.mBeforeEquipPro = equipData.mEquipPro;
	}

	//返回仓库拥有的Max数量
	public int GetMaxKitBagNum()
	{
		return Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.KIT_BAG_MAX);
	}

	//返回仓库拥有的当前数量
	public int GetNowKitBagNum()
	{
		// Counts dictionary entries, not stack sizes, then subtracts each troop equipment slot
		// that holds equipment, so worn gear does not count toward bag space. Example: 3 item
		// types, 2 gem types and 5 equipment with 2 worn gives 3 + 2 + 5 - 2 = 8.
		int num = 0;
		
		num += mItemDataList.Count;
		
		num += mGemDataList.Count;
		
		num += mEquipDataList.Count;
		
		foreach(TroopSeatData troopSeatData in Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList.Values)
		{
			foreach(TroopEquipData troopEquipData in troopSeatData.mTroopEquipData.Values)
			{
				if(troopEquipData.mEquipData == null)
				{
					continue;
				}
				
				--num;
			}
		}
		
		return num;
	}

	//财源等linkAttr 最大使用数量 非linkAttr 1 MUTI_TO_ONE 99
	public int GetGoodsUseMax(ICard card)
	{
		// Non-item cards can only be used one at a time.
		if(card.GetTableType() != TableType.TABLE_TYPE_NORMA_ITEM)
		{
			return 1;
		}
		
		ItemData itemData = card as ItemData;
		if(itemData == null)
		{
			Debuger.LogError("GoodsUseMax card as itemData err");
			return 1;
		}
		
		// Only the first gold or forage reward in the list sets the limit, based on storage room
		// left; with no such reward the limit stays 1.
		int goodsUseNum = 1;
		int i = 0, count = itemData.mItemPro.mRewardGoodProList.Count;
		for(; i < count; ++ i)
		{
			ICard icard = itemData.mItemPro.mRewardGoodProList[i].mCard;
			if(icard.GetTableType() == TableType.TABLE_TYPE_ATTR)
			{
				if(icard.GetId() == (int)AttrType.ATTR_GOLD)
				{
					int maxStoreNum = BuildingInfoPop.GetGoldHouseVolume();
					goodsUseNum = GetGoodsUseMax(maxStoreNum, AttrType.ATTR_GOLD, itemData, i);
					break;
				}
				else if(icard.GetId() == (int)AttrType.ATTR_FORAGE)
				{
					int maxStoreNum = BuildingInfoPop.GetForageHouseVolume();
					goodsUseNum = GetGoodsUseMax(maxStoreNum, AttrType.ATTR_FORAGE, itemData, i);
					break;
				}
			}
		}
		
		// Many-to-one items with no storage-based limit get 99 uses; a storage result of exactly 1
		// also takes this branch.
		if(goodsUseNum == 1 && itemData.mItemPro.tRuleType == RuleTypeEnum.RULE_MULI_TO_ONE)
		{
			goodsUseNum = 99;
		}
		
		// Final clamps: never more than the stack owned, and never above 999. Example: storage
		// allows 3 and 5 are owned, so the result is 3.
		if(goodsUseNum > itemData.tNum)
		{
			goodsUseNum = itemData.tNum;
		}
		
		if(goodsUseNum > 999)
		{
			goodsUseNum = 999;
		}
		
		return goodsUseNum;
	}
	private int GetGoodsUseMax(int maxStoreNumm, AttrType attrType, ItemData itemData, int i)
	{
		int goodsUseNum = 1;
		// Room left in storage. Example: volume 10000, current gold 7000 and 1000 per use give
		// 3000 / 1000 = 3 uses; integer division drops any remainder.
		int attrNotFullNum = maxStoreNumm - Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(attrType);
		
		if(attrNotFullNum > 0)
		{
			int rewardNum = itemData.mItemPro.mRewardGoodProList[i].mRewardNum;
			goodsUseNum = attrNotFullNum / rewardNum;
		}
		
		// When storage is full, or one use already overflows it (room 500, reward 1000 gives 0), a
		// single use is still allowed.
		if(goodsUseNum <= 0)
		{
			goodsUseNum = 1;
		}
		
		return goodsUseNum;
	}

	//装备转化
	public void InitAfterEquipTurnSuccessMsg(EquipData equipData)
	{
		mEquipTurnSuccessMsg.SetIsOpenNumSlot(equipData);
	}

	public void ItemInit(BinaryReader br)
	{
		// Clearing first drops items the server no longer sends, which ItemChange alone would
		// keep.
		mItemDataList.Clear();
		ItemChange(br);
	}

	public void ItemChange(BinaryReader br)
	{
		Dictionary<int, ItemPro> mItemProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mItemProList;
		// Wire format: an Int32 count, then three Int32 values per item: pro id, count and temp
		// flag. Each entry is replaced whole, keyed by pro id.
		int num = br.ReadInt32();
		for(int i = 0; i < num; ++i)
		{
			ItemData itemData = new ItemData();
			itemData.tItemProId = br.ReadInt32();
			itemData.tNum = br.ReadInt32();
			itemData.tIsTemp = br.ReadInt32();
			
			// Unknown pro ids are logged and skipped; their three fields have already been read,
			// so the stream stays aligned for the next entry.
			if(mItemProList.ContainsKey(itemData.tItemProId))
			{
				itemData.mItemPro = mItemProList[itemData.tItemProId];
				mItemDataList[itemData.tItemProId] = itemData;
			}
			else
			{
				Debuger.LogError("ItemChange itemPro not fount itemProid = " + itemData.tItemProId);
			}
		}
	}

	public int GetGoodsNum(ICard card)
	{
		return GetGoodsNum(card.GetTableType(), card.GetId());
	}

	public int GetGoodsNum(TableType tableType, int goodsId)
	{
		int num = 0;
		
		switch(tableType)
		{
		case TableType.TABLE_TYPE_NORMA_ITEM:
			// Items hold one stack per pro id, so the first match ends the search; a temp stack
			// counts as 0.
			foreach(ItemData itemData in mItemDataList.Values)
			{
				if(itemData.mItemPro.tId == goodsId)
				{
					if(itemData.tIsTemp == 0)
					{
						num = itemData.tNum;
					}
					break;
				}
			}
			break;
		case TableType.TABLE_TYPE_EQUIP:
			// Equipment is stored per instance, so non-temp instances with this pro id are counted
			// one by one.
			foreach(EquipData equipData in mEquipDataList.Values)
			{
				if(equipData.mEquipPro.tId == goodsId)
				{
					if(equipData.tIsTemp == 0)
					{
						++num;
					}
				}
			}
			break;
		case TableType.TABLE_TYPE_GEM:
			// Gems are stacked: the non-temp entry's mNum is the count.
			foreach(GemData gemData in mGemDataList.Values)
			{
				if(gemData.tIsTemp == 0)
				{
					if(gemData.tGemProId == goodsId)
					{
						num = gemData.mNum;
					}
				}
			}
			break;
		case TableType.TABLE_TYPE_RUNES:
			// Runes, heroes and attributes are counted by other managers; for attributes goodsId
			// is read as an AttrType.
			num = Singleton<UserDataManager>.Instance.mRunesDataManager.GetRunesNum(goodsId);
			break;
		case TableType.TABLE_TYPE_HERO:
			num = Singleton<UserDataManager>.Instance.heroDataManager.GetHeroNum(goodsId);
			break;
		case TableType.TABLE_TYPE_ATTR:
			num = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr((AttrType)goodsId);
			break;
		case TableType.TABLE_TYPE_MAGIC_CHIP:
			// Magic chips are stacked, so the first match's tNum is the count; magic below is
			// counted per instance.
			foreach(MagicChipData magicChipData in Singleton<UserDataManager>.Instance.mMagicDataManager.mMagicChipDataList.Values)
			{
				if(magicChipData.tMagicChipProId == goodsId)
				{
					num = magicChipData.tNum;
					break;
				}
			}
			break;
		case TableType.TABLE_TYPE_MAGIC:
			foreach(MagicData magicData in Singleton<UserDataManager>.Instance.mMagicDataManager.mMagicDataList.Values)
			{
				if(magicData.tMagicProId == goodsId)
				{
					++num;
				}
			}
			break;
		// Unsupported types are logged and give 0.
		default:
			Debuger.LogError("GetGoodsNum not this tableType, tableType = " + tableType);
			break;
		}
		
		return num;
	}

	public ICard GetICard(TableType tableType, int goodId)
	{
		// Only item, equipment and gem cards resolve here; for equipment goodId must be the
		// instance id, since that is the dictionary key. Any miss returns null.
		switch (tableType)
		{
		case TableType.TABLE_TYPE_NORMA_ITEM:
			if (mItemDataList.ContainsKey (goodId)) {
				return mItemDataList[goodId];
			}
			break;
		case TableType.TABLE_TYPE_EQUIP:
			if (mEquipDataList.ContainsKey (goodId)) {
				return mEquipDataList[goodId];
			}
			break;
		case TableType.TABLE_TYPE_GEM:
			if (mGemDataList.ContainsKey (goodId)) {
				return mGemDataList[goodId];
			}
			break;
		default:
			Debuger.LogError("GetICard tableType err, tableType = " + tableType);
			break;
		}
		
		return null;
	}

	public void GemInit(BinaryReader br)
	{
		mGemDataList.Clear();
		GemChange(br, true);
	}

	public void GemEnemyInit(BinaryReader br)
	{
		mEnemyGemDataList.Clear();
		GemChange(br, false);
	}

	public void GemChange(BinaryReader br, bool isSelf)
	{
		Dictionary<int, GemData> mGemData;
		// isSelf true targets the player's gem table, false the enemy table.
		if (isSelf)
		{
			mGemData = mGemDataList;
		}
		else
		{
			mGemData = mEnemyGemDataList;
		}
		
		
		
		Dictionary<int, GemPro> listGemPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList;
		
		// Format: an Int32 count, then per gem its pro id, temp flag and stack count. An existing
		// GemData is updated in place, so references held elsewhere see the new values.
		int len = br.ReadInt32();
		for (int i = 0; i != len; ++i)
		{
			int gemProId = br.ReadInt32();
			GemData gemData;
			
			if (mGemData.ContainsKey(gemProId))
			{
				gemData = mGemData[gemProId];
			}
			else
			{
				gemData = new GemData();
			}
			
			gemData.tGemProId = gemProId;
			gemData.tIsTemp = br.ReadInt32();
			gemData.mNum = br.ReadInt32();
			
			
			// An unknown pro id is logged and not inserted, though an entry already present has
			// been changed by the lines above.
			if(listGemPro.ContainsKey(gemData.tGemProId))
			{
				gemData.mGemPro = listGemPro[gemData.tGemProId];
				mGemData[gemData.tGemProId] = gemData;
			}
			else
			{
				Debuger.LogError("GemChange gemPro not found gemProId = " + gemData.tGemProId);
			}
		}
	}

	public void ItemDelete(BinaryReader br)
	{
		// Shared format of the three delete methods: an Int32 count followed by that many Int32
		// keys; missing keys are logged and skipped. EquipDelete takes instance ids.
		int len = br.ReadInt32();
		for (int i = 0; i != len; ++i)
		{
			int itemProId = br.ReadInt32();
			
			if (mItemDataList.ContainsKey(itemProId))
			{
				mItemDataList.Remove(itemProId);
			}
			else
			{
				Debuger.LogError("ItemDelete itemProid not found, itemProId = " + itemProId);
			}
		}
	}

	public void GemDelete(BinaryReader br)
	{
		int len = br.ReadInt32();
		for (int i = 0; i != len; ++i)
		{
			int gemProId = br.ReadInt32();
			
			if (mGemDataList.ContainsKey(gemProId))
			{
				mGemDataList.Remove(gemProId);
			}
			else
			{
				Debuger.LogError("GemDelete gemId not found, gemId = " + gemProId);
			}
		}
	}

	public void EquipDelete(BinaryReader br)
	{
		int len = br.ReadInt32();
		for (int i = 0; i != len; ++i)
		{
			
			int equipId = br.ReadInt32();
			
			if (mEquipDataList.ContainsKey(equipId))
			{
				mEquipDataList.Remove(equipId);
			}
			else
			{
				Debuger.LogError("EquipDelete equipId not found, equipId = " + equipId);
			}
		}
	}

	public void EquipInit(BinaryReader br)
	{
		// Clearing first drops equipment the server no longer sends.
		mEquipDataList.Clear();
		EquipChange(br, true);
	}

	public void EquipEnemyInit(BinaryReader br)
	{
		mEnemyEquipDataList.Clear();
		EquipChange(br, false);
	}

	public void EquipChange(BinaryReader br, bool selfOrEnumy)
	{
		Dictionary<int, EquipData> mEquipData;
		if(selfOrEnumy)
		{
			mEquipData = mEquipDataList;
		}
		else
		{
			mEquipData = mEnemyEquipDataList;
		}
		
		Dictionary<int, EquipPro> listEquipPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mEquipProList;
		
		// Format per equipment: pro id, instance id, level, temp flag, then one gem pro id for
		// each of four sockets, all Int32. The existing EquipData for the instance id is reused
		// when present.
		int len = br.ReadInt32();
		for(int i = 0; i < len; ++i)
		{
			int equipProId = br.ReadInt32();
			int equipId = br.ReadInt32();
			EquipData equipData;
			if(mEquipData.ContainsKey(equipId))
			{
				equipData = mEquipData[equipId];
			}
			else
			{
				equipData = new EquipData();
			}
			
			equipData.tEquipProId = equipProId;
			equipData.tEquipId = equipId;
			equipData.tLv = br.ReadInt32();
			equipData.tIsTemp = br.ReadInt32();
			// Needs mEquipSlotDataList to hold at least four slots; each is closed and given seat
			// id 1 to 4 before opening is decided below.
			for(int j = 0; j < 4; ++j)
			{
				int curGemProId = br.ReadInt32();
				EquipSlotData equipSlotData = equipData.mEquipSlotDataList[j];
				equipSlotData.mSeatId = j + 1;
				equipSlotData.mIsOpen = false;


				// A gem id of 0 means an empty socket. A socketed gem always has mNum 1, and a
				// newly created one is non-temp.
				if(curGemProId != 0)
				{
					if (equipSlotData.mGemData == null) {
						equipSlotData.mGemData = new GemData();
						equipSlotData.mGemData.tGemProId = curGemProId;
						equipSlotData.mGemData.tIsTemp = 0;

						if (Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList.ContainsKey (curGemProId)) {
							equipSlotData.mGemData.mGemPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList [curGemProId];
						} else {
							Debuger.LogError ("EquipChange gemPro not found, gemProId = " + curGemProId);
						}
						equipSlotData.mGemData.mNum = 1;
					}
					else
					{
						equipSlotData.mGemData.tGemProId = curGemProId;
						
						if(Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList.ContainsKey(curGemProId))
						{
							equipSlotData.mGemData.mGemPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList[curGemProId];
						}
						else
						{
							Debuger.LogError("EquipChange gemPro not found, gemProId = " + curGemProId);
						}
						equipSlotData.mGemData.mNum = 1;
					}
				}
				else
				{
					equipSlotData.mGemData = null;
				}
				
				// The back reference lets each slot reach its equipment.
				equipSlotData.mEquipData = equipData;
			}
			//判断开孔
			if(listEquipPro.ContainsKey(equipData.tEquipProId))
			{
				// Opens the first tMaxGemNum slots: tMaxGemNum 2 opens seats 1 and 2 and leaves 3
				// and 4 closed. The list needs at least tMaxGemNum slots.
				equipData.mEquipPro = listEquipPro[equipData.tEquipProId];
				mEquipData[equipData.tEquipId] = equipData;
				for(int j = 0; j < equipData.mEquipPro.tMaxGemNum; ++j)
				{
					equipData.mEquipSlotDataList[j].mIsOpen = true;
				}
			}
			else
			{
				// With an unknown pro the equipment is not stored, and all its slots stay closed.
				Debuger.LogError("EquipChange equipPro not found equipProId = " + equipData.tEquipProId);
			}
		}
	}

	public void InitKitBagChipUseMsg(BinaryReader br)
	{
		// Reads one hero pro id; if no hero matches, mHeroData keeps its previous value.
		int heroProId = br.ReadInt32();
		if(Singleton<UserDataManager>.Instance.heroDataManager.heroDataList.ContainsKey(heroProId))
		{
			mKitBagChipUseMsg.mHeroData = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList[heroProId];
		}
		else
		{
			Debuger.LogError("InitKitBagChipUseMsg heroData not found, heroId = " + heroProId);
		}
	}

	public List<ItemData> GetItemDataList()
	{
		// Items are split by type into three views: normal items here, chips in GetChipDataList,
		// every other type in GetMeterialDataList. Entries without a pro are left out of all
		// three.
		List<ItemData> listItemData = new List<ItemData>();
		
		foreach(var itemData in mItemDataList.Values)
		{
			if(itemData.mItemPro == null)
			{
				continue;
			}
			
			if(itemData.mItemPro.tType != ItemTypeEnum.ITEM_TYPE_NORMAL)
			{
				continue;
			}
			
			listItemData.Add(itemData);
		}
		return listItemData;
	}

	public List<ItemData> GetChipDataList()
	{
		List<ItemData> listItemData = new List<ItemData>();
		
		foreach(var itemData in mItemDataList.Values)
		{
			if(itemData.mItemPro == null)
			{
				continue;
			}
			
			if(itemData.mItemPro.tType != ItemTypeEnum.ITEM_TYPE_CHIP)
			{
				continue;
			}
			
			listItemData.Add(itemData);
		}
		
		return listItemData;
	}

	public List<ItemData> GetMeterialDataList()
	{
		List<ItemData> listItemData = new List<ItemData>();
		
		foreach(var itemData in mItemDataList.Values)
		{
			if(itemData.mItemPro == null)
			{
				continue;
			}
			
			if(itemData.mItemPro.tType == ItemTypeEnum.ITEM_TYPE_NORMAL || itemData.mItemPro.tType == ItemTypeEnum.ITEM_TYPE_CHIP)
			{
				continue;
			}
			
			listItemData.Add(itemData);
		}
		
		return listItemData;
	}

	public List<GemData> GetGem()
	{
		// Unlike GetGemDataList, this skips gems whose pro lookup failed.
		List<GemData> listGemData = new List<GemData>();
		
		foreach(var gemData in mGemDataList.Values)
		{
			if(gemData.mGemPro == null)
			{
				continue;
			}
			listGemData.Add(gemData);
		}
		
		return listGemData;
	}

	public List<GemData> GetGemDataList()
	{
		List<GemData> listGemData = new List<GemData>();
		
		foreach(var gemData in mGemDataList.Values)
		{
			listGemData.Add(gemData);
		}
		
		return listGemData;
	}

	public List<EquipData> GetEquipDataList()
	{
		// Lists only bag equipment that is not placed in a troop.
		TroopBattleManager troopBattleManager = Singleton<UserDataManager>.Instance.troopDataManager;
		List<EquipData> listEquipData = new List<EquipData>();
		foreach(var equipData in mEquipDataList.Values)
		{
			if(equipData.mEquipPro == null)
			{
				continue;
			}
			
			if(troopBattleManager.IsEquipInTroop(equipData.tEquipId))
			{
				continue;
			}
			
			listEquipData.Add(equipData);
		}
		
		return listEquipData;
	}

	public List<EquipData> GetCanForfingEquipDataList()
	{
		// Keeps relic equipment that has a next pro and non-relic equipment that has none; every
		// entry must have mEquipPro set.
		List<EquipData> listEquipData = new List<EquipData>();
		
		foreach (var equipData in mEquipDataList.Values)
		{
			if(equipData.mEquipPro.tIsRelic)
			{
				if(equipData.mEquipPro.NextPro == null)
					continue;
			}
			else
			{
				if(equipData.mEquipPro.NextPro != null)
					continue;
			}
			
			listEquipData.Add(equipData);
		}
		
		return listEquipData;
	}

	public void InitKitBagGemComposeMsg(BinaryReader br)
	{
		// On a miss, mGemData keeps its previous value.
		int gemProId = br.ReadInt32();
		
		if(mGemDataList.ContainsKey(gemProId))
		{
			mKitBagGemComposeMsg.mGemData = mGemDataList[gemProId];
		}
		else
		{
			Debuger.LogError("InitKitBagGemComposeMsg gemData not found, gemProId = " + gemProId);
		}
	}
}
