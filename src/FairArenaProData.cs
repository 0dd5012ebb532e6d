/// <summary>
/// Today's fair-arena rules (FairArenaDataManager.InitProData): open hours and the colour, star
/// and level every hero is set to, and how many heroes a match and a trust need.
/// </summary>
public class FairArenaProData
{
    public int tStartTime;
    public int tEndTime;
    public HeroColorTypeEnum tHeroColor;
    public int tStarLv;
    public int tHeroLv;
    public int tMatchNeedHero;
    public int tTrustNeedHero;
}
