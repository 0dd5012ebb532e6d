using System.Collections.Generic;
using System.IO;

/// <summary>
/// Holds the player's league (guild): the league itself, its members and the player's own member
/// entry, join requests both ways, the league list for browsing, the boss and its damage log, and
/// the league event times, each filled from a server message read in a fixed field order.
/// </summary>
public class LeagueDataManager
{
    /// <summary>
    /// The player's own league, from LEAGUE_INFO.
    /// </summary>
    public League mLeague;

    public List<LeagueUser> mLeagueUserList = new List<LeagueUser>();

    /// <summary>
    /// Members of a league the player is looking at in the list.
    /// </summary>
    public List<LeagueUser> mOtherLeagueUserList = new List<LeagueUser>();

    /// <summary>
    /// The league list pages loaded so far, and the server's total for the current filter.
    /// </summary>
    public List<League> mOtherLeagueList = new List<League>();
    public int mLeagueCountTotal;

    public List<LeagueReq> mLeagueReqList = new List<LeagueReq>();

    public List<LeagueSelfReq> mSelfLeagueReqList = new List<LeagueSelfReq>();

    public LeagueReqEnterMsg mLeagueReqEnterMsg = new LeagueReqEnterMsg();

    /// <summary>
    /// Epoch seconds when the player last left a league.
    /// </summary>
    public int tExitLeagueTime;

    public int tLeaguewarTodayScore;

    public Dictionary<DateActionProIdEnum, DateActionData> mDateActionDataDic = new Dictionary<DateActionProIdEnum, DateActionData>();

    public LeagueSelectBossData mLeagueSelectBossData = new LeagueSelectBossData();

    /// <summary>
    /// Boss HP per seat when the current boss battle started; LEAGUE_BOSS_BATTLE_OVER sends the
    /// difference to the HP left.
    /// </summary>
    public int[] mBossStartHp = new int[9];

    public List<BossBattleHistory> mBossBattleHistoryList = new List<BossBattleHistory>();

    /// <summary>
    /// The player's own member entry; null while the player is in no league.
    /// </summary>
    private LeagueUser mSelfLeagueUser;

    public LeagueUser GetSelfLeagueUser()
    {
        return mSelfLeagueUser;
    }

    /// <summary>
    /// isSelf: the player's own league (one league). Otherwise a page of the league list: total
    /// count, page index, count, leagues; page 0 starts the list again, later pages are appended.
    /// </summary>
    public void InitLeague(BinaryReader br, bool isSelf = true)
    {
        if (isSelf)
        {
            mLeague = ReadLeague(br);
            return;
        }
        mLeagueCountTotal = br.ReadInt32();
        if (br.ReadInt32() == 0)
        {
            mOtherLeagueList.Clear();
        }
        ReadLeagueList(br);
    }

    /// <summary>
    /// The search result replaces the list: count (0 or 1), leagues.
    /// </summary>
    public void SearchByIdInit(BinaryReader br)
    {
        mOtherLeagueList.Clear();
        ReadLeagueList(br);
        mLeagueCountTotal = mOtherLeagueList.Count;
    }

    private void ReadLeagueList(BinaryReader br)
    {
        int len = br.ReadInt32();
        for (int i = 0; i < len; i++)
        {
            mOtherLeagueList.Add(ReadLeague(br));
        }
    }

    /// <summary>
    /// Field order: id, name, level, score, rank, leader name, member count, funds, notice, join
    /// rule, level limit.
    /// </summary>
    private League ReadLeague(BinaryReader br)
    {
        League league = new League();
        league.tLeagueId = br.ReadInt32();
        league.tName = Singleton<PacketManager>.Instance.GetString(br);
        league.tLv = br.ReadInt32();
        league.tScore = br.ReadInt32();
        league.tRankId = br.ReadInt32();
        league.mLeaderNickName = Singleton<PacketManager>.Instance.GetString(br);
        league.tNowUserNum = br.ReadInt32();
        league.tFouds = br.ReadInt32();
        league.tNoticeStr = Singleton<PacketManager>.Instance.GetString(br);
        league.tLeagueEnterCondition = (LeagueEnterConditionEnum)br.ReadInt32();
        league.tLvLimit = br.ReadInt32();
        return league;
    }

    /// <summary>
    /// The player's own member entry (league id 0 = in no league), then today's league war score.
    /// The member list starts again from this entry.
    /// </summary>
    public void SelfInit(BinaryReader br)
    {
        mLeagueUserList.Clear();
        mSelfLeagueUser = null;
        ReadLeagueUser(br, mLeagueUserList, true);
        tLeaguewarTodayScore = br.ReadInt32();
    }

