/// <summary>
/// Entry rule of the weekday fair arena, as NEW_FAIR_ARENA_ENTER sends it.
/// </summary>
public class DailTypeNeedShow
{
    public int tEnterLv;
}
