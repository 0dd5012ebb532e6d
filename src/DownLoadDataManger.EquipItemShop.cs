/*
 * Parses tab-separated configuration tables (equipment, items, gems, shops, VIP, guides, mail,
 * first-pay and prestige rewards and others) into the manager's lookup collections. Each loader
 * receives one whole table as text and clears its target. It splits rows on '\n' and columns on
 * '\t', then reads columns in a fixed order through a running _index and stores the record, mostly
 * keyed by its id. Several loaders link records to collections filled by other loaders, such as
 * common colours, gem effects, gem colour types, items, heroes, payments and rule rewards. Those
 * tables must be loaded first; otherwise the link is logged and left missing, or, for gem effects
 * in LoadGemPro, an exception is thrown. A non-numeric field makes int.Parse throw out of the
 * loader, leaving its collection partly filled.
 */
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using LitJson;
using UnityEngine;


public partial class DownLoadDataManger : MonoBehaviour
{
    /// <summary>
    /// Builds mEquipProList. It needs mCommonColorTypeList and mGemEffectProList already filled.
    /// Column layout: 0–9 scalar fields, 10–15 three (table id, goods id) pairs, 16–19 turn price,
    /// cost, gem count and send price, 20 common colour, 21–23 gem type ids, 24–27 gem effect ids,
    /// 28–33 trailing fields. A complete row therefore has 34 columns.
    /// </summary>
    private void LoadEquipPro(string text)
    {
        // Clearing first makes a reload replace the table rather than merge into it, so ids
        // missing from the new text disappear.
        mEquipProList.Clear();
        // When the text ends with a newline, the last row is empty. Split('\t') on "" yields one
        // element, which is below columnNum, so that row is logged and skipped rather than
        // reaching int.Parse.
        string[] proList = text.Split('\n');
        int columnNum = 12;
        foreach (string proStr in proList)
        {
            string[] columnList = proStr.Split('\t');
            if (columnList.Length < columnNum)
            {
                Debuger.LogError("LoadEquipPro columnNumErr expect columnNum = "
                    + columnNum + " reality columnNum = "
                    + columnList.Length + " " + proStr);
            }
            else
            {
                int _index = 0;
                EquipPro pro = new EquipPro();
                // int.Parse accepts surrounding whitespace, including '\r', so untrimmed numeric
                // columns parse the same. The untrimmed text columns (name, desc, img) keep any
                // spaces.
                pro.tId = int.Parse(columnList[_index++].Trim());
                pro.tName = columnList[_index++];
                pro.tDesc = columnList[_index++];
                pro.tImg = columnList[_index++];
                pro.tType = (EquipType)(int.Parse(columnList[_index++]));
                pro.tInitValueRate = int.Parse(columnList[_index++]);
                pro.tLvGrowUpRate = int.Parse(columnList[_index++]);
                pro.tMaxLv = int.Parse(columnList[_index++]);
                pro.tLvUpArgs = int.Parse(columnList[_index++]);
                pro.tNextId = int.Parse(columnList[_index++]);
                // Both columns of a pair are consumed even when the pair is skipped, keeping later
                // columns aligned. For example, table id 0 in the second pair gives an offer list
                // holding only the first and third offers.
                for (int i = 0; i < 3; i++)
                {
                    int _tableId = int.Parse(columnList[_index++]);
                    int _goodId = int.Parse(columnList[_index++]);
                    if (_tableId == 0)
                    {
                        continue;
                    }
                    OfferPro _pro = new OfferPro(TableType.TABLE_TYPE_NORMA_ITEM, _tableId, _goodId);
                    pro.mOfferProList.Add(_pro);
                }
                pro.tTurnPriceType = (PriceType)(int.Parse(columnList[_index++]));
                pro.tTurnCostPrice = int.Parse(columnList[_index++]);
                pro.tMaxGemNum = int.Parse(columnList[_index++].Trim());
                pro.tSendPriceArgs = int.Parse(columnList[_index++].Trim());

                // The colour comes from column 20. If it is unknown, the else branch is skipped
                // entirely: columns 21 onward are never read and the record is not stored, so that
                // equipment id is absent from mEquipProList.
                int colorProId = int.Parse(columnList[_index++].Trim());
                CommonColorTypeEnum commonColor = (CommonColorTypeEnum)colorProId;
                if (!mCommonColorTypeList.ContainsKey(commonColor))
                {
                    Debuger.LogError("LoadEquipPro commoncolor not found, colorProId = " + commonColor);
                }
                else
                {
                    pro.mCommonColorTypePro = mCommonColorTypeList[commonColor];
                    pro.tGemId1Type1 = int.Parse(columnList[_index++].Trim());
                    pro.tGemId1Type2 = int.Parse(columnList[_index++].Trim());
                    pro.tGemId1Type3 = int.Parse(columnList[_index++].Trim());
                    // The three gem type ids are kept twice, as separate fields and in the first
                    // three slots of tGemIdType, which EquipPro must have allocated with room for
                    // at least three.
                    pro.tGemIdType[0] = pro.tGemId1Type1;
                    pro.tGemIdType[1] = pro.tGemId1Type2;
                    pro.tGemIdType[2] = pro.tGemId1Type3;
                    // Columns 24–27 hold effect ids. 0 marks an empty slot and unknown ids are
                    // logged and dropped, so the list ends with zero to four effects in column
                    // order.
                    for (int i = 0; i < 4; i++)
                    {
                        int gemeffectId = int.Parse(columnList[_index++].Trim());
                        if (gemeffectId == 0)
                        {
                            continue;
                        }
                        if (!mGemEffectProList.ContainsKey(gemeffectId))
                        {
                            Debuger.LogError("LoadEquipPro gemEffect not found gemEffectId: " + gemeffectId);
                        }
                        else
                        {
                            pro.mGemEffectProList.Add(mGemEffectProList[gemeffectId]);
                        }
                    }

                    pro.tFriendChipType = int.Parse(columnList[_index++].Trim());
                    pro.tCostId = int.Parse(columnList[_index++].Trim());
                    // Only the exact value 1 gives true; 0, 2 or any other number gives false.
                    pro.tIsRelic = int.Parse(columnList[_index++].Trim()) == 1;
                    pro.tBeforeEquipProId = int.Parse(columnList[_index++].Trim());
                    pro.tEffectProId = int.Parse(columnList[_index++].Trim());
                    pro.tBreakLv = int.Parse(columnList[_index++].Trim());
                    // An equipment with no effects is logged but still stored, unlike the
                    // unknown-colour case.
                    if (pro.mGemEffectProList.Count <= 0)
                    {
                        Debuger.LogError("LoadEquipPro gemEffectCount 0, equipProId = " + pro.tId);
                    }

                    // Indexer assignment lets a repeated id silently replace the earlier row, so
                    // the last row wins.
                    mEquipProList[pro.tId] = pro;
                }
            }
        }
        Debuger.Log("LoadEquipPro Success");
    }
    /// <summary>
    /// Builds mItemProList. It needs heroProList, mHeroNameProList and mCommonColorTypeList loaded
    /// first. Layout: 0 id, 1 name, 2 desc, 3 kit-use desc, 4 img, 5 item type, 6 rule type, 7 rule
    /// id, 8 send price, 9 kit-bag use type, 10 hero id (chips only), 11 chip count, 12 common
    /// colour, 13 get path, 14 unused, 15 can-sale flag. That is 16 columns in all.
    /// </summary>
    private void LoadItemPro(string text)
    {
        mItemProList.Clear();
        string[] proList = text.Split('\n');
        int columnNum = 5;
        foreach (string proStr in proList)
        {
            string[] columnList = proStr.Split('\t');
            if (columnList.Length < columnNum)
            {
                Debuger.LogError("LoadItemPro columnNumErr expect columnNum = "
                    + columnNum + " reality columnNum = "
                    + columnList.Length + " " + proStr);
            }
            else
            {
                int _index = 0;
                ItemPro pro = new ItemPro();
                pro.tId = int.Parse(columnList[_index++].Trim());
                pro.tName = columnList[_index++].Trim();
                pro.tDesc = SplitManager.GetSplitMsg(columnList[_index++].Trim());
                pro.tKitUseDesc = SplitManager.GetSplitMsg(columnList[_index++].Trim());
                pro.tImg = columnList[_index++].Trim();
                pro.tType = (ItemTypeEnum)(int.Parse(columnList[_index++].Trim()));
                pro.tRuleType = (RuleTypeEnum)(int.Parse(columnList[_index++].Trim()));
                pro.tRuleId = int.Parse(columnList[_index++].Trim());
                pro.tSendPrice = int.Parse(columnList[_index++].Trim());
                pro.tKitBagUseType = (KitBagUseTypeEnum)(int.Parse(columnList[_index++].Trim()));
                // Column 10 is meaningful only for chip items. The else branch skips it for other
                // types, so tNeedChipNum is read from column 11 either way.
                if (pro.tType == ItemTypeEnum.ITEM_TYPE_CHIP)
                {
                    int heroProId = int.Parse(columnList[_index++].Trim());
                    if (heroProList.ContainsKey(heroProId))
                    {
                        pro.mHeroPro = heroProList[heroProId];
                    }
                    else
                    {
                        Debuger.LogError("LoadItemPro heroPro not found, heroProId = " + heroProId + " itemProId = " + pro.tId);
                        // A chip whose hero id is unknown is still stored in mItemProList, only
                        // without a hero link.
                        pro.mHeroPro = null;
                    }

                    if (mHeroNameProList.ContainsKey(heroProId))
                    {
                        pro.mHeroNamePro = mHeroNameProList[heroProId];
                        // The name's own shard (HeroNamePro.tChipProId, loaded before this table).
                        if (pro.mHeroNamePro.tChipProId == pro.tId) pro.mHeroNamePro.mChipPro = pro;
                    }
                    else
                    {
                        Debuger.LogError("LoadItemPro heroNamePro not found, heroNameProId = " + heroProId + " itemproId = " + pro.tId);
                    }
                }
                else
                {
                    pro.mHeroPro = null;
                    _index++;
                }

                pro.tNeedChipNum = int.Parse(columnList[_index++].Trim());
                int commonColorType = int.Parse(columnList[_index++].Trim());
                // An unknown colour is logged, but the item is still stored with its colour link
                // unset.
                if (mCommonColorTypeList.ContainsKey((CommonColorTypeEnum)commonColorType))
                {
                    pro.mCommonColorTypePro = mCommonColorTypeList[(CommonColorTypeEnum)commonColorType];
                }
                else
                {
                    Debuger.LogError("LoadItemPro commoncColorPro not found, commonColorType = " + (CommonColorTypeEnum)commonColorType);
                }
                pro.tGetPath = columnList[_index++].Trim();
                // Column 14 is skipped so that tIsCanSale is read from column 15.
                _index++;
                pro.tIsCanSale = int.Parse(columnList[_index++].Trim());
                mItemProList[pro.tId] = pro;
            }
        }
        Debuger.Log("LoadItemPro Success");
    }
    /// <summary>
    /// Builds mGemColorTypeProList keyed by colour type rather than an id. LoadGemPro looks colours
    /// up here, so this must run first. Columns 1 and 2 are skipped and the send price comes from
    /// column 3. Unlike most loaders here, it writes no success log.
    /// </summary>
    private void LoadGemColorTypePro(string text)
    {
        mGemColorTypeProList.Clear();
        string[] proList = text.Split('\n');
        int columnNum = 2;
        foreach (string proStr in proList)
        {
            string[] columnList = proStr.Split('\t');
            if (columnList.Length < columnNum)
            {
                Debuger.LogError("LoadGemColorTypePro columnNumErr expect columnNum = "
                    + columnNum + " reality columnNum = "
                    + columnList.Length + " " + proStr);
            }
            else
            {
                int _index = 0;
                GemColorTypePro pro = new GemColorTypePro();
                pro.tColorType = (GemColorType)(int.Parse(columnList[_index++].Trim()));
                _index++;
                _index++;
                pro.tSendPrice = int.Parse(columnList[_index++].Trim());
                mGemColorTypeProList[pro.tColorType] = pro;
            }
        }
    }
    /// <summary>
    /// Every line, including an empty one left by a trailing newline, goes to the GemEffectPro
    /// constructor with no column check. Dictionary.Add throws ArgumentException on a repeated tId,
    /// which stops the load with the remaining lines unread. LoadEquipPro and LoadGemPro depend on
    /// this table.
    /// </summary>
    private void LoadGemEffectPro(string text)
    {
        mGemEffectProList.Clear();
        string[] proList = text.Split('\n');
        foreach (string proStr in proList)
        {
            GemEffectPro pro = new GemEffectPro(proStr);
            mGemEffectProList.Add(pro.tId, pro);
        }
    }
    /// <summary>
    /// Builds mGemProList. Layout: 0 id, 1 name, 2 desc, 3 img, 4 gem type, 5 colour type, 6 level,
    /// 7–10 effect ids, 11 turn cost item id, 12 turn cost count, 13 turn cost gem count, 14 inlay
    /// price type, 15 inlay price. That is 16 columns.
    /// </summary>
    private void LoadGemPro(string text)
    {
        mGemProList.Clear();
        string[] proList = text.Split('\n');
        int columnNum = 4;
        foreach (string proStr in proList)
        {
            string[] columnList = proStr.Split('\t');
            if (columnList.Length < columnNum)
            {
                Debuger.LogError("LoadGemPro columnNumErr expect columnNum = "
                    + columnNum + " reality columnNum = "
                    + columnList.Length + " " + proStr);
            }
            else
            {
                int _index = 0;
                GemPro pro = new GemPro();
                pro.tId = int.Parse(columnList[_index++].Trim());
                pro.tName = columnList[_index++];
                pro.tDesc = columnList[_index++];
                pro.tImg = columnList[_index++];
                pro.tGemTypeId = (GemTypeEnum)(int.Parse(columnList[_index++].Trim()));
                pro.tGemColorType = (GemColorType)(int.Parse(columnList[_index++].Trim()));
                pro.tLevel = int.Parse(columnList[_index++].Trim());
                for (int i = 0; i < 4; i++)
                {
                    int gemEffectId = int.Parse(columnList[_index++].Trim());
                    if (gemEffectId != 0)
                    {
                        // Unlike LoadEquipPro there is no ContainsKey guard here, so an unknown
                        // non-zero effect id throws KeyNotFoundException and aborts the whole gem
                        // load.
                        pro.mGemEffectProList.Add(mGemEffectProList[gemEffectId]);
                    }
                }
                // ResetAdditionData runs once the effect list is complete and before the cost
                // columns are read.
                pro.ResetAdditionData();
                if (mGemColorTypeProList.ContainsKey(pro.tGemColorType))
                {
                    pro.mGemColorTypePro = mGemColorTypeProList[pro.tGemColorType];
                }
                else
                {
                    Debuger.LogError("LoadGemPro colortypePro not found, colorType = " + pro.tGemColorType);
                }

                pro.tTurnCostItemId = int.Parse(columnList[_index++].Trim());
                // A missing cost item is only logged and the gem is still stored. The check is
                // meaningful only if LoadItemPro has already filled mItemProList.
                if (pro.tTurnCostItemId != 0 && !mItemProList.ContainsKey(pro.tTurnCostItemId))
                {
                    Debuger.LogError("卷轴丢失，卷轴id" + pro.tTurnCostItemId + "宝石ID" + pro.GetId());
                }
                pro.tTurnCostNum = int.Parse(columnList[_index++].Trim());
                pro.tTurnCostGemNum = int.Parse(columnList[_index++].Trim());
                pro.tInlayCostPriceType = int.Parse(columnList[_index++].Trim());
                pro.tInlayCostPriceNum = int.Parse(columnList[_index++].Trim());
                mGemProList[pro.tId] = pro;
            }
        }
        Debuger.Log("LoadGemPro Success");
    }
    /// <summary>
    /// Builds mShopProList from 15 columns (0–14): id, table type, goods id, price type, price,
    /// limit type, buy limit, show flag, VIP level, VIP-control flag, show type, sort, user level
    /// limit, discount flag, destiny flag.
    /// </summary>
    private void LoadShopPro(string text)
    {
        mShopProList.Clear();
        string[] proList = text.Split('\n');
        int columnNum = 13;
        foreach (string proStr in proList)
        {
            string[] columnList = proStr.Split('\t');
            if (columnList.Length < columnNum)
            {
                Debuger.LogError("LoadShopPro columnNumErr expect columnNum = "
                    + columnNum + " reality columnNum = "
                    + columnList.Length + " " + proStr);
            }
            else
            {
                int _index = 0;
                ShopPro pro = new ShopPro();
                pro.tId = int.Parse(columnList[_index++].Trim());
                pro.tTableType = (TableType)(int.Parse(columnList[_index++]));
                pro.tGoodsId = int.Parse(columnList[_index++].Trim());
                pro.tPriceType = (PriceType)(int.Parse(columnList[_index++]));
                pro.tPrice = int.Parse(columnList[_index++].Trim());
                pro.tLimitType = (ShopLimitType)(int.Parse(columnList[_index++].Trim()));
                pro.tBuyLimit = int.Parse(columnList[_index++].Trim());
                pro.tIsShow = int.Parse(columnList[_index++].Trim());
                pro.tVipLv = int.Parse(columnList[_index++].Trim());
                pro.tIsControlByVip = int.Parse(columnList[_index++].Trim());
                pro.tShowType = (ShopShowType)(int.Parse(columnList[_index++].Trim()));
                pro.tSort = int.Parse(columnList[_index++].Trim());
                pro.tUserLvLimit = int.Parse(columnList[_index++].Trim());
                // Each of the two flags is true only for the exact value 1.
                pro.tIsDiscount = int.Parse(columnList[_index++].Trim()) == 1;
                pro.tIsDestiny = int.Parse(columnList[_index++].Trim()) == 1;
                mShopProList[pro.tId] = pro;
            }
        }
        Debuger.Log("LoadShopPro Success");
    }
    /// <summary>
    /// Maps a count (tNum) to its gold cost. A repeated count overwrites the earlier row.
    /// </summary>
    private void LoadBuildCdPricePro(string text)
    {
        mBuildCdPriceProList.Clear();
        string[] proList = text.Split('\n');
        int columnNum = 2;
        foreach (string proStr in proList)
        {
            string[] columnList = proStr.Split('\t');
            if (columnList.Length < columnNum)
            {
                Debuger.LogError("LoadBuildCdPricePro columnNumErr expect columnNum = "
                    + columnNum + " reality columnNum = "
                    + columnList.Length + " " + proStr);
            }
            else
            {
                int _index = 0;
                BuildCdPricePro pro = new BuildCdPricePro();
                pro.tNum = int.Parse(columnList[_index++].Trim());
                pro.tCostGold = int.Parse(columnList[_index++].Trim());
                mBuildCdPriceProList[pro.tNum] = pro;
            }
        }
        Debuger.Log("LoadBuildCdPricePro Success");
    }
    /// <summary>
    /// Builds a two-level index, shop id then VIP level, from three columns: VIP level, shop id and
    /// buyable count.
    /// </summary>
    private void LoadVipShopPro(string text)
    {
        mVipShopProList.Clear();
        string[] proList = text.Split('\n');
        int columnNum = 2;
        foreach (string proStr in proList)
        {
            string[] columnList = proStr.Split('\t');
            if (columnList.Length < columnNum)
            {
                Debuger.LogError("LoadVipShopPro columnNumErr expect columnNum = "
                    + columnNum + " reality columnNum = "
                    + columnList.Length + " " + proStr);
            }
            else
            {
                int _index = 0;
                VipShopPro pro = new VipShopPro();
                pro.tVipLv = int.Parse(columnList[_index++].Trim());
                pro.tShopProId = int.Parse(columnList[_index++].Trim());
                pro.tCanBuyNum = int.Parse(columnList[_index++].Trim());
                // The inner dictionary is created on the first row for a shop id. For example,
                // rows (VIP 1, shop 5, 2) and (VIP 3, shop 5, 4) leave mVipShopProList[5] holding
                // keys 1 and 3.
                if (!mVipShopProList.ContainsKey(pro.tShopProId))
                {
                    mVipShopProList[pro.tShopProId] = new Dictionary<int, VipShopPro>();
                }
                mVipShopProList[pro.tShopProId][pro.tVipLv] = pro;
            }
        }
        Debuger.Log("LoadBuildCdPricePro Success");
    }
    /// <summary>
    /// Keys are IntProEnum values cast from column 0. A cast from int accepts any number, so ids
    /// not named in the enum are still stored. tDesc is kept untrimmed.
    /// </summary>
    private void LoadIntPro(string text)
    {
        mIntProList.Clear();
        string[] proList = text.Split('\n');
        int columnNum = 3;
        foreach (string proStr in proList)
        {
            string[] columnList = proStr.Split('\t');
            if (columnList.Length < columnNum)
            {
                Debuger.LogError("LoadIntPro columnNumErr expect columnNum = "
                    + columnNum + " reality columnNum = "
                    + columnList.Length + " " + proStr);
            }
            else
            {
                int _index = 0;
                IntPro pro = new IntPro();
                pro.tId = (IntProEnum)(int.Parse(columnList[_index++].Trim()));
                pro.tValue = int.Parse(columnList[_index++].Trim());
                pro.tDesc = columnList[_index++];
                mIntProList[pro.tId] = pro;
            }
        }
        Debuger.Log("LoadIntPro Success");
    }
    /// <summary>
    /// Stores five rate columns per level, keyed by tLv. A repeated level overwrites the earlier
    /// one.
    /// </summary>
    private void LoadWineLevelInfoPro(string text)
    {
        mWineLevelInfoPro.Clear();
        string[] proList = text.Split('\n');
        int columnNum = 6;
        foreach (string proStr in proList)
        {
            string[] columnList = proStr.Split('\t');
            if (columnList.Length < columnNum)
            {
                Debuger.LogError("LoadWineLevelInfoPro columnNumErr expect columnNum = "
                    + columnNum + " reality columnNum = "
                    + columnList.Length + " " + proStr);
            }
            else
            {
                int _index = 0;
                WineLevelInfoPro pro = new WineLevelInfoPro();
                pro.tLv = int.Parse(columnList[_index++].Trim());
                pro.tGrayRate = int.Parse(columnList[_index++].Trim());
                pro.tGreenRate = int.Parse(columnList[_index++].Trim());
                pro.tBlueRate = int.Parse(columnList[_index++].Trim());
                pro.tPurpleRate = int.Parse(columnList[_index++].Trim());
                pro.tGoldRate = int.Parse(columnList[_index++].Trim());
                mWineLevelInfoPro[pro.tLv] = pro;
            }
        }
        Debuger.Log("LoadWineLevelInfoPro Success");
    }
    /// <summary>
    /// A repeated tId is logged and the first row is kept, the opposite of the indexer-based
    /// loaders where the last row wins.
    /// </summary>
    private void LoadSkillEffectPro(string text)
    {
        mSkillEffectProList.Clear();
        string[] proList = text.Split('\n');
        foreach (string proStr in proList)
        {
            SkillEffectPro pro = new SkillEffectPro(proStr);
            if (!mSkillEffectProList.ContainsKey(pro.tId))
            {
                mSkillEffectProList.Add(pro.tId, pro);
            }
            else
            {
                Debuger.LogError("LoadSkillEffectPro IdErr expect tId =" + pro.tId);
            }
        }
    }
    /// <summary>
    /// Builds mHeroColorProList. Layout: 0 colour type, 1 name, 2 colour add, 3–11 three turn-cost
    /// triples, 12 silver cost, 13 open skill count, 14 common colour. That is 15 columns.
    /// </summary>
    private void LoadHeroColorPro(string text)
    {
        mHeroColorProList.Clear();
        string[] proList = text.Split('\n');
        int columnNum = 6;
        foreach (string proStr in proList)
        {
            string[] columnList = proStr.Split('\t');
            if (columnList.Length < columnNum)
            {
                Debuger.LogError("LoadHeroColorPro columnNumErr expect columnNum = "
                    + columnNum + " reality columnNum = "
                    + columnList.Length + " " + proStr);
            }
            else
            {
                int _index = 0;
                HeroColorPro pro = new HeroColorPro();
                pro.tColorType = (HeroColorTypeEnum)(int.Parse(columnList[_index++].Trim()));
                pro.tColorName = columnList[_index++];
                pro.tColorAdd = int.Parse(columnList[_index++].Trim());
                // Three (table type, cost id, cost num) triples are always read so the following
                // columns stay aligned. A triple is kept only when its table type lies strictly
                // between TABLE_TYPE_NONE and TABLE_TYPE_MAX (a real table type).
                for (int i = 0; i < 3; i++)
                {
                    HeroTurnCost turnCost = new HeroTurnCost();
                    turnCost.tTurnTableType = (TableType)(int.Parse(columnList[_index++].Trim()));
                    turnCost.tTurnCostId = int.Parse(columnList[_index++].Trim());
                    turnCost.tTurnCostNum = int.Parse(columnList[_index++].Trim());
                    if (turnCost.tTurnTableType > TableType.TABLE_TYPE_NONE &&
                        turnCost.tTurnTableType < TableType.TABLE_TYPE_MAX)
                    {
                        pro.mHeroTurnCostList.Add(turnCost);
                    }
                }
                pro.tTurnCostSliver = int.Parse(columnList[_index++].Trim());
                pro.tOpenSkillNum = int.Parse(columnList[_index++].Trim());
                int colorProId = int.Parse(columnList[_index++].Trim());
                CommonColorTypeEnum commonColor = (CommonColorTypeEnum)colorProId;
                // An unknown common colour drops the whole hero colour record, even though every
                // column has already been parsed.
                if (!mCommonColorTypeList.ContainsKey(commonColor))
                {
                    Debuger.LogError("LoadHeroColorPro commonColor not found, heroColorId = " + pro.tColorType);
                }
                else
                {
                    pro.mCommonColorTypePro = mCommonColorTypeList[commonColor];
                    mHeroColorProList[pro.tColorType] = pro;
                }
            }
        }
        Debuger.Log("LoadHeroColorPro Success");
    }
    /// <summary>
    /// Builds mMailProList. Layout: 0 id, 1 mail type, 2 show type, 3 skipped, 4 format string, 5
    /// title, 6 inscriber.
    /// </summary>
    private void LoadMailPro(string text)
    {
        mMailProList.Clear();
        string[] proList = text.Split('\n');
        int columnNum = 2;
        foreach (string proStr in proList)
        {
            string[] columnList = proStr.Split('\t');
            if (columnList.Length < columnNum)
            {
                Debuger.LogError("LoadMailPro columnNumErr expect columnNum = "
                    + columnNum + " reality columnNum = "
                    + columnList.Length + " " + proStr);
            }
            else
            {
                int _index = 0;
                MailPro pro = new MailPro();
                pro.tId = int.Parse(columnList[_index++].Trim());
                pro.tType = (MailTypeEnum)(int.Parse(columnList[_index++].Trim()));
                pro.tShowType = (MailShowTypeEnum)(int.Parse(columnList[_index++].Trim()));
                _index++;//展示优先级
                // The format column is passed to GetSplitMsg untrimmed, unlike title and
                // inscriber.
                pro.tStrFormat = SplitManager.GetSplitMsg(columnList[_index++]);
                pro.tTitle = columnList[_index++].Trim();
                pro.tInscriber = columnList[_index++].Trim();
                mMailProList[pro.tId] = pro;
            }
        }
        Debuger.Log("LoadMailPro Success");
    }
    /// <summary>
    /// Every line goes to the HeroSpeakPro constructor. A repeated tId is logged and the first
    /// entry is kept.
    /// </summary>
    private void LoadHeroSpeakPro(string text)
    {
        mHeroSpeakProList.Clear();
        string[] proList = text.Split('\n');
        foreach (string proStr in proList)
        {
            HeroSpeakPro pro = new HeroSpeakPro(proStr);
            if (mHeroSpeakProList.ContainsKey(pro.tId))
            {
                Debuger.LogError("HeroSpeakPro data Error,have more the same id :" + pro.tId);
            }
            else
            {
                mHeroSpeakProList.Add(pro.tId,pro);
            }
        }
    }
    /// <summary>
    /// Follows the same pattern as LoadHeroSpeakPro: the constructor parses each line, and on
    /// duplicates the first is kept and later ones are logged.
    /// </summary>
    private void LoadCustomGatePro(string text)
    {
        mCustomGateProList.Clear();
        string[] proList = text.Split('\n');
        foreach (string proStr in proList)
        {
            CustomGatePro pro = new CustomGatePro(proStr);
            if (mCustomGateProList.ContainsKey(pro.tId))
            {
                Debuger.LogError("CustomGatePro data Error,have more the same id :" + pro.tId);
            }
            else
            {
                mCustomGateProList.Add(pro.tId, pro);
            }
        }
    }
    /// <summary>
    /// mQuickBuyProList is a list with no key, so every line becomes an entry in file order,
    /// including repeats.
    /// </summary>
    private void LoadQuickBuyPro(string text)
    {
        mQuickBuyProList.Clear();
        string[] proList = text.Split('\n');
        foreach (string proStr in proList)
        {
            QuickBuyPro pro = new QuickBuyPro(proStr);
            mQuickBuyProList.Add(pro);
        }
        Debuger.Log("Load QuickBuyPro Success!");
    }
    /// <summary>
    /// Dictionary.Add throws ArgumentException on a repeated floor id, stopping the load. This
    /// loader writes no success log.
    /// </summary>
    private void LoadFloorPro(string text)
    {
        mFloorProList.Clear();
        string[] proList = text.Split('\n');
        foreach (string proStr in proList)
        {
            FloorPro pro = new FloorPro(proStr);
            mFloorProList.Add(pro.tId,pro);
        }
    }

