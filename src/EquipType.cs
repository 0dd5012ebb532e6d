/// <summary>
/// Equipment type.
/// 装备类型
/// </summary>
public enum EquipType
{
    /// <summary>
    /// Slot ids start at 1, so 0 matches no equipment slot.
    /// </summary>
    EQUIP_TYPE_WEAPON = 1,//武器
    EQUIP_TYPE_DEFEND = 2,//防置
    EQUIP_TYPE_HP = 3,//血量
    EQUIP_TYPE_RANKER = 4,//兵种
}
