using System.Collections.Generic;

/// <summary>
/// Equipment training lookups from the tables: the relic forge recipes an equipment can use and
/// the materials its evolution takes.
/// </summary>
public class EquipTrainDataManager
{
    /// <summary>
    /// Forge recipes (RuleRelicForgePro rows) for this equipment id, in table order. Rows whose
    /// relic item or resulting equipment is not in the tables are left out.
    /// </summary>
    public List<RuleRelicForgePro> GetCanUseRelicForgePro(int equipProId)
    {
        DownLoadDataManger downLoadDataManager = Singleton<UserDataManager>.Instance.downLoadDataManager;
        return downLoadDataManager.mRuleRelicForgeProList.FindAll(o => o.tEquipProId == equipProId
            && downLoadDataManager.mItemProList.ContainsKey(o.tItemProId)
            && downLoadDataManager.mEquipProList.ContainsKey(o.tNextEquipProId));
    }

    /// <summary>
    /// One entry per evolution material of the equipment (EquipPro.mOfferProList), with the number
    /// the player owns. A material whose card is not in the tables (DownLoadDataManger.CheckData left
    /// it unset) is left out.
    /// </summary>
    public List<EquipTurnShowData> GetEquipTurnShowDataList(EquipData equipData)
    {
        List<EquipTurnShowData> list = new List<EquipTurnShowData>();
        foreach (OfferPro offerPro in equipData.mEquipPro.mOfferProList)
        {
            if (offerPro.mCard == null)
            {
                continue;
            }
            EquipTurnShowData data = new EquipTurnShowData();
            data.offerPro = offerPro;
            data.tOwnNum = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(offerPro.mCard);
            list.Add(data);
        }
        return list;
    }
}