    public void InitLeagueUser(BinaryReader br)
    {
        mLeagueUserList.Clear();
        ChangeLeagueUser(br, true);
    }

    /// <summary>
    /// A count, then member entries. isSelfLeague: entries of the own league, merged by user id; an
    /// entry with league id 0 has left and is removed (for the player: no longer in a league).
    /// Otherwise the entries are appended to mOtherLeagueUserList.
    /// </summary>
    public void ChangeLeagueUser(BinaryReader br, bool isSelfLeague)
    {
        int len = br.ReadInt32();
        for (int i = 0; i < len; i++)
        {
            ReadLeagueUser(br, isSelfLeague ? mLeagueUserList : mOtherLeagueUserList, isSelfLeague);
        }
    }

    /// <summary>
    /// Field order: user id, nickname, level, head image hero id, league id, position id, battle
    /// effect, contribution, contribution total, last contribution time.
    /// </summary>
    private void ReadLeagueUser(BinaryReader br, List<LeagueUser> list, bool isSelfLeague)
    {
        int userId = br.ReadInt32();
        bool isSelf = isSelfLeague && userId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId;
        LeagueUser user = isSelfLeague ? list.Find(o => o.tUserId == userId) : null;
        if (user == null)
        {
            // The own entry keeps its object, so holders of GetSelfLeagueUser see the update.
            user = (isSelf && mSelfLeagueUser != null) ? mSelfLeagueUser : new LeagueUser();
            user.tUserId = userId;
            list.Add(user);
        }
        user.tNickName = Singleton<PacketManager>.Instance.GetString(br);
        user.tLv = br.ReadInt32();
        user.mHeadImgHeroPro = Singleton<UserDataManager>.Instance.downLoadDataManager.GetHeroProNotErr(br.ReadInt32());
        user.tLeagueId = br.ReadInt32();
        int positionId = br.ReadInt32();
        Dictionary<int, LeaguePositionPro> positionDic = Singleton<UserDataManager>.Instance.downLoadDataManager.mLeaguePositionProDic;
        user.mLeaguePositionPro = positionDic.ContainsKey(positionId) ? positionDic[positionId] : null;
        user.tBattleEffect = br.ReadInt32();
        user.tContribute = br.ReadInt32();
        user.tContributeSum = br.ReadInt32();
        user.tContributeTime = br.ReadInt32();

        if (isSelfLeague && user.tLeagueId == 0)
        {
            list.Remove(user);
        }
        if (isSelf)
        {
            mSelfLeagueUser = user.tLeagueId == 0 ? null : user;
        }
    }

    /// <summary>
    /// Replaces the requests to join the own league. Each is read as user id, nickname, level,
    /// battle effect.
    /// </summary>
    public void InitLeagueReq(BinaryReader br)
    {
        mLeagueReqList.Clear();
        int len = br.ReadInt32();
        for (int i = 0; i < len; i++)
        {
            LeagueReq req = new LeagueReq();
            req.tUserId = br.ReadInt32();
            req.tNickNmae = Singleton<PacketManager>.Instance.GetString(br);
            req.tLv = br.ReadInt32();
            req.tBattleEffect = br.ReadInt32();
            mLeagueReqList.Add(req);
        }
    }

    public int LeagueRequestCount()
    {
        return mLeagueReqList.Count;
    }

    public void InitLeagueReqEnterMsg(BinaryReader br)
    {
        mLeagueReqEnterMsg.mIsEnterLeague = br.ReadInt32();
    }

    public void InitLeagueSelfReq(BinaryReader br)
    {
        mSelfLeagueReqList.Clear();
        ChangeLeagueSelfReq(br);
    }

    /// <summary>
    /// A count, then the ids of leagues the player has asked to join; ids already listed are not
    /// added twice.
    /// </summary>
    public void ChangeLeagueSelfReq(BinaryReader br)
    {
        int len = br.ReadInt32();
        for (int i = 0; i < len; i++)
        {
            int leagueId = br.ReadInt32();
            if (!mSelfLeagueReqList.Exists(o => o.tLeagueId == leagueId))
            {
                LeagueSelfReq req = new LeagueSelfReq();
                req.tLeagueId = leagueId;
                mSelfLeagueReqList.Add(req);
            }
        }
    }

