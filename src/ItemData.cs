/*
 * A bag item stack exposed as a card. Display calls forward to mItemPro, and GetId returns the
 * config id, so stacks of the same item type share it.
 */
using UnityEngine;

// 存储背包物品
public class ItemData : ICard, ISendCard
{
    public int tItemProId; // 对应的道具pro表的预设信息，本地查表即可
    public int tNum; // cost_item_num
    public int tIsTemp; // if_temp
    public ItemPro mItemPro;

    public TableType GetTableType()
    {
        return TableType.TABLE_TYPE_NORMA_ITEM;
    }

    public int GetId()
    {
        return tItemProId;
    }

    public string GetName()
    {
        return mItemPro.tName;
    }

    public string GetImg()
    {
        return mItemPro.tImg;
    }

    public string GetDesc()
    {
        return mItemPro.tDesc;
    }

    public int GetNum()
    {
        return tNum;
    }

    public int GetPrice(int num)
    {
        // Per-unit send price times num, e.g. 10 × 3 = 30.
        return mItemPro.tSendPrice * num;
    }

    public string GetColorRGB()
    {
        return mItemPro.GetColorRGB();
    }

    public CommonColorTypePro GetCommonColor()
    {
        return mItemPro.mCommonColorTypePro;
    }
}
