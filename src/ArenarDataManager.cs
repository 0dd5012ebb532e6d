/*
 * Parses the server's arena list from a binary stream into ranked and non-ranked entries, each
 * with its heroes resolved against the downloaded hero config. It also records the player's own
 * entry and rank for countdown display. InitArenaShowData has to run before GetRewardCoundDown,
 * because that method reads selfArenaShowData, which the parser assigns. Separately, it wraps
 * every exchange config for display and resolves the gem id carried by an exchange message into
 * mArenaExchangeMsg.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ArenaDataManager {

    public List<ArenaShowData> mArenaShowData = new List<ArenaShowData>();

    public ArenaExchangeMsg mArenaExchangeMsg = new ArenaExchangeMsg();

    public List<ArenaShowData> mArenaRankShowDataList = new List<ArenaShowData>();

    public ArenaShowData selfArenaShowData;    //自己的名次部分的arnaData

    /// <summary>
    /// Target time handed to TimeManager.GetFitureSyn by GetAtkCdCoundDown; only read in this
    /// class.
    /// </summary>
    public int mArenaAtkNumCd;

    /// <summary>
    /// Ranking of the non-ranked entry whose user id equals the logged-in user's; it keeps its
    /// previous value when no such entry arrives.
    /// </summary>
    public int mSelfArenaRankId;

    public void InitArenaShowData(BinaryReader br) {

        // The reads below must follow the server's field order exactly; one missing or extra read
        // shifts every later value and every later entry.
        int rankNum = br.ReadInt32();
        // Both lists are cleared so that a re-sent list replaces the old one, while
        // selfArenaShowData and mSelfArenaRankId are not reset.
        mArenaRankShowDataList.Clear();
        mArenaShowData.Clear();
        Dictionary<int, HeroPro> heroProList = Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList;

        for (int i = 0; i < rankNum; i++) {
            ArenaShowData arenaShowData = new ArenaShowData();
            arenaShowData.tUserId = br.ReadInt32();
            arenaShowData.mIsRank = br.ReadInt32();
            arenaShowData.tNickName = Singleton<PacketManager>.Instance.GetString(br);
            arenaShowData.tRoleType = br.ReadInt32();
            arenaShowData.tLv = br.ReadInt32();
            arenaShowData.tScore = br.ReadInt32();
            arenaShowData.tBattleEffect = br.ReadInt32();
            arenaShowData.tBanneretProId = br.ReadInt32();

            arenaShowData.mRanking = br.ReadInt32();
            arenaShowData.mRewardSliver = br.ReadInt32();
            arenaShowData.mRewardPrestige = br.ReadInt32();
            arenaShowData.mRewardExploit = br.ReadInt32();
            arenaShowData.mRewardCd = br.ReadInt32();

            // A non-ranked entry with a nonzero reward cooldown is taken as the player's own; if
            // several qualify, the last one read wins.
            if (arenaShowData.mRewardCd != 0 && arenaShowData.mIsRank == 0) {
                selfArenaShowData = arenaShowData; 
            }

            int heroNum = br.ReadInt32();

            for (int j = 0; j < heroNum; j++) {
                ArenaHero arenaHero = new ArenaHero();

                // All four hero ints are read before the lookup, so a hero id missing from the
                // config still consumes its fields; that hero is only left out of the lineup.
                int seatId = br.ReadInt32();
                int tHeroProId = br.ReadInt32();
                arenaHero.mHeroLv = br.ReadInt32();
                arenaHero.mStarLv = br.ReadInt32();

                arenaHero.mSeatId = seatId;
                if (heroProList.ContainsKey(tHeroProId)) {
                    arenaHero.mHeroPro = heroProList[tHeroProId];
                    arenaShowData.mArenaHeroList.Add(arenaHero);
                }
                else {
                    Debuger.LogError("arenaData heroPro not found, heroProId = " + tHeroProId);
                }
            }

            List<ArenaShowData> arenaShowDataList;
            // mIsRank 1 goes to the rank list, and any other value, including 0, goes to
            // mArenaShowData.
            if (arenaShowData.mIsRank == 1) {
                arenaShowDataList = mArenaRankShowDataList;
            }
            else {
                arenaShowDataList = mArenaShowData;
                if (arenaShowData.tUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
                {
                    mSelfArenaRankId = arenaShowData.mRanking;
                }
            }
            arenaShowDataList.Add(arenaShowData);
        }

        // Both lists end ascending by mRanking, e.g. rankings 3, 1, 2 become 1, 2, 3; List.Sort is
        // unstable, so equal rankings may change places.
        mArenaRankShowDataList.Sort(SortById);
        mArenaShowData.Sort(SortById);
    }

    int SortById(ArenaShowData a1, ArenaShowData a2) {
        return a1.mRanking.CompareTo(a2.mRanking);
    }

    /// <summary>
    /// A new list is built on each call, one wrapper per exchange config, in the dictionary's
    /// enumeration order.
    /// </summary>
    public List<ArenaExchangeShowData> GetArenaExchangeShowDataList() {
        List<ArenaExchangeShowData> resultList = new List<ArenaExchangeShowData>();

        Dictionary<int, ArenaExchangePro> arenaExchangeProList =  Singleton<UserDataManager>.Instance.downLoadDataManager.mArenaExchangeProList;

        foreach (ArenaExchangePro arenaExchangePro in arenaExchangeProList.Values) {
            ArenaExchangeShowData arenaExchangeShowData = new ArenaExchangeShowData();
            arenaExchangeShowData.mArenaExchangePro = arenaExchangePro;
            resultList.Add(arenaExchangeShowData);
        }

        return resultList;
    }

    /// <summary>
    /// An unknown gem id logs an error and sets mGemPro to null, so readers of mArenaExchangeMsg
    /// must allow for null.
    /// </summary>
    public void SetArenaExchangeMsg(BinaryReader br) {
        int gemProId = br.ReadInt32();
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList.ContainsKey(gemProId)) {
            this.mArenaExchangeMsg.mGemPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList[gemProId];
        }
        else {
            Debuger.LogError("SetArenaExchangeMsg gemPro not found, gemProId = " + gemProId);
            this.mArenaExchangeMsg.mGemPro = null;
        }
    }
    

    /// <summary>
    /// Relies on selfArenaShowData having been assigned by InitArenaShowData; before that it is
    /// null.
    /// </summary>
    public int GetRewardCoundDown() {
        return TimeManager.GetFitureSyn(selfArenaShowData.mRewardCd);
    }

    public int GetAtkCdCoundDown() {
        return TimeManager.GetFitureSyn(mArenaAtkNumCd);
    }
}

/// <summary>
/// One hero in an arena entry's lineup; mHeroPro is always a config found in heroProList when added
/// by the parser.
/// </summary>
public class ArenaHero {
    public HeroPro mHeroPro;
    public int mHeroLv;
    public int mStarLv;
    public int mSeatId;
}

/// <summary>
/// One row of the arena list as filled by InitArenaShowData; mChipPlunserRateEnum and
/// mRewardGoodList are not set by that parser and keep their initial values.
/// </summary>
public class ArenaShowData {
    public int tUserId;
    public string tNickName;
    public int tRoleType;
    public int tLv;
    public int tScore;
    public int tBattleEffect;
    public int tBanneretProId;

    public int mRanking;
    public int mRewardSliver;
    public int mRewardPrestige;
    public int mRewardExploit;

    public int mIsRank;      //排名部分arenaShowData

    public List<ArenaHero> mArenaHeroList = new List<ArenaHero>();

    public ChipPlunserRateEnum mChipPlunserRateEnum = ChipPlunserRateEnum.ChipPlunserRateEnumLow;

    public List<RewardGoodPro> mRewardGoodList = new List<RewardGoodPro>();

    public int mRewardCd;             //用于加载时，标识自身的cd时间
}

/// <summary>
/// Holds the gem resolved by SetArenaExchangeMsg, or null when its id had no config.
/// </summary>
public class ArenaExchangeMsg {
    public GemPro mGemPro;
}
