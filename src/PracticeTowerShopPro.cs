/*
 * Parses one tower shop row: id, show type and rule reward id, then hero-soul cost, sort order,
 * show flag and buy limit, from seven tab-separated columns. The reward is resolved against
 * mRuleRewardProList as soon as its id column is read, which requires that table to be loaded
 * first.
 */
using System;
using UnityEngine;

public class PracticeTowerShopPro

{
    public int tId;

    public PracticeShopType tShowType;

    public int tRuleRewardProId;

    public RuleRewardPro mRuleRewardPro;

    public int tCostHeroSoul;

    public int tSort;

    public bool tIsNeedShow;

    public int tBuyLimit;


    public PracticeTowerShopPro()
    {

    }

    public PracticeTowerShopPro(string text)
    {
        int i = 0;
        string[] strArray = text.Split('\t');

        tId = int.Parse(strArray[i++].Trim());
        tShowType = (PracticeShopType)int.Parse(strArray[i++].Trim());
        tRuleRewardProId = int.Parse(strArray[i++].Trim());
        // The lookup sits between column reads, but it does not touch i, so the remaining columns
        // are still read in order. An unknown id is logged, and mRuleRewardPro stays null.
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList.ContainsKey(tRuleRewardProId))
        {
            mRuleRewardPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList[tRuleRewardProId];

        }
        else
        {

            Debuger.LogError("ruleRewardPro id not found tid :" + tRuleRewardProId + "in PracticeTowerShopPro  tid " + tId);
        }


        tCostHeroSoul = int.Parse(strArray[i++].Trim());
        tSort = int.Parse(strArray[i++].Trim());
        // Only a value of exactly 1 makes the item shown.
        tIsNeedShow = int.Parse(strArray[i++].Trim()) == 1;
        tBuyLimit = int.Parse(strArray[i++].Trim());


    }


}
