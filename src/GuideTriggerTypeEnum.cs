/// <summary>
/// What starts a trigger guide, from the guide trigger table. Numbered from 1 in the order the
/// loader checks them.
/// </summary>
public enum GuideTriggerTypeEnum
{
    GUIDE_TRIGGER_TYPE_LV = 1,          // 玩家等级
    GUIDE_TRIGGER_TYPE_GATE = 2,        // 通关关卡
    GUIDE_TRIGGER_TYPE_MAIN_TASK = 3,   // 主线任务
}
