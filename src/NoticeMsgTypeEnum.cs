/// <summary>
/// Kind of a system notice in chat: the id the server puts in each chat record (0 for a plain
/// player message) and the id of its NoticeMsgTypePro row.
/// </summary>
public enum NoticeMsgTypeEnum
{
    NOTICE_MSG_ITEM_BOX = 1,
    NOTICE_MSG_LUCKY_BOX_HERO = 2,
    NOTICE_MSG_ARENA_CHANGE = 3,
    NOTICE_MSG_PLUNDER_WANG_REACH = 4,
    NOTICE_MSG_PLUNDER_KING_REACH = 5,
    NOTICE_MSG_ARENA_GET_REWARD = 6,
    NOTICE_MSG_WINE_BUY_MSG = 7,
    NOTICE_MSG_HERO_TURN_MSG = 8,
    NOTICE_MSG_EQUIP_TURN_MSG = 9,
    NOTICE_VIP_LV_UP = 10,
    NOTICE_RUNES_EXCHANGE = 11,
    NOTICE_STAR_SOUL = 12,
    NOTICE_MSG_TYPE_LV_UP = 13,
    NOTICE_MSG_TYPE_HERO_UP_STAR = 14,
    NOTICE_MSG_TYPE_TEAM_BATTLE_WIN = 15,
    NOTICE_MSG_TYPE_SCORE_BOX = 16,
    NOTICE_MSG_TYPE_LEAGUE_DAILY_OVER = 17,
    NOTICE_MSG_TYPE_LEAGUE_CREATE = 18,
    NOTICE_MSG_EQUIP_ADD_GEM = 19,
    NOTICE_MSG_GATE_STAR_CROSS = 20,
    NOTICE_MSG_SERVER_MSG = 21,                 // 服务器消息（无表行，显示原文）
}
