/*
 * Keeps the player's heroes and an enemy's heroes, each keyed by hero id, and fills them from
 * BinaryReader streams whose field order must match HeroAddOne. HeroAddMuli reads every hero first
 * and only then links each skill slot to the hero offered into it, since that hero may come later
 * in the stream. Known HeroData objects are updated in place rather than replaced. SetSort
 * snapshots the highest level per hero name for HeroData.CompareTo. The message fields hold the
 * hero or skill named by the latest up-star and skill-change messages.
 */
using System.Collections.Generic;
using System.IO;
using Common.ResData;
using UnityEngine;

public class HeroDataManager
{

	/// <summary>
	/// Adds or raises the highest level seen per hero name id in heroDataList. Entries are never
	/// removed, so values only grow across calls.
	/// </summary>
	private Dictionary<int, int> HeroMaxLevelDic
	{
		get
		{
			foreach (KeyValuePair<int, HeroData> keyValuePair in this.heroDataList)
			{
				if (this.heroMaxLevelDic.ContainsKey(keyValuePair.Value.heroPro.mHeroNamePro.tId))
				{
					if (this.heroMaxLevelDic[keyValuePair.Value.heroPro.mHeroNamePro.tId] < keyValuePair.Value.tLv)
					{
						this.heroMaxLevelDic[keyValuePair.Value.heroPro.mHeroNamePro.tId] = keyValuePair.Value.tLv;
					}
				}
				else
				{
					this.heroMaxLevelDic.Add(keyValuePair.Value.heroPro.mHeroNamePro.tId, keyValuePair.Value.tLv);
				}
			}
			return this.heroMaxLevelDic;
		}
	}

	public void SetSort()
	{
		// Copies the map so CompareTo works on a fixed snapshot. StaticHeroSort is null until this
		// runs, so it must run before heroes are sorted, and again after levels change.
		this.StaticHeroSort = new Dictionary<int, int>(this.HeroMaxLevelDic);
	}

