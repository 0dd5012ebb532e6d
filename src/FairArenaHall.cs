/// <summary>
/// One row of the fair-arena hall of fame, with the hero the player is shown with.
/// </summary>
public class FairArenaHall
{
    public int tUserId;
    public string tNickName;
    public int tRankId;
    public int tScore;
    public HeroPro mHeroPro;
    public int tLv;
}
