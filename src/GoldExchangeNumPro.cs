/// <summary>
/// Price of the n-th gold exchange of the day. Row layout: exchange id (a GoldExchangePro
/// tUserAttrId), purchase number, gold cost, VIP level needed. The GoldExchangePro table must be
/// loaded first; an unknown exchange id is logged and leaves goldExchangePro null. A blank line
/// throws.
/// </summary>
public class GoldExchangeNumPro
{
    public int tGoldExchangeProId;
    public int tBuyNum;
    public int tCostGold;
    public int tNeedVipLv;
    public GoldExchangePro goldExchangePro;

    public GoldExchangeNumPro(string text)
    {
        string[] split = text.Split('\t');
        int idx = 0;
        tGoldExchangeProId = int.Parse(split[idx++].Trim());
        tBuyNum = int.Parse(split[idx++].Trim());
        tCostGold = int.Parse(split[idx++].Trim());
        tNeedVipLv = int.Parse(split[idx++].Trim());
        if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mGoldExchangeProDic.TryGetValue(tGoldExchangeProId, out goldExchangePro))
            Debuger.LogError("GoldExchangeNumPro goldExchangePro not found, id = " + tGoldExchangeProId);
    }
}
