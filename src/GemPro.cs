/*
 * Holds one gem definition and exposes it through the ICard members, so it can be shown like other
 * cards. Its effects are GemEffectPro entries in mGemEffectProList. ResetAdditionData folds that
 * list into additionData, so it must be called again after the list changes. The turn-cost item
 * and the common colour are looked up on each access in tables held by
 * Singleton<UserDataManager>.Instance.downLoadDataManager, so those tables must be loaded before
 * these members are read.
 */
using System.Collections.Generic;

public class GemPro : ICard {

    public int tId;                                                 //宝石Id
    public string tName;                                            //宝石名称
    public string tDesc;                                            //宝石描述
    public string tImg;                                             //宝石图片
    public int tLevel;                                              //宝石等级
    public List<GemEffectPro> mGemEffectProList;                    //宝石属性组
    public int tTurnCostItemId;                                     //转换消耗物品Id
    public int tTurnCostNum;                                        //转换消耗物品数目
    public int tTurnCostGemNum;                                     //转换消耗宝石数目
    public int tInlayCostPriceType;                                 //镶嵌消耗定价类型
    public int tInlayCostPriceNum;                                  //镶嵌消耗定价
    public AdditionData additionData;
    public GemTypeEnum tGemTypeId;                                  //宝石类型
    public GemColorType tGemColorType;                              //宝石颜色类型
    public GemColorTypePro mGemColorTypePro;
    /// <summary>
    /// The effect list starts empty rather than null, so entries can be added straight away.
    /// </summary>
    public GemPro() {
        mGemEffectProList = new List<GemEffectPro>();
    }

    /// <summary>
    /// Resolves tTurnCostItemId against the downloaded item table on every read; nothing is cached
    /// here.
    /// </summary>
    public ItemPro tTurnCostItem {
        get {
            return Singleton<UserDataManager>.Instance.downLoadDataManager.mItemProList[tTurnCostItemId];
        }

    }
    /// <summary>
    /// Maps tGemColorType to a localized label through LabelDescManager keys. Any colour outside
    /// the four listed yields an empty string.
    /// </summary>
    public string tGemColorString {
        get {
            switch (tGemColorType) {
                case GemColorType.GEM_COLOR_TYPE_GREEN:
                    return LabelDescManager.GetStr("ProDefine_tGemColorString_green"); 
                case GemColorType.GEM_COLOR_TYPE_BLUE:
                    return LabelDescManager.GetStr("ProDefine_tGemColorString_blue"); 
                case GemColorType.GEM_COLOR_TYPE_PURPLE:
                    return LabelDescManager.GetStr("ProDefine_tGemColorString_purple"); 
                case GemColorType.GEM_COLOR_TYPE_GOLD:
                    return LabelDescManager.GetStr("ProDefine_tGemColorString_gold"); 

                default:
                    return string.Empty; 
            }
           
        }

    }
    public TableType GetTableType() {
        return TableType.TABLE_TYPE_GEM;
    }

    //重置属性计算值
    public void ResetAdditionData() {
        // Rebuilds additionData from the current effect list; earlier results are replaced, not
        // merged.
        additionData = AdditionData.GetAdditionData(this.mGemEffectProList);
    }

    #region ICard

    public int GetId() {
        return this.tId;
    }

    public string GetName() {
        return this.tName;
    }

    public string GetImg() {
        return this.tImg;
    }

    public string GetDesc() {
        return this.tDesc;
    }

    /// <summary>
    /// A gem card always counts as a single unit.
    /// </summary>
    public int GetNum() {
        return 1;
    }
   
    /// <summary>
    /// Reads the colour from the linked mGemColorTypePro, not from tGemColorType, so that reference
    /// must be set before calling. Each gem colour maps to the common colour of the same name. An
    /// unknown colour logs an error and falls back to green.
    /// </summary>
    public CommonColorTypePro GetCommonColor() {
        Dictionary<CommonColorTypeEnum, CommonColorTypePro> proDict = Singleton<UserDataManager>.Instance.downLoadDataManager.mCommonColorTypeList;
        switch (this.mGemColorTypePro.tColorType) {
            case GemColorType.GEM_COLOR_TYPE_GREEN:
                return proDict[CommonColorTypeEnum.COMMON_COLOR_GREEN];
            case GemColorType.GEM_COLOR_TYPE_BLUE:
                return proDict[CommonColorTypeEnum.COMMON_COLOR_BLUE];
            case GemColorType.GEM_COLOR_TYPE_PURPLE:
                return proDict[CommonColorTypeEnum.COMMON_COLOR_PURPLE];
            case GemColorType.GEM_COLOR_TYPE_GOLD:
                return proDict[CommonColorTypeEnum.COMMON_COLOR_GOLD];

            default:
                Debuger.LogError("GetColorRGB colorType err, colorType = " + this.mGemColorTypePro.tColorType);
                break;

        }
        return proDict[CommonColorTypeEnum.COMMON_COLOR_GREEN];
    }
    /// <summary>
    /// Returns the RGB string of whatever GetCommonColor picked, including the green fallback.
    /// </summary>
    public string GetColorRGB() {
        return this.GetCommonColor().tRGBColor;
    }
    #endregion

}
