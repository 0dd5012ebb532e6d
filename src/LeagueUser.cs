/// <summary>
/// One league member. tLeagueId 0 means the user is in no league.
/// </summary>
public class LeagueUser
{
    public int tUserId;
    public string tNickName;
    public int tLv;
    public HeroPro mHeadImgHeroPro;
    public int tLeagueId;
    /// <summary>
    /// Null when the position id has no row in the position table.
    /// </summary>
    public LeaguePositionPro mLeaguePositionPro;
    public int tBattleEffect;
    /// <summary>
    /// Contribution that can still be spent (rune draws, shard exchange).
    /// </summary>
    public int tContribute;
    /// <summary>
    /// Contribution earned in total.
    /// </summary>
    public int tContributeSum;
    /// <summary>
    /// Epoch seconds of the last contribution.
    /// </summary>
    public int tContributeTime;
}
