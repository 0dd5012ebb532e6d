/// <summary>
/// One attacker's totals over today's league war reports (LeagueWarDataManager.GetLeagueWarBattleRankList).
/// </summary>
public class LeagueWarBattleRank
{
    public string mAtkNickName;
    /// <summary>
    /// League of the attacker.
    /// </summary>
    public int tLeagueId;
    public int mWinNum;
    public int mAddScoreSum;
}
