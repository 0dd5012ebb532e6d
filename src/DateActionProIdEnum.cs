/// <summary>
/// Date action 属性Id
/// </summary>
public enum DateActionProIdEnum
{
    /// <summary>
    /// Ids start at 1, so 0 is never a valid property id.
    /// </summary>
    DateActionProIdEnumLeagueBattle = 1,  // 联盟战开启的属性
    DateActionProIdEnumLeagueBossSet = 2,  // 联盟boss设置石化属性
    DateActionProIdEnumLeagueBossRefresh = 3, // 联盟boss 刷新属性
    DateActionProIdEnumLeagueWarStartTime = 4, // 联盟战开始时间
}
