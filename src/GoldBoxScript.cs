using UnityEngine;

/// <summary>
/// One lucky box of the treasure-box panel: its name, the price of one draw (0 while a free draw
/// is available) and of ten, and the two draw buttons. A draw hands the box and mode to the
/// WineManager, which checks the balance and sends the request.
/// </summary>
public class GoldBoxScript : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel onePriceLabel;
    public UILabel tenPriceLabel;
    public GameObject oneBtn;
    public GameObject tenBtn;

    private LuckyBoxData mLuckyBoxData;
    private WineManager mWineManager;

    public void Init(LuckyBoxData luckyBoxData, WineManager wineManager)
    {
        mLuckyBoxData = luckyBoxData;
        mWineManager = wineManager;
        nameLabel.text = luckyBoxData.mLuckyBoxPro.tName;
        onePriceLabel.text = luckyBoxData.GetPriceOneStr();
        tenPriceLabel.text = luckyBoxData.GetPriceTenStr();
        UIEventListener.Get(oneBtn).onClick = DrawOne;
        UIEventListener.Get(tenBtn).onClick = DrawTen;
    }

    void DrawOne(GameObject sender)
    {
        Draw(true, mLuckyBoxData.GetPriceOne());
    }

    void DrawTen(GameObject sender)
    {
        Draw(false, mLuckyBoxData.GetPriceTen());
    }

    private void Draw(bool one, int price)
    {
        mWineManager.mLuckBoxPro = mLuckyBoxData;
        mWineManager.gold = mLuckyBoxData.mLuckyBoxPro.mUserAttrPro.tId == AttrType.ATTR_GOLD;
        mWineManager.price = price;
        mWineManager.one = one;
        mWineManager.ClickAgainBtn();
    }
}
