/// <summary>
/// Status values for the FairArena reward claim and for its open state.
/// </summary>
public enum FairArenaGetRewardStatus
{
    FairArenaGetRewardStatusHasGetReward = 1,
}

public enum FairArenaOpenStatus
{
    FairArenaOpenStatusNotOpen = 1,
    FairArenaOpenStatusTodayNotOpen = 2,
    FairArenaOpenStatusIsFight = 3,
    FairArenaOpenStatusWait = 4,
}
