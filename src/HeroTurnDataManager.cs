/*
 * Holds the state for a hero class change. InitBeforeHeroTurnShowMsg records the hero's attack,
 * hp, defense and open skill slots before the change. InitAfterHeroTurnShowMsg reads the same hero
 * again through mHeroTurnMsg.mHeroId afterwards and compares slot counts, so mHeroId must be set
 * and the before call must come first. GetHeroTurnShowData lists the costs of the next change from
 * the hero's color config, with item stock taken from the bag and hero donors preselected by
 * level.
 */
using UnityEngine;
using System.Collections.Generic;

// 英雄转职信息包
public class HeroTurnMsg
{
    public int mHeroId;
}

// 英雄转职成功返回信息包
public class HeroTurnSuccessShowMsg
{
    public int mBeforeAtk;          // 之前攻击
    public int mAfterAtk;         // 之后攻击
    public int mBeforeHp;            // 之前的hp
    public int mAfterHp;             // 之后的hp
    public int mBeforeDefend;        // 之前的防御
    public int mAfterDefend;         // 之后的防御
    private int mBeforeSlotNum;      // 之前的技能孔的数量
    public bool mIsCanLearnNewSkill; // 本次转职是否可以学习新技能

    public void SetBeforeSlotNum(int beforeSlotNum)
    {
        mBeforeSlotNum = beforeSlotNum;
    }

    public void SetIsCanLearnNewSkill(int nowSlotNum)
    {
        // Only a strict increase counts: 2 open slots before and 3 after gives true, while 3 and 3
        // gives false.
        if (nowSlotNum > mBeforeSlotNum)
        {
            mIsCanLearnNewSkill = true;
        }
        else
        {
            mIsCanLearnNewSkill = false;
        }
    }
}

// 英雄转职消耗物品和希腊神柱显示信息包
public class HeroOfferShowData
{
    public int mCostNum;
    public int mNowNum;
    public ICard mCard;
    /// <summary>
    /// Keyed by hero id, so the same hero cannot be selected twice.
    /// </summary>
    public Dictionary<int, HeroData> mSelectHeroDataList; // 当前已经选择的
    public List<HeroData> mAllOfferList; // 所有提供的英雄，（用于点击头像添加所用）
}

// 英雄转职显示信息包
public class HeroTurnShowData
{
    public int mTurnCostSliver;                                               // 转职需要附加的银币数
    public List<HeroOfferShowData> mHeroOfferShowDataList = new List<HeroOfferShowData>();  // 转职需要的数据信息包
}


public class HeroTurnDataManager
{
    public HeroTurnMsg mHeroTurnMsg = new HeroTurnMsg();
    public HeroTurnSuccessShowMsg mHeroTurnSuccessShowMsg = new HeroTurnSuccessShowMsg();

    public void InitBeforeHeroTurnShowMsg(HeroData heroData)
    {
        // Captures the config stats from heroPro, not level-adjusted values.
        mHeroTurnSuccessShowMsg.mBeforeAtk = heroData.heroPro.tAtk;
        mHeroTurnSuccessShowMsg.mBeforeHp = heroData.heroPro.tHp;
        mHeroTurnSuccessShowMsg.mBeforeDefend = heroData.heroPro.tDefend;
        mHeroTurnSuccessShowMsg.SetBeforeSlotNum(heroData.mHeroSkillDataManager.GetOpenSlotNum());
    }

    public void InitAfterHeroTurnShowMsg()
    {
        // Indexes the hero list directly, so a missing mHeroId throws instead of returning.
        HeroData heroData = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList[mHeroTurnMsg.mHeroId];
        mHeroTurnSuccessShowMsg.mAfterAtk = heroData.heroPro.tAtk;
        mHeroTurnSuccessShowMsg.mAfterHp = heroData.heroPro.tHp;
        mHeroTurnSuccessShowMsg.mAfterDefend = heroData.heroPro.tDefend;
        mHeroTurnSuccessShowMsg.SetIsCanLearnNewSkill(heroData.mHeroSkillDataManager.GetOpenSlotNum());
    }

