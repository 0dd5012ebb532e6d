using System.Collections.Generic;

/// <summary>
/// Row of the league task table (loaded by DownLoadDataManger.LoadLeagueTaskPro).
/// </summary>
public class LeagueTaskPro
{
    public int tId;
    public LeagueTaskTypeEnum tType;
    public string tUserSeeDesc;
    public string tTitle;
    /// <summary>
    /// Four values; mValue[0] is the count the task needs.
    /// </summary>
    public List<int> mValue;
    public RuleRewardPro mRuleRewardPro;
    public int tSort;
    public string tIcon;
}
