// 比武大会配置表类型
public enum FairArenaProTypeEnum
{
	// 每日奖励
    FairArenaProTypeEnumDaily = 1,
	
	// 周奖励
	FairArenaProTypeEnumWeekday = 2,
}
