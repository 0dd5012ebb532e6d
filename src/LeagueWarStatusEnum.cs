/// <summary>
/// State of one member slot on the league war map, worked out by LeagueWarUserData.
/// </summary>
public enum LeagueWarStatusEnum
{
    LeagueWarStatusEnumNormal = 1,  // 可攻击
    LeagueWarStatusEnumHasAtk = 2,  // 已攻击过
    LeagueWarStatusEnumMateDie = 3,  // 己方成员已阵亡
    LeagueWarStatusEnumEnemyDie = 4,  // 敌方成员已被击杀
}
