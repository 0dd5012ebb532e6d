/// <summary>
/// One attack in today's league war.
/// </summary>
public class LeagueWarBattleReport
{
    /// <summary>
    /// Epoch seconds of the attack.
    /// </summary>
    public int mTime;
    public int mAtkUserId;
    public string mAtkNickName;
    public int mAtkLeagueId;
    public string mDefNickName;
    /// <summary>
    /// 1 when the attacker won.
    /// </summary>
    public int mIsWin;
    public int mAddScore;

    /// <summary>
    /// The report line for the war log: attacks by the viewer's own league (selfLeagueId) in green,
    /// the enemy's in red. The text comes from "GuildWarManager_ReportWin"/"_ReportLose" with
    /// {0} attacker, {1} defender, {2} score added.
    /// </summary>
    public string GetStr(int selfLeagueId)
    {
        string color = mAtkLeagueId == selfLeagueId ? "[00FF00]" : "[FF0000]";
        string format = LabelDescManager.GetStr(mIsWin == 1 ? "GuildWarManager_ReportWin" : "GuildWarManager_ReportLose");
        return color + string.Format(format, mAtkNickName, mDefNickName, mAddScore) + "[-]";
    }
}
