/// <summary>
/// Numbers five colors from gray 1 to gold 5, bounded by BASE and MAX.
/// </summary>
public enum CommonColorTypeEnum
{
    COMMON_COLOR_BASE = 0,
    OOMMON_COLOR_GRAY = 1,
    COMMON_COLOR_GREEN = 2,
    COMMON_COLOR_BLUE = 3,
    COMMON_COLOR_PURPLE = 4,
    COMMON_COLOR_GOLD = 5,
    COMMON_COLOR_MAX = 6,
}
