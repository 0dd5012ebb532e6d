/// <summary>
/// 建筑事件处理
/// </summary>
public delegate void BuildingEventHandler();

/// <summary>
/// 建筑菜单类型
/// </summary>
public enum BuildingTipsType
{
    Info = 0,
    Upgrade = 1,
    Remove = 2,
    SpeedUp = 3,
    Enter = 4,
    Collect = 5,
    Email = 6,
    Store = 7,
}
