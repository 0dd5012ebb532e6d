/// <summary>
/// A lucky box (tavern draw). LoadLuckyBoxPro fills it from the columns id, name, guaranteed
/// reward text, price attribute id, single price, ten-draw discount rate (per thousand), free
/// cooldown in seconds, daily free draws.
/// </summary>
public class LuckyBoxPro
{
    public int tId;
    public string tName;
    public string tSureRewardDesc;
    /// <summary>
    /// The currency the box is paid in (gold or silver).
    /// </summary>
    public UserAttrPro mUserAttrPro;
    public int tOnePrice;
    public int tTenDiscountRate;
    public int tFreeCd;
    public int tDailySendFreeNum;
}
