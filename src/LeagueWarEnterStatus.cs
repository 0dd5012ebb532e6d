/// <summary>
/// Whether the player may enter today's league war, sent first in LEAGUE_WAR_INIT.
/// </summary>
public enum LeagueWarEnterStatus
{
    LeagueWarEnterStatusCanEnter = 1,  // 可以进入
    LeagueWarEnterStatusCreateLater = 2,  // 军团创建晚于报名时间
    LeagueWarEnterStatusDismiss = 3,  // 对手军团已解散
    LeagueWarEnterStatusSelfEnterLater = 4,  // 自己加入军团晚于报名时间
    LeagueWarEnterStatusMissMatch = 5,  // 没有匹配到对手
}
