using System.Collections.Generic;
using System.IO;

/// <summary>
/// Today's league war: both leagues, both member lists, the enemies the player already attacked and
/// the battle reports, each filled from its own server message.
/// </summary>
public class LeagueWarDataManager
{
    public LeagueWarData mLeagueWarData;
    /// <summary>
    /// Null when no enemy league was matched.
    /// </summary>
    public LeagueWarData mEnemyWarData;

    public List<LeagueWarUserData> mLeagueWarUserDataList = new List<LeagueWarUserData>();
    public List<LeagueWarUserData> mEnemyLeagueWarUserDataList = new List<LeagueWarUserData>();

    /// <summary>
    /// Enemy user ids the player has attacked today.
    /// </summary>
    public List<int> mAtkUserIdList = new List<int>();

    public List<LeagueWarBattleReport> mLeagueWarBattleReportList = new List<LeagueWarBattleReport>();

    private LeagueWarEnterStatus mEnterStatus;

    /// <summary>
    /// Read as: enter status, own league (id, name, today's score), enemy league (same fields; id 0
    /// means no enemy was matched).
    /// </summary>
    public void InitLeagueWarData(BinaryReader br)
    {
        mEnterStatus = (LeagueWarEnterStatus)br.ReadInt32();
        mLeagueWarData = ReadLeagueWarData(br);
        mEnemyWarData = ReadLeagueWarData(br);
        if (mEnemyWarData.tLeagueId == 0)
        {
            mEnemyWarData = null;
        }
    }

    private LeagueWarData ReadLeagueWarData(BinaryReader br)
    {
        LeagueWarData data = new LeagueWarData();
        data.tLeagueId = br.ReadInt32();
        data.tLeagueName = Singleton<PacketManager>.Instance.GetString(br);
        data.tTodaySumScore = br.ReadInt32();
        return data;
    }

    public void InitLeagueWarUserData(BinaryReader br)
    {
        ReadLeagueWarUserDataList(br, mLeagueWarUserDataList, true);
    }

    public void InitEnemyLeagueUserData(BinaryReader br)
    {
        ReadLeagueWarUserDataList(br, mEnemyLeagueWarUserDataList, false);
    }

    /// <summary>
    /// Replaces the list. Each entry is read as user id, nickname, level, battle effect, lives.
    /// </summary>
    private void ReadLeagueWarUserDataList(BinaryReader br, List<LeagueWarUserData> list, bool selfOrEnemy)
    {
        list.Clear();
        int len = br.ReadInt32();
        for (int i = 0; i < len; i++)
        {
            LeagueWarUserData data = new LeagueWarUserData();
            data.tUserId = br.ReadInt32();
            data.tNickName = Singleton<PacketManager>.Instance.GetString(br);
            data.tLv = br.ReadInt32();
            data.tBattleEffect = br.ReadInt32();
            data.tLife = br.ReadInt32();
            data.mSelfOrEnemy = selfOrEnemy;
            list.Add(data);
        }
    }

    /// <summary>
    /// Replaces the attacked list: a count, then the enemy user ids.
    /// </summary>
    public void LeagueWarAtkUserInit(BinaryReader br)
    {
        mAtkUserIdList.Clear();
        int len = br.ReadInt32();
        for (int i = 0; i < len; i++)
        {
            mAtkUserIdList.Add(br.ReadInt32());
        }
    }

    /// <summary>
    /// Replaces the reports. Each is read as time, attacker id, attacker name, attacker league id,
    /// defender name, win flag, score added.
    /// </summary>
    public void InitLeagueWarBattleReport(BinaryReader br)
    {
        mLeagueWarBattleReportList.Clear();
        int len = br.ReadInt32();
        for (int i = 0; i < len; i++)
        {
            LeagueWarBattleReport report = new LeagueWarBattleReport();
            report.mTime = br.ReadInt32();
            report.mAtkUserId = br.ReadInt32();
            report.mAtkNickName = Singleton<PacketManager>.Instance.GetString(br);
            report.mAtkLeagueId = br.ReadInt32();
            report.mDefNickName = Singleton<PacketManager>.Instance.GetString(br);
            report.mIsWin = br.ReadInt32();
            report.mAddScore = br.ReadInt32();
            mLeagueWarBattleReportList.Add(report);
        }
    }

    public LeagueWarEnterStatus GetEnterLeagueBoss()
    {
        return mEnterStatus;
    }

    /// <summary>
    /// Lives left on one side (true = own league).
    /// </summary>
    public int GetTotalLives(bool isSelf)
    {
        int total = 0;
        foreach (LeagueWarUserData data in isSelf ? mLeagueWarUserDataList : mEnemyLeagueWarUserDataList)
        {
            total += data.tLife;
        }
        return total;
    }

    /// <summary>
    /// One entry per attacker in the reports, in first-seen order: wins counted, scores summed.
    /// </summary>
    public List<LeagueWarBattleRank> GetLeagueWarBattleRankList()
    {
        List<LeagueWarBattleRank> list = new List<LeagueWarBattleRank>();
        Dictionary<int, LeagueWarBattleRank> rankDic = new Dictionary<int, LeagueWarBattleRank>();
        foreach (LeagueWarBattleReport report in mLeagueWarBattleReportList)
        {
            LeagueWarBattleRank rank;
            if (!rankDic.TryGetValue(report.mAtkUserId, out rank))
            {
                rank = new LeagueWarBattleRank();
                rank.mAtkNickName = report.mAtkNickName;
                rank.tLeagueId = report.mAtkLeagueId;
                rankDic[report.mAtkUserId] = rank;
                list.Add(rank);
            }
            if (report.mIsWin == 1) { rank.mWinNum++; }
            rank.mAddScoreSum += report.mAddScore;
        }
        return list;
    }
}
