/// <summary>
/// Experience and reward of one level of a fate type. LoadFateLvPro fills it from the columns
/// fate type, level, exp, reward id.
/// </summary>
public class FateLvPro
{
    public int tType;
    public int tLv;
    public int tExp;
    public int tRewardId;
}
