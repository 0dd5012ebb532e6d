/*
 * Parses one shop row: id, label, index, goods table type, goods id, price, buy limit and required
 * rank, read in that order from eight tab-separated columns. The goods are turned into a display
 * reward object at construction time.
 */
using System;

public class FairShopPro
{
    public int tId;

    public int tLabel;

    public int tIndex;

    public TableType tGoodsType;

    public int tGoodsId;

    public int tPrice;

    public int tBuyLimit;

    public int tNeedRank;

    public RewardGoodPro mRewardGoodPro;

    public FairShopPro()
    { }
    public FairShopPro(string text)
    {
        int i = 0;

        string[] tStrArray = text.Split('\t');

        tId = int.Parse(tStrArray[i++].Trim());
        tLabel= int.Parse(tStrArray[i++].Trim());
        tIndex = int.Parse(tStrArray[i++].Trim());
        tGoodsType= (TableType)int.Parse(tStrArray[i++].Trim());
        tGoodsId = int.Parse(tStrArray[i++].Trim());
        tPrice = int.Parse(tStrArray[i++].Trim());
        tBuyLimit = int.Parse(tStrArray[i++].Trim());
        tNeedRank = int.Parse(tStrArray[i++].Trim());

        // The goods are built from the type and id parsed just above, with a count of 0, through
        // CreateRewardPro on the shared download data manager.
        mRewardGoodPro = Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(tGoodsType, tGoodsId, 0, false);
    }
}
