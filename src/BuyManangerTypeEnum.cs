/// <summary>
/// Declared without a modifier, so it is internal to its assembly.
/// </summary>
enum BuyManangerTypeEnum
{
	BuyManangerTypeEnumShop  = 0,  // 商店
	BuyManangerTypeEnumPrestige  = 1,  // 声望
	BuyManangerTypeEnumQuickBug  = 2,  // 快捷购买
    BuyManangerTypeEnumPracticeShop = 3,  // 试炼商店
}
