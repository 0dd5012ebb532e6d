/// <summary>
/// The daily discount pack. Row layout: id, reward table type, reward goods id, reward count,
/// original gold price, discounted gold price, daily buy limit, VIP level limit, hero texture
/// name. The reward is built by CreateRewardPro, so its table (item, hero, ...) must be loaded
/// first; an unknown reward leaves mRewardGoodPro null.
/// </summary>
public class DailyGoodsDiscountPro
{
    public int tid;
    public RewardGoodPro mRewardGoodPro;
    public int tSrcCostGold;
    public int tNowCostGold;
    public int tDailyCanBuyNum;
    /// <summary>
    /// Buying needs a VIP level strictly above this.
    /// </summary>
    public int tVipLimit;
    /// <summary>
    /// Texture under Resources/HeroTex.
    /// </summary>
    public string tShowImg;

    public DailyGoodsDiscountPro(string text)
    {
        string[] split = text.Split('\t');
        int idx = 0;
        tid = int.Parse(split[idx++].Trim());
        mRewardGoodPro = Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(split, ref idx);
        tSrcCostGold = int.Parse(split[idx++].Trim());
        tNowCostGold = int.Parse(split[idx++].Trim());
        tDailyCanBuyNum = int.Parse(split[idx++].Trim());
        tVipLimit = int.Parse(split[idx++].Trim());
        tShowImg = split[idx++].Trim();
    }
}
