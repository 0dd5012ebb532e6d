/// <summary>
/// Reward states 0 to 2: not kicked, counting down, reward already taken.
/// </summary>
public enum FiveStarRewardStatus
{
	FiveStarRewardStatusNotKick = 0,
	FiveStarRewardStatusCountDown = 1,
	FiveStarRewardStatusHasGetReward = 2,
}
