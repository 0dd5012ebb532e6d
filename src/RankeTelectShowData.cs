/// <summary>
/// Pairs a player's ranker data with one talent type row to build the strings shown when training
/// that talent. GetLv picks the level field that matches the talent's skill type. CostTrainPointStr
/// compares the talent rows for the current and next level, and the description methods turn talent
/// bonuses into localized text. Both fields must be set before any method is called.
/// </summary>
public class RankeTelectShowData
{
    public RankerData mRankerData;
    public RankerTelentTypePro mRankerTelentTypePro;

    public RankeTelectShowData()
    { }
    /// <summary>
    /// 获得等级
    /// </summary>
    /// <returns></returns>
    public int GetLv()
    {
        // Any skill type other than attack, defence or HP gives level 0.
        switch (mRankerTelentTypePro.mRankerSkillTypeEnum)
        {
            case RankerSkillTypeEnum.INC_ATK:
                {
                    return mRankerData.tAtkLv;
                }
            case RankerSkillTypeEnum.INC_DENFED:
                {
                    return mRankerData.tDefendLv;
                }
            case RankerSkillTypeEnum.INC_HP:
                {
                    return mRankerData.tHpLv;
                }
            default:
                break;
        }
        return 0;
    }
    /// <summary>
    /// 消耗的数值
    /// </summary>
    public string CostTrainPointStr()
    {
        // Offset 1 reads the row for the next level; when it is null, the talent is treated as
        // maxed and the max-level label is returned.
        RankerTelentPro tempPro = mRankerData.GetRankerTelentPro(mRankerTelentTypePro.mRankerSkillTypeEnum, 1);
        if (tempPro == null)
        {
            return LabelDescManager.GetStr("RankerDataManager_CostTrainPointStr_Lvmax");
        }
        // The cost shown is the difference between the next and current rows: 50 and 30 give "20".
        // With no current-level row, the next row's full cost is shown.
        RankerTelentPro tempPro2 = mRankerData.GetRankerTelentPro(mRankerTelentTypePro.mRankerSkillTypeEnum, 0);
        if (tempPro2 != null)
        {
            return (tempPro.tCostPoint - tempPro2.tCostPoint).ToString();
        }
        return tempPro.tCostPoint + string.Empty;
    }
    /// <summary>
    /// 加成效果描述
    /// </summary>
    public string GetIncValueStr()
    {
        string prefix = string.Empty;
        switch (mRankerTelentTypePro.mRankerSkillTypeEnum)
        {
            case RankerSkillTypeEnum.INC_ATK:
                {
                    prefix = LabelDescManager.GetStr("RankerDataManager_CostTrainPointStr_attack");
                    break;
                }
            case RankerSkillTypeEnum.INC_HP:
                {
                    prefix = LabelDescManager.GetStr("RankerDataManager_CostTrainPointStr_blood");
                    break;
                }
            case RankerSkillTypeEnum.INC_DENFED:
                {
                    prefix = LabelDescManager.GetStr("RankerDataManager_CostTrainPointStr_defence");
                    break;
                }
        }
        // Shows the total value from the ranker data, which is the base stat plus the talent
        // bonus. An unmatched type keeps an empty prefix, and the lookup logs an error and gives
        // 0.
        float inc = mRankerData.GetRankerValueByType(mRankerTelentTypePro.mRankerSkillTypeEnum);
        return prefix + inc.ToString();
    }
    /// <summary>
    ///训练后加成效果描述
    /// </summary>
    public string GetNexIncStr()
    {
        return GetIncStr(1);
    }
    /// <summary>
    ///当前加成效果描述
    /// </summary>
    public string GetNowStr()
    {
        return GetIncStr(0);
    }

    /// <summary>
    /// 获得加成效果描述数字加成
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public string GetIncStr(int index)
    {
        // index 0 describes the current level and 1 the next; the max-level label also serves as
        // the text when no bonus row is found.
        string lvMax = LabelDescManager.GetStr("RankerDataManager_GetIncStr_lvmax");
        string prefix = LabelDescManager.GetStr("RankerDataManager_GetIncStr_attack");
        switch (mRankerTelentTypePro.mRankerSkillTypeEnum)
        {
            case RankerSkillTypeEnum.INC_ATK:
                {
                    prefix = LabelDescManager.GetStr("RankerDataManager_GetIncStr_attack");
                    // At level 0 with index 0, the zero text is returned directly and the table
                    // lookup is skipped.
                    if (index == 0 && mRankerData.tAtkLv == 0)
                    {
                        return prefix + " 0";
                    }
                    // The bonus is the row's tIncValue divided by 1000, so 1500 shows as 1.5. For
                    // attack, a result of zero or below shows the max-level label.
                    float inc = mRankerData.GetIncValueIndex(mRankerTelentTypePro.mRankerSkillTypeEnum, index);
                    if (inc <= 0)
                    {
                        return lvMax;
                    }
                    return prefix + inc.ToString();
                }
            case RankerSkillTypeEnum.INC_HP:
                {
                    prefix = LabelDescManager.GetStr("RankerDataManager_GetIncStr_blood");
                    if (index == 0 && mRankerData.tHpLv == 0)
                    {
                        return prefix + " +0";
                    }
                    float inc = mRankerData.GetIncValueIndex(mRankerTelentTypePro.mRankerSkillTypeEnum, index);
                    // For HP and defence, only exactly zero counts as no row.
                    if (inc == 0)
                    {
                        return lvMax;
                    }
                    return prefix + inc.ToString();
                }
            case RankerSkillTypeEnum.INC_DENFED:
                {
                    prefix = LabelDescManager.GetStr("RankerDataManager_GetIncStr_defence");
                    if (index == 0 && mRankerData.tDefendLv == 0)
                    {
                        return prefix + " +0";
                    }
                    float inc = mRankerData.GetIncValueIndex(mRankerTelentTypePro.mRankerSkillTypeEnum, index);
                    if (inc == 0)
                    {
                        return lvMax;
                    }
                    return prefix + inc.ToString();
                }
            default:
                {
                    break;
                }
        }
        // Unmatched skill types give an empty string.
        return string.Empty;
    }
}
