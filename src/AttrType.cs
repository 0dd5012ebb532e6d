/// <summary>
/// Player attributes: the id of each (type, value) pair in USER_ATTR_INIT/CHANGE, of the UserAttrPro
/// rows and of attribute rewards. Valid ids run from 1 to ATTR_MAX - 1 (UserAttr checks it).
/// </summary>
public enum AttrType
{
    ATTR_LV = 1,
    ATTR_EXP = 2,
    ATTR_SILVER = 3,                    // 银两
    ATTR_FORAGE = 4,                    // 粮草
    ATTR_GOLD = 5,
    ATTR_EXPLOLT = 6,                   // 功勋
    ATTR_PRESTIGE = 7,                  // 声望
    ATTR_VIP_LV = 8,
    ATTR_PAY_GOLD = 9,
    ATTR_PAY_SUM_GOLD = 10,
    ATTR_MUSCLE = 11,
    ATTR_MUSCLE_BUY_NUM = 12,
    ATTR_ENERGY = 13,
    ATTR_HERO_SOUL = 14,
    ATTR_SPEAK_CARD = 17,
    ATTR_SCORE_BOX = 18,
    ATTR_RUNES_CHIP = 19,
    ATTR_RUNES_EXP = 20,
    ATTR_LEAGUE_CONTRIBUTE = 21,
    ATTR_PRESTIGE_SCORE = 22,
    ATTR_HEAD_IMG_ID = 23,
    ATTR_TEACH_USER_ID = 24,
    ATTR_SIGN_IN_ID = 25,
    ATTR_VIP_SIGN_IN_ID = 26,
    ATTR_IS_GET_SIGN_IN_REWARD = 27,
    ATTR_IS_CLOSS_SKILL_EFFECT = 28,
    ARRT_IS_AUTO_ADD_RANKER = 29,
    ATTR_AVOID_WAR_EXPIRE = 30,
    ATTR_SEARCH_NUM = 31,
    ATTR_ARENA_ATK_NUM = 32,
    ATTR_ELITE_ATK_NUM = 33,
    ATTR_PLUNDER_ATK_NUM = 34,
    ATTR_PLUNDER_ATK_CD = 35,
    ATTR_PLUNDER_HAS_ATK_NUM = 36,
    ATTR_CHIP_PLUNDER_NUM = 37,
    ATTR_CHIP_PLUNDER_CD = 38,
    ATTR_MAGIC_CHIP_PLUNDER_NUM = 39,
    ATTR_MAGIC_CHIP_PLUNDER_CD = 40,
    ATTR_LEAGUE_BOSS_ATK_NUM = 41,
    ATTR_LEAGUE_WAR_ATK_NUM = 42,
    ATTR_TEAM_BATTLE_ATK_NUM = 43,
    ATTR_TODAY_DONATE_SLIVER = 44,

    // 每日计数
    ATTR_DAILY_ATTR_CAN_USE = 45,
    ATTR_DAILY_ACTIVITY_JOIN_NUM = 46,
    ATTR_DAILY_ARENA_ATK_NUM = 47,
    ATTR_DAILY_BUILD_LV_UP_NUM = 48,
    ATTR_DAILY_BUY_TEAM_BATTLE_NUM = 49,
    ATTR_DAILY_CHIP_EXCHANGE_NUM = 50,
    ATTR_DAILY_ELITE_WIN_NUM = 51,
    ATTR_DAILY_EQUIP_LV_UP_NUM = 52,
    ATTR_DAILY_GATE_WIN_NUM = 53,
    ATTR_DAILY_ITEM_BOX_USE_NUM = 54,
    ATTR_DAILY_PLUNDER_ATK_NUM = 55,
    ATTR_DAILY_REQ_ENTER_LEAGUE_NUM = 56,

    /// <summary>
    /// One past the last attribute.
    /// </summary>
    ATTR_MAX = 57,
}
