/// <summary>
/// Ids of the league position table (LeaguePositionPro.tId).
/// </summary>
public enum LeaguePositionIdEnum
{
    LeaguePositionIdEnumLeader = 1001,  // 会长
    LeaguePositionIdEnumViceLeader = 2001,  // 副会长
    LeaguePositionIdEnumOfficer = 3001,  // 干部
    LeaguePositionIdEnumMember = 4001,  // 成员
}
