/*
 * Declares game-wide enums for team battle actions, treasure events, string properties, shop
 * purchase stats, sign-in status, tips, UI sounds, team rooms, map leave status, mail and tasks.
 * Most members carry explicit numbers, so their values stay fixed when members are added or
 * reordered. The enums without numbers count from zero in declaration order, and some of them end
 * in a MAX member that equals the number of members before it.
 */
using UnityEngine;

/// <summary>
/// Action kinds are numbered 0 to 11 with no gaps; the two boss entries share one note but are
/// distinct values.
/// </summary>
public enum TeamBattleActionTypeEnum
{
    TeamBattleActionTypeEnumBase = 0,
    TeamBattleActionTypeEnumAnswer = 1, // 答题
    TeamBattleActionTypeEnumDice = 2,
    TeamBattleActionTypeEnumNextMap = 3,    // 地图信息
    TeamBattleActionTypeEnumGameOver = 4,   // 游戏结束
    TeamBattleActionTypeEnumMonster = 5,    // 怪物
    TeamBattleActionTypeEnumFrontOrBack = 6,    //正面，反面
    TeamBattleActionTypeEnumLifeChange = 7,    // 血量变化
    TeamBattleActionTypeEnumToBoss = 8,         // 前进到boss
    TeamBattleActionTypeEnumLuckyBox = 9,
    TeamBattleActionTypeEnumBeatBoss=10,         //被boss 战斗 
    TeamBattleActionTypeEnumBattleBoss = 11,         //被boss 战斗 
}
public enum TreasureEventEnum
{
    TREASURE_EVENT_BASE,
    TREASURE_EVENT_SLIVER_ADD_NUM,
    TREASURE_EVENT_SLIVER_MIN_NUM,
    TREASURE_EVENT_SLIVER_ADD_RATE,
    TREASURE_EVENT_SLIVER_MIN_RATE,
    TREASURE_EVENT_SLIVER_DOUBLE_RATE,
    TREASURE_EVENT_SEE_MONSTER,
    TREASURE_EVENT_SEE_USER,
    TREASURE_EVENT_RANKER_REWARD,

    /// <summary>
    /// Implicitly numbered, so this equals 9, the count of the events before it.
    /// </summary>
    TREASURE_EVENT_MAX
}
public enum StrProEnum
{
    /// <summary>
    /// Values are sparse keys; a member added without a number would take the previous value plus
    /// one.
    /// </summary>
    STR_PRO_VIP_0_DESC = 1900,
    STR_PRO_MONTH_CARD_DESC = 4100,

    STR_PRO_FIVE_STAR_URL_IOS = 5700,
    STR_PRO_FIVE_STAR_URL_GOOGLE_PLAYER = 5701,
    STR_PRO_FIVE_STAR_URL_GOOGLE_PLAYER_ZHAN_GUO_XIN_CHANG = 5702,
    STR_PRO_FIVE_STAR_URL_GOOGLE_PLAYER_ZGXC_TGJQ = 5703,
    STR_PRO_FIVE_STAR_URL_TSTORE = 5704,

    STR_PRO_FIVE_STAR_URL_GOOGLE_PLAYER_ZGFY = 5705,
    STR_PRO_FIVE_STAR_URL_GOOGLE_PLAYER_HG = 5706,

    STR_PRO_HG_NOTICE_URL = 6800,
}

public enum StatShopBuyTypeEnum
{
    /// <summary>
    /// Runs from 1 to 36 with no zero member, so default(StatShopBuyTypeEnum) names no purchase
    /// type.
    /// </summary>
    StatShopBuyTypeEnumMuscle = 1,
    StatShopBuyTypeEnumShop = 2,
    StatShopBuyTypeEnumGem = 3,
    StatShopBuyTypeEnumEliteAtkNum = 4,
    StatShopBuyTypeEnumGoldAtk = 5,
    StatShopBuyTypeEnumPlunderBuyAtk = 6,
    StatShopBuyTypeEnumPlunserCdCleard = 7,
    StatShopBuyTypeEnumLuckyBoxOne = 8,
    StatShopBuyTypeEnumLuckyBoxTen = 9,
    StatShopBuyTypeEnumGoldExchange = 10,
    StatShopBuyTypeEnumBuyArenaAtkNum = 11,
    StatShopBuyTypeEnumChipExchangeRefresh = 12,
    StatShopBuyTypeEnumEquipTurn = 13,
    StatShopBuyTypeEnumCreateLeague = 14,
    StatShopBuyTypeEnumGoldDonate = 15,
    StatShopBuyTypeEnumBuyLeagueBossAtkNum = 16,
    StatShopBuyTypeEnumBuyLeagueWarAtkNum = 17,
    StatShopBuyTypeEnumSecretShopRefreshHand = 18,
    StatShopBuyTypeEnumSecretShopBuy = 19,
    StatShopBuyTypeEnumQuickBuy = 20,
    StatShopBuyTypeEnumDemountSkill = 21,
    StatShopBuyTypeEnumTeamBattleAtkNum = 22,
    StatShopBuyTypeEnumBuySearchNum = 23,
    StatShopBuyTypeEnumBuyEnergy = 24,
    StatShopBuyTypeEnumBuyFateDice = 25,
    StatShopBuyTypeEnumBuyChipPlunderNum = 26,
    StatShopBuyTypeEnumBuyChipPlunderCd = 27,
    StatShopBuyTypeEnumBuyPlunderWarCd = 28,
    StatShopBuyTypeEnumDailyGoodsDiscount = 29,
    StatShopBuyTypeEnumRelicForge = 30,
    StatShopBuyTypeEnumBuyMagicChipPlunderCd = 31,
    StatShopBuyTypeEnumBuyMagicChipPlunderNum = 32,
    StatShopBuyTypeEnumPracticeTowerRefresh = 33,
    StatShopBuyTypeEnumPracticeTowerGoldSweep = 34,
    StatShopBuyTypeEnumNickNameChange = 35,
    StatShopBuyTypeEnumBuySpeakCard = 36,
}

