/// <summary>
/// A join request the player has sent and that is still pending.
/// </summary>
public class LeagueSelfReq
{
    public int tLeagueId;
}
