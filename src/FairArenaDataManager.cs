/*
 * Holds the client-side state of the fair arena mode: the player's and the enemy's troop seats,
 * daily lives and score rank, the rank and hall lists, and the last battle result. Incoming
 * packets are parsed by the Init and Change methods, each reading a fixed sequence of 32-bit
 * integers and strings from a BinaryReader, so field order must match the sender exactly. The
 * query methods combine this state with the downloaded config tables on UserDataManager. They work
 * out which skills can still be offered, the price of the next life, and whether today's rank
 * reward can be claimed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/**************
* 游戏公平竞技数据管理器
* **************/
public class FairArenaDataManager
{
    public FairArenaOpenStatus fairArenaOpenStatus;
    public FairArenaProTypeEnum mFairArenaProTypeEnum;
    public FairArenaViewStatusEnum mFairArenaViewStatusEnum;
    public DailTypeNeedShow mDailTypeNeedShow = new DailTypeNeedShow();
    public SundayTypeNeedShow mSundayTypeNeedShow = new SundayTypeNeedShow();


    /// <summary>
    /// Kept sorted ascending by tId by ChangeFairArenaTroopSeat; GetFairArenaSkillOfferList reads
    /// only this own-side list.
    /// </summary>
    public List<FairArenaTroopSeat> mFairArenaTroopSeatList = new List<FairArenaTroopSeat>(); //自己  Troop部队
    public List<FairArenaTroopSeat> mEnemyFairArenaTroopSeatList = new List<FairArenaTroopSeat>();  //敌人

    public bool tIsTruct;
    public int tEnemyUserId;
    public string tEnemyNIckName;
    public int tStartBattleCountDown;
    public int tLife;
    /// <summary>
    /// Lives bought so far; GetBuyLifeCostGold prices purchase number tBuyLifeNum + 1.
    /// </summary>
    public int tBuyLifeNum;
    public int tTodaySelfScore;
    /// <summary>
    /// Set by InitFairArenaTodayRankd and compared against each reward row's rank range in
    /// IsCanGetReward.
    /// </summary>
    public int tTodaySelfScoreRank;
    /// <summary>
    /// The value 1 means today's rank reward was already taken, and IsCanGetReward then rejects
    /// every row.
    /// </summary>
    public int tIsGetTodayRankReward;
    /// <summary>
    /// Reward table id that the parameterless IsCanGetReward uses to select reward rows.
    /// </summary>
    public int tTodayFairArenaRewardId;

    public int tMaxHallPage;
    public int tCurHallPage;

    public FairArenaProData mFairArenaProData = new FairArenaProData();
    public FairArenaBattleOverMsg mFairArenaBattleOverMsg = new FairArenaBattleOverMsg();
    public List<FairArenaTodaySort> mFairArenaTodaySortList = new List<FairArenaTodaySort>();
    public List<FairArenaHall> mFairArenaHallList = new List<FairArenaHall>();

