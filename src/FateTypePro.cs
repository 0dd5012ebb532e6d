/// <summary>
/// The fate type of a hero. LoadFateTypePro fills it from the columns hero name id, fate type,
/// special level, reward id.
/// </summary>
public class FateTypePro
{
    public int tHeroNamePro;
    public int tFateType;
    public int tLvSpecil;
    public int tRewardId;
}
