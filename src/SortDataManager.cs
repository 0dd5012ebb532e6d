/*
 * Decodes leaderboard packets from a BinaryReader into ranked row lists kept on SortDataManager,
 * one list per board: score, gate progress, battle effect, hero score and arena. InitSortData
 * reads its sections in a fixed order: score rows, gate rows, battle-effect rows, three VIP-level
 * arrays, then hero-score rows. Each read must therefore match the sender's layout. Rows share
 * SortDataBase for identity, level and VIP level, and score and gate rows resolve their ids
 * against the downloaded config tables in UserDataManager. SortGateData turns its gate into a
 * chapter/gate label by counting positions through those tables.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Fields common to every leaderboard row; mSortId holds the 1-based rank the row is shown with.
/// </summary>
public class SortDataBase
{
    public SortDataEnum mSortDataEnum;
    public int mSortId;
    public int mUserId;
    public string mNickName;
    public int mLv;
    public int tVipLv;
}

public class SortScoreData : SortDataBase
{
    public int mScore;
    public BanneretPro mBanneretPro;
}

public class SortBattleEffect : SortDataBase
{
    public int mBattleEffect;
}

public class SortHeroScore : SortBattleEffect
{
    public int tHeroScore;
}

public class SortArena : SortBattleEffect
{
};

public class SortGateData : SortDataBase
{
    public GatePro mGatePro;

    /// <summary>
    /// Both are 1-based positions and stay 0 until GetGateChapterId fills them.
    /// </summary>
    private class GateChapterId
    {
        public GateChapterId()
        {
            gateId = 0;
            chapterId = 0;
        }
        public int gateId;
        public int chapterId;
    }

    /// <summary>
    /// Finds mGatePro by counting positions, not ids: chapters are numbered in the enumeration
    /// order of gateChapterProList and gates in the order of each chapter's gateProPool, both from
    /// 1. A gate third in the second chapter gives chapter 2, gate 3. When no gate matches,
    /// chapterId ends at the chapter count and gateId stays 0.
    /// </summary>
    private GateChapterId GetGateChapterId()
    {
        GateChapterId gateChapterId = new GateChapterId();
        Dictionary<int, GateChapterPro> dic = Singleton<UserDataManager>.Instance.downLoadDataManager.gateChapterProList;
        foreach (GateChapterPro pro in dic.Values)
        {
            ++gateChapterId.chapterId;
            int proId = 0;
            foreach (GatePro gatePro in pro.gateProPool.Values)
            {
                ++proId;
                if (gatePro.tId == mGatePro.tId)
                {
                    gateChapterId.gateId = proId;
                    return gateChapterId;
                }
            }
        }
        return gateChapterId;
    }

    

    /// <summary>
    /// Both label methods use the same positions and differ only in the format key, so the text
    /// they produce depends on the label table.
    /// </summary>
    public string GetGateChapterStr()
    {
        GateChapterId gateChapterId = GetGateChapterId();
        string gateStr = string.Empty;
        string format = LabelDescManager.GetStr("SortDataManager_GetGateChapterStr_gk");
        gateStr = string.Format(format, Singleton<UserDataManager>.Instance.downLoadDataManager.GetNumStr(gateChapterId.chapterId), Singleton<UserDataManager>.Instance.downLoadDataManager.GetNumStr(gateChapterId.gateId));
        return gateStr;
    }
    public string GetGateChapterStr_Cwc()
    {
        GateChapterId gateChapterId = GetGateChapterId();
        string gateStr = string.Empty;
        string format = LabelDescManager.GetStr("SortDataManager_GetGateChapterStr_zj");
        gateStr = string.Format(format, Singleton<UserDataManager>.Instance.downLoadDataManager.GetNumStr(gateChapterId.chapterId), Singleton<UserDataManager>.Instance.downLoadDataManager.GetNumStr(gateChapterId.gateId));
        return gateStr;
    }
}

public class SortDataManager
{
    public int tHeroScore;
    public List<SortScoreData> mSortScoreDataList = new List<SortScoreData>();
    public List<SortGateData> mSortGateData = new List<SortGateData>();
    public List<SortBattleEffect> mSortBattleEffectList = new List<SortBattleEffect>();
    public List<SortHeroScore> mSortHeroScoreList = new List<SortHeroScore>();

    public List<SortArena> mSortArenaList = new List<SortArena>();

    /// <summary>
    /// Orders score rows by score descending, then banneret id descending, then level descending,
    /// then user id ascending. For example, two rows at score 500 with banneret ids 3 and 2 put the
    /// id-3 row first. Returns 0 only for rows equal on all four keys.
    /// </summary>
    private int SortByBanneretProId(SortScoreData p1, SortScoreData p2)
    {
        if (p1.mScore> p2.mScore)
        {
            return -1;
        }
        else if (p1.mScore < p2.mScore)
        {
            return 1;
        }
        else if (p1.mScore == p2.mScore)
        {
            if (p1.mBanneretPro.tId > p2.mBanneretPro.tId)
            {
                return -1;
            }
            if (p1.mBanneretPro.tId < p2.mBanneretPro.tId)
            {
                return 1;
            }
            if (p1.mLv > p2.mLv)
            {
                return -1;
            }
            if (p1.mLv < p2.mLv)
            {
                return 1;
            }
            if (p1.mUserId < p2.mUserId)
            {
                return -1;
            }
            if (p1.mUserId > p2.mUserId)
            {
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Reads a count and then that many ints into the same row, so the row keeps the last value
    /// read; a count of 0 leaves tVipLv unchanged.
    /// </summary>
    public void GetSortVipInfo(SortDataBase sortBase, BinaryReader br)
    {
        int num = br.ReadInt32();
        for (int i = 0; i < num; i++)
        {
            sortBase.tVipLv = br.ReadInt32();
        }
    }

    /// <summary>
    /// Replaces the arena list with rows in received order; mSortId is taken from the stream rather
    /// than counted.
    /// </summary>
    public void InitSortArena(BinaryReader br)
    {
        mSortArenaList.Clear();
        int num = br.ReadInt32();
        for (int i = 0; i < num; i++)
        {
            SortArena sortArena = new SortArena();
            sortArena.mSortId = br.ReadInt32();
            sortArena.mUserId = br.ReadInt32();
            sortArena.mNickName = Singleton<PacketManager>.Instance.GetString(br);
            sortArena.mBattleEffect = br.ReadInt32();
            sortArena.mLv = br.ReadInt32();
            sortArena.tVipLv = br.ReadInt32();

            // These two ints and one string are read and dropped so the reader lands on the next
            // row.
            br.ReadInt32();
            br.ReadInt32();
            Singleton<PacketManager>.Instance.GetString(br);

            mSortArenaList.Add(sortArena);
        }
    }

    /// <summary>
    /// Clears the score, gate and battle-effect lists before reading; the hero-score list is
    /// cleared further down, just before its own section.
    /// </summary>
    public void InitSortData(BinaryReader br)
    {
        mSortScoreDataList.Clear();
        mSortGateData.Clear();
        mSortBattleEffectList.Clear();

        int num = br.ReadInt32();
        for (int i = 0; i < num; i++ )
        {
            SortScoreData scoreData = new SortScoreData();
            scoreData.mSortDataEnum = SortDataEnum.SORT_DATA_ENUM_SCORE;
            // Temporary rank; the loop after the sort overwrites it with the sorted position.
            scoreData.mSortId = num + 1;
            scoreData.mUserId = br.ReadInt32();
            scoreData.mNickName = Singleton<PacketManager>.Instance.GetString(br);
            scoreData.mLv = br.ReadInt32();
            scoreData.mScore = br.ReadInt32();
            int banneretProId = br.ReadInt32();
            scoreData.mBanneretPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mBanneretProList[banneretProId];
            
            mSortScoreDataList.Add(scoreData);
        }
        num = br.ReadInt32();
        int sortId = 0;
        for (int j = 0; j < num; j++ )
        {
            SortGateData gateData = new SortGateData();
            gateData.mSortDataEnum = SortDataEnum.SORT_DATA_ENUM_GATE;
            gateData.mUserId = br.ReadInt32();
            gateData.mNickName = Singleton<PacketManager>.Instance.GetString(br);
            gateData.mLv = br.ReadInt32();
            int gateProId = br.ReadInt32();
            // A gate row whose id is missing from gateProList is dropped after its fields have
            // been read, so the stream stays aligned. sortId only advances for kept rows, which
            // keeps the ranks free of gaps.
            if (false == Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList.ContainsKey(gateProId))
            {
                Debuger.LogError("InitSortData gatepro not found, gatePro = " + gateProId);
                continue;
            }
            ++sortId;
            gateData.mSortId = sortId;
            gateData.mGatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[gateProId];
            mSortGateData.Add(gateData);
        }
        // Copy taken before sorting: it holds the same row objects in received order, so the VIP
        // levels read later land on the right players even though mSortScoreDataList is reordered.
        List<SortScoreData> tScoreServerOrder = new List<SortScoreData>(mSortScoreDataList);
        mSortScoreDataList.Sort(SortByBanneretProId);
        sortId = 0;
        // Ranks become 1..n in sorted order.
        foreach (SortScoreData p in mSortScoreDataList)
        {
            ++sortId;
            p.mSortId = sortId;
        }

        num = br.ReadInt32();
        sortId = 0;
        for (int j = 0; j < num; j++)
        {
            ++sortId;
            SortBattleEffect battleEffect = new SortBattleEffect();
            battleEffect.mSortDataEnum = SortDataEnum.SORT_DATA_BATTLE_EFFECT;
            battleEffect.mUserId = br.ReadInt32();
            battleEffect.mNickName = Singleton<PacketManager>.Instance.GetString(br);
            battleEffect.mLv = br.ReadInt32();
            battleEffect.mBattleEffect = br.ReadInt32();
            battleEffect.mSortId = sortId;
            mSortBattleEffectList.Add(battleEffect);
        }

        num = br.ReadInt32();
        // VIP levels attach by the rows' position as sent. A count larger than the list throws
        // ArgumentOutOfRangeException.
        for (int i = 0; i < num; i++ )
        {
            tScoreServerOrder[i].tVipLv = br.ReadInt32();
        }

        // Gate VIP levels are matched by index into mSortGateData, which holds only the rows kept
        // above.
        num = br.ReadInt32();
        for (int i = 0; i < num; i++)
        {
            mSortGateData[i].tVipLv = br.ReadInt32();
        }

        num = br.ReadInt32();
        for (int i = 0; i < num; i++)
        {
            mSortBattleEffectList[i].tVipLv = br.ReadInt32();
        }

        mSortHeroScoreList.Clear();
        int tSortHeroScoreCount = br.ReadInt32();
        int indexx = 0;
        for (int j = 0; j < tSortHeroScoreCount; j++)
        {
            SortHeroScore sortHeroScore = new SortHeroScore();
            sortHeroScore.mSortId = ++indexx;
            sortHeroScore.mUserId = br.ReadInt32();
            sortHeroScore.mNickName = Singleton<PacketManager>.Instance.GetString(br);
            sortHeroScore.mLv = br.ReadInt32();
            sortHeroScore.tHeroScore = br.ReadInt32();
            sortHeroScore.tVipLv = br.ReadInt32();
            sortHeroScore.mSortDataEnum = SortDataEnum.SORT_DATA_HERO_SCORE;

            // Three ints and a string per hero-score row are read and dropped to reach the next
            // row.
            br.ReadInt32();
            br.ReadInt32();
            br.ReadInt32();
            Singleton<PacketManager>.Instance.GetString(br);
            
            mSortHeroScoreList.Add(sortHeroScore);
        }
    }
}
