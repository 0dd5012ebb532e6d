/// <summary>
/// Reply to the player's own join request: mIsEnterLeague is 1 when the player joined at once.
/// </summary>
public class LeagueReqEnterMsg
{
    public int mIsEnterLeague;
}
