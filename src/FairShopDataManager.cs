/*
 * Keeps a purchase count per shop item id from incoming packets, and filters the downloaded fair
 * shop table by tab label for display. InitFairShopLog clears the map and then reuses
 * FairShopLogChange to apply a list of id and count pairs, while FairShopBuyGoods overwrites a
 * single entry. ShopType builds a new filtered list ordered by tIndex, and ShowGoodsType caches
 * the item or gem record behind a shop row.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/**************
 * 游戏商店管理器
 * **************/

public class FairShopDataManager
{

    public Dictionary<int, int> mBuyLogMap = new Dictionary<int, int>();
    public GemPro mGemPro;
    public ItemPro mItemPro;

    #region 商店消息初始化

    //获取商店数据
    public void InitFairShopLog(BinaryReader br)
    {
        mBuyLogMap.Clear();
        FairShopLogChange(br);
    }

    public void FairShopLogChange(BinaryReader br)
    {
        int num = br.ReadInt32();
        for (int i = 0; i < num; i++)
        {
            int id = br.ReadInt32();
            int tBuyCount = br.ReadInt32();
            Debug.LogError("FairShopBuyLog id = " + id + " buyCount = " + tBuyCount);

            // Counts are assigned, not added, so each pair carries the absolute count for its id.
            mBuyLogMap[id] = tBuyCount;
        }
    }

    public void FairShopBuyGoods(BinaryReader br) 
    {
        int id = br.ReadInt32();
        int tBuyCount = br.ReadInt32();
        mBuyLogMap[id] = tBuyCount;
    }

    public void ShowGoodsType(FairShopPro mFairShopPro)
    {
        // Goods types other than normal item and gem leave both cached fields unchanged.
        switch (mFairShopPro.tGoodsType)
        {
            case TableType.TABLE_TYPE_NORMA_ITEM:
                {
                    mItemPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mItemProList[mFairShopPro.tGoodsId];
                    break;
                }
            case TableType.TABLE_TYPE_GEM:
                {
                    mGemPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList[mFairShopPro.tGoodsId];
                    break;
                }
        }
    }

    public List<FairShopPro> ShopType(int mType)
    {
        List<FairShopPro> mList = Singleton<UserDataManager>.Instance.downLoadDataManager.mFairShopProList;
        List<FairShopPro> mList2 = new List<FairShopPro>();
        // Types other than 1 and 2 match no case and return an empty list.
        switch (mType)
        {
            case 1://装备
                {
                    foreach (FairShopPro shopPro in mList)
                    {
                        if (shopPro.tLabel == 1) //1装备
                        {
                            mList2.Add(shopPro);
                        }
                    }
                    break;
                }
            case 2://道具
                {
                    foreach (FairShopPro shopPro in mList)
                    {
                        if (shopPro.tLabel == 2) //2道具
                        {
                            mList2.Add(shopPro);
                        }
                    }
                    break;
                }
        }
        mList2.Sort(SortByNeedTable);
        return mList2;
    }
    /// <summary>
    /// Orders by tIndex descending, so tIndex 5 sorts before 3.
    /// </summary>
    private int SortByNeedTable(FairShopPro p1, FairShopPro p2)
    {
        if (p1.tIndex > p2.tIndex)
        {
            return -1;
        }
        if (p1.tIndex < p2.tIndex)
        {
            return 1;
        }
        return 0;
    }
    
    #endregion
}
