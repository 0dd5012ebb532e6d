/// <summary>
/// Join rule of a league. The values match the settings toggles in GuildSetting.GetIndex (first
/// toggle 1, second 2, third 3).
/// </summary>
public enum LeagueEnterConditionEnum
{
    LeagueEnterConditionEveryOne = 1,  // 任何人可加入
    LeagueEnterConditionEveryNeedAgree = 2,  // 需要审核
    LeagueEnterConditionNoOne = 3,  // 不允许加入
}