    //获得公平竞技赠送技能
    public List<FairArenaSkillOffer> GetFairArenaSkillOfferList(int tId)
    {
        List<FairArenaSkillOffer> mList = new List<FairArenaSkillOffer>();
        // The seat is looked up by tId in the player's own list only. An unknown id, or a seat
        // whose hero id is not positive, yields an empty list with a log.
        FairArenaTroopSeat fairArenaTroopSeat = mFairArenaTroopSeatList.Find(o => o.tId == tId);
        if (fairArenaTroopSeat == null)
        {
            Debug.LogError("GetFairArenaSkillOfferList not found FairArenaSkillOffer tId = " + tId);
            return mList;
        }
        //查看英雄自带技能皮肤是否生成
        int heroNameProId = fairArenaTroopSeat.mHeroNamePro.tId;//heroNamePro 当前英雄
        if (heroNameProId <= 0)
        {
            Debug.LogError("GetFairArenaSkillOfferList heroNameProId can not be zero");
            return mList;
        }
        // The current hero's record supplies mFairArenaExcludeDic, which removes heroes from the
        // offer below.
        HeroNamePro heroNamePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroNameProList[heroNameProId];

        //查看玩家携带招式数量
        Dictionary<int, int> mSkillCarryMap = new Dictionary<int, int>();
        // Counts how often each skill id is carried across all of the player's seats, not just the
        // one asked for. Example: two seats both carrying skill 301 give a count of 2.
        foreach (FairArenaTroopSeat item in mFairArenaTroopSeatList)
        {
            foreach (FairSkill item2 in item.mFairSkillList)
            {
                SkillPro skillPro = item2.mSkillPro;
                if (mSkillCarryMap.ContainsKey(skillPro.tId))
                {
                    mSkillCarryMap[skillPro.tId] += 1;
                }
                else
                {
                    mSkillCarryMap[skillPro.tId] = 1;
                }
            }
        }

        List<int> mHeroNameIdList = new List<int>();
        //查看所有图鉴
        IllustrationsDataManager mIllustrationsDataManager = Singleton<UserDataManager>.Instance.mIllustrationsDataManager;
        foreach (IllustrationsData item in mIllustrationsDataManager.mIllustrationsDataDic.Values)
		{
			// Illustration entries whose tIsOpen is 0 offer nothing.
			if (item.tIsOpen == 0)
                continue;
            FairArenaSkillOffer skillOffer = new FairArenaSkillOffer();
            skillOffer.mHeroNamePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroNameProList[item.tHeroNameProId];
            // The same tHeroNameProId indexes both the hero name table and heroProList.
            skillOffer.mHeroPro = Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList[item.tHeroNameProId];
            skillOffer.mSkillPro = skillOffer.mHeroPro.mSkillPro;
            skillOffer.mNum = skillOffer.mHeroNamePro.tFairArenaSkillNum;
            // Heroes listed in the current hero's exclude table are dropped from the offer.
            if (heroNamePro.mFairArenaExcludeDic.ContainsKey(item.tHeroNameProId))
                continue;
            if (mSkillCarryMap.ContainsKey(skillOffer.mSkillPro.tId))
            {
                // The remaining allowance is the config count minus the copies already carried.
                // With tFairArenaSkillNum 3 and the skill carried twice, mNum is 1. The value is
                // not clamped, so it can be zero or below, and such offers are still added.
                skillOffer.mNum -= mSkillCarryMap[skillOffer.mSkillPro.tId];
            }
			mList.Add(skillOffer);
		}
        return mList;
    }


    //购买购买生命花费钻石
    public int GetBuyLifeCostGold()
    {
        // Prices the next purchase: with tBuyLifeNum 2 the lookup asks for tier 3. A tier missing
        // from the table gives a cost of 0.
        NumPricePro mNumPricePro = Singleton<UserDataManager>.Instance.downLoadDataManager.GetNumPricePro(NumPriceProTypeEnum.NumPriceProTypeEnumFairArenaNum, tBuyLifeNum + 1);
        if (mNumPricePro == null)
        {
            return 0;
        }
        return mNumPricePro.tCostGold;
    }

    //判定是否可以领取当日奖励
    public bool IsCanGetReward(FairArenaRankRewardPro mRewards)
    {
        // Checks run in a fixed order: already claimed, then rank range, then the TodayNotOpen
        // status, then the time window.
        int tSelfRank = tTodaySelfScoreRank;
        //今日还未结束，无法领取奖励
        int tNowTime = TimeManager.GetEpochSyn();
        int tFairArenaProBeginTime = mFairArenaProData.tStartTime;
        int tFairArenaProEndTime = mFairArenaProData.tEndTime;
        int mTodayIsReceiveReward = tIsGetTodayRankReward;
        FairArenaOpenStatus mFairArenaOpenStatus = fairArenaOpenStatus;

        //今天已领取
        if (mTodayIsReceiveReward == 1)
        {
            return false;
        }
        //排名不够
        if (mRewards.tRankMin > tSelfRank || tSelfRank >= mRewards.tRankMax)
        {
            // The rank must lie in [tRankMin, tRankMax). With tRankMin 1 and tRankMax 11, rank 10
            // passes and rank 11 fails.
            return false;
        }
        //如果是周日，无论什么时间都可以领取
        if (mFairArenaOpenStatus == FairArenaOpenStatus.FairArenaOpenStatusTodayNotOpen)
        {
            // In the TodayNotOpen status the time window is not checked at all.
            return true;
        }
        //今天结算时间还未到 无法领取
        if ((tNowTime > tFairArenaProBeginTime) && (tNowTime < tFairArenaProEndTime))
        {
            // While the current time is strictly between tStartTime and tEndTime the day is still
            // running. A time equal to either bound counts as outside, so the claim is allowed.
            return false;
        }
        return true;
    }
    public bool IsCanGetReward()
    {
        bool canGetReward = false;

        // Reads the reward id through the fair arena manager held by the UserDataManager
        // singleton, not through this instance's own field.
        int id = Singleton<UserDataManager>.Instance.mFairArenaDataManager.tTodayFairArenaRewardId;

        List<FairArenaRankRewardPro> mRewards =
            Singleton<UserDataManager>.Instance.downLoadDataManager.mFairArenaRankRewardPro.FindAll(o => o.tId == id);

        foreach (var item in mRewards)
        {
            // Each matching row overwrites the result, so the value returned is that of the last
            // row FindAll produced. No rows gives false.
            canGetReward = IsCanGetReward(item);
        }
        return canGetReward;
    }


