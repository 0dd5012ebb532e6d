/*
 * Parses one relic forge rule row and looks up its item and its next equipment.
 */
using UnityEngine;

public class RuleRelicForgePro
{
    public int tId;
    public int tEquipProId;
    public int tItemProId;
    public int tNum;
    public int tNextEquipProId;

    /// <summary>
    /// Reads five tab-separated integer columns in this order: id, equipment id, item id, count,
    /// next equipment id.
    /// </summary>
    public RuleRelicForgePro(string text)
    {
        string[] split = text.Split('\t');
        int idx = 0;
        tId = int.Parse(split[idx++].Trim());
        tEquipProId = int.Parse(split[idx++].Trim());
        tItemProId = int.Parse(split[idx++].Trim());
        tNum = int.Parse(split[idx++].Trim());
        tNextEquipProId = int.Parse(split[idx++].Trim());

    }

    /// <summary>
    /// Looks up tItemProId in the downloaded item table; GetNextEquipPro does the same for
    /// tNextEquipProId.
    /// </summary>
    public ItemPro GetItemPro()
    {
        return UserDataManager.Instance.downLoadDataManager.mItemProList[tItemProId];
    }
    public EquipPro GetNextEquipPro()
    {
        return UserDataManager.Instance.downLoadDataManager.mEquipProList[tNextEquipProId];
    }
}
