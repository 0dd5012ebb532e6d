/*
 * Holds one reward slot of a FriendChipPro row, built from five column strings that have already
 * been split: table type, goods id and three integer values. The goods become a RewardGoodPro
 * through CreateRewardPro with a count of 0.
 */
using System;

/// <summary>
/// 奖励信息
/// </summary>
public class FriendChipInfo
{
    public TableType tTableType;

    public int tGoodsId;

    public RewardGoodPro mRewardGoodPro;

    public int tValuea;

    public int tValueb;

    public int tValuec;

    public FriendChipInfo()
    { }

    public FriendChipInfo(string str1, string str2, string str3, string str4, string str5)
    {

        tTableType = (TableType)int.Parse(str1.Trim());

        tGoodsId = int.Parse(str2.Trim());

        mRewardGoodPro = Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(tTableType, tGoodsId, 0, false);


        tValuea = int.Parse(str3.Trim());



        tValueb = int.Parse(str4.Trim());


        tValuec = int.Parse(str5.Trim());

    }
}
