/// <summary>
/// How an item is used from the bag, column 9 of the item table. The number is kept as read; no
/// code names a member.
/// </summary>
public enum KitBagUseTypeEnum
{
}
