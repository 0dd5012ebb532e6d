using System.Collections.Generic;

/// <summary>
/// Goods an equipment break or a goods exchange costs. EquipPro hands out a new, empty one when its
/// cost id is not in mCostOfferProDic, so the list is never null. Table columns (tab-separated): id,
/// then the cost goods as (table type, goods id, count) triples to the end of the row; a table type
/// of 0 marks an empty slot.
/// </summary>
public class CostOfferPro
{
    public int tId;
    public List<RewardGoodPro> rewardGoodProList = new List<RewardGoodPro>();
}
