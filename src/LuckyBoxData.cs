/// <summary>
/// The player's state of one lucky box. tFreeNum is the free draws used today and tFreeCd the
/// epoch second from which the next free draw is allowed (LuckyBoxDataManager adds the table
/// cooldown to the server's time).
/// </summary>
public class LuckyBoxData
{
    public LuckyBoxPro mLuckyBoxPro;
    public int tFreeNum;
    public int tFreeCd;

    /// <summary>
    /// 0 while a free draw is available (free draws left today and the cooldown over), otherwise
    /// the table's single price.
    /// </summary>
    public int GetPriceOne()
    {
        if (tFreeNum < mLuckyBoxPro.tDailySendFreeNum && TimeManager.GetEpochSyn() >= tFreeCd)
        {
            return 0;
        }
        return mLuckyBoxPro.tOnePrice;
    }

    /// <summary>
    /// Ten single prices with the ten-draw discount, which is per thousand: price 100 and rate 900
    /// give 900. A free draw does not apply to ten draws.
    /// </summary>
    public int GetPriceTen()
    {
        return mLuckyBoxPro.tOnePrice * 10 * mLuckyBoxPro.tTenDiscountRate / 1000;
    }

    public string GetPriceOneStr()
    {
        return GetPriceOne().ToString();
    }

    public string GetPriceTenStr()
    {
        return GetPriceTen().ToString();
    }
}
