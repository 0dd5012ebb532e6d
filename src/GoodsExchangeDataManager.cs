/*
 * Keeps today's exchange count for each goods id. GoodsTodayExchangeDataInit clears and reloads
 * every count from a stream, while GoodsTodayExchangeDataChange reads a single id and count pair
 * and updates or adds that one entry.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GoodsTodayExchangeData
{
    public int tId;
    public int tNum;

    public GoodsTodayExchangeData()
    {

    }
}

public class GoodsExchangeDataManager
{
    public Dictionary<int, GoodsTodayExchangeData> mGoodsTodayExchangeDataDic = new Dictionary<int, GoodsTodayExchangeData>();

    public GoodsExchangeDataManager()
    {

    }

    public void GoodsTodayExchangeDataInit(BinaryReader br)
    {
        // Clearing means ids missing from the message have no entry afterwards, rather than a zero
        // count.
        mGoodsTodayExchangeDataDic.Clear();

        int goodsNum = br.ReadInt32();
        for(int i = 0; i < goodsNum; i++)
        {
            int id = br.ReadInt32();
            int tNum = br.ReadInt32();
            GoodsTodayExchangeData goodsTodayExchange = null;

            // Within one message a repeated id updates the same object, so its last count is kept.
            if (mGoodsTodayExchangeDataDic.ContainsKey(id))
            {
                goodsTodayExchange = mGoodsTodayExchangeDataDic[id];
                goodsTodayExchange.tNum = tNum;
            }
            else
            {
                goodsTodayExchange = new GoodsTodayExchangeData();
                goodsTodayExchange.tNum = tNum;
                goodsTodayExchange.tId = id;
            }
            
            mGoodsTodayExchangeDataDic[id] = goodsTodayExchange;
            Debug.LogError("init:" + id + " " + tNum);
        }
    }

    public void GoodsTodayExchangeDataChange(BinaryReader br)
    {
        int id = br.ReadInt32();
        int tNum = br.ReadInt32();
        GoodsTodayExchangeData goodsTodayExchange = null;

        // An unknown id gets a new entry; a known one keeps its object and only tNum changes.
        if (mGoodsTodayExchangeDataDic.ContainsKey(id))
        {
            goodsTodayExchange = mGoodsTodayExchangeDataDic[id];
            goodsTodayExchange.tNum = tNum;
        }
        else
        {
            goodsTodayExchange = new GoodsTodayExchangeData();
            goodsTodayExchange.tNum = tNum;
            goodsTodayExchange.tId = id;
        }

        mGoodsTodayExchangeDataDic[id] = goodsTodayExchange;
        Debug.LogError("change:" + id + " " + tNum);
    }
}
