/// <summary>
/// Values start at 1, so default(BossTypeEnum), which is 0, names no boss kind.
/// </summary>
public enum BossTypeEnum
{
    BossTypeEnumLeagueBoss = 1,  // 联盟BOSS
    BossTypeEnumTeamBattle = 2,  // 副本多人关卡
    BossTypeEnumPracticeTowerBoss = 3,  // 塔的BOSS
}
