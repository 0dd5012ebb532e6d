/// <summary>
/// A daily goods exchange: pay the cost goods, get the rule reward, at most texchangeLimit times a
/// day. Table columns (tab-separated): id, CostOfferPro id, RuleRewardPro id, exchange limit a day,
/// is-need-show.
/// </summary>
public class GoodsExchangePro
{
    public int tId;
    public CostOfferPro mCostOfferPro;
    public RuleRewardPro mRuleRewardPro;
    public int texchangeLimit;
    /// <summary>
    /// Listed only when 1.
    /// </summary>
    public int tIsNeedShow;
}
