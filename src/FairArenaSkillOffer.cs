/// <summary>
/// A skill a fair-arena seat may take from an unlocked hero, and how many more copies may still be
/// carried.
/// </summary>
public class FairArenaSkillOffer
{
    public HeroNamePro mHeroNamePro;
    public HeroPro mHeroPro;
    public SkillPro mSkillPro;
    public int mNum;
}
