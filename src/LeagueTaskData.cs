/// <summary>
/// Client-side state of one league task: its table row, the progress the server counted and the
/// two server flags, where 1 means set and any other value means not set.
/// </summary>
public class LeagueTaskData
{
    public LeagueTaskPro mLeagueTaskPro;

    public int tNowNum;
    public int tIsCanGetReward;
    public int tIsGetReward;

    /// <summary>
    /// A task stays visible until its reward has been claimed.
    /// </summary>
    public bool IsNeedShow()
    {
        return tIsGetReward != 1;
    }

    /// <summary>
    /// Claimable only while still shown, so a claimed task never counts as waiting.
    /// </summary>
    public bool IsCanGetReward()
    {
        return IsNeedShow() && tIsCanGetReward == 1;
    }

    /// <summary>
    /// Same rule as IsCanGetReward, as 0 or 1, for sorting.
    /// </summary>
    public int GetIsCanGetRewardInt()
    {
        return IsCanGetReward() ? 1 : 0;
    }

    /// <summary>
    /// Progress as "(now/needed)", e.g. "(2/5)".
    /// </summary>
    public string GetFinishRate()
    {
        return string.Format("({0:D}/{1:D})", tNowNum, mLeagueTaskPro.mValue[0]);
    }
}