public enum VipSignStatusEnum
{
    /// <summary>
    /// Starts at 1; an unset field of this type holds 0, which matches neither status.
    /// </summary>
    VipSignStatusEnumWaitGetReward = 1,
    VipSignStatusEnumHasGetReward = 2,
}

public enum TipsType
{
    /// <summary>
    /// Implicitly numbered from 0, so TextTips is the default value.
    /// </summary>
    TextTips,
    WindowsTips,
    QuitGameTips,
    QuitFightingTips,
    Other
}
public enum UIAudioEnum
{
    /// <summary>
    /// Values are listed out of numeric order, and there is no zero member.
    /// </summary>
    common_popup_window = 1017, // 弹窗
    common_close_popup_window = 1015,// 关闭弹窗
    common_remove_queue = 1018,//吸入音效
    common_add_queue = 1003, // 进入队列
    common_back = 1005, // 返回
    common_click_feedback = 1007, // 点击反馈
    common_popup_small = 1016,// 浮窗类音效
    battle_begin=4010,//进入战斗音效
    map_stage_detail=4014,//战役详情界面音效
    map_change_chapter=1022,//章节切换地图音效
}

public enum TeamRoomStatus
{
    /// <summary>
    /// Starts at 1, so the zero default is not a room status.
    /// </summary>
    TeamRoomStatusNoUser = 1,
    TeamRoomStatusNotReady = 2,
    TeamRoomStatusReady = 3,
}

public enum TreamMapLeaveStatus
{
    /// <summary>
    /// Base is zero, so an unset value of this type reads as Base.
    /// </summary>
    TreamMapLeaveStatusBase = 0,
    TreamMapLeaveStatusOffline = 1,
    TreamMapLeaveStatusSelfOffline = 2,
}

public enum SystemMailProIdEnum
{
    /// <summary>
    /// Numbering jumps from 1 to 101.
    /// </summary>
    SystemMailProIdEnumArenaRank = 1,
    SystemMailProIdEnumArenaRankReward = 101,
    SystemMailProIdEnumGmReward = 102,
}

//每日任务
public enum TaskDailyTypeEnum
{
    TASK_DAILY_BASE,
    TASK_DAILY_ELITE_WIN,
    TASK_DAILY_ARENA_ATK,
    TASK_DAILY_PLUNDER_ATK,
    TASK_DAILY_EQUIP_LV_UP,
    TASK_DAILY_BUILD_LV_UP,
    TASK_DAILY_ACTIVITY_JOIN,
    TASK_DAILY_KIT_BAG_ITEM_USE,
    TASK_DAILY_ITEM_BOX_USE_NUM,
    TASK_DAILY_DAILY_TIME_REWARD,
    TASK_DAILY_GATE_WIN_NUM,
    TASK_DAILY_GOLD_EXCHANGE,

    /// <summary>
    /// Equals 12, one past the last daily task kind.
    /// </summary>
    TASK_DAILY_MAX
}
//主线任务
public enum TaskMainTypeEnum
{
    TASK_MAIN_TYPE_BASE,
    TASK_MAIN_TYPE_USER_LV,
    TASK_MAIN_TYPE_BUILD_LV,
    TASK_MAIN_TYPE_GATE_ID,
    TASK_MAIN_TYPE_BANNERAL,
    TASK_MAIN_TYPE_HERO_COLOR_TYPE,
    TASK_MAIN_TYPE_STUDENT_NUM,
    TASK_MAIN_TYPE_ELITE_ID, // 通关精英关卡
    /// <summary>
    /// Equals 8, one past TASK_MAIN_TYPE_ELITE_ID.
    /// </summary>
    TASK_MAIN_MAX
}
