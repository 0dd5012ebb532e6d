/*
 * Fills the right-hand panel of the chip exchange screen: the selected exchange entry and the
 * contribution cost of the next exchange. Init reads how many exchanges the user made today, picks
 * a price tier from the downloaded tier dictionary and fills the labels. It then hands the tier's
 * chip cost to DebrisUpManager as overNum and records the entry there through SelectHero.
 * DebrisUpManager.instance must be set before Init runs.
 */
using UnityEngine;

using AppDataExample;

public class DebrisChangeManager : MonoBehaviour
{
    public UISprite heroSprite;
    public UILabel heroName;
    public UILabel priceLab;
    public UILabel myContributionLab;
    public UILabel contributionTimes;

    private ChipExchangeData mChipPro;
    /// <summary>
    /// numPro is a field, so it keeps its tier between Init calls. This is what lets a missing tier
    /// fall back to the previous one.
    /// </summary>
    private ChipExchangeNumPro numPro;

    public void Init(ChipExchangeData chipPro)
    {
        mChipPro = chipPro;
        KitBagAtlasManager.Instance.SetSprite(heroSprite, mChipPro.mSecretShopPro.mRewardGoodPro.mCard.GetImg());
        heroName.text = mChipPro.mSecretShopPro.mRewardGoodPro.mCard.GetName();
        int useTimes = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_DAILY_CHIP_EXCHANGE_NUM);

        // Price tiers are keyed by the next exchange number (uses so far + 1). When no tier exists
        // for it, numPro keeps the tier from the previous call, or on the first call takes the
        // nearest lower tier.
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mChipExchangeNumProDic.ContainsKey(useTimes + 1))
        {
            numPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mChipExchangeNumProDic[useTimes + 1];
        }
        else if (numPro == null)
        {
            // Example: with 7 uses and tiers keyed 1 to 5, key 8 is absent, so a first call tries
            // 7 and 6 and then stops at 5.
            for (int n = useTimes; n > 0 && numPro == null; n--)
            {
                if (Singleton<UserDataManager>.Instance.downLoadDataManager.mChipExchangeNumProDic.ContainsKey(n))
                {
                    numPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mChipExchangeNumProDic[n];
                }
            }
        }
        priceLab.text = LabelDescManager.GetStr("DebrisChangeManager_Init_priceLab") + " " + numPro.tCostContribution.ToString();
        // The user's own guild contribution total is shown beside the price.
        myContributionLab.text = LabelDescManager.GetStr("DebrisChangeManager_Init_myContributionLab") + " " + Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().tContribute.ToString();
        contributionTimes.text = string.Format(LabelDescManager.GetStr("DebrisChangeManager_Init_contributionTimes"), useTimes.ToString());
        // overNum is set before the selection is recorded, because DebrisUpManager compares addNum
        // against it to enable the exchange button.
        DebrisUpManager.instance.overNum = numPro.tCostChip;
        DebrisUpManager.instance.SelectHero(mChipPro);
    }
}
