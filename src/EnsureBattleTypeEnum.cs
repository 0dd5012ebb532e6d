/// <summary>
/// Identifies the kind of battle being entered, from ordinary and elite gates through arena, league
/// boss, league war, multi-player elite bosses and plunder modes. The values run 1 to 13, with BASE
/// 0 and MAX 14 as bounds. With no access modifier, the enum is internal to its assembly.
/// </summary>
enum EnsureBattleTypeEnum
{
	ENSURE_BATTLE_TYPE_BASE = 0,
	ENSURE_BATTLE_TYPE_GATE = 1,                 // 普通副本关卡
	ENSURE_BATTLE_TYPE_ELITE = 2,                 // 精英副本
	ENSURE_BATTLE_TYPE_ADVANCE = 3,                 // 上级副本
	ENSURE_BATTLE_TYPE_ARENA = 4,                 // 竞技场副本
	ENSURE_BATTLE_TYPE_DEMON = 5,                 // 魔将 副本
	ENSURE_BATTLE_TYPE_OTHER = 6,                 // 其他
	ENSURE_BATTLE_TYPE_LEAGUEBOSS = 7,                 // 联盟boss
	ENSURE_BATTLE_TYPE_LEAGUEWAR = 8,                 // 联盟战
	ENSURE_BATTLE_TYPE_MUTIELITE_SMALLBOSS = 9,                 // 多人精英小boss
	ENSURE_BATTLE_TYPE_MUTIELITE_BOSS = 10,                 // 多人精英boss
	ENSURE_BATTLE_TYPE_ChipPlunder = 11,                 // 碎片掠夺
	ENSURE_BATTLE_TYPE_PRACTICEGATE = 12,                 // 试炼关卡
	ENSURE_BATTLE_TYPE_MAGICCHIPPLUNDER = 13,                 // 魔将掠夺
	ENSURE_BATTLE_TYPE_MAX = 14
}
