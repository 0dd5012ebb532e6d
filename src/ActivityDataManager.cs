/*
 * Holds the client's activity state and turns it into display data. Packet handlers pass
 * BinaryReader streams into the Init and Change methods. Each Init clears its collection and then
 * calls the matching Change method. The Change method upserts records read as a count followed by
 * that many fixed-layout entries, so the field reads must follow the stream order exactly.
 * GetActivityShowData then joins these stores with the downloaded config tables into show objects
 * for the advance, devil and treasure activity types, which screens query. The treasure and
 * advance data types read back into this same manager through the UserDataManager singleton, so
 * they depend on it having been filled first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Holds the reward items for one treasure, keyed in the manager by tTreasureProId.
/// TreasureRewardChangeOne merges into mRewardGoodProList by table type and id.
/// </summary>
public class ActivityTreasureRewardData
{
    public int tTreasureProId;
    public List<RewardGoodPro> mRewardGoodProList = new List<RewardGoodPro>();
}

/// <summary>
/// Holds opponent details unpacked from a treasure event's generic values by
/// ActivityTresaureData.GetEnemyUserInfo.
/// </summary>
public class TreasureEventEnemyUserInfo
{
    public int mEnemyUserId;
    public int mEnemyLv;
    public HeroPro mEnemyHeroPro;
    public string mEnemyNickName;
}

/// <summary>
/// Holds per-treasure progress as the server sends it. TreasureChange fills every field in one
/// fixed order, and the getters resolve the ids against the downloaded config tables.
/// </summary>
public class ActivityTresaureData
{
    public int tTreasureProId;//唯一id
    public int tTreasureSliverProId;//挖矿等级

    public int tSearchNum;//探索次数
    public int tDesdNum;//死亡次数
    public int tIsGetReward;//是否已领取该档的奖励
    public int tSliver;//当前拥有金矿

    public int tIsOpen;//挖矿是否开启

    /// <summary>
    /// The three integer values and two strings are generic event parameters whose meaning depends
    /// on the event. GetElitePro and GetEnemyUserInfo show two readings of them.
    /// </summary>
    public int tEventId;//触发事件的ID
    public int tEventValue1;//触发的参数1
    public int tEventValue2;//触发的参数2
    public int tEventValue3;//触发的参数3
    public string tValueStr1;
    public string tValueStr2;

    /// <summary>
    /// Returns the stored reward list for this treasure. When there is none, it returns a new empty
    /// object that is not added to the manager, so callers can iterate without a null check.
    /// </summary>
    public ActivityTreasureRewardData GetActivityTreasureReward()
    {
        if (Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityTreasureRewardList.ContainsKey(tTreasureProId))
        {
            return Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityTreasureRewardList[tTreasureProId];
        }
        return new ActivityTreasureRewardData();
    }

    public ActivityTreasureSliverPro GetActivityTreasureSliverPro()
    {
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityTreasureSliverProList.ContainsKey(tTreasureSliverProId))
        {
            return Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityTreasureSliverProList[tTreasureSliverProId];
        }
        Debuger.LogError("ActivityTreasureSliverPro not found, ActivityTreasureSliverProId = " + tTreasureSliverProId);
        return null;
    }

    /// <summary>
    /// Remaining lives are the config's death limit minus the deaths so far: with tOverDeadNum 3
    /// and tDesdNum 1 it returns 2. A missing config gives 0, which IsOver treats as finished.
    /// </summary>
    public int GetNowLife()
    {
        ActivityTreasureSliverPro p = GetActivityTreasureSliverPro();
        if (p == null)
        {
            return 0;
        }
        else
        {
            return p.tOverDeadNum - tDesdNum;
        }
    }

    /// <summary>
    /// A run ends when no lives remain or when the search count reaches the config's limit. For
    /// example, a limit of 10 with tSearchNum 10 returns true.
    /// </summary>
    public bool IsOver()
    {
        if (GetNowLife() <= 0)
        {
            return true;
        }

        ActivityTreasureSliverPro p = GetActivityTreasureSliverPro();
        if (p != null && tSearchNum >= p.tOverSearchNum)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Event id 0 means there is no pending event and returns null without logging.
    /// </summary>
    public ActivityTreasureEventPro GetActivityTreasureEventPro()
    {
        if (tEventId == 0)
        {
            return null;
        }
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityTreasureEventProList.ContainsKey(tEventId))
        {
            return Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityTreasureEventProList[tEventId];
        }
        Debuger.LogError("GetActivityTreasureEventPro pro obj not found, ActivityTreasureEventProId = " + tEventId);
        return null;
    }

    /// <summary>
    /// Reads tEventValue1 as an elite config id.
    /// </summary>
    public ElitePro GetElitePro()
    {
        ActivityTreasureEventPro p = GetActivityTreasureEventPro();
        if (p == null)
        {
            Debuger.LogError("Treasure GetElitePro, event obj not found");
            return null;
        }
        if (p.tType != TreasureEventEnum.TREASURE_EVENT_SEE_MONSTER)
        {
            Debuger.LogError("Treasure GetElitePro, eventType err, eventType = " + p.tType + " eventId = " + p.tId);
        }

        // The event type check above only logs; this elite lookup runs either way.
        if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mAllEliteProList.ContainsKey(tEventValue1))
        {
            Debuger.LogError("Treasure GetElitePro, elitePro not found, eliteProId = " + tEventValue1);
            return null;
        }

        return Singleton<UserDataManager>.Instance.downLoadDataManager.mAllEliteProList[tEventValue1];
    }

    /// <summary>
    /// Maps the event values by position: value 1 is the enemy user id, value 2 the level, value 3
    /// a hero config id, and string 1 the nickname.
    /// </summary>
    public TreasureEventEnemyUserInfo GetEnemyUserInfo()
    {
        TreasureEventEnemyUserInfo p = new TreasureEventEnemyUserInfo();
        p.mEnemyUserId = tEventValue1;
        p.mEnemyLv = tEventValue2;
        p.mEnemyHeroPro = Singleton<UserDataManager>.Instance.downLoadDataManager.GetHeroPro(tEventValue3);
        p.mEnemyNickName = tValueStr1;
        return p;
    }
}

public class TreasureEventAddSliverMsg
{
    public int mAddSliverNum;
}

public class TreasureEventAddSliverRateMsg
{
    public int mAddSliverRate;
    public int mAddSliverNum;
}

public class TreasureEventRandomRewardMsg
{
    public RewardGoodPro mRewardGoodPro;
}

/// <summary>
/// Holds the latest treasure event result. It is shared through the manager and overwritten in
/// place by InitTreasureEventMsg.
/// </summary>
public class TreasureEventMsg
{
    public int mIsUseSelf;
    public ActivityTreasureEventPro mEventPro;
    public TreasureEventAddSliverMsg mTreasureEventAddSliverMsg;
    public TreasureEventAddSliverRateMsg mTreasureEventAddSliverRateMsg;
    public TreasureEventRandomRewardMsg mTreasureEventRandomRewardMsg;

    /// <summary>
    /// The sub-messages are created up front, so readers can reach their fields whatever event type
    /// was parsed last.
    /// </summary>
    public TreasureEventMsg()
    {
        mTreasureEventAddSliverMsg = new TreasureEventAddSliverMsg();
        mTreasureEventAddSliverRateMsg = new TreasureEventAddSliverRateMsg();
        mTreasureEventRandomRewardMsg = new TreasureEventRandomRewardMsg();
    }
}

/// <summary>
/// Treasure entry for the activity list. CreateTreasureShowData fills it with the progress record,
/// the config and the sliver levels that belong to this treasure.
/// </summary>
public class ActivityTreasureShowData : ActivityShowData
{
    public ActivityTresaureData mActivityTresaureData;
    public ActivityTreasurePro mActivityTreasurePro;
    public Dictionary<int, ActivityTreasureSliverPro> mActivityTreasureSliverProList = new Dictionary<int, ActivityTreasureSliverPro>();

    /// <summary>
    /// Runs the shared checks first, then blocks re-entry once this treasure's reward has been
    /// claimed (tIsGetReward is 1).
    /// </summary>
    public override Errcode IsCanEnter()
    {
        Errcode result = base.IsCanEnter();
        if (result != Errcode.PROC_CLIENT_SUCCESS)
        {
            return result;
        }

        if (mActivityTresaureData != null && mActivityTresaureData.tIsGetReward == 1)
        {
            return Errcode.ERR_TREASURE_HAS_GET_REWARD;
        }

        return result;
    }

    /// <summary>
    /// Needs a non-zero sliver level id and a set open flag. It assumes mActivityTresaureData is
    /// set, which CreateTreasureShowData ensures.
    /// </summary>
    public bool IsSelectSliver()
    {
        if (mActivityTresaureData.tTreasureSliverProId == 0)
        {
            return false;
        }
        if (mActivityTresaureData.tIsOpen == 0)
        {
            return false;
        }
        return true;
    }
}

/// <summary>
/// A single instance is reached as Singleton&lt;UserDataManager&gt;.Instance.mActivityDataManager,
/// including from the data types above.
/// </summary>
public class ActivityDataManager
{
    public Dictionary<int, ActivityTreasureRewardData> mActivityTreasureRewardList;
    public Dictionary<int, ActivityTresaureData> mActivityTresaureList;
    public TreasureEventMsg mTreasureEventMsg;

    // select
    public int mEnterActivityId;
    public int mEnterAdvanceId;
    public int mEnterAdvanceEliteId;
    public int mEnterTreasureProId;

    // data
    public Dictionary<int, ActivityData> mActivityDataList;
    public List<ActivityAdvanceData> mActivityAdvanceDataList;
    public Dictionary<int, ActivityDevilData> mActivityDevilDataList;
    
    // devil data view
    public ElitePro mActivityElitePro;

    /// <summary>
    /// Every collection and the event message exist from construction, so the Change methods can be
    /// called before any Init.
    /// </summary>
    public ActivityDataManager()
    {
        mActivityDataList = new Dictionary<int, ActivityData>();
        mActivityAdvanceDataList = new List<ActivityAdvanceData>();
        mActivityDevilDataList = new Dictionary<int, ActivityDevilData>();
        
        mActivityTreasureRewardList = new Dictionary<int, ActivityTreasureRewardData>();
        mActivityTresaureList = new Dictionary<int, ActivityTresaureData>();

        mTreasureEventMsg = new TreasureEventMsg();
    }

    /// <summary>
    /// The stream holds an int flag; when the flag is non-zero, an event id follows, then a payload
    /// chosen by the event's type. Earlier fields are not cleared, so with flag 0 only mIsUseSelf
    /// changes.
    /// </summary>
    public void InitTreasureEventMsg(BinaryReader br)
    {
        mTreasureEventMsg.mIsUseSelf = br.ReadInt32();
        if (mTreasureEventMsg.mIsUseSelf == 0)
        {
            return;
        }

        // An unknown event id logs and stops, leaving mEventPro and the earlier payload unchanged.
        int eventId = br.ReadInt32();
        if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityTreasureEventProList.ContainsKey(eventId))
        {
            Debuger.LogError("TreasureEventMsg eventPro not found, eventId = " + eventId);
            return;
        }

        mTreasureEventMsg.mEventPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityTreasureEventProList[eventId];
        
        switch (mTreasureEventMsg.mEventPro.tType)
        {
            // Flat silver-count events carry one int.
            case TreasureEventEnum.TREASURE_EVENT_SLIVER_ADD_NUM:
            case TreasureEventEnum.TREASURE_EVENT_SLIVER_MIN_NUM:
            case TreasureEventEnum.TREASURE_EVENT_SLIVER_DOUBLE_RATE:
                {
                    mTreasureEventMsg.mTreasureEventAddSliverMsg.mAddSliverNum = br.ReadInt32();
                    break;
                }
            // Rate events carry a count followed by a rate, read in that order.
            case TreasureEventEnum.TREASURE_EVENT_SLIVER_ADD_RATE:
            case TreasureEventEnum.TREASURE_EVENT_SLIVER_MIN_RATE:
                {
                    mTreasureEventMsg.mTreasureEventAddSliverRateMsg.mAddSliverNum = br.ReadInt32();
                    mTreasureEventMsg.mTreasureEventAddSliverRateMsg.mAddSliverRate = br.ReadInt32();
                    break;
                }
            // The random reward payload is a table type, an id and a count, turned into one reward
            // object.
            case TreasureEventEnum.TREASURE_EVENT_RANKER_REWARD:
                {
                    TableType tableType = (TableType)br.ReadInt32();
                    int id = br.ReadInt32();
                    int num = br.ReadInt32();
                    mTreasureEventMsg.mTreasureEventRandomRewardMsg.mRewardGoodPro = Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(tableType, id, num);
                    break;
                }
            default:
                {
                    Debuger.LogError("not souport this type ");
                    return;
                }
        }
    }

    /// <summary>
    /// Full refresh: drops treasures missing from the new list, then reuses TreasureChange to read
    /// it.
    /// </summary>
    public void TreasureInit(BinaryReader br)
    {
        mActivityTresaureList.Clear();
        TreasureChange(br);
    }

    /// <summary>
    /// Each record is the treasure id, ten ints and two strings. An existing entry is updated in
    /// place, so show data already holding that object sees the new values.
    /// </summary>
    public void TreasureChange(BinaryReader br)
    {
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            int proId = br.ReadInt32();
            ActivityTresaureData p = null;
            if (!mActivityTresaureList.ContainsKey(proId))
            {
                p = new ActivityTresaureData();
                p.tTreasureProId = proId;
                mActivityTresaureList[p.tTreasureProId] = p;
            }
            else
            {
                p = mActivityTresaureList[proId];
            }

            p.tTreasureSliverProId = br.ReadInt32();
            p.tSearchNum = br.ReadInt32();
            p.tDesdNum = br.ReadInt32();
            p.tIsGetReward = br.ReadInt32();
            p.tSliver = br.ReadInt32();
            p.tIsOpen = br.ReadInt32();

            p.tEventId = br.ReadInt32();
            p.tEventValue1 = br.ReadInt32();
            p.tEventValue2 = br.ReadInt32();
            p.tEventValue3 = br.ReadInt32();
            p.tValueStr1 = PacketManager.Instance.GetString(br);
            p.tValueStr2 = PacketManager.Instance.GetString(br);
        }
    }

    /// <summary>
    /// Follows the same full-refresh pattern as TreasureInit.
    /// </summary>
    public void TreasureRewardInit(BinaryReader br)
    {
        mActivityTreasureRewardList.Clear();
        TreasureRewardChange(br);
    }

    public void TreasureRewardChange(BinaryReader br)
    {
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            int person_treasure_id = br.ReadInt32();
            TreasureRewardChangeOne(person_treasure_id, br);
        }
    }

    /// <summary>
    /// Merges one treasure's rewards. An item matching on table type and id gets its count
    /// replaced, not summed; an unmatched one is created and appended. Items absent from the packet
    /// stay in the list. For example, stored gold 100 plus packet gold 50 leaves gold 50.
    /// </summary>
    public void TreasureRewardChangeOne(int treasureProId, BinaryReader br)
    {
        ActivityTreasureRewardData p = null;
        if (!mActivityTreasureRewardList.ContainsKey(treasureProId))
        {
            p = new ActivityTreasureRewardData();
            p.tTreasureProId = treasureProId;
            mActivityTreasureRewardList[treasureProId] = p;
        }
        else
        {
            p = mActivityTreasureRewardList[treasureProId];
        }

        int cn = br.ReadInt32();
        for (int j = 0; j < cn; j++)
        {
            TableType tableType = (TableType)br.ReadInt32();
            int id = br.ReadInt32();
            int num = br.ReadInt32();

            RewardGoodPro reward = null;
            foreach (RewardGoodPro item in p.mRewardGoodProList)
            {
                if (item.mCard.GetTableType() == tableType && item.mCard.GetId() == id)
                {
                    reward = item;
                    break;
                }
            }
            if (reward == null)
            {
                reward = Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(tableType, id, num);
                p.mRewardGoodProList.Add(reward);
            }

            reward.mRewardNum = num;
        }
    }

    /// <summary>
    /// Clears the activity, advance and elite selection; mEnterTreasureProId is left as it is.
    /// </summary>
    public void ResetEneterSelect()
    {
        mEnterActivityId = 0;
        mEnterAdvanceId = 0;
        mEnterAdvanceEliteId = 0;
    }

    /// <summary>
    /// Refreshes the daily activity time first, then formats the time left until it as hours,
    /// minutes and seconds.
    /// </summary>
    public string GetActivityOverCountDown()
    {
        Singleton<UserDataManager>.Instance.mDailyRefreshManager.ActivityRefresh();
        int p_time = TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mDailyRefreshManager.tActivityTimeRefresh);
        
        return TimeManager.GetTimeString(p_time, "HH:mm:ss");
    }
    
    // init data
    public void InitActivityData(BinaryReader br)
    {
        // Ids missing from the downloaded activity config are logged and skipped, so the
        // dictionary only holds activities that have config.
        mActivityDataList.Clear();

        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            int id = br.ReadInt32();
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityProList.ContainsKey(id))
            {
                ActivityData p = new ActivityData();
                p.mActivityPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityProList[id];

                mActivityDataList[p.mActivityPro.tId] = p;
            }
            else
            {
                Debuger.LogError("ActivityDataManager activityPro not found, id = " + id);
            }
        }
    }

    public void InitActivityAdvanceData(BinaryReader br)
    {
        mActivityAdvanceDataList.Clear();
        ChangeActivityAdvanceData(br);
    }

    /// <summary>
    /// Each record is the advance id, the elite id and the attack count. Entries are matched on the
    /// id pair by a linear scan and updated, or appended when new.
    /// </summary>
    public void ChangeActivityAdvanceData(BinaryReader br)
    {
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            ActivityAdvanceData p = null;
            int tAdvanceId = br.ReadInt32();
            int tAdvanceEliteId = br.ReadInt32();
            int tAtkNum = br.ReadInt32();

            foreach (ActivityAdvanceData item in mActivityAdvanceDataList)
            {
                if (item.tAdvanceId == tAdvanceId && item.tAdvanceEliteId == tAdvanceEliteId)
                {
                    p = item;
                    break;
                }
            }
            if (p == null)
            {
                p = new ActivityAdvanceData();
                mActivityAdvanceDataList.Add(p);
            }

            p.tAdvanceId = tAdvanceId;
            p.tAdvanceEliteId = tAdvanceEliteId;
            p.tAtkNum = tAtkNum;
        }
    }

    public void DevilInit(BinaryReader br)
    {
        mActivityDevilDataList.Clear();
        DevilChange(br);
    }

    /// <summary>
    /// Each record is the devil id, level, attack cooldown, win flag and nine hero HP values,
    /// matching the nine-slot mHeroHp array.
    /// </summary>
    public void DevilChange(BinaryReader br)
    {
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            int tDevilId = br.ReadInt32();
            ActivityDevilData p = null;

            if (!mActivityDevilDataList.ContainsKey(tDevilId))
            {
                p = new ActivityDevilData();
                p.tDevilId = tDevilId;
                mActivityDevilDataList[tDevilId] = p;
            }
            else
            {
                p = mActivityDevilDataList[tDevilId];
            }
            p.tLv = br.ReadInt32();
            p.tAtkCd = br.ReadInt32();
            p.tAtkIsWin = br.ReadInt32();

            for (int j = 0; j < 9; j++)
            {
                p.mHeroHp[j] = br.ReadInt32();
            }
        }
    }

    // get data view
    private int SortActivityShowData(ActivityShowData p1, ActivityShowData p2)
    {
        // Orders by tSortId, highest first: sort 5 comes before sort 3.
        if (p1.mActivityPro.tSortId > p2.mActivityPro.tSortId)
        {
            return -1;
        }
        else if (p1.mActivityPro.tSortId < p2.mActivityPro.tSortId)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Builds the activity screen list. It creates one typed show object per active activity and
    /// sorts them by tSortId. It then adds placeholders with null mActivityData for each configured
    /// activity flagged tIsNeedShow that is not yet in the list. The placeholders are appended
    /// after sorting, so they always follow the active ones.
    /// </summary>
    public List<ActivityShowData> GetActivityShowData()
    {
        Singleton<UserDataManager>.Instance.mDailyRefreshManager.ActivityRefresh();
        List<ActivityShowData> rt = new List<ActivityShowData>();
        foreach (ActivityData ac_data in mActivityDataList.Values)
        {
            ActivityShowData p = null;
            switch (ac_data.mActivityPro.tType)
            {
                case ActivityTypeEnum.ACTIVITY_TYPE_ADVANCE:
                    {
                        p = CreateAdvanceShowData(ac_data);
                        break;
                    }
                case ActivityTypeEnum.ACTIVITY_TYPE_DEVIL:
                    {
                        p = CreateDevilShowData(ac_data);
                        break;
                    }
                case ActivityTypeEnum.ACTIVITY_TYPE_TREASURE:
                    {
                        p = CreateTreasureShowData(ac_data);
                        break;
                    }
                default:
                    {
                        p = new ActivityShowData();
                        p.mActivityData = ac_data;
                        break;
                    }
            }

            // A null result (a treasure without config) is skipped here, but it can still come
            // back as a placeholder below.
            if (p != null)
            {
                // Copies the config onto the show object, because the sort and the duplicate check
                // below read it.
                p.mActivityPro = p.mActivityData.mActivityPro;
                rt.Add(p);
            }
        }

        rt.Sort(SortActivityShowData);
        // 把所有的确保都加入list
        foreach (ActivityPro item in Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityProList.Values)
        {
            if (item.tIsNeedShow == 0)
            {
                continue;
            }
            
            bool isNotAdd = true;
            foreach (ActivityShowData p in rt)
            {
                if (p.mActivityPro.tId == item.tId)
                {
                    isNotAdd = false;
                    break;
                }
            }

            if (isNotAdd)
            {
                ActivityShowData p = new ActivityShowData();
                p.mActivityData = null;
                p.mActivityPro = item;
                rt.Add(p);
            }
        }
        
        return rt;
    }

    /// <summary>
    /// Creates one elite show entry per elite config of this advance, keyed by elite id. tAdvanceId
    /// comes from the activity's tModuleId, which GetRemainCrossNum matches against the server
    /// records.
    /// </summary>
    private ActivityShowData CreateAdvanceShowData(ActivityData activityData)
    {

        ActivityShowData rt = new ActivityAdvanceShowData();
        rt.mActivityData = activityData;
        ActivityAdvanceShowData adShowData = rt as ActivityAdvanceShowData;
        ActivityChildAdvancePro adAcPro = activityData.mActivityPro as ActivityChildAdvancePro;

        foreach (ActivityAdvanceElitePro item in adAcPro.mAdvancePro.mActivityAdvanceEliteProList.Values)
        {
            ActivityAdvanceEliteShowData acAeShowData = new ActivityAdvanceEliteShowData();
            acAeShowData.tAdvanceId = rt.mActivityData.mActivityPro.tModuleId;
            acAeShowData.mActivityAdvanceElitePro = item;
            acAeShowData.tActivityId = activityData.mActivityPro.tId;
            adShowData.mActivityAdvanceEliteShowData[item.tId] = acAeShowData;
        }

        return rt;
    }

    /// <summary>
    /// Resolves the devil record for tModuleId, creating and storing an empty one when the server
    /// sent none, then picks the level config.
    /// </summary>
    private ActivityShowData CreateDevilShowData(ActivityData activityData)
    {
        ActivityShowData rt = new ActivityDevilShowData();
        rt.mActivityData = activityData;
        ActivityDevilShowData datv = rt as ActivityDevilShowData;

        int devil_id = rt.mActivityData.mActivityPro.tModuleId;
        ActivityDevilData deData = null;
        if (!mActivityDevilDataList.ContainsKey(devil_id))
        {
            deData = new ActivityDevilData();
            deData.tDevilId = devil_id;
            mActivityDevilDataList[devil_id] = deData;
        }
        else
        {
            deData = mActivityDevilDataList[devil_id];
        }

        datv.mActivityDevilData = deData;

        datv.mActivityDevilPro = null;
        // With a known level, the config is indexed directly, and the lookup expects that entry to
        // exist.
        if (deData.tLv > 0)
        {
            datv.mActivityDevilPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityDevilProList[devil_id][deData.tLv];
        }
        else
        {
            // 本关没有活动数据，找相当等级的
            int userLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
            // With no level yet, it uses the user's level when that level is configured. Otherwise
            // it uses the entry keyed by the number of configured levels: with 60 levels and user
            // level 75, it reads key 60.
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityDevilProList[devil_id].ContainsKey(userLv))
            {
                datv.mActivityDevilPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityDevilProList[devil_id][userLv];
            }
            else
            {
                int maxLv = Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityDevilProList[devil_id].Count;
                datv.mActivityDevilPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityDevilProList[devil_id][maxLv];
            }
            // Storing the chosen level makes later calls take the direct-index branch.
            deData.tLv = datv.mActivityDevilPro.tLv;
        }

        return rt;
    }

    /// <summary>
    /// Returns null when the treasure config is missing. Otherwise it attaches the sliver levels
    /// whose treasure id matches tModuleId, plus the progress record. When there is no progress
    /// record, it creates an empty one and stores it in mActivityTresaureList, so IsCanEnter and
    /// IsSelectSliver find data.
    /// </summary>
    private ActivityShowData CreateTreasureShowData(ActivityData activityData)
    {
        ActivityShowData rt = new ActivityTreasureShowData();
        rt.mActivityData = activityData;
        rt.mActivityPro = activityData.mActivityPro;

        ActivityTreasureShowData p = rt as ActivityTreasureShowData;

        int treasureProId = activityData.mActivityPro.tModuleId;
        Dictionary<int, ActivityTreasureSliverPro> sliverProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityTreasureSliverProList;
        foreach (ActivityTreasureSliverPro item in sliverProList.Values)
        {
            if (item.mActivityTreasurePro.tId == treasureProId)
            {
                p.mActivityTreasureSliverProList[item.tId] = item;
            }
        }

        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityTreasureProList.ContainsKey(treasureProId))
        {
            p.mActivityTreasurePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityTreasureProList[treasureProId];
        }
        else
        {
            Debuger.LogError("CreateTreasureShowData ActivityTreasurePro not found ActivityTreasurePro id = " + treasureProId);
            return null;
        }

        if (mActivityTresaureList.ContainsKey(treasureProId))
        {
            p.mActivityTresaureData = mActivityTresaureList[treasureProId];
        }
        else
        {
            ActivityTresaureData treasureData = new ActivityTresaureData();
            mActivityTresaureList[treasureProId] = treasureData;
            treasureData.tTreasureProId = treasureProId;

            p.mActivityTresaureData = treasureData;
        }

        return rt;
    }
}

public class ActivityData
{
    public ActivityPro mActivityPro;
}

public class ActivityAdvanceData
{
    public int tAdvanceId;
    public int tAdvanceEliteId;
    public int tAtkNum;
}

/// <summary>
/// Base entry for the activity list. It is also used alone for other activity types and for
/// placeholders with null mActivityData.
/// </summary>
public class ActivityShowData
{
    public ActivityData mActivityData;
    public ActivityPro mActivityPro;

    /// <summary>
    /// The checks run in this order. The practice tower only needs the user level from IntBasePro,
    /// even without activity data. Otherwise, missing data means not open, and a config not marked
    /// for showing is logged and refused. An activity with a country requirement refuses entry
    /// while GetNotThisCountryNum reports a positive count.
    /// </summary>
    public virtual Errcode IsCanEnter()
    {
        if (this.mActivityPro.tType == ActivityTypeEnum.ACTIVITY_TYPE_PRACTICE_TOWER)
        {
            if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV) < Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntBaseProValue(IntBaseProEnum.IntBaseProEnumPracticeTowerOpenLv))
            {
                return Errcode.ERR_USER_LV_NOT_ENOUGH;
            }

            return Errcode.PROC_CLIENT_SUCCESS;
        }

        if (mActivityData == null)
        {
            return Errcode.ERR_ACTIVITY_NOT_OPEN;
        }
        
        if (mActivityPro.tIsNeedShow == 0)
        {
            Debuger.LogError("IsCanEnter mActivityPro.tIsNeedShow err, activityProId = " + mActivityPro.tId);
            return Errcode.ERR_ACTIVITY_NOT_OPEN;
        }

        if (mActivityPro.tCountryNeed != CountryTypeEnum.COUNTRY_TYPE_BASE)
        {
            int countryRemain = Singleton<UserDataManager>.Instance.troopDataManager.GetNotThisCountryNum(this.mActivityPro.tCountryNeed);
            if (countryRemain > 0)
            {
                return Errcode.ERR_ACTIVITY_CAN_NOT_ENTER;
            }
        }

        return Errcode.PROC_CLIENT_SUCCESS;
    }
}

public class ActivityAdvanceShowData : ActivityShowData
{
    public Dictionary<int, ActivityAdvanceEliteShowData> mActivityAdvanceEliteShowData = new Dictionary<int, ActivityAdvanceEliteShowData>();
}

public class ActivityAdvanceEliteShowData
{
	public int tActivityId;
    public ActivityAdvanceElitePro mActivityAdvanceElitePro;
    public int tAdvanceId;

    /// <summary>
    /// Remaining attempts are the elite's cap minus the server's attack count for the same advance
    /// and elite id: a cap of 3 with 1 attack leaves 2. With no record, the full cap is left.
    /// </summary>
    public int GetRemainCrossNum()
    {
        // 已经使用
        foreach (ActivityAdvanceData item in Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityAdvanceDataList)
        {
            if (item.tAdvanceId == this.tAdvanceId && item.tAdvanceEliteId == this.mActivityAdvanceElitePro.tId)
            {
                return this.mActivityAdvanceElitePro.tCrossMaxNum - item.tAtkNum;
            }
        }

        // 没有使用过
        return this.mActivityAdvanceElitePro.tCrossMaxNum;
    }
}

/// <summary>
/// Devil progress; mHeroHp holds nine slots that DevilChange fills in order.
/// </summary>
public class ActivityDevilData
{
    public int tDevilId;
    public int tAtkWinNum;
    public int tAtkIsWin;
    public int[] mHeroHp;
	public int tLv;
    public int tAtkCd;
	public ActivityDevilData(){ mHeroHp = new int[9]; }

    /// <summary>
    /// Sums all nine HP slots, which is zero when nothing has been read.
    /// </summary>
    public int GetSumHp()
    {
        int rt = 0;
        foreach (int item in mHeroHp)
        {
            rt += item;
        }
        return rt;
    }
}
