/// <summary>
/// A player's request to join the own league, as shown in the application list.
/// </summary>
public class LeagueReq
{
    public int tUserId;
    public string tNickNmae;
    public int tLv;
    public int tBattleEffect;
}
