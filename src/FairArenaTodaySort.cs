/// <summary>
/// One row of today's fair-arena ranking.
/// </summary>
public class FairArenaTodaySort
{
    public int tRankId;
    public int tUserId;
    public int tScore;
    public string tNickName;
    public int tLv;
}
