/// <summary>
/// Entry rule of the Sunday fair arena, as NEW_FAIR_ARENA_ENTER sends it.
/// </summary>
public class SundayTypeNeedShow
{
    public int tSelfRank;
    public int tEnterRank;
    public int tRandomRankMin;
    public int tRandomRankMax;
    public int tRandomAddUser;
}
