/// <summary>
/// Row of the league level table. Columns: level, funds needed for this level, member cap, daily
/// silver donation cap.
/// </summary>
public class LeagueLvPro
{
    /// <summary>
    /// The league level this row describes (compared with League.tLv).
    /// </summary>
    public int tLeagueId;
    public int tContribution;
    public int tMaxMember;
    public int tDonateSliverMax;

    public LeagueLvPro(string text)
    {
        int i = 0;
        string[] tStrArray = text.Split('\t');

        tLeagueId = int.Parse(tStrArray[i++].Trim());
        tContribution = int.Parse(tStrArray[i++].Trim());
        tMaxMember = int.Parse(tStrArray[i++].Trim());
        tDonateSliverMax = int.Parse(tStrArray[i++].Trim());
    }
}
