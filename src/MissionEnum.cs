/// <summary>
/// Which task list the mission screen shows.
/// </summary>
public enum MissionEnum
{
    Mission = 0,
    OnlineReward = 1,
    League = 2,
}
