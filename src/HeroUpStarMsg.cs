/// <summary>
/// Carries the hero named by the latest up-star message, set by InitHeroUpStarMsg.
/// </summary>
public class HeroUpStarMsg
{
	public HeroData heroData;
}