    public HeroTurnShowData GetHeroTurnShowData(HeroData heroData)
    {
        // 检测颜色类型是否合法
        Dictionary<HeroColorTypeEnum, HeroColorPro> mHeroColorProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroColorProList;
        // Returns null for an unknown color, for a hero with no next class (tNextProId 0), and for
        // any cost row of an unsupported table type. In that last case the rows already built are
        // dropped.
        if (!mHeroColorProList.ContainsKey(heroData.heroPro.tColorType))
        {
            Debuger.LogError("GetHeroTurnShowData heroColorType not found");
            return null;
        }
        HeroColorPro heroTurnPro = mHeroColorProList[heroData.heroPro.tColorType];

        // 判断下一职业是否为空，若为空，代表其最后职业
        if (heroData.heroPro.tNextProId == 0)
        {
            return null;
        }


        // 获取单个需要的希腊神柱和物品信息
        HeroTurnShowData heroTurnShowData = new HeroTurnShowData();
        heroTurnShowData.mTurnCostSliver = heroTurnPro.tTurnCostSliver;

        Dictionary<int, ItemData> mItemDataList = Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList;
        Dictionary<int, ItemPro> mItemProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mItemProList;
        Dictionary<int, HeroPro> heroProList = Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList;
        foreach (HeroTurnCost heroTurnCost in heroTurnPro.mHeroTurnCostList)
        {
            HeroOfferShowData heroOfferShowData = new HeroOfferShowData();
            heroOfferShowData.mCostNum = heroTurnCost.tTurnCostNum;
            switch (heroTurnCost.tTurnTableType)
            {
                case TableType.TABLE_TYPE_NORMA_ITEM:
                    if (mItemDataList.ContainsKey(heroTurnCost.tTurnCostId))
                    {
                        heroOfferShowData.mNowNum = mItemDataList[heroTurnCost.tTurnCostId].tNum;
                        heroOfferShowData.mCard = mItemDataList[heroTurnCost.tTurnCostId];
                    }
                    else
                    {
                        // Items not in the bag get a placeholder ItemData with count 0 so the
                        // screen still has a card. Its config must exist in mItemProList.
                        ItemData itemData1 = new ItemData();
                        itemData1.tItemProId = heroTurnCost.tTurnCostId;
                        itemData1.mItemPro = mItemProList[heroTurnCost.tTurnCostId];
                        heroOfferShowData.mCard = itemData1;
                        heroOfferShowData.mNowNum = 0;
                    }
                    break;
                case TableType.TABLE_TYPE_HERO:
                    HeroData tempHeroData = new HeroData();
                    // The card shows the hero config named by tBeforeProId, while the candidates
                    // come from GetTurnOffer.
                    tempHeroData.heroPro = heroProList[heroData.heroPro.tBeforeProId];
                    heroOfferShowData.mCard = tempHeroData;
                    heroOfferShowData.mAllOfferList = Singleton<UserDataManager>.Instance.heroDataManager.GetTurnOffer(heroData);
                    heroOfferShowData.mAllOfferList.Sort(SortByLv);

                    // Preselects the lowest-level candidates: cost 2 with levels 5, 3 and 8 sorts
                    // to 3, 5, 8 and picks levels 3 and 5. The check runs after adding, so a cost
                    // of 0 still selects one hero.
                    int num = 0;
                    heroOfferShowData.mSelectHeroDataList = new Dictionary<int, HeroData>();
                    foreach (HeroData heroData_tp in heroOfferShowData.mAllOfferList) // 默认按等级顺序选择所需数量的贡献
                    {
                        heroOfferShowData.mSelectHeroDataList[heroData_tp.tHeroId] = heroData_tp;
                        num++;
                        if (num >= heroTurnCost.tTurnCostNum)
                        {
                            break;
                        }
                    }

                    // mNowNum counts every candidate, not just the preselected ones.
                    heroOfferShowData.mNowNum = heroOfferShowData.mAllOfferList.Count;
                    break;
                default:
                    Debuger.LogError(" GetHeroTurnShowData table err typetable = " + heroTurnCost.tTurnTableType);
                    return null;
            }

            heroTurnShowData.mHeroOfferShowDataList.Add(heroOfferShowData);
        }

        return heroTurnShowData;
    }

    /// <summary>
    /// Sorts ascending by level. The sort is unstable, so equal levels may come out in any order.
    /// </summary>
    private int SortByLv(HeroData p1, HeroData p2)
    {
        if (p1.tLv < p2.tLv)
            return -1;
        if (p1.tLv > p2.tLv)
            return 1;
        return 0;
    }
}