    #region 公平竞技胜利奖励相关
    //创建奖励展示物品数据
    public RewardGoodPro CreateShowRewardGoods(ShowRewardGoodsEnum tId, int num)
    {
        if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mShowRewardGoodsProDic.ContainsKey(tId))
        {
            Debug.LogError("CreateShowRewardGoods ShowRewardGoodsEnum tId = " + tId);
            // Returns null when the display goods table has no entry for tId.
            return null;
        }
        return new RewardGoodPro { mRewardNum = num, mCard = Singleton<UserDataManager>.Instance.downLoadDataManager.mShowRewardGoodsProDic[tId], };
    }
    #endregion

    #region 公平竞技特殊数据处理
    /// <summary>
    /// Reads seven int32 values: the pro type, the daily entry level, then five Sunday fields
    /// starting with the player's own rank.
    /// </summary>
    public void InitFairArenaEnterData(BinaryReader br)   //进入公平竞技场时参数
	{
        //开服时间的天数
        mFairArenaProTypeEnum = (FairArenaProTypeEnum)br.ReadInt32();
        //每日对战类型
        mDailTypeNeedShow.tEnterLv = br.ReadInt32();

        //周日对战类型
        mSundayTypeNeedShow.tSelfRank = br.ReadInt32();
        mSundayTypeNeedShow.tEnterRank = br.ReadInt32();
        mSundayTypeNeedShow.tRandomRankMin = br.ReadInt32();
        mSundayTypeNeedShow.tRandomRankMax = br.ReadInt32();
        mSundayTypeNeedShow.tRandomAddUser = br.ReadInt32();
        Debug.LogError(mFairArenaProTypeEnum + " " + mDailTypeNeedShow.tEnterLv + " " + 
            mSundayTypeNeedShow.tSelfRank + " " + mSundayTypeNeedShow.tEnterRank + " " + mSundayTypeNeedShow.tRandomRankMin + " " +
            mSundayTypeNeedShow.tRandomRankMax + " " + mSundayTypeNeedShow.tRandomAddUser);
	}

    /// <summary>
    /// Clears the chosen side's list first, so ChangeFairArenaTroopSeat then rebuilds it from this
    /// packet alone.
    /// </summary>
    public void InitFairArenaTroopSeat(BinaryReader br, bool isSelf = true)   //自己　部队
	{
		if (isSelf) 
		{
			mFairArenaTroopSeatList.Clear();
		} else {
			mEnemyFairArenaTroopSeatList.Clear();
		}
		ChangeFairArenaTroopSeat (br, isSelf);
	}

	/// <summary>
	/// Orders ascending by tId; equal ids compare as 0.
	/// </summary>
	private int SortFairArenaTroopSeat(FairArenaTroopSeat p1, FairArenaTroopSeat p2){
		if(p1.tId < p2.tId){
			return -1;
		}
		if(p1.tId > p2.tId){
			return 1;
		}
		return 0;
	}

    /// <summary>
    /// Merges seat records into the player's list or, when isSelf is false, the enemy's list. Each
    /// record is the seat id, seat index, hero name id and skill count, followed by a skill item
    /// index and skill id per skill. Seats already present are updated in place, and seats not
    /// named in the packet are left unchanged.
    /// </summary>
    public void ChangeFairArenaTroopSeat(BinaryReader br, bool isSelf = true)
	{
		//判断两个列表指向
		List<FairArenaTroopSeat> curFairArenaTroopSeatList = mFairArenaTroopSeatList;
		if(!isSelf){
			curFairArenaTroopSeatList = mEnemyFairArenaTroopSeatList;
		}

        bool isNewAdd = false;
        int num = br.ReadInt32();
        for (int i = 0; i < num; i++)
        {
            int fairArenaTroopSeatId = br.ReadInt32();
            FairArenaTroopSeat fairArenaTroopSeat = curFairArenaTroopSeatList.Find(o => o.tId == fairArenaTroopSeatId);
            if (fairArenaTroopSeat == null)
            {
                isNewAdd = true;
                fairArenaTroopSeat = new FairArenaTroopSeat();
                fairArenaTroopSeat.tId = fairArenaTroopSeatId;
                curFairArenaTroopSeatList.Add(fairArenaTroopSeat);
            }
            fairArenaTroopSeat.tSeatId = br.ReadInt32();
            int heroNameProId = br.ReadInt32();
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroNameProList.ContainsKey(heroNameProId))
            {
                fairArenaTroopSeat.mHeroNamePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroNameProList[heroNameProId];
            }
            else
            {
                // An unknown hero id keeps the seat's previous hero, which is null for a new seat.
                // That value is still passed to each FairSkill below.
                Debug.LogError("ChangeFairArenaTroopSeat heroNamePro not found, heroNameProId = " + heroNameProId +
                               " troopId = " + fairArenaTroopSeatId);
            }

            int skillNum = br.ReadInt32();
            // The skill list is replaced, not merged, on every update.
            fairArenaTroopSeat.mFairSkillList = new List<FairSkill>();
            for (int j = 0; j < skillNum; j++)
            {
                int skillProItemIndex = br.ReadInt32();
                int skillProId = br.ReadInt32();

                // j + 1 gives each skill a 1-based position in packet order.
                FairSkill skill = new FairSkill(fairArenaTroopSeat.mHeroNamePro, skillProId, j + 1, skillProItemIndex);
                fairArenaTroopSeat.mFairSkillList.Add(skill);
            }
        }

		if (isNewAdd)
		{
			// The list is resorted only when a seat was appended, because in-place updates never
			// change a seat's tId and so keep the order.
			curFairArenaTroopSeatList.Sort (SortFairArenaTroopSeat);
		}

        Debug.LogError(curFairArenaTroopSeatList.Count);
        // The logging reads the hero and the first two skills of every seat, printing a placeholder
        // when a seat has a null hero or fewer than two skills.
        foreach (var item in curFairArenaTroopSeatList)
        {
            Debug.LogError(item.tId + " " + item.tSeatId + " " + (item.mHeroNamePro != null ? item.mHeroNamePro.tId.ToString() : "-")
                + " " + (item.mFairSkillList.Count > 0 ? item.mFairSkillList[0].mSkillPro.tId.ToString() : "-")
                + " " + (item.mFairSkillList.Count > 1 ? item.mFairSkillList[1].mSkillPro.tId.ToString() : "-"));
        }
	}



  
    public void InitFairArenaUserData(BinaryReader br)   //当日对战数据
    {
        // Only the value 1 sets true; any other value sets false.
        tIsTruct = br.ReadInt32() == 1 ? true : false;
        tLife = br.ReadInt32();
        tBuyLifeNum = br.ReadInt32();
        tIsGetTodayRankReward = br.ReadInt32();
        Debug.LogError("tIsTruct = " + tIsTruct + " tLife = " + tLife + " tBuyLifeNum = " + tBuyLifeNum +
            " tIsGetTodayRankReward = " + tIsGetTodayRankReward);
    }

    public void InitEnemyFairArenaUserData(BinaryReader br) 
    {
        tEnemyUserId = br.ReadInt32();
        tEnemyNIckName = Singleton<PacketManager>.Instance.GetString(br);
        Debug.LogError("InitEnemyFairArenaUserData enemyUserId = " + tEnemyUserId + " tEnemyNIckName = " + tEnemyNIckName);
    }

    public void InitProData(BinaryReader br)   //当日对战数据
    {
        // Seven int32 fields in order. tStartTime and tEndTime bound the time window that
        // IsCanGetReward checks.
        mFairArenaProData.tStartTime = br.ReadInt32();
        mFairArenaProData.tEndTime = br.ReadInt32();
        mFairArenaProData.tHeroColor = (HeroColorTypeEnum)br.ReadInt32();
        mFairArenaProData.tStarLv = br.ReadInt32();
        mFairArenaProData.tHeroLv = br.ReadInt32();
        mFairArenaProData.tMatchNeedHero = br.ReadInt32();
        mFairArenaProData.tTrustNeedHero = br.ReadInt32();
    }

    public void InitFairArenaBattleOverMsg(BinaryReader br)  //当日对战结束时响应
    {
        mFairArenaBattleOverMsg.mIsWin = br.ReadInt32() == 1 ? true : false;
        int num = br.ReadInt32();
        // The second value is the score gained. It is shown as a single reward entry of the
        // FairArenaScore display type, and the list is cleared first so it holds only this
        // battle's entry.
        mFairArenaBattleOverMsg.mBattleRewardDataList.Clear();
        mFairArenaBattleOverMsg.mBattleRewardDataList.Add(CreateShowRewardGoods(ShowRewardGoodsEnum.ShowRewardGoodsEnumFairArenaScore,num));
        Debug.LogError("isWin = " + mFairArenaBattleOverMsg.mIsWin);
        foreach (var item in mFairArenaBattleOverMsg.mBattleRewardDataList)
        {
            Debug.LogError("tId = " + item.mCard.GetId() + " name =  " + item.mCard.GetName() + " tableType = " + item.mCard.GetTableType());
        }
    }

    public void InitFairArenaTodayRankd(BinaryReader br)   //今日排行榜
    {
        // Cleared before reading, so each packet replaces the whole ranking and updates the
        // player's own rank and reward id.
        mFairArenaTodaySortList.Clear();
        tTodaySelfScoreRank = br.ReadInt32();
        tTodayFairArenaRewardId = br.ReadInt32();
        int num = br.ReadInt32();
        for (int i = 0; i < num; i++)
        {
            FairArenaTodaySort item = new FairArenaTodaySort();
            item.tRankId = br.ReadInt32();
            item.tUserId = br.ReadInt32();
            item.tScore = br.ReadInt32();
            item.tNickName = Singleton<PacketManager>.Instance.GetString(br);
            item.tLv = br.ReadInt32();
            // Two trailing int32 values per row are read and discarded to keep the stream aligned
            // for the next row.
            br.ReadInt32();
            br.ReadInt32();
            mFairArenaTodaySortList.Add(item);
        }
        Debug.LogError("tTodaySelfScoreRank = " + tTodaySelfScoreRank + " tTodayFairArenaRewardId = " + tTodayFairArenaRewardId);
        foreach (var item in mFairArenaTodaySortList)
        {
            Debug.LogError(item.tRankId + " " + item.tUserId + " " + item.tScore + " " + item.tNickName + " " + item.tLv);
        }
    }

    public void InitHallRank(BinaryReader br) 
    {
        mFairArenaHallList.Clear();
        tMaxHallPage = br.ReadInt32();
        tCurHallPage = br.ReadInt32();
        int num = br.ReadInt32();
        for (int i = 0; i < num; i++)
        {
            FairArenaHall item = new FairArenaHall();
            item.tUserId = br.ReadInt32();
            item.tNickName = Singleton<PacketManager>.Instance.GetString(br);
            item.tRankId = br.ReadInt32();
            item.tScore = br.ReadInt32();
            // The hero record is resolved from its id through GetHeroPro while reading.
            item.mHeroPro = Singleton<UserDataManager>.Instance.downLoadDataManager.GetHeroPro(br.ReadInt32());
            item.tLv = br.ReadInt32();
            // As in the today ranking, two trailing int32 values per entry are skipped.
            br.ReadInt32();
            br.ReadInt32();
            mFairArenaHallList.Add(item);
        }
        Debug.LogError("tMaxHallPage = " + tMaxHallPage + " tCurHallPage = " + tCurHallPage);
    }
    #endregion
}
