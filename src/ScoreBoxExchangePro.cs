/// <summary>
/// A hero the league score box can be exchanged for. Row layout: id, hero id, star level, score
/// box cost. The hero table must be loaded first; an unknown hero is logged and leaves mHeroPro
/// null.
/// </summary>
public class ScoreBoxExchangePro
{
    public int tId;
    public HeroPro mHeroPro;
    public int tStarLv;
    public int tCostScoreBox;

    public ScoreBoxExchangePro(string text)
    {
        string[] split = text.Split('\t');
        int idx = 0;
        tId = int.Parse(split[idx++].Trim());
        int heroProId = int.Parse(split[idx++].Trim());
        if (!Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList.TryGetValue(heroProId, out mHeroPro))
            Debuger.LogError("ScoreBoxExchangePro heroPro not found, heroProId = " + heroProId + " in " + tId);
        tStarLv = int.Parse(split[idx++].Trim());
        tCostScoreBox = int.Parse(split[idx++].Trim());
    }
}
