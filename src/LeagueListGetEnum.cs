/// <summary>
/// Which league list LEAGUE_GET_LIST asks for.
/// </summary>
public enum LeagueListGetEnum
{
    LeagueListGetEnumAll = 1,  // 所有军团
    LeagueListGetEnumCanJoin = 2,  // 可加入的军团
    LeagueListGetEnumNoLimit = 3,  // 不限条件
    LeagueListGetEnumUseNearby = 4,  // 附近的军团
    LeagueListGetEnumUseTopList = 5,  // 排行榜
}
