/// <summary>
/// Activity kind, column 1 of the activity table. Numbered from 1 in the order the activity code
/// switches over them; 0 is no kind.
/// </summary>
public enum ActivityTypeEnum
{
    ACTIVITY_TYPE_ADVANCE = 1,          // 进阶副本
    ACTIVITY_TYPE_DEVIL = 2,            // 魔王
    ACTIVITY_TYPE_TREASURE = 3,         // 寻宝
    ACTIVITY_TYPE_PRACTICE_TOWER = 4,   // 试炼塔
}
