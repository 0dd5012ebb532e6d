/// <summary>
/// 用户必要条件类型
/// </summary>
public enum BuildConditionEnum
{
    /// <summary>
    /// No zero member here, so default(BuildConditionEnum) matches no condition.
    /// </summary>
    BUILD_CONDITION_USER_LV = 1,
    BUILD_CONDITION_MAIN_CITY = 2,
}

/// <summary>
/// 建筑相关属性Id
/// </summary>
public enum BuildProIdEnum
{
    BUILD_PRO_BASE = 0,

    /// <summary>
    /// 1xx ids are buildings inside the city; the 2xx block holds resource fields.
    /// </summary>
    BUILD_PRO_MAIN_CITY = 101, //主城;

    BUILD_PRO_RANKER = 102, //兵营;
    BUILD_PRO_WINE_BAR = 103, //酒吧;

    BUILD_PRO_GOLD_HOUSE = 104,
    BUILD_PRO_FORAGE_HOUSE = 105,
    BUILD_PRO_HERO_HOUSE = 106,
    BUILD_PRO_TROOP_HOUSE = 107,

    BUILD_PRO_KITBAG = 108, //背包系统;

    BUILD_PRO_MINE_FIELD = 201, //铁矿田;
    BUILD_PRO_RICE_FIELD = 202, //农田;
}
