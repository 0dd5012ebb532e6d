/*
 * Describes one row of the mechanism experience table: a growth-curve id, a level, the experience
 * for that level and the experience it gives when offered. Rows are parsed from tab-separated
 * text. GetMagicEquipExpPro finds the row in the downloaded list that matches a mechanism's curve
 * id and a given level.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 机关经验表
/// </summary>
public class MagicEquipExpPro
{
    /// <summary>
    /// 经验关系id
    /// </summary>
    public int tExpId;
    /// <summary>
    /// 机关等级
    /// </summary>
    public int tLv;
    /// <summary>
    /// 机关等级经验
    /// </summary>
    public int tLvExp;
    /// <summary>
    /// 机关等级可以献祭的经验
    /// </summary>
    public int tOfferExp;

    public MagicEquipExpPro() { }

    public MagicEquipExpPro(string text)
    {
        string[] split = text.Split('\t');
        int idx = 0;
        tExpId = int.Parse(split[idx++].Trim());
        tLv = int.Parse(split[idx++].Trim());
        tLvExp = int.Parse(split[idx++].Trim());
        tOfferExp = int.Parse(split[idx++].Trim());
    }
    /// <summary>
    /// Scans the whole list without stopping, so if several rows share the same curve id and level,
    /// the last one wins. Returns null and logs an error when no row matches.
    /// </summary>
    public static MagicEquipExpPro GetMagicEquipExpPro(MagicEquipPro mMagicEquipPro, int tLv)
    {
        MagicEquipExpPro mMagicEquipExpPro = null;
        List<MagicEquipExpPro> dcTemp = UserDataManager.Instance.downLoadDataManager.mMagicEquipExpProList;
        for (int i = 0; i < dcTemp.Count; i++)
        {
            if (mMagicEquipPro.tExpId == dcTemp[i].tExpId && tLv == dcTemp[i].tLv)
            {
                mMagicEquipExpPro = dcTemp[i];
            }
        }
        if (mMagicEquipExpPro == null)
            Debuger.LogError(string.Format("在MagicEquipExpPro中找不到MagicEquipPro，tExpId = {0} , tLv = {1}", mMagicEquipPro.tExpId, tLv));
        return mMagicEquipExpPro;
    }
}