    /// <summary>
    /// Builds mSecretShopProList. Layout: 0 id, 1 skipped, 2 reward table type, 3 goods id, 4 goods
    /// count, 5 price type, 6 price, 7 buyable count.
    /// </summary>
    private void LoadSecretShopPro(string text)
    {
        mSecretShopProList.Clear();
        string[] proList = text.Split('\n');
        int columnNum = 2;
        foreach (string proStr in proList)
        {
            string[] columnList = proStr.Split('\t');
            if (columnList.Length < columnNum)
            {
                Debuger.LogError("LoadLoadSecretShopPro columnNumErr expect columnNum = "
                    + columnNum + " reality columnNum = "
                    + columnList.Length + " " + proStr);
            }
            else
            {
                int _index = 0;
                SecretShopPro pro = new SecretShopPro();
                pro.tId = int.Parse(columnList[_index++].Trim());
                _index ++;     //穴位ID
                TableType tableType = (TableType)int.Parse(columnList[_index++].Trim());
                int goodId = int.Parse(columnList[_index++].Trim());
                int goodNum = int.Parse(columnList[_index++].Trim());
                pro.mRewardGoodPro = CreateRewardPro(tableType, goodId, goodNum,true);

                // When CreateRewardPro returns null, the row is logged and dropped, and its price
                // columns are never read.
                if (pro.mRewardGoodPro == null)
                {
                    Debuger.LogError("LoadSecretShopPro rewardGoodPro not found, tId = " + pro.tId + " tableType = " + tableType + " goodId = " + goodId);
                }
                else
                {
                    pro.tPriceType = (PriceType)int.Parse(columnList[_index++].Trim());
                    pro.tPrice = int.Parse(columnList[_index++].Trim());
                    pro.tCanBuyNum = int.Parse(columnList[_index++].Trim());
                    mSecretShopProList[pro.tId] = pro;
                }
            }
        }
        Debuger.Log("LoadLoadSecretShopPro Success");
    }
    /// <summary>
    /// The refresh time is stored as trimmed text with no parsing here.
    /// </summary>
    private void LoadSecretShopRefreshPro(string text)
    {
        mSecretShopRefreshPro.Clear();
        string[] proList = text.Split('\n');
        int columnNum = 2;
        foreach (string proStr in proList)
        {
            string[] columnList = proStr.Split('\t');
            if (columnList.Length < columnNum)
            {
                Debuger.LogError("LoadSecretShopRefreshPro columnNumErr expect columnNum = "
                    + columnNum + " reality columnNum = "
                    + columnList.Length + " " + proStr);
            }
            else
            {
                int _index = 0;
                SecretShopRefreshPro pro = new SecretShopRefreshPro();
                pro.tId = int.Parse(columnList[_index++].Trim());
                pro.tRefreshTimeStr = columnList[_index++].Trim();
                mSecretShopRefreshPro[pro.tId] = pro;
            }
        }
        Debuger.Log("LoadSecretShopRefreshPro Success");
    }
    /// <summary>
    /// Fills a single PayFirstRewardPro rather than a keyed collection. A new object on each call
    /// makes a reload start with an empty goods list. Every valid row writes into that same object,
    /// so later rows overwrite id, title and description and append more goods. Layout: 0 id, 1
    /// title, 2 description, then four 4-column blocks (table type, goods id, count, worth text) in
    /// columns 3–18.
    /// </summary>
    private void LoadPayFirstRewardPro(string text)
    {
        mPayFirstRewardPro = new PayFirstRewardPro();
        string[] proList = text.Split('\n');
        int columnNum = 2;
        foreach (string proStr in proList)
        {
            string[] columnList = proStr.Split('\t');
            if (columnList.Length < columnNum)
            {
                Debuger.LogError("LoadPayFirstRewardPro columnNumErr expect columnNum = "
                    + columnNum + " reality columnNum = "
                    + columnList.Length + " " + proStr);
            }
            else
            {
                int _index = 0;
                PayFirstRewardPro pro = mPayFirstRewardPro;
                pro.tId = int.Parse(columnList[_index++].Trim());
                pro.tTitle = columnList[_index++].Trim();
                pro.tUserDesc = columnList[_index++].Trim();
                for (int i = 0; i < 4; i++)
                {
                    PayFirstRewardGoodPro goodPro = new PayFirstRewardGoodPro();
                    TableType tableType = (TableType)(int.Parse(columnList[_index++].Trim()));
                    int goodId = int.Parse(columnList[_index++].Trim());
                    int goodNum = int.Parse(columnList[_index++].Trim());
                    RewardGoodPro tempPro = CreateRewardPro(tableType, goodId, goodNum,true);
                    // The worth column is read before the null check, so the next block starts at
                    // the right column even when this reward failed.
                    goodPro.tWorthStr = columnList[_index++].Trim();
                    goodPro.mRewardGoodPro = tempPro;
                    if (tempPro == null)
                    {
                        // i + 1 makes the logged slot 1-based; a failure in the second block
                        // reports index = 2.
                        Debuger.LogError("LoadPayFirstRewardPro CreateRewardPro err, index = " + (i + 1));
                    }
                    else
                    {
                        pro.mPayFirstRewardGoodProList.Add(goodPro);
                    }
                }
            }
        }
        Debuger.Log("LoadPayFirstRewardPro Success");
    }
    /// <summary>
    /// Builds mGuideProList and mMaxGuideProId. Layout: 0 guide id, 1 step id, 2 skipped, 3 game
    /// object path, 4–7 integer values, 8–11 string values, 12 send type, 13 guide type, 14 next
    /// guide id.
    /// </summary>
    private void LoadGuidePro(string text)
    {
        mGuideProList.Clear();
        string[] proList = text.Split('\n');
        int columnNum = 2;
        // Resetting before the rows makes the maximum reflect only this load. It stays at
        // GUIDE_PRO_ID_BASE if no forced guide has a higher id.
        mMaxGuideProId = GuildeProIdEnum.GUIDE_PRO_ID_BASE;
        foreach (string proStr in proList)
        {
            string[] columnList = proStr.Split('\t');
            if (columnList.Length < columnNum)
            {
                Debuger.LogError("LoadGuidePro columnNumErr expect columnNum = "
                    + columnNum + " reality columnNum = "
                    + columnList.Length + " " + proStr);
            }
            else
            {
                int _index = 0;
                GuidePro pro = new GuidePro();
                pro.tId = (GuildeProIdEnum)(int.Parse(columnList[_index++].Trim()));
                pro.tStepId = int.Parse(columnList[_index++].Trim());
                _index++;//guideId
                pro.tGameObject = columnList[_index++].Trim();
                pro.mValue = new int[4];
                for (int i = 0; i < 4; i++)
                {
                    pro.mValue[i] = int.Parse(columnList[_index++].Trim());
                }
                pro.mValueStr = new string[4];
                for (int i = 0; i < 4; i++)
                {
                    pro.mValueStr[i] = columnList[_index++].Trim();
                }
                pro.mGuideSendTypeEnum = (GuideSendTypeEnum)(int.Parse(columnList[_index++].Trim()));
                pro.tType = (GuideTypeEnum)(int.Parse(columnList[_index++].Trim()));
                // A valid type lies strictly between GUIDE_TYPE_NULL and GUIDE_TYPE_MAX. Other
                // rows are logged and dropped without reading tNextGuideId.
                if (pro.tType >= GuideTypeEnum.GUIDE_TYPE_MAX || pro.tType <= GuideTypeEnum.GUIDE_TYPE_NULL)
                {
                    Debuger.LogError("LoadGuidePro type err, type = " + pro.tType + " guideProId = " + pro.tId);
                }
                else
                {
                    // Only forced guides count. For example, forced rows with ids 12 and 30 and a
                    // non-forced row with 40 leave the maximum at 30, provided both forced ids
                    // exceed the base.
                    if (pro.tType == GuideTypeEnum.GUIDE_TYPE_FORCE && pro.tId > mMaxGuideProId)
                    {
                        mMaxGuideProId = pro.tId;
                    }
                    pro.tNextGuideId = (GuildeProIdEnum)(int.Parse(columnList[_index++].Trim()));
                    // This is a list, so repeated guide ids are all kept in file order and told
                    // apart only by tStepId.
                    mGuideProList.Add(pro);
                }
            }
        }
    }
    /// <summary>
    /// Columns 1–4 are skipped, so the user description comes from column 5.
    /// </summary>
    private void LoadExchangeCardPro(string text)
    {
        mExchangeCardProList.Clear();
        string[] proList = text.Split('\n');
        int columnNum = 2;
        foreach (string proStr in proList)
        {
            string[] columnList = proStr.Split('\t');
            if (columnList.Length < columnNum)
            {
                Debuger.LogError("LoadExchangeCardPro columnNumErr expect columnNum = "
                    + columnNum + " reality columnNum = "
                    + columnList.Length + " " + proStr);
            }
            else
            {
                int _index = 0;
                ExchangeCardPro pro = new ExchangeCardPro();
                pro.tId = int.Parse(columnList[_index++].Trim());
                for (int i = 0; i < 4; i++)
                {
                    _index++;
                }
                pro.tDescForUser = columnList[_index++].Trim();
                mExchangeCardProList[pro.tId] = pro;
            }
        }
    }

