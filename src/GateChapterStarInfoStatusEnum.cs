/// <summary>
/// State of a chapter star reward tier, worked out on the client. Numbered in order of progress.
/// </summary>
public enum GateChapterStarInfoStatusEnum
{
    CAN_NOT_GET_REWARD = 0,     // 星数不够
    CAN_GET_REWARD = 1,         // 可领取
    HAS_GET_REWARD = 2,         // 已领取
}
