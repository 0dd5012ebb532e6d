/*
 * Builds the shop's display rows from the downloaded shop table and tracks how many times each
 * shop entry has been bought. ShopDataManager keeps buy counts in mShopDataList, filled by
 * ShopDataInit and ShopDataChange. It turns each ShopPro into a ShopShowData whose name, image and
 * description come from the item, gem, equipment or card table chosen by tTableType. ShopShowData
 * combines the table's level, VIP and buy limits with those counts to decide whether the buy
 * button shows, which limit text appears and how many buys remain. Entry id 999 is handled
 * separately through SetBuildCd, priced from mBuildCdPriceProList.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// One buy-count record per shop entry. tNum is replaced by each server value, not added to.
/// </summary>
public class ShopData
{	//商店数据  初始化，变化
    public int tShopId;//商店ID
    public int tNum;//商店变化的数量


}


public class ShopBuyMsg
{	//购买
    public int goodProId;

}

public class ShopQuickBuyMsg
{	//快速购买
    public QuickBuyPro mQuickBuyPro;

}


public class ShopShowData
{	//商店数据展示

    /// <summary>
    /// Start empty so a row whose table type has no case still has non-null strings.
    /// </summary>
    public string mImg = string.Empty;//商店数据展示图片
    public string mDesc = string.Empty;//数据展示描述
    public string mName = string.Empty;//数据展示名称
    private ItemPro mItemPro;
    private GemPro mGemPro;//宝石
    private EquipPro mEquipPro;//装备
    private ICard mCardPro;//法宝
    public ShopPro mShopPro;

    /// <summary>
    /// Both are written only by SetLimitNum and read right after it by the limit checks.
    /// </summary>
    private int nowBuyNum;//购买的次数
    private int limitNum;//限制购买的次数

    public ShopShowData(ShopPro shopPro)
    {
        mShopPro = shopPro;
    }

    // 建造位
    public void SetBuildCd()
    {
        mImg = "999_i";
        mName = "建造位";
        mDesc = "增加一个建造位，作用于同时升级多个建筑。";
        // GetBuildCdProce already sets tPrice when a price row exists. This assignment
        // additionally sets it to 0 when none does.
        mShopPro.tPrice = GetBuildCdProce();
    }

	//建造位价格
    public int GetBuildCdProce()
    {
        Dictionary<int, BuildCdPricePro> buildCdPriceProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mBuildCdPriceProList;
        // The price is looked up for the next slot: with 2 entries in mFloorCdDataList the key is
        // 3. With no row for that key the method returns 0, which makes IsNeedShowBuyBtn return
        // false and CreateShopShowData drop the row.
        int needCdNum = Singleton<UserDataManager>.Instance.mFloorDataManager.mFloorCdDataList.Count + 1;
        if (buildCdPriceProList.ContainsKey(needCdNum))
        {
            mShopPro.tPrice = buildCdPriceProList[needCdNum].tCostGold;
            return mShopPro.tPrice;
        }
        return 0;
    }
	//道具页面
    public void SetItemPro(ItemPro itemPro)
    {
        mItemPro = itemPro;
        SetShow(mItemPro.tImg, mItemPro.tDesc, mItemPro.tName);
    }

	//是否需要显示购买的按钮
    public bool IsNeedShowBuyBtn()
    {
        // Order of checks: entry 999 and a buy limit of exactly 1000000 return early. Otherwise
        // user level, then VIP level, then remaining buys must all pass.
        if (mShopPro.tId == 999)
        {
            if (GetBuildCdProce() > 0)
            {
                return true;
            }
            return false;
        }
        if (mShopPro.tBuyLimit == 1000000)
        {
            return true;
        }


        UserAttr userAttr = Singleton<UserDataManager>.Instance.mUserAttr;
        int nowLv = userAttr.GetAttr(AttrType.ATTR_LV);
        if (nowLv < mShopPro.tUserLvLimit)
        {
            return false;
        }
        int nowVipLv = userAttr.GetAttr(AttrType.ATTR_VIP_LV);
        if (nowVipLv < mShopPro.tVipLv)
        {
            return false;
        }
        // Recomputes limitNum and nowBuyNum before they are compared.
        SetLimitNum();
        if (nowBuyNum >= limitNum)
        {
            return false;
        }
        return true;
    }

    //宝石页面
    public void SetGemPro(GemPro gemPro)
    {
        mGemPro = gemPro;
        SetShow(mGemPro.tImg, mGemPro.tDesc, mGemPro.tName);
    }

    //装备页面
    public void SetEquipPro(EquipPro equipPro)
    {
        mEquipPro = equipPro;
        SetShow(mEquipPro.tImg, mEquipPro.tDesc, mEquipPro.tName);
    }

    //卡片页面
    public void SetICardPro(ICard icard)
    {
        mCardPro = icard;
        SetShow(mCardPro.GetImg(), mCardPro.GetDesc(), mCardPro.GetName());
    }

    private void SetShow(string img, string desc, string name)
    {
        mImg = img;
        mDesc = desc;
        mName = name;
    }

    //得到购物表的购物次数
    public void SetLimitNum()
    {
        int nowVipLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV);
        // The limit starts at the table value and may be replaced twice. The VIP table replaces it
        // when tIsControlByVip is 1 and VIP level is above 0. For destiny entries it is then
        // replaced by the daily fate allowance minus tShopBuyNum. Example: an allowance of 5 with
        // 2 already bought gives limitNum 3.
        limitNum = mShopPro.tBuyLimit;
        if (mShopPro.tIsControlByVip == 1 && nowVipLv > 0)
        {
            Dictionary<int, Dictionary<int, VipShopPro>> vipShopProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mVipShopProList;
            if (vipShopProList.ContainsKey(mShopPro.tId) && vipShopProList[mShopPro.tId].ContainsKey(nowVipLv))
            {
                VipShopPro vipShopPro = vipShopProList[mShopPro.tId][nowVipLv];
                limitNum = vipShopPro.tCanBuyNum;
            }
            else
            {
                // A missing VIP row keeps the table limit.
                Debuger.LogError("GetLimitStr vip lv err, shopId = " + mShopPro.tId + " " + nowVipLv);
            }
        }
        // Entries never bought have no record and count as 0.
        nowBuyNum = 0;
        Dictionary<int, ShopData> shopDataList = Singleton<UserDataManager>.Instance.mShopDataManager.mShopDataList;
        if (shopDataList.ContainsKey(mShopPro.tId))
        {
            nowBuyNum = shopDataList[mShopPro.tId].tNum;
        }
        if (mShopPro.tIsDestiny)
        {
            VipLvPro tVipLvPro;
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.mVipLvProList.TryGetValue(nowVipLv, out tVipLvPro))
            {
                int shopBuyNum = Singleton<UserDataManager>.Instance.mIllustrationsDataManager.tShopBuyNum;
                limitNum = tVipLvPro.tDailyFateShopBuyNum - shopBuyNum;
            }
            else
            {
                Debuger.LogError("Vip lv not found , shopProId : " + mShopPro.tId + " Vip Lv; " + nowVipLv);
            }
        }

    }

	//买的次数，限制
    public string GetLimitStr()
    {
        // Returns empty text for entry 999 and the 1000000 limit, matching the early exits of
        // IsNeedShowBuyBtn.
        if (mShopPro.tId == 999)
        {
            return string.Empty;
        }
        if (mShopPro.tBuyLimit == 1000000)
        {
            return string.Empty;
        }
        UserAttr userAttr = Singleton<UserDataManager>.Instance.mUserAttr;
        int nowLv = userAttr.GetAttr(AttrType.ATTR_LV);
        if (nowLv < mShopPro.tUserLvLimit)
        {
            // Level and VIP failures each return their own formatted message before any count is
            // computed.
            return string.Format(LabelDescManager.GetStr("ShopDataManager_GetLimitStr_buylv"), mShopPro.tUserLvLimit.ToString());
        }
        int nowVipLv = userAttr.GetAttr(AttrType.ATTR_VIP_LV);
        if (nowVipLv < mShopPro.tVipLv)
        {
            return string.Format(LabelDescManager.GetStr("ShopDataManager_GetLimitStr_canbuy"), mShopPro.tVipLv.ToString());
        }
        SetLimitNum();
        if (nowBuyNum >= limitNum)
        {
            // Once the limit is reached, item-type rows get a fixed label, while other types show
            // bought and limit counts.
            if (mShopPro.tShowType == ShopShowType.SHOP_SHOW_TYPE_ITEM)
            {
                string strLvNotEnogh = LabelDescManager.GetStr("ShopDataManager_GetLimitStr_lvnotenough");
                return strLvNotEnogh;
            }
            else
            {
                string strLimitBuy = string.Format(LabelDescManager.GetStr("ShopDataManager_GetLimitStr_buytimes"), nowBuyNum.ToString(), limitNum.ToString());
                return strLimitBuy;
            }
        }
        else
        {
            string strLimitBuy = string.Format(LabelDescManager.GetStr("ShopDataManager_GetLimitStr_buytimes2"), nowBuyNum.ToString(), limitNum.ToString());
            return strLimitBuy;
        }
    }
    /// <summary>
    /// Returns the remaining buys: 1 for entry 999, 999 for the 1000000 limit, otherwise limit
    /// minus count. The last case can be zero or negative once the limit is reached; for example,
    /// limit 3 with 4 recorded gives -1.
    /// </summary>
    public int GetLimitNum() 
    {
        if (mShopPro.tId == 999)
        {
            return 1;
        }
        if (mShopPro.tBuyLimit == 1000000)
        {
            return 999;
        }
        SetLimitNum();
        return limitNum - nowBuyNum;//剩余次数
    }
}

public class ShopDataManager
{	// 商店数据管理
    public Dictionary<int, ShopData> mShopDataList = new Dictionary<int, ShopData>();//商店列表
    public ShopBuyMsg mShoopBuyMsg = new ShopBuyMsg();
    public ShopQuickBuyMsg mShopQuickBuyMsg = new ShopQuickBuyMsg();
    
	//快速购买信息
    public void InitShopQuickBuyMsg(BinaryReader br)
    {
        int id = br.ReadInt32();
        // Linear search by tId. A miss leaves null in the message and is only logged.
        mShopQuickBuyMsg.mQuickBuyPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mQuickBuyProList.Find(o => o.tId == id);
        if (mShopQuickBuyMsg.mQuickBuyPro == null)
        {
            Debuger.LogError("InitShopQuickBuyMsg QuickBuyPro not found, id = " + id);
        }
    }
	
	//初始化商店数据
    public void ShopDataInit(BinaryReader br)
    {
        mShopDataList.Clear();
        ShopDataChange(br);
    }

	//改变商店的数据
    public void ShopDataChange(BinaryReader br)
    {
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            ShopDataAddOne(br);
        }
    }
	
	//添加或更新一条商店数据
    private void ShopDataAddOne(BinaryReader br)
    {
        // Each record is an Int32 shop id and an Int32 count. ShopDataInit clears first, so after
        // a full load only the sent ids remain.
        int shopId = br.ReadInt32();
        int num = br.ReadInt32();
        if (mShopDataList.ContainsKey(shopId))
        {
            mShopDataList[shopId].tNum = num;
        }
        else
        {
            ShopData tmpShopData = new ShopData();
            tmpShopData.tShopId = shopId;
            tmpShopData.tNum = num;
            mShopDataList[tmpShopData.tShopId] = tmpShopData;
        }
    }
	//按照优先级排序功能
    private int SortByNeedTable(ShopShowData p1, ShopShowData p2)
    {
        // Sorts by tSort descending, so higher values come first. Equal values compare as 0, and
        // List.Sort is not stable, so their relative order may change.
        if (p1.mShopPro.tSort > p2.mShopPro.tSort)
        {
            return -1;
        }
        if (p1.mShopPro.tSort < p2.mShopPro.tSort)
        {
            return 1;
        }
        return 0;

    }
	
	//创建商店展示数据
    public ShopShowData CreateShopShowData(ShopPro shopPro)
    {
        // This public overload skips the visibility and show-type checks and passes the item show
        // type.
        return CreateShopShowData(shopPro, ShopShowType.SHOP_SHOW_TYPE_ITEM, false);
    }
	//创建商店展示数据
    private ShopShowData CreateShopShowData(ShopPro shopPro, ShopShowType shopShowType, bool isNeedCheck)
    {
        DownLoadDataManger downLoadDataManager = Singleton<UserDataManager>.Instance.downLoadDataManager;
        if (isNeedCheck)
        {
            // With checks on, hidden entries (tIsShow 0) and entries of another show type are
            // dropped.
            if (shopPro.tIsShow == 0)
            {
                return null;
            }
            if (shopShowType != shopPro.tShowType&& isNeedCheck)
            {
                return null;
            }
        }

        ShopShowData showData = new ShopShowData(shopPro);
        if (shopPro.tId == 999)
        {
            showData.SetBuildCd();
        }
        else
        {
            // tGoodsId must exist in the table matching tTableType, since the dictionary indexer
            // throws KeyNotFoundException otherwise. A tTableType with no case leaves the default
            // empty strings.
            switch (shopPro.tTableType)
            {
                case TableType.TABLE_TYPE_NORMA_ITEM:
                    showData.SetItemPro(downLoadDataManager.mItemProList[shopPro.tGoodsId]);
                    break;
                case TableType.TABLE_TYPE_GEM:
                    showData.SetGemPro(downLoadDataManager.mGemProList[shopPro.tGoodsId]);
                    break;
                case TableType.TABLE_TYPE_EQUIP:
                    showData.SetEquipPro(downLoadDataManager.mEquipProList[shopPro.tGoodsId]);
                    break;
                case TableType.TABLE_TYPE_MAGIC:
                    showData.SetICardPro(downLoadDataManager.mMagicEquipProList[shopPro.tGoodsId]);
                    break;
                case TableType.TABLE_TYPE_MAGIC_CHIP:
                    showData.SetICardPro(downLoadDataManager.mMagicChipProList[shopPro.tGoodsId]);
                    break;
                case TableType.TABLE_TYPE_RUNES:
                    showData.SetICardPro(downLoadDataManager.mRunesProDic[shopPro.tGoodsId]);
                    break;
                case TableType.TABLE_TYPE_HERO:
                    showData.SetICardPro(downLoadDataManager.heroProList[shopPro.tGoodsId]);
                    break;
            }
        }
        // A build slot with no next price is left out of the list entirely.
        if (shopPro.tId == 999)
        {
            if (showData.GetBuildCdProce() > 0)
            {
                return showData;
            }
            else
            {
                return null;
            }
        }
        else
        {
            return showData;
        }
    }


	//获得商店展示列表的数据
    public List<ShopShowData> GetShopShowDataList(ShopShowType shopShowType)
    {
        Dictionary<int, ShopPro> shopProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mShopProList;
        List<ShopShowData> showDataList = new List<ShopShowData>();
        // Every ShopPro is tried, and only rows that pass the checks are kept before sorting.
        foreach (ShopPro shopPro in shopProList.Values)
        {
            ShopShowData showData = CreateShopShowData(shopPro, shopShowType, true);
            if (showData != null)
            {
                showDataList.Add(showData);
            }
        }
        showDataList.Sort(SortByNeedTable);
        return showDataList;
    }
}
