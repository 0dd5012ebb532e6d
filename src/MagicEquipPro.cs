/*
 * Parses and serves one row of the mechanism table and implements ICard for display. The
 * constructor reads the fixed columns, then three effect ids and six chip ids, and resolves them
 * against the downloaded gem effect and chip tables. Those tables must therefore be filled before
 * this row is parsed. The description helpers join the effects' level-scaled texts, and GetMaxLv
 * reads the highest level from the experience table.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 机关表
/// </summary>
public class MagicEquipPro : ICard
{
    /// <summary>
    /// 机关Id
    /// </summary>
    public int tId;
    /// <summary>
    /// 名称
    /// </summary>
    public string tName;
    /// <summary>
    /// 描述
    /// </summary>
    public string tDesc;
    /// <summary>
    /// 图片资源地址
    /// </summary>
    public string tImg;
    /// <summary>
    /// 品质
    /// </summary>
    public CommonColorTypeEnum tCommonColorType;
    /// <summary>
    /// 机关类型
    /// </summary>
    public MagicType tType;
    /// <summary>
    /// 经验成长曲线Id
    /// </summary>
    public int tExpId;
    /// <summary>
    /// 机关效果列表 GemEffectPro.cs
    /// </summary>
    private int tEffectNum = 3;
    /// <summary>
    /// Filled from the tEffectNum effect columns of the row. Zero and unknown ids are left out, so
    /// the list can hold fewer than three entries.
    /// </summary>
    public List<GemEffectPro> mEffectProList;
    /// <summary>
    /// 专属机关芯片数量
    /// </summary>
    private int countTemp = 6;
    /// <summary>
    /// 机关芯片列表
    /// </summary>
    public List<int> tMagicChipId;
    /// <summary>
    /// 机关芯片列表
    /// </summary>
    public List<MagicChipPro> tMagicChipProList;
    /// <summary>
    /// 类型描述
    /// </summary>
    public string tTypeDesc;

    public MagicEquipPro() { }

    /// <summary>
    /// Expects 17 tab-separated columns, read in order by the shared idx counter: seven fixed
    /// fields, three effect ids, six chip ids and the type description.
    /// </summary>
    public MagicEquipPro(string text)
    {
        string[] split = text.Split('\t');
        int idx = 0;
        tId = int.Parse(split[idx++].Trim());
        tName = split[idx++].Trim();
        tDesc = split[idx++].Trim();
        tImg = split[idx++].Trim();
        tCommonColorType = (CommonColorTypeEnum)int.Parse(split[idx++].Trim());
        tType = (MagicType)int.Parse(split[idx++].Trim());
        tExpId = int.Parse(split[idx++].Trim());
        mEffectProList = new List<GemEffectPro>();
        for (int i = 0; i < tEffectNum; i++)
        {
            int tGemEffectId = int.Parse(split[idx++]);
            // An id of 0 marks an empty effect slot and is skipped quietly; any other id missing
            // from the table is logged and skipped.
            if (UserDataManager.Instance.downLoadDataManager.mGemEffectProList.ContainsKey(tGemEffectId))
                mEffectProList.Add(UserDataManager.Instance.downLoadDataManager.mGemEffectProList[tGemEffectId]);
            else if (tGemEffectId == 0) { }
            else
                Debuger.LogError("mGemEffectPro not found ，id: " + tGemEffectId + " in mGemEffectProList : " + tId);
        }
        tMagicChipId = new List<int>();
        for (int i = 0; i < countTemp; i++)
        {
            tMagicChipId.Add(int.Parse(split[idx++].Trim()));
        }
        tTypeDesc = split[idx++].Trim();
        Dictionary<int, MagicChipPro> dcTemp = UserDataManager.Instance.downLoadDataManager.mMagicChipProList;
        tMagicChipProList = new List<MagicChipPro>();
        // Resolves the six stored chip ids the same way as the effects. Because zero and unknown
        // ids are dropped, positions in tMagicChipProList need not match positions in
        // tMagicChipId.
        for (int i = 0; i < countTemp; i++)
        {
            if (dcTemp.ContainsKey(tMagicChipId[i]))
                tMagicChipProList.Add(dcTemp[tMagicChipId[i]]);
            else if (tMagicChipId[i] == 0)
            { }
            else
                Debuger.LogError("mMagicChipProList not found ，id: " + tMagicChipId[i] + " in mMagicChipProList : " + tId);
        }
    }
    /// <summary>
    /// 通过等级获得描述上的加法Lv * @Num + @Base
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public string GetEffectDesc(int level)
    {
        // Joins each effect's text for the level with three spaces between entries and none at the
        // end. Three effects give "a   b   c", and no effects give an empty string.
        string dcTemp = string.Empty;
        for (int i = 0; i < mEffectProList.Count; i++)
        {
            dcTemp += mEffectProList[i].GetDescWithLv(level);
            if (i < mEffectProList.Count - 1) dcTemp += "   ";
        }
        return dcTemp;
    }
    /// <summary>
    /// 通过类型获取描述上的加法 Lv * @Num + @Base
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public string GetEffectDesc(int typeId, int level)
    {
        // typeId is a position in mEffectProList, not an effect type id; a position past the
        // resolved effects throws.
        return mEffectProList[typeId].GetDescWithLv(level);
    }
    /// <summary>
    /// 通过等级获得描述上的加法Lv * @Num
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public string GetDescUpLvAdd(int level)
    {
        // Joins the parts the same way as GetEffectDesc, but each part comes from the effect's
        // GetDescUpLvAdd.
        string dcTemp = string.Empty;
        for (int i = 0; i < mEffectProList.Count; i++)
        {
            dcTemp += mEffectProList[i].GetDescUpLvAdd(level);
            if (i < mEffectProList.Count - 1) dcTemp += "   ";
        }
        return dcTemp;
    }
    public string GetTypeDesc()
    {
        string dcTemp = string.Empty;
        // Fills the localized template with the type description, then puts a newline after every
        // character except the last, so "AB" becomes A, newline, B for vertical display.
        string typeDescTemp = string.Format(LabelDescManager.GetStr("MagicEquipPro_TypeDesc"), tTypeDesc);
        for (int i = 0; i < typeDescTemp.Length; i++)
        {
            if (i < typeDescTemp.Length - 1)
            {
                dcTemp += typeDescTemp[i] + "\n";
            }
            else
            {
                dcTemp += typeDescTemp[i];
            }
        }
        return dcTemp;
    }
    public bool ContainMagicChip(Dictionary<int, MagicChipData> mMagicChipDataDic)
    {
        // Returns true as soon as the player's chip data held by the magic data manager shows a
        // count above zero for any chip of this mechanism. Returns false when none do or when the
        // chip list is empty.
        for (int i = 0; i < tMagicChipProList.Count; i++)
        {
            MagicChipData mMagicChipData = null;
            UserDataManager.Instance.mMagicDataManager.mMagicChipDataList.TryGetValue(tMagicChipProList[i].tId, out mMagicChipData);
            if (mMagicChipData != null && mMagicChipData.tNum > 0) return true;
        }
        return false;
    }

    /// <summary>
    /// 重写ICard
    /// </summary>
    /// <returns></returns>
    public TableType GetTableType()
    {
        return TableType.TABLE_TYPE_MAGIC;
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

    public string GetColorRGB()
    {
        // The colour comes from this row's quality column, unlike chips, which always use gold.
        return UserDataManager.Instance.downLoadDataManager.mCommonColorTypeList[tCommonColorType].tRGBColor;
    }

    public CommonColorTypePro GetCommonColor()
    {
        return UserDataManager.Instance.downLoadDataManager.mCommonColorTypeList[tCommonColorType];
    }
    /// <summary>
    /// 通过经验表取最高等级 策划定的3级
    /// </summary>
    /// <returns></returns>
    public static int GetMaxLv()
    {
        // Takes the highest tLv over every row of the experience table, across all curve ids; an
        // empty table gives 0.
        int maxLv = 0;
        List<MagicEquipExpPro> tempList = UserDataManager.Instance.downLoadDataManager.mMagicEquipExpProList;
        for (int i = 0; i < tempList.Count; i++)
        {
            if (maxLv < tempList[i].tLv)
                maxLv = tempList[i].tLv;
        }
        return maxLv;
    }
}
