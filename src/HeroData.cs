/*
 * Holds one hero's server-loaded fields and the config rows they point at, and derives stats,
 * costs and sort order from them. For user heroes, totalAdditionData adds the hero's own base
 * stats to bonuses read on every call from the troop, star soul, friend chip and team battle
 * managers through the UserDataManager singleton. For gate heroes, only the stored t-prefixed
 * stats are used. Level-up checks compare the user's level and exploit attribute against a
 * per-level cost table. CompareTo needs HeroDataManager.StaticHeroSort to have been built by
 * SetSort.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common.ResData;


public class HeroData : ICard, System.IComparable<HeroData>
{
	public HeroData()
	{
		this.isShowFlag = true;
	}

	public int tHeroId;

	public int tHeroProId;

	/// <summary>
	/// Backing store for tLv; the level is only read and written through its value member.
	/// </summary>
	private EncInt myLvEnc;

	public int tSkillId;

	public int tRankerId;

	public bool isShowFlag;

	public HeroSkillDataManager mHeroSkillDataManager = new HeroSkillDataManager();

	public int tStarExp;

	public int tBattleEffect;

	public bool mIsSelf;

	public int tLeader;

	public int tAtk;

	public int tDefend;

	public int tHp;

	public int tAtkSort;

	public int tHitRate;

	public int tCritRate;

	public int tAvoidRate;

	public int tSkillCritRate;

	public int tMinHurt;

	public int tBlockRateRate;

	public int tTurnAtkRate;

	public int tBossHeroProId;

	public BossHeroPro mBossHeroPro;

	public HeroDataType mHeroDataType;

	public HeroPro heroPro;

	public int tInHeroId;

	public OfficerStarPro mOfficerStarPro;

	public RankerPro mRankerPro;

	public RankerData mRankerData;

	/// <summary>
	/// Set by GetAllLvCostExploit to the level reached after the last affordable step, and returned
	/// by GetUpLvCostExploit. It is only meaningful after a call to GetAllLvCostExpliit, and it
	/// keeps its old value (initially 0) when no step was affordable.
	/// </summary>
	private int temNum;

	public int tLv
	{
		get
		{
			return this.myLvEnc.value;
		}
		set
		{
			this.myLvEnc.value = value;
		}
	}

	/// <summary>
	/// The cost is looked up at the current level, so a level-5 hero needs at least the level-5
	/// row's tHeroLvUpCostExploit in exploit. A hero at or above the user's level never qualifies.
	/// </summary>
	public bool IsCanLevelUp
	{
		get
		{
			if (this.IsLvFull())
			{
				return false;
			}
			int attr = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_EXPLOLT);
			int thisLvCostExpliit = this.GetThisLvCostExpliit();
			return attr >= thisLvCostExpliit;
		}
	}

	/// <summary>
	/// All four conditions must hold: turn data exists, silver covers mTurnCostSliver, the hero is
	/// at heroPro.tMaxLv or above, and every offer entry has mNowNum of at least mCostNum. An empty
	/// offer list passes that last check.
	/// </summary>
	public bool IsCanEvolve
	{
		get
		{
			HeroTurnShowData heroTurnShowData = Singleton<UserDataManager>.Instance.mHeroTurnDataManager.GetHeroTurnShowData(this);
			int attr = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER);
			if (heroTurnShowData == null)
			{
				return false;
			}
			int mTurnCostSliver = heroTurnShowData.mTurnCostSliver;
			if (attr < mTurnCostSliver)
			{
				return false;
			}
			List<HeroOfferShowData> mHeroOfferShowDataList = heroTurnShowData.mHeroOfferShowDataList;
			if (this.tLv < this.heroPro.tMaxLv)
			{
				return false;
			}
			foreach (HeroOfferShowData heroOfferShowData in mHeroOfferShowDataList)
			{
				if (heroOfferShowData.mNowNum < heroOfferShowData.mCostNum)
				{
					return false;
				}
			}
			return true;
		}
	}

	public string StarImg
	{
		get
		{
			if (this.mOfficerStarPro == null)
			{
				return string.Empty;
			}
			// Appends the star row id to a fixed prefix. A hero with no star gets an empty string
			// instead.
			return "xing0" + this.mOfficerStarPro.tId;
		}
	}

	public static string GetStarImgName(int star)
	{
		return "xing0" + star;
	}

	public string RankerTypeName
	{
		get
		{
			return this.mRankerPro.tIcon;
		}
	}

	public SkillPro GetSkillPro()
	{
		if (Singleton<UserDataManager>.Instance.downLoadDataManager.skillProList.ContainsKey(this.tSkillId))
		{
			return Singleton<UserDataManager>.Instance.downLoadDataManager.skillProList[this.tSkillId];
		}
		Debuger.Log(this.GetName() + "No Skill ");
		return null;
	}

	/// <summary>
	/// Never returns null: with no star it returns a new OfficerStarPro whose tId is 0, which lets
	/// CompareTo rank starless heroes after starred ones.
	/// </summary>
	public OfficerStarPro MOfficerStarPro
	{
		get
		{
			if (this.mOfficerStarPro == null)
			{
				OfficerStarPro officerStarPro = new OfficerStarPro();
				officerStarPro.tId = 0;
				return officerStarPro;
			}
			return this.mOfficerStarPro;
		}
	}

	/// <summary>
	/// A starless hero's next star is row 1. Otherwise it is row tId + 1, or null when that row is
	/// absent, which GetUpStartCostExp turns into a cost of 0.
	/// </summary>
	public OfficerStarPro GetNextOfficerStarPro()
	{
		OfficerStarPro result = null;
		if (this.mOfficerStarPro == null)
		{
			result = Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[1];
		}
		else
		{
			int num = this.mOfficerStarPro.tId + 1;
			if (Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList.ContainsKey(num))
			{
				result = Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[num];
			}
		}
		return result;
	}

	public int GetUpStartCostExp()
	{
		OfficerStarPro nextOfficerStarPro = this.GetNextOfficerStarPro();
		if (nextOfficerStarPro == null)
		{
			return 0;
		}
		return nextOfficerStarPro.tUplvNeedExp;
	}

	/// <summary>
	/// Zero bonuses when the hero has no star; otherwise the star row's attack, defence and hp
	/// increase rates, which heroAdditionData adds to the config growth values.
	/// </summary>
	private AdditionData officerStarProAddition
	{
		get
		{
			AdditionData result = new AdditionData();
			if (this.mOfficerStarPro != null)
			{
				result.atk = this.mOfficerStarPro.tAtkIncRate;
				result.defend = this.mOfficerStarPro.tDefendIncRate;
				result.hp = this.mOfficerStarPro.tHpIncRate;
			}
			return result;
		}
	}

	public ItemData HeroChipData
	{
		get
		{
			// The chip item id comes from the hero's name row, so every hero sharing a name maps
			// to the same bag item. Returns null when the bag holds none.
			if (Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList.ContainsKey(this.heroPro.mHeroNamePro.tChipProId))
			{
				return Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList[this.heroPro.mHeroNamePro.tChipProId];
			}
			return null;
		}
	}

	/// <summary>
	/// For the player's user heroes, the total is own stats + equipment + star soul + runes +
	/// friend chips + magic, then the team battle bonus, then GetAdditionWithPCT. An enemy user
	/// hero uses the enemy star soul bonus and skips the team battle bonus. Each call re-reads
	/// every source, so the result reflects current troop and manager state.
	/// </summary>
	public AdditionData totalAdditionData
	{
		get
		{
			if (this.mHeroDataType == HeroDataType.HERO_DATA_TYPE_USER)
			{
				AdditionData additionData = (!this.mIsSelf) ? Singleton<UserDataManager>.Instance.mStarSoulDataManager.mEnemyAdditionData : Singleton<UserDataManager>.Instance.mStarSoulDataManager.mAdditionData;
				AdditionData a = this.heroAdditionData + this.equipAdditionData + additionData + this.runesAdditionData + this.friendChipAdditionData + this.magicAdditionData;
				if (this.mIsSelf)
				{
					a += Singleton<UserDataManager>.Instance.mTeamBattleDataManager.GetAdditionData();
				}
				a = a.GetAdditionWithPCT();
				return a;
			}
			return this.heroAdditionData;
		}
	}

	public AdditionData equipAdditionData
	{
		get
		{
			AdditionData result = new AdditionData();
			if (this.mHeroDataType == HeroDataType.HERO_DATA_TYPE_USER)
			{
				// Equipment, runes and magic all come from the troop seat holding this hero; a
				// hero in no seat gets zero from each.
				TroopSeatData troopSeatDataByHeroId = Singleton<UserDataManager>.Instance.troopDataManager.GetTroopSeatDataByHeroId(this.tHeroId, this.mIsSelf);
				if (troopSeatDataByHeroId != null)
				{
					result = troopSeatDataByHeroId.GetEquipAdditionData();
				}
			}
			return result;
		}
	}

	public AdditionData runesAdditionData
	{
		get
		{
			AdditionData result = new AdditionData();
			if (this.mHeroDataType == HeroDataType.HERO_DATA_TYPE_USER)
			{
				TroopSeatData troopSeatDataByHeroId = Singleton<UserDataManager>.Instance.troopDataManager.GetTroopSeatDataByHeroId(this.tHeroId, this.mIsSelf);
				if (troopSeatDataByHeroId != null)
				{
					result = troopSeatDataByHeroId.GetRunesAdditionData();
				}
			}
			return result;
		}
	}

	public AdditionData friendChipAdditionData
	{
		get
		{
			AdditionData result = new AdditionData();
			// Friend chip bonuses apply only when this config value is exactly 1. Otherwise, and
			// for non-user heroes or heroes with no chip data, the result is zero.
			bool flag = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumHeroSoulIsOpen) == 1;
			if (!flag)
			{
				return result;
			}
			if (this.mHeroDataType == HeroDataType.HERO_DATA_TYPE_USER)
			{
				FriendChipData friendChipData = Singleton<UserDataManager>.Instance.mFriendChipDataManager.GetFriendChipData(this.tHeroId, this.mIsSelf);
				if (friendChipData == null)
				{
					return result;
				}
				foreach (OpenFriendChipData openFriendChipData in friendChipData.mFriendChipProDic.Values)
				{
					result += openFriendChipData.mFriendChipPro.mAdditionData;
				}
			}
			return result;
		}
	}

	public AdditionData magicAdditionData
	{
		get
		{
			AdditionData result = new AdditionData();
			if (this.mHeroDataType == HeroDataType.HERO_DATA_TYPE_USER)
			{
				TroopSeatData troopSeatDataByHeroId = Singleton<UserDataManager>.Instance.troopDataManager.GetTroopSeatDataByHeroId(this.tHeroId, this.mIsSelf);
				if (troopSeatDataByHeroId == null)
				{
					return result;
				}
				result += troopSeatDataByHeroId.GetMagicAddition();
			}
			return result;
		}
	}

	private AdditionData heroAdditionData
	{
		get
		{
			AdditionData additionData = new AdditionData();
			// Gate heroes get zero growth; other heroes add the star bonus to the config growth.
			additionData.atkGrowUp = ((this.mHeroDataType != HeroDataType.HERO_DATA_TYPE_GATE) ? (this.heroPro.tAtk + this.officerStarProAddition.atk) : 0);
			additionData.defendGrowUp = ((this.mHeroDataType != HeroDataType.HERO_DATA_TYPE_GATE) ? (this.heroPro.tDefend + this.officerStarProAddition.defend) : 0);
			additionData.hpGrowUp = ((this.mHeroDataType != HeroDataType.HERO_DATA_TYPE_GATE) ? (this.heroPro.tHp + this.officerStarProAddition.hp) : 0);
			// This leader is the base value only. The attack, defence and hp lines below use
			// GetLeader, which also counts equipment, rune, star soul, friend chip and magic
			// leader bonuses.
			additionData.leader = ((this.mHeroDataType != HeroDataType.HERO_DATA_TYPE_GATE) ? (this.heroPro.tLeader + (this.tLv - 1) * this.heroPro.tLvIncRankerNum) : this.tLeader);
			// Multiplies leader by the ranker rate and the growth, both in thousandths, then
			// truncates. Example: leader 200, ranker tAtk 1500 and atkGrowUp 1200 give 200 * 1.5 *
			// 1.2 = 360.
			additionData.atk = ((this.mHeroDataType != HeroDataType.HERO_DATA_TYPE_GATE) ? ((int)((float)this.GetLeader() * (float)this.heroPro.mRankerPro.tAtk / 1000f * (float)additionData.atkGrowUp * 0.001f)) : this.tAtk);
			additionData.defend = ((this.mHeroDataType != HeroDataType.HERO_DATA_TYPE_GATE) ? ((int)((float)this.GetLeader() * (float)this.heroPro.mRankerPro.tDefend / 1000f * (float)additionData.defendGrowUp * 0.001f)) : this.tDefend);
			additionData.hp = ((this.mHeroDataType != HeroDataType.HERO_DATA_TYPE_GATE) ? ((int)((float)this.GetLeader() * (float)this.heroPro.mRankerPro.tHp / 1000f * (float)additionData.hpGrowUp * 0.001f)) : this.tHp);
			additionData.atkSort = ((this.mHeroDataType != HeroDataType.HERO_DATA_TYPE_GATE) ? this.heroPro.tAtkSort : this.tAtkSort);
			// Rate fields are scaled by 0.1 and truncated, so a config value of 155 becomes 15.
			additionData.hitRate = (int)((float)((this.mHeroDataType != HeroDataType.HERO_DATA_TYPE_GATE) ? this.heroPro.tHitRate : this.tHitRate) * 0.1f);
			additionData.critRate = (int)((float)((this.mHeroDataType != HeroDataType.HERO_DATA_TYPE_GATE) ? this.heroPro.tCritRate : this.tCritRate) * 0.1f);
			additionData.avoidRate = (int)((float)((this.mHeroDataType != HeroDataType.HERO_DATA_TYPE_GATE) ? this.heroPro.tAvoidRate : this.tAvoidRate) * 0.1f);
			additionData.skillCritRate = (int)((float)((this.mHeroDataType != HeroDataType.HERO_DATA_TYPE_GATE) ? this.heroPro.tSkillCritRate : this.tSkillCritRate) * 0.1f);
			additionData.minHurt = ((this.mHeroDataType != HeroDataType.HERO_DATA_TYPE_GATE) ? this.heroPro.tMinHurt : this.tMinHurt);
			additionData.blockRateRate = (int)((float)((this.mHeroDataType != HeroDataType.HERO_DATA_TYPE_GATE) ? this.heroPro.tBlockRateRate : this.tBlockRateRate) * 0.1f);
			additionData.turnAtkRate = (int)((float)((this.mHeroDataType != HeroDataType.HERO_DATA_TYPE_GATE) ? this.heroPro.tTurnAtkRate : this.tTurnAtkRate) * 0.1f);
			return additionData;
		}
	}

	/// <summary>
	/// MemberwiseClone makes a shallow copy, so reference fields such as mHeroSkillDataManager and
	/// heroPro are shared with the original.
	/// </summary>
	public object Clone()
	{
		return base.MemberwiseClone();
	}

	/// <summary>
	/// A hero cannot pass the user's own level, so reaching it counts as full.
	/// </summary>
	public bool IsLvFull()
	{
		return this.tLv >= Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
	}

	private int GetLvCostExploit(int lv)
	{
		return Singleton<UserDataManager>.Instance.downLoadDataManager.mLevelInfoProList[lv].tHeroLvUpCostExploit;
	}

	/// <summary>
	/// Walks levels from lv up to userLv - 1, adding each level's cost while the running total
	/// stays within the user's exploit. Example with 100 exploit and costs 30, 50 and 40 at levels
	/// 5, 6 and 7: it adds 30 (temNum 6), adds 50 (total 80, temNum 7), then skips 40 because 120
	/// exceeds 100. It returns 80.
	/// </summary>
	private int GetAllLvCostExploit(int lv, int userLv)
	{
		int num = 0;
		for (int i = lv; i < userLv; i++)
		{
			if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_EXPLOLT) >= num + this.GetLvCostExploit(i))
			{
				num += Singleton<UserDataManager>.Instance.downLoadDataManager.mLevelInfoProList[i].tHeroLvUpCostExploit;
				this.temNum = i + 1;
			}
		}
		return num;
	}

	public int GetUpLvCostExploit()
	{
		return this.temNum;
	}

	/// <summary>
	/// Price grows with the square of the level: level 10, a factor of 5 and a base of 100 give 10
	/// * 10 * 5 + 100 = 600.
	/// </summary>
	public int GetSendPrice()
	{
		DownLoadDataManger downLoadDataManager = Singleton<UserDataManager>.Instance.downLoadDataManager;
		int intProValue = downLoadDataManager.GetIntProValue(IntProEnum.INT_HERO_SEND_LV_ARGS);
		int intProValue2 = downLoadDataManager.GetIntProValue(IntProEnum.INT_HERO_SEND_LV_INIT);
		return this.tLv * this.tLv * intProValue + intProValue2;
	}

	public int GetThisLvCostExpliit()
	{
		return this.GetLvCostExploit(this.tLv);
	}

	/// <summary>
	/// Uses the next level's row, unlike GetThisLvCostExpliit, which uses the current one.
	/// </summary>
	public int GetNextLvCostExpliit()
	{
		return this.GetLvCostExploit(this.tLv + 1);
	}

	/// <summary>
	/// Totals the exploit for as many levels as are affordable up to the user's level. As a side
	/// effect it updates temNum for GetUpLvCostExploit.
	/// </summary>
	public int GetAllLvCostExpliit()
	{
		int attr = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);

		int num = GetAllLvCostExploit(this.tLv, attr);
		return num;
	}

	public int Leader
	{
		get
		{
			AdditionData additionData = (!this.mIsSelf) ? Singleton<UserDataManager>.Instance.mStarSoulDataManager.mEnemyAdditionData : Singleton<UserDataManager>.Instance.mStarSoulDataManager.mAdditionData;
			// Non-gate heroes get base leader plus (tLv - 1) times the per-level increase plus the
			// leader bonuses from equipment, runes, star soul, friend chips and magic. Example:
			// base 100, increase 5, level 11 and no bonuses give 150. Gate heroes use the stored
			// tLeader.
			int num = (this.mHeroDataType != HeroDataType.HERO_DATA_TYPE_GATE) ? (this.heroPro.tLeader + (this.tLv - 1) * this.heroPro.tLvIncRankerNum + this.equipAdditionData.leader + this.runesAdditionData.leader + additionData.leader + this.friendChipAdditionData.leader + this.magicAdditionData.leader) : this.tLeader;
			return num;
		}
	}

	public int ATK
	{
		get
		{
			return this.totalAdditionData.atk;
		}
	}

	public int Hp
	{
		get
		{
			return this.totalAdditionData.hp;
		}
	}

	public string GetColorRGB()
	{
		return string.Empty;
	}

	private int GetLeader()
	{
		return this.Leader;
	}

	/// <summary>
	/// Base leader at any level, without bonuses, using the same formula as Leader.
	/// </summary>
	public int GetLeaderByLv(int lv)
	{
		return this.heroPro.tLeader + (lv - 1) * this.heroPro.tLvIncRankerNum;
	}

	public int RequireRanker
	{
		get
		{
			return this.Leader - this.GetLeader();
		}
	}

	public int RequireForage
	{
		get
		{
			return this.RequireRanker * this.mRankerPro.tCostForage;
		}
	}

	public TableType GetTableType()
	{
		return TableType.TABLE_TYPE_HERO;
	}

	public int GetId()
	{
		return this.tHeroId;
	}

	public string GetName()
	{
		return this.heroPro.tName;
	}

	public string GetImg()
	{
		return this.heroPro.tImgName;
	}

	public string GetDesc()
	{
		return string.Empty;
	}

	public int GetNum()
	{
		return 1;
	}

	public CommonColorTypePro GetCommonColor()
	{
		return this.heroPro.mHeroColorPro.mCommonColorTypePro;
	}

	/// <summary>
	/// Sorts for descending display. Heroes with different names are ranked by their StaticHeroSort
	/// value, highest first, then by name id ascending. Within one name, they are ranked by level,
	/// then star, then heroPro id, each highest first. Both name ids must be keys in StaticHeroSort
	/// or the dictionary lookup throws.
	/// </summary>
	public int CompareTo(HeroData other)
	{
		Dictionary<int, int> staticHeroSort = Singleton<UserDataManager>.Instance.heroDataManager.StaticHeroSort;
		int num = 0;
		if (this.heroPro.mHeroNamePro.tId != other.heroPro.mHeroNamePro.tId)
		{
			num = staticHeroSort[this.heroPro.mHeroNamePro.tId].CompareTo(staticHeroSort[other.heroPro.mHeroNamePro.tId]);
			if (num != 0)
			{
				return -num;
			}
			num = this.heroPro.mHeroNamePro.tId.CompareTo(other.heroPro.mHeroNamePro.tId);
			if (num != 0)
			{
				return num;
			}
		}
		num = this.tLv.CompareTo(other.tLv);
		if (num != 0)
		{
			return -num;
		}
		num = this.MOfficerStarPro.tId.CompareTo(other.MOfficerStarPro.tId);
		if (num != 0)
		{
			return -num;
		}
		num = this.heroPro.GetId().CompareTo(other.heroPro.GetId());
		if (num != 0)
		{
			return -num;
		}
		return num;
	}
}
