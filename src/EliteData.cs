/// <summary>
/// Today's state of one elite stage: free attempts used (tAtkNum), paid attempts bought
/// (tGoldAtkNum), whether a paid attempt is under way (tIsInGoldAtk, 1 = yes) and how many times
/// the stage has been won in all (tAllAtkWinNum; sweeping needs at least one win).
/// </summary>
public class EliteData
{
    public int tEliteProId;
    public ElitePro mElitePro;
    public int tAtkNum;
    public int tGoldAtkNum;
    public int tIsInGoldAtk;
    public int tAllAtkWinNum;
}
