using System.Collections.Generic;

/// <summary>
/// A rune (虎符). Row layout: id, name, sprite name, colour (CommonColorTypeEnum), rune orb id
/// (RunesBasePro), how many equal orbs make it, league level that opens it in the rune shop (0 =
/// not sold there), shop price in dan souls, level-up exp per level, then gem effect ids to the
/// end of the row. An effect id of 0 is an empty slot; an unknown one is logged and skipped, so
/// the gem effect table must be loaded first.
/// </summary>
public class RunesPro : ICard
{
    public int tRunesId;
    public string tRunesName;
    public string tRunesImg;
    public CommonColorTypeEnum tCommonColorType;
    public int tRunesBaseProId;
    public int tRunesBaseCount;
    public int tOpenLv;
    public int tDanSoulExchangeNeedNum;
    private int tLvUpExp;
    public List<GemEffectPro> gemEffectProList = new List<GemEffectPro>();

    public RunesPro(string text)
    {
        string[] split = text.Split('\t');
        int idx = 0;
        tRunesId = int.Parse(split[idx++].Trim());
        tRunesName = split[idx++].Trim();
        tRunesImg = split[idx++].Trim();
        tCommonColorType = (CommonColorTypeEnum)int.Parse(split[idx++].Trim());
        tRunesBaseProId = int.Parse(split[idx++].Trim());
        tRunesBaseCount = int.Parse(split[idx++].Trim());
        tOpenLv = int.Parse(split[idx++].Trim());
        tDanSoulExchangeNeedNum = int.Parse(split[idx++].Trim());
        tLvUpExp = int.Parse(split[idx++].Trim());
        Dictionary<int, GemEffectPro> effects = Singleton<UserDataManager>.Instance.downLoadDataManager.mGemEffectProList;
        while (idx < split.Length)
        {
            int effectId = int.Parse(split[idx++].Trim());
            if (effects.ContainsKey(effectId))
                gemEffectProList.Add(effects[effectId]);
            else if (effectId != 0)
                Debuger.LogError("RunesPro gemEffectPro not found, id = " + effectId + " in RunesPro " + tRunesId);
        }
    }

    public CommonColorTypePro mCommonColorTypePro
    {
        get { return Singleton<UserDataManager>.Instance.downLoadDataManager.mCommonColorTypeList[tCommonColorType]; }
    }

    /// <summary>
    /// Exp needed to go from level lv to lv + 1: lv times the per-level exp.
    /// </summary>
    public int mLvUpExp(int lv)
    {
        return tLvUpExp * lv;
    }

    /// <summary>
    /// Every effect's text at level lv, one per line.
    /// </summary>
    public string GetDescStr(int lv)
    {
        List<string> lines = new List<string>();
        foreach (GemEffectPro effect in gemEffectProList)
        {
            lines.Add(effect.GetDescWithLv(lv));
        }
        return string.Join("\n", lines.ToArray());
    }

    public TableType GetTableType()
    {
        return TableType.TABLE_TYPE_RUNES;
    }

    public int GetId()
    {
        return tRunesId;
    }

    public string GetName()
    {
        return tRunesName;
    }

    public string GetImg()
    {
        return tRunesImg;
    }

    /// <summary>
    /// The level 1 effect text.
    /// </summary>
    public string GetDesc()
    {
        return GetDescStr(1);
    }

    public int GetNum()
    {
        return 1;
    }

    public string GetColorRGB()
    {
        return mCommonColorTypePro.tRGBColor;
    }

    public CommonColorTypePro GetCommonColor()
    {
        return mCommonColorTypePro;
    }
}
