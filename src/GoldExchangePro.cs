/// <summary>
/// What a gold exchange ("点金") gives. Row layout: user attribute id (3 silver, otherwise exploit;
/// it is also the exchange id), base amount, amount added per player level, amount added per
/// earlier purchase of the day.
/// </summary>
public class GoldExchangePro
{
    public int tUserAttrId;
    private int tBaseNum;
    private int tLvAddNum;
    private int tBuyNumAddNum;

    public GoldExchangePro(string text)
    {
        string[] split = text.Split('\t');
        int idx = 0;
        tUserAttrId = int.Parse(split[idx++].Trim());
        tBaseNum = int.Parse(split[idx++].Trim());
        tLvAddNum = int.Parse(split[idx++].Trim());
        tBuyNumAddNum = int.Parse(split[idx++].Trim());
    }

    /// <summary>
    /// Amount the buyNum-th purchase of the day gives a player of level lv: base + lv * per-level +
    /// (buyNum - 1) * per-purchase. Example: base 1000, 50 per level, 100 per purchase, level 10,
    /// third purchase gives 1000 + 500 + 200 = 1700.
    /// </summary>
    public int GetNum(int lv, int buyNum)
    {
        return tBaseNum + lv * tLvAddNum + (buyNum - 1) * tBuyNumAddNum;
    }
}