    /// <summary>
    /// Replaces the event times. Each is read as date action id, start, end (epoch seconds).
    /// </summary>
    public void InitDateActionDataList(BinaryReader br)
    {
        mDateActionDataDic.Clear();
        int len = br.ReadInt32();
        for (int i = 0; i < len; i++)
        {
            DateActionProIdEnum id = (DateActionProIdEnum)br.ReadInt32();
            DateActionData data = new DateActionData();
            Singleton<UserDataManager>.Instance.downLoadDataManager.mDateActionProDic.TryGetValue(id, out data.mDateActionPro);
            data.mStartTime = br.ReadInt32();
            data.mEndTime = br.ReadInt32();
            mDateActionDataDic[id] = data;
        }
    }

    /// <summary>
    /// Null when the server sent no times for this event.
    /// </summary>
    public DateActionData GetDateActionData(DateActionProIdEnum id)
    {
        DateActionData data;
        mDateActionDataDic.TryGetValue(id, out data);
        return data;
    }

    /// <summary>
    /// True from the event's start time up to (not including) its end time, by server time.
    /// </summary>
    public bool IsActionOpen(DateActionProIdEnum id)
    {
        DateActionData data = GetDateActionData(id);
        int now = TimeManager.GetEpochSyn();
        return data != null && now >= data.mStartTime && now < data.mEndTime;
    }

    /// <summary>
    /// The league's chosen boss: boss id (0 = none chosen), then the HP left on each of the nine
    /// seats.
    /// </summary>
    public void InitLeagueSelectBossData(BinaryReader br)
    {
        int bossId = br.ReadInt32();
        mLeagueSelectBossData.mLeagueBossPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mLeagueBossProList.Find(o => o.tLeagueBossProId == bossId);
        for (int i = 0; i < mLeagueSelectBossData.mHp.Length; i++)
        {
            mLeagueSelectBossData.mHp[i] = br.ReadInt32();
        }
    }

    /// <summary>
    /// Keeps the boss HP as the battle starts.
    /// </summary>
    public void RestoreBossStartHp()
    {
        mLeagueSelectBossData.mHp.CopyTo(mBossStartHp, 0);
    }

    /// <summary>
    /// Replaces the boss damage log. Each entry is read as user id, nickname, damage dealt.
    /// </summary>
    public void InitBossBattleHistoryList(BinaryReader br)
    {
        mBossBattleHistoryList.Clear();
        int len = br.ReadInt32();
        for (int i = 0; i < len; i++)
        {
            BossBattleHistory history = new BossBattleHistory();
            history.tUserId = br.ReadInt32();
            history.tNickName = Singleton<PacketManager>.Instance.GetString(br);
            history.tBossAtkHp = br.ReadInt32();
            mBossBattleHistoryList.Add(history);
        }
    }

    /// <summary>
    /// The player's own damage entry, or null when the player has not fought the boss.
    /// </summary>
    public BossBattleHistory GetSelfBattleHistory()
    {
        int userId = Singleton<UserDataManager>.Instance.mUserAttr.tUserId;
        return mBossBattleHistoryList.Find(o => o.tUserId == userId);
    }

    /// <summary>
    /// Higher level first, then higher battle effect.
    /// </summary>
    public int LeagueSortByLvAndAtt(LeagueUser a, LeagueUser b)
    {
        if (a.tLv != b.tLv)
        {
            return b.tLv.CompareTo(a.tLv);
        }
        return b.tBattleEffect.CompareTo(a.tBattleEffect);
    }

    /// <summary>
    /// Higher position first (lower position id, leader 1001 on top; no position last), then by
    /// level and battle effect.
    /// </summary>
    public int LeagueSortByJob(LeagueUser a, LeagueUser b)
    {
        int aId = a.mLeaguePositionPro != null ? a.mLeaguePositionPro.tId : int.MaxValue;
        int bId = b.mLeaguePositionPro != null ? b.mLeaguePositionPro.tId : int.MaxValue;
        if (aId != bId)
        {
            return aId.CompareTo(bId);
        }
        return LeagueSortByLvAndAtt(a, b);
    }

    public int LeagueSortByFight(LeagueUser a, LeagueUser b)
    {
        return b.tBattleEffect.CompareTo(a.tBattleEffect);
    }

    /// <summary>
    /// Higher contribution total first (the column the member list shows).
    /// </summary>
    public int LeagueSortByContribute(LeagueUser a, LeagueUser b)
    {
        return b.tContributeSum.CompareTo(a.tContributeSum);
    }

    /// <summary>
    /// Most recent contribution first.
    /// </summary>
    public int LeagueSortByTime(LeagueUser a, LeagueUser b)
    {
        return b.tContributeTime.CompareTo(a.tContributeTime);
    }
}
