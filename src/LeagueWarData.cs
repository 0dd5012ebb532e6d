/// <summary>
/// One side of today's league war: the league and its score for the day.
/// </summary>
public class LeagueWarData
{
    public int tLeagueId;
    public string tLeagueName;
    public int tTodaySumScore;
}
