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
    /// the player owns. The material's card is looked up here when the table left it unset; a
    /// material whose card is not in the tables is logged and left out.
    /// </summary>
    public List<EquipTurnShowData> GetEquipTurnShowDataList(EquipData equipData)
    {
        List<EquipTurnShowData> list = new List<EquipTurnShowData>();
        foreach (OfferPro offerPro in equipData.mEquipPro.mOfferProList)
        {
            if (offerPro.mCard == null)
            {
                RewardGoodPro reward = Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(offerPro.tTableType, offerPro.tGoodsId, offerPro.tNum);
                if (reward == null || reward.mCard == null)
                {
                    continue;
                }
                offerPro.mCard = reward.mCard;
            }
            EquipTurnShowData data = new EquipTurnShowData();
            data.offerPro = offerPro;
            data.tOwnNum = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(offerPro.mCard);
            list.Add(data);
        }
        return list;
    }
}
