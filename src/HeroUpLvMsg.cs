/// <summary>
/// Holds a single hero id value in its public tHeroId field.
/// </summary>
public class HeroUpLvMsg
{
    ///伙伴tId
    public int tHeroId;
}
