/*
 * A gem stack exposed as a card. Display calls forward to mGemPro, and GetId returns the config
 * id.
 */
using UnityEngine;

// 存储宝石信息
public class GemData : ICard, ISendCard
{
    public int tGemProId;
    public int tIsTemp;
    public int mNum;
    public GemPro mGemPro;
    public TableType GetTableType()
    {
        return TableType.TABLE_TYPE_GEM;
    }

    public int GetId()
    {
        return tGemProId;
    }

    public string GetName()
    {
        return mGemPro.tName;
    }

    public string GetImg()
    {
        return mGemPro.tImg;
    }

    public string GetDesc()
    {
        return mGemPro.tDesc;
    }

    public int GetNum()
    {
        return mNum;
    }

    public int GetPrice(int num)
    {
        // Price is the per-unit send price of the gem's color type times num, e.g. 30 × 4 = 120.
        return mGemPro.mGemColorTypePro.tSendPrice * num;
    }

    public string GetColorRGB()
    {
        return mGemPro.GetColorRGB();
    }

    public CommonColorTypePro GetCommonColor()
    {
        return mGemPro.GetCommonColor();
    }
}
