/// <summary>
/// Numbers normal, advance and treasure elites 1 to 3, between BASE and MAX.
/// </summary>
public enum EliteTypeEnum
{
    ELITE_TYPE_BASE = 0,
    ELITE_TYPE_NORMAL = 1,   // 普通 --
    ELITE_TYPE_ADVANCE = 2,   // 高级--
    ELITE_TYPE_TREASURE = 3,   // 宝箱--
    ELITE_TYPE_MAX = 4,
}
