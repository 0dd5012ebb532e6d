/// <summary>
/// 阵营类型
/// </summary>
public enum CountryTypeEnum
{
    /// <summary>
    /// The four factions take values 1 to 4, with BASE and MAX as bounds.
    /// </summary>
    COUNTRY_TYPE_BASE = 0,
    COUNTRY_TYPE_SHU = 1,
    COUNTRY_TYPE_WEI = 2,
    COUNTRY_TYPE_WU = 3,
    COUNTRY_TYPE_QUN = 4,
    COUNTRY_TYPE_MAX = 5,
}