	public int GetHeroMaxNum()
	{
		return Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_HERO_MAX);
	}

	public void InitHeroData(BinaryReader br)
	{
		// Clearing first drops any hero missing from this full list, and HeroAddMuli then creates
		// fresh objects for every hero.
		this.heroDataList.Clear();
		this.HeroAddMuli(br, true);
	}

	/// <summary>
	/// Counts by config id, not by hero instance id, so each owned copy of the same hero type is
	/// counted.
	/// </summary>
	public int GetHeroNum(int heroProId)
	{
		List<HeroData> list = new List<HeroData>(this.heroDataList.Values);
		List<HeroData> list2 = list.FindAll((HeroData o) => o.heroPro.tId == heroProId);
		return list2.Count;
	}

	/// <summary>
	/// A candidate must be a different hero, outside every troop, with tInHeroId 0, and with a
	/// config id equal to the target's tBeforeProId.
	/// </summary>
	public List<HeroData> GetTurnOffer(HeroData heroData)
	{
		TroopBattleManager troopDataManager = Singleton<UserDataManager>.Instance.troopDataManager;
		List<HeroData> list = new List<HeroData>();
		foreach (HeroData heroData2 in this.heroDataList.Values)
		{
			if (heroData2.tHeroId != heroData.tHeroId)
			{
				if (!troopDataManager.IsHeroInTroop(heroData2.tHeroId))
				{
					if (heroData2.tInHeroId == 0)
					{
						if (heroData2.tHeroProId == heroData.heroPro.tBeforeProId)
						{
							list.Add(heroData2);
						}
					}
				}
			}
		}
		return list;
	}

	public void InitEnemyHeroData(BinaryReader br)
	{
		this.mEmeryHeroDataList.Clear();
		this.HeroAddMuli(br, false);
	}

	public void DeleteHero(BinaryReader br)
	{
		// The stream holds a count followed by that many hero ids; unknown ids are logged and
		// skipped.
		int num = br.ReadInt32();
		for (int i = 0; i < num; i++)
		{
			int key = br.ReadInt32();
			if (this.heroDataList.ContainsKey(key))
			{
				this.heroDataList.Remove(key);
			}
			else
			{
				Debuger.LogError("DeleteHero heroId not found, heroId = " + key);
			}
		}
	}

	public void HeroAddMuli(BinaryReader br, bool selfOrEnemy)
	{
		Dictionary<int, HeroData> dictionary;
		List<HeroData> list = new List<HeroData>();
		// true targets the player's heroes and rankers; false targets the enemy's.
		if (selfOrEnemy)
		{
			dictionary = this.heroDataList;
		}
		else
		{
			dictionary = this.mEmeryHeroDataList;
		}
		Dictionary<int, RankerData> dictionary2;
		if (selfOrEnemy)
		{
			dictionary2 = Singleton<UserDataManager>.Instance.mRankerDataManager.mRankeDataList;
		}
		else
		{
			dictionary2 = Singleton<UserDataManager>.Instance.mRankerDataManager.mEnemyRankerDataList;
		}
		int num = br.ReadInt32();
		for (int i = 0; i < num; i++)
		{
			this.HeroAddOne(br, dictionary, dictionary2, selfOrEnemy, list);
		}
		// Linking runs only after every hero is read, so the offered hero is found whether it
		// appears later in this stream or was loaded earlier. The slot then takes that hero's own
		// skill.
		foreach (HeroData heroData in list)
		{
			foreach (HeroSkillData heroSkillData in heroData.mHeroSkillDataManager.mHeroSkillDataList.Values)
			{
				if (heroSkillData.mOfferHeroId > 0)
				{
					if (!dictionary.ContainsKey(heroSkillData.mOfferHeroId))
					{
						UnityEngine.Debug.LogError(string.Concat(new object[]
						{
							"HeroAddMuli heroSkillData.mOfferHeroId not found, heroId = ",
							heroData.tHeroId,
							" offerHeroId = ",
							heroSkillData.mOfferHeroId
						}));
					}
					else
					{
						heroSkillData.mOfferHeroData = dictionary[heroSkillData.mOfferHeroId];
						heroSkillData.mSkillPro = heroSkillData.mOfferHeroData.GetSkillPro();
					}
				}
			}
		}
	}

	/// <summary>
	/// Reuses the existing object for a known id, so references held elsewhere see the update.
	/// Reads must follow the stream layout: id, config id, level, skill, ranker, leader, atk, hp,
	/// attack order, skill slot block, star id, star exp, battle effect, a second skill block,
	/// in-hero id.
	/// </summary>
	private void HeroAddOne(BinaryReader br, Dictionary<int, HeroData> heroList, Dictionary<int, RankerData> rankerDataList, bool selfOrEnemy, List<HeroData> changeHeroDataList)
	{
		int key = br.ReadInt32();
		HeroData heroData;
		if (heroList.ContainsKey(key))
		{
			heroData = heroList[key];
		}
		else
		{
			heroData = new HeroData();
		}
		heroData.mIsSelf = selfOrEnemy;
		heroData.tHeroId = key;
		heroData.tHeroProId = br.ReadInt32();
		heroData.tLv = br.ReadInt32();
		heroData.tSkillId = br.ReadInt32();
		heroData.tRankerId = br.ReadInt32();
		heroData.tLeader = br.ReadInt32();
		heroData.tAtk = br.ReadInt32();
		heroData.tHp = br.ReadInt32();
		heroData.tAtkSort = br.ReadInt32();
		// Every hero loaded here is marked as a user hero, so the stat getters use config rows and
		// troop bonuses.
		heroData.mHeroDataType = HeroDataType.HERO_DATA_TYPE_USER;
		heroData.mHeroSkillDataManager.InitHeroSkillData(br, heroData);
		int num = br.ReadInt32();
		heroData.tStarExp = br.ReadInt32();
		heroData.tBattleEffect = br.ReadInt32();
		heroData.mHeroSkillDataManager.InitHeroSkillDataByHeroId(br);
		heroData.tInHeroId = br.ReadInt32();
		// A star id of 0 or less clears the star. An unknown positive id only logs and leaves the
		// previous star in place.
		if (num > 0)
		{
			if (Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList.ContainsKey(num))
			{
				heroData.mOfficerStarPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[num];
			}
			else
			{
				Debuger.LogError(string.Concat(new object[]
				{
					"mOfficerStarPro not found, mOfficerStarProId = ",
					num,
					" p.tHeroId = ",
					heroData.tHeroId
				}));
			}
		}
		else
		{
			heroData.mOfficerStarPro = null;
		}
		DownLoadDataManger downLoadDataManager = Singleton<UserDataManager>.Instance.downLoadDataManager;
		if (downLoadDataManager.heroProList.ContainsKey(heroData.tHeroProId))
		{
			heroData.heroPro = downLoadDataManager.heroProList[heroData.tHeroProId];
		}
		else
		{
			heroData.heroPro = null;
			Debuger.LogError("InitHeroData heroPro is null, heroProid = " + heroData.tHeroProId);
		}
		heroData.mRankerPro = (heroData.heroPro != null) ? heroData.heroPro.mRankerPro : null;
		// When the exact ranker id is not among the owned rankers, this falls back to an owned
		// ranker of the same ranker type. If several match, the last one enumerated wins.
		if (rankerDataList.ContainsKey(heroData.tRankerId))
		{
			heroData.mRankerData = rankerDataList[heroData.tRankerId];
		}
		else
		{
			if (Singleton<UserDataManager>.Instance.downLoadDataManager.rankerProList.ContainsKey(heroData.tRankerId))
			{
				RankerPro rankerPro = Singleton<UserDataManager>.Instance.downLoadDataManager.rankerProList[heroData.tRankerId];
				foreach (RankerData rankerData in rankerDataList.Values)
				{
					if (rankerData.mRankerPro.tRankerType == rankerPro.tRankerType)
					{
						heroData.mRankerData = rankerData;
					}
				}
			}
			else
			{
				Debuger.LogError("InitHeroData rankerpro not found, rankerId = " + heroData.tRankerId);
			}
			if (heroData.mRankerData == null)
			{
				Debuger.LogError("InitHeroData rankerdata not found, rankerId = " + heroData.tRankerId);
			}
		}
		changeHeroDataList.Add(heroData);
		// Indexer assignment adds a new hero or overwrites the same entry.
		heroList[heroData.tHeroId] = heroData;
	}

	public void InitHeroUpStarMsg(BinaryReader br)
	{
		int key = br.ReadInt32();
		if (this.heroDataList.ContainsKey(key))
		{
			this.mHeroUpStarMsg.heroData = this.heroDataList[key];
		}
		else
		{
			Debuger.LogError("InitHeroUpStarMsg heroData not found, heroId = " + key);
		}
	}

	public void InitSkillChangeMsg(BinaryReader br)
	{
		// An id of 0 or less, or one missing from the skill table, leaves mSkillPro null.
		int num = br.ReadInt32();
		if (num > 0)
		{
			if (Singleton<UserDataManager>.Instance.downLoadDataManager.skillProList.ContainsKey(num))
			{
				this.mSkillChangeMsg.mSkillPro = Singleton<UserDataManager>.Instance.downLoadDataManager.skillProList[num];
			}
			else
			{
				Debuger.LogError("InitSkillChangeMsg skillPro not found, skillId = " + num);
				this.mSkillChangeMsg.mSkillPro = null;
			}
		}
		else
		{
			this.mSkillChangeMsg.mSkillPro = null;
		}
	}

	/// <summary>
	/// Snapshot from SetSort, keyed by hero name id, holding the highest owned level.
	/// </summary>
	public Dictionary<int, int> StaticHeroSort;

	private Dictionary<int, int> heroMaxLevelDic = new Dictionary<int, int>();

	public Dictionary<int, HeroData> heroDataList = new Dictionary<int, HeroData>();

	/// <summary>
	/// Enemy heroes, filled by InitEnemyHeroData from the same stream layout.
	/// </summary>
	public Dictionary<int, HeroData> mEmeryHeroDataList = new Dictionary<int, HeroData>();

	public HeroUpLvMsg mHeroUpLvMsg = new HeroUpLvMsg();

	public HeroUpStarMsg mHeroUpStarMsg = new HeroUpStarMsg();

	public SkillChangeMsg mSkillChangeMsg = new SkillChangeMsg();
}
