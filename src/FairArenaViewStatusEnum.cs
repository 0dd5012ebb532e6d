// 比武大会界面状态
public enum FairArenaViewStatusEnum
{
	/// <summary>
	/// 空闲状态
	/// </summary>
	FairArenaViewStatusEnumFree = 1,
	
	/// <summary>
	/// 等待匹配状态
	/// </summary>
	FairArenaViewStatusEnumWaitMatch = 2,
	
	/// <summary>
	/// 等待开始战斗，没有点击攻击对手状态
	/// </summary>
	FairArenaViewStatusEnumWaitStartBattleNotClick = 3,
	
	/// <summary>
	/// 等待开始战斗，点击攻击对手状态
	/// </summary>
	FairArenaViewStatusEnumWaitStartBattleHasClick = 4,
	
	/// <summary>
	/// 战斗中状态
	/// </summary>
	FairArenaViewStatusEnumFight = 5,
}
