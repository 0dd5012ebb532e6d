/// <summary>
/// One league (guild): the player's own (LeagueDataManager.mLeague) or a row of the league list.
/// Read by LeagueDataManager in the field order listed here.
/// </summary>
public class League
{
    public int tLeagueId;
    public string tName;
    public int tLv;
    /// <summary>
    /// 势力值
    /// </summary>
    public int tScore;
    public int tRankId;
    public string mLeaderNickName;
    public int tNowUserNum;
    /// <summary>
    /// 军团资金, a running total over all levels (see GuildManager.Init).
    /// </summary>
    public int tFouds;
    public string tNoticeStr;
    public LeagueEnterConditionEnum tLeagueEnterCondition;
    /// <summary>
    /// Lowest player level that may ask to join.
    /// </summary>
    public int tLvLimit;
}