    /// <summary>
    /// Clearing after the split is equivalent to clearing first, since splitting does not touch the
    /// dictionary. A repeated tId is logged and the first is kept.
    /// </summary>
    private void LoadSkillAdditionDescPro(string text)
    {
        string[] proList = text.Split('\n');
        mSkillAdditionDescProDic.Clear();
        foreach (string proStr in proList)
        {
            SkillAdditionDescPro pro = new SkillAdditionDescPro(proStr);
            if (mSkillAdditionDescProDic.ContainsKey(pro.tId))
            {
                Debuger.LogError("SkillAdditionDescPro error id already exists:" + pro.tId);
            }
            else
            {
                mSkillAdditionDescProDic.Add(pro.tId, pro);
            }
        }
    }
    /// <summary>
    /// All four collections are cleared together so the type indexes never refer to rows from an
    /// earlier load. Layout: 0 trigger id, 1 skipped name, 2 trigger type, 3 trigger value, 4 guide
    /// id.
    /// </summary>
    private void LoadGuideTriggerPro(string text)
    {
        mGuideTriggerProList.Clear();
        mGuideTriggerProLvList.Clear();
        mGuideTriggerProGateList.Clear();
        mGuideTriggerProTaskMainList.Clear();
        string[] proList = text.Split('\n');
        int columnNum = 2;
        foreach (string proStr in proList)
        {
            string[] columnList = proStr.Split('\t');
            if (columnList.Length < columnNum)
            {
                Debuger.LogError("LoadGuideTriggerPro columnNumErr expect columnNum = "
                    + columnNum + " reality columnNum = "
                    + columnList.Length + " " + proStr);
            }
            else
            {
                int _index = 0;
                GuideTriggerPro pro = new GuideTriggerPro();
                pro.tId = (GuideTriggerIdEnum)(int.Parse(columnList[_index++].Trim()));
                _index++;   //tName
                pro.tType = (GuideTriggerTypeEnum)(int.Parse(columnList[_index++].Trim()));
                pro.tTriggerId = int.Parse(columnList[_index++].Trim());
                pro.tGuideProId = (GuildeProIdEnum)(int.Parse(columnList[_index++].Trim()));
                // Level and gate triggers are indexed by tTriggerId in separate dictionaries. A
                // later row with the same type and value replaces the earlier one in the index,
                // but both stay in mGuideTriggerProList.
                if (pro.tType == GuideTriggerTypeEnum.GUIDE_TRIGGER_TYPE_LV)
                {
                    mGuideTriggerProLvList[pro.tTriggerId] = pro;
                }
                else  if(pro.tType == GuideTriggerTypeEnum.GUIDE_TRIGGER_TYPE_GATE)
                {
                    mGuideTriggerProGateList[pro.tTriggerId] = pro;
                }
                // Main-task triggers get their own index. Rows of any other type appear only in
                // mGuideTriggerProList.
                if (pro.tType == GuideTriggerTypeEnum.GUIDE_TRIGGER_TYPE_MAIN_TASK)
                {
                    mGuideTriggerProTaskMainList[pro.tTriggerId] = pro;
                }
                mGuideTriggerProList.Add(pro);
            }
        }
        Debuger.Log("LoadGuideTriggerPro finish");
    }
    /// <summary>
    /// Keeps two views: mPrestigeShopProDic by id, and mPrestigeShopProList in file order. On a
    /// repeated id the dictionary holds the last row while the list holds both. Columns 0–7 are id,
    /// two show types with names, prestige cost, buy limit and show flag.
    /// </summary>
    private void LoadPrestigeShopPro(string text)
    {
        mPrestigeShopProDic.Clear();
        mPrestigeShopProList.Clear();
        string[] proList = text.Split('\n');
        int columnNum = 2;
        foreach (string proStr in proList)
        {
            string[] columnList = proStr.Split('\t');
            if (columnList.Length < columnNum)
            {
                Debuger.LogError("LoadPrestigeShopPro columnNumErr expect columnNum = "
                    + columnNum + " reality columnNum = "
                    + columnList.Length + " " + proStr);
            }
            else
            {
                int _index = 0;
                PrestigeShopPro pro = new PrestigeShopPro();
                pro.tId = int.Parse(columnList[_index++].Trim());

                pro.tShowType = int.Parse(columnList[_index++].Trim());
                pro.tShowTypeName = columnList[_index++].Trim();

                pro.tShowType2 = int.Parse(columnList[_index++].Trim());
                pro.tShowType2Name = columnList[_index++].Trim();

                pro.tCostPrestige = int.Parse(columnList[_index++].Trim());
                pro.tBuyLimit = int.Parse(columnList[_index++].Trim());
                pro.tIsNeedShow = int.Parse(columnList[_index++].Trim());
                // The ref overload reads the reward columns from column 8 onward and advances
                // _index. Its result is stored without a null check, and the record is added to
                // both views regardless.
                pro.mRewardGoodPro = CreateRewardPro(columnList,ref _index,true);
                mPrestigeShopProDic[pro.tId] = pro;
                mPrestigeShopProList.Add(pro);
            }
        }
        Debuger.Log("LoadPrestigeShopPro finish");
    }
    /// <summary>
    /// The row id doubles as a payment id, so mPaymentProList and mRuleRewardProList must be loaded
    /// first. Layout: 0 id, 1 user-visible description, 2 reward description, 3 rule reward id.
    /// Missing links are logged and the record is still stored.
    /// </summary>
    private void LoadPayOneRewardPro(string text)
    {
        mPayOneRewardProDic.Clear();
        string[] proList = text.Split('\n');
        int columnNum = 2;
        foreach (string proStr in proList)
        {
            string[] columnList = proStr.Split('\t');
            if (columnList.Length < columnNum)
            {
                Debuger.LogError("LoadPayOneRewardPro columnNumErr expect columnNum = "
                    + columnNum + " reality columnNum = "
                    + columnList.Length + " " + proStr);
            }
            else
            {
                int _index = 0;
                PayOneRewardPro pro = new PayOneRewardPro();
                pro.tId = int.Parse(columnList[_index++].Trim());
                if (mPaymentProList.ContainsKey(pro.tId))
                {
                    pro.mPaymentPro = mPaymentProList[pro.tId];
                }
                else
                {
                    Debuger.LogError("LoadPayOneRewardPro PaymentPro not found, paymentProId = " + pro.tId);
                }
                pro.tUserSeeDesc = columnList[_index++].Trim();
                pro.tRewardDesc = columnList[_index++].Trim();
                int ruleProId = int.Parse(columnList[_index++].Trim());
                if (mRuleRewardProList.ContainsKey(ruleProId))
                {
                    pro.mRuleRewardPro = mRuleRewardProList[ruleProId];
                }
                else
                {
                    Debuger.LogError("LoadPayOneRewardPro rewardPro not found proId = " + ruleProId);
                }
                mPayOneRewardProDic[pro.tId] = pro;
            }
        }
        Debuger.Log("LoadPayOneRewardPro finish");
    }
}
