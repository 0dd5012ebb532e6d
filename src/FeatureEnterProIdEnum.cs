// 可开启功能的入口关卡
public enum FeatureEnterProIdEnum
{
	// 竞技场
	FeatureEnterProIdEnumArena 		= 1,
	
	// 掠夺
	FeatureEnterProIdEnumPlunder 	= 2,
	
	// 积分战
	FeatureEnterProIdEnumActivity 	= 3,
	
	// 升星
	FeatureEnterProIdEnumUpStar 	= 4,
	
	// 星魂
	FeatureEnterProIdEnumStarSoul 	= 5,
	
	// 大章节
	FeatureEnterProIdEnumGateChapter = 6,
	
	// 小关卡
	FeatureEnterProIdEnumGate 		= 7,
	
	// 精英副本
	FeatureEnterProIdEnumEliteOut 	= 8,
	
	// 精英大章节
	FeatureEnterProIdEnumEliteChapter = 9,
	
	// 精英小关卡
	FeatureEnterProIdEnumEliteGate 	= 10,
	
	// 组队副本
	FeatureEnterProIdEnumTeamBattle = 11,
	
	// 筹码掠夺
	FeatureEnterProIdEnumChipPlunder = 12,
	
	// 命运
	FeatureEnterProIdEnumFate = 13,
}
