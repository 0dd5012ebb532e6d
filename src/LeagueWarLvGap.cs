/// <summary>
/// Row of the league war level-gap table. Columns: gap min (inclusive), gap max (exclusive), score
/// a win over such an enemy adds.
/// </summary>
public class LeagueWarLvGap
{
    public int tGapMin;
    public int tGapMax;
    public int tIncScore;

    public LeagueWarLvGap(string text)
    {
        int i = 0;
        string[] tStrArray = text.Split('\t');

        tGapMin = int.Parse(tStrArray[i++].Trim());
        tGapMax = int.Parse(tStrArray[i++].Trim());
        tIncScore = int.Parse(tStrArray[i++].Trim());
    }
}
