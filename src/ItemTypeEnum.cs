/// <summary>
/// Item kind, column 5 of the item table. Numbered from 1 in order normal item, hero chip, star
/// soul scroll; other numbers are materials.
/// </summary>
public enum ItemTypeEnum
{
    ITEM_TYPE_NORMAL = 1,
    ITEM_TYPE_CHIP = 2,             // 碎片: the row has a hero column
    ITEM_TYPE_STAR_SOUL_SCROLL = 3,
}
