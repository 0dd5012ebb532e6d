/// <summary>
/// How a new league is paid for; sent as an int32 in LEAGUE_CREATE.
/// </summary>
public enum LeagueCreateModeEnum
{
    LeagueCreateModeEnumSliver = 1,  // 银币创建
    LeagueCreateModeEnumGold = 2,  // 元宝创建
}
