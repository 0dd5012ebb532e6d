/// <summary>
/// A map tile event of the team battle. Row layout: id, seat id (the map tile it stands on), sprite name without its "pt_"/"mw_"
/// prefix ("zhandou" fight, "baoxiang" chest, "suiji" random get their own icon).
/// </summary>
public class TeamBattleEventPro
{
    public int tId;
    public int tSeatId;
    public string tImg;

    public TeamBattleEventPro(string text)
    {
        string[] split = text.Split('\t');
        int idx = 0;
        tId = int.Parse(split[idx++].Trim());
        tSeatId = int.Parse(split[idx++].Trim());
        tImg = split[idx++].Trim();
    }
}
