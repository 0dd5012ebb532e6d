/*
 * Holds one item row and exposes it as an ICard with color, along with related heroes, gates that
 * drop it and reward lists. The card accessors return stored fields, and GetNum always reports one
 * unit.
 */
using System.Collections.Generic;

public class ItemPro : ICard
{
    public int tId;
    public string tName;
    public string tDesc;
    public string tKitUseDesc;
    public ItemTypeEnum tType;
    public RuleTypeEnum tRuleType;
    public int tRuleId;
    /// <summary>
    /// Defaults to an empty string rather than null, so GetImg returns a usable value even when the
    /// table sets no image.
    /// </summary>
    public string tImg = string.Empty;
    public int tSendPrice;
    public KitBagUseTypeEnum tKitBagUseType;
    public int tNeedChipNum;
    public HeroPro mHeroPro;
	public HeroNamePro mHeroNamePro;
    public CommonColorTypePro mCommonColorTypePro;
    public List<GatePro> mGetGateProList = new List<GatePro>();
    public List<RewardGoodsBasePro> mRewardGoodsBaseProList = new List<RewardGoodsBasePro>();
    public List<RewardGoodPro> mRewardGoodProList = new List<RewardGoodPro>();
	/// <summary>
	/// 貌似没有用了
	/// </summary>
	public string tGetPath;
	/// <summary>
	/// 貌似没有用了
	/// </summary>
	public int tIsCanSale;
	#region ICard
    public TableType GetTableType()
    {
        return TableType.TABLE_TYPE_NORMA_ITEM;
    }

    public int GetId()
    {
        return tId;
    }

    public string GetName()
    {
        return tName;
    }

    public string GetImg()
    {
		return tImg;
    }

    public string GetDesc()
    {
        return tDesc;
    }

    public int GetNum()
    {
        return 1;
    }
	#endregion
	#region ICardColor
    /// <summary>
    /// Throws if mCommonColorTypePro was not assigned when the row was loaded.
    /// </summary>
    public string GetColorRGB()
    {
        return mCommonColorTypePro.tRGBColor;
    }

    public CommonColorTypePro GetCommonColor()
    {
        return mCommonColorTypePro;
    }
	#endregion
}
