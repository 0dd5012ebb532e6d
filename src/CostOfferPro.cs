using System.Collections.Generic;

/// <summary>
/// Goods an equipment break costs. EquipPro hands out a new, empty one when its cost id is not in
/// mCostOfferProDic, so the list is never null.
/// </summary>
public class CostOfferPro
{
    public int tId;
    public List<RewardGoodPro> rewardGoodProList = new List<RewardGoodPro>();
}
