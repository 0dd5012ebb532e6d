/*
 * Stores the daily discount count and pro id read from a packet, and resolves the id against the
 * downloaded daily discount table on request.
 */
using UnityEngine;
using System.IO;

public class DailyDiscountDataManager
{
    public int tDailyGoodsDiscountCount;

    //今日折扣商品 (本区拥有的所有今日折扣商品）
    public int DailyGoodsDiscountProId;

    public DailyDiscountDataManager()
    {

    }

    public DailyGoodsDiscountPro GetDailyGoodsDiscountPro()
    {
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mDailyGoodsDiscountProDic.ContainsKey(DailyGoodsDiscountProId))
        {
            return Singleton<UserDataManager>.Instance.downLoadDataManager.mDailyGoodsDiscountProDic[DailyGoodsDiscountProId];
        }

        // A missing id is logged and null is returned, so callers must check the result.
        Debuger.LogError("DailyGoodsDiscountProId not found Id :" + DailyGoodsDiscountProId);
        return null;
    }

    public void InitDailyDiscountData(BinaryReader br)
    {
        tDailyGoodsDiscountCount = br.ReadInt32();
        DailyGoodsDiscountProId = br.ReadInt32();
    }
}
