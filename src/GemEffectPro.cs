/*
 * Parses one tab-separated row into a gem effect record and turns its numeric value into display
 * text. The constructor fills the fields in column order. The four values and the growth rate are
 * kept in EncInt fields that are reached only through the int properties below. GetIntValue
 * derives the value at a level from the base value and the growth rate. The public description
 * methods pass the base value, a level's value or the step between two levels into the private
 * GetDesc, which scales and formats the number by effect type and splices it into tDesc.
 */
using System;

public class GemEffectPro {

    public int tId;
    public string tDesc;
    public GemEffectTypeEnum effectType;
    
    /// <summary>
    /// Backing stores for tValue1 to tValue4 and tGrowUpRate. Read and write them through the
    /// matching properties, not directly.
    /// </summary>
    private EncInt tValue1Enc;
    private EncInt tValue2Enc;
    private EncInt tValue3Enc;
    private EncInt tValue4Enc;
    public GemEquationType equationType;
    private EncInt tGrowUpRateEnc;
    public string tImgName;

    public GemEffectPro(string str) {

        int columnNum = 7;
        // The row is split on tabs only. Each cell is read with index++, so the order of the
        // statements below is the column order.
        string[] strArray = str.Split(new char[] { '\t' });

        // A short row logs an error and returns early, leaving every field at its default: 0, null
        // or the enum's zero value.
        if (strArray.Length < columnNum) {
            Debuger.LogError("LoadGemEffectPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + strArray.Length);
            return;
        }
        int index = 0;
        // int.Parse throws on empty or non-numeric text, so one malformed numeric cell aborts
        // construction with an exception.
        this.tId = int.Parse(strArray[index++].Trim());
        // tDesc is kept untrimmed because GetDesc later uses it as a format string.
        this.tDesc = strArray[index++];
        this.effectType = (GemEffectTypeEnum)int.Parse(strArray[index++]);
        this.tValue1 = int.Parse(strArray[index++].Trim());
        this.tValue2 = int.Parse(strArray[index++].Trim());
        this.tValue3 = int.Parse(strArray[index++].Trim());
        this.tValue4 = int.Parse(strArray[index++].Trim());
        this.equationType = (GemEquationType)int.Parse(strArray[index++].Trim());
        this.tGrowUpRate = int.Parse(strArray[index++].Trim());
        this.tImgName = strArray[index++].Trim();

    }

    public int tValue1
    {
        get
        {
            return this.tValue1Enc.value;
        }
        set
        {
            this.tValue1Enc.value = value;
        }
    }
    public int tValue2
    {
        get
        {
            return this.tValue2Enc.value;
        }
        set
        {
            this.tValue2Enc.value = value;
        }
    }
    public int tValue3
    {
        get
        {
            return this.tValue3Enc.value;
        }
        set
        {
            this.tValue3Enc.value = value;
        }
    }
    public int tValue4
    {
        get
        {
            return this.tValue4Enc.value ;
        }
        set
        {
            this.tValue4Enc.value = value;
        }
    }
    public int tGrowUpRate
    {
        get
        {
            return this.tGrowUpRateEnc.value;
        }
        set
        {
            this.tGrowUpRateEnc.value = value;
        }
    }


    /// <summary>
    /// Scales the raw integer by effect type. Drain and immunity types are multiplied by 0.001 and
    /// shown with two decimals (150 gives "0.15"). Flat stat types are shown unscaled (120 gives
    /// "120"). Rate and percent types are multiplied by 0.1 and shown with one decimal (55 gives
    /// "5.5"). Unlisted types, and any value that scales to 0, produce an empty string.
    /// </summary>
    private string GetDesc(int value) {
        float fDesc = 0;
        string sDesc = string.Empty;
        switch (this.effectType) {
            case GemEffectTypeEnum.GEM_EFFCET_SUCK_BLOOD:
            case GemEffectTypeEnum.GEM_EFFECT_IMMUNITYBADEFFECT:
                fDesc = value * 0.001f;
                sDesc = string.Format("{0:0.00}", fDesc);
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_ATK:
            case GemEffectTypeEnum.GEM_EFFECT_ADD_HP:
            case GemEffectTypeEnum.GEM_EFFECT_ADD_DEFEND:
            case GemEffectTypeEnum.GEM_EFFECT_ADD_LEADER:
            case GemEffectTypeEnum.GEM_EFFECT_ADD_MINHURT:
            case GemEffectTypeEnum.GEM_EFFECT_ADD_ATKSORT:
                fDesc = value;
                sDesc = string.Format("{0:0}", fDesc);
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_AVOID:
            case GemEffectTypeEnum.GEM_EFFECT_ADD_CRITRATE:
            case GemEffectTypeEnum.GEM_EFFECT_ADD_BLOCKRATE:
            case GemEffectTypeEnum.GEM_EFFECT_ADD_SKILLCRITRATE:
            case GemEffectTypeEnum.GEM_EFFECT_ADD_HITRATE:
            case GemEffectTypeEnum.GEM_EFFECT_ADD_SKILLLINKRATE:
            case GemEffectTypeEnum.GEM_EFFECT_ADD_HITLINKRATE:
            case GemEffectTypeEnum.GEM_EFFECT_ADD_TURNATKRATE:
                fDesc = value * 0.1f;
                sDesc = string.Format("{0:0.0}", fDesc);
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_ATKPCT:
            case GemEffectTypeEnum.GEM_EFFECT_ADD_HPPCT:
            case GemEffectTypeEnum.GEM_EFFECT_ADD_DEFENDPCT:
            case GemEffectTypeEnum.GEM_EFFECT_ADD_MINHURTPCT:
            case GemEffectTypeEnum.GEM_EFFECT_ADD_ATKSORTPCT:
                fDesc = value * 0.1f;
                sDesc = string.Format("{0:0.0}", fDesc);
                break;
            default:
                fDesc = 0;
                break;
        }
        // When tDesc has neither a {0} placeholder nor a '+', "+{0}" is appended. For example, the
        // label "Attack" with ADD_ATK value 120 becomes "Attack+120". A tDesc that has '+' but no
        // {0} comes back unchanged from Format.
        if (fDesc != 0) {
            string showDesc = this.tDesc;
            if (!showDesc.Contains("{0}") && !showDesc.Contains("+")) {
                showDesc += "+{0}";
            }
            return string.Format(showDesc, sDesc);
        }
        return string.Empty;
    }

    /// <summary>
    /// Describes tValue1 alone, which is also the level-1 value under GetIntValue.
    /// </summary>
    public string GetDesc() {
        return GetDesc(this.tValue1);
    }
    /// <summary>
    /// Describes the full value at level lv as computed by GetIntValue.
    /// </summary>
    public string GetDescWithLv(int lv) {
        return this.GetDesc(GetIntValue(lv)).Replace("+{0}", string.Empty);
    }

    /// <summary>
    /// Describes the gain from lv to lv+1. With the linear formula this difference is always
    /// tGrowUpRate, so a rate of 20 gives 20 at any level.
    /// </summary>
    public string GetDescUpLvAdd(int lv) {
        return this.GetDesc((GetIntValue(lv + 1) - GetIntValue(lv)));
    }

    /// <summary>
    /// Linear growth counted from level 1. With base 100 and rate 20, lv 3 gives 100 + 2*20 = 140.
    /// lv 1 gives the base, and lv 0 gives the base minus one rate.
    /// </summary>
    public int GetIntValue(int lv) {
        return this.tValue1 + (lv - 1) * this.tGrowUpRate;
    }
}
