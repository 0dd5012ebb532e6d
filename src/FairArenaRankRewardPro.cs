/*
 * Parses one arena rank-reward row from five text and integer columns: id, self description, rank
 * range, reward id, title and description. It then resolves the reward id against the
 * already-loaded rule reward table on downLoadDataManager. That means the rule reward table must
 * be filled before these rows are built.
 */
using System;

public class FairArenaRankRewardPro
{
    public int tId;

    public string tDescForSelf;

    public int tRankMin;

    public int tRankMax;

    public int tRewardId;

    public string tTitle;

    public string tDesc;

    public RuleRewardPro mRuleRewardPro;

    public FairArenaRankRewardPro()
    { }

    public FairArenaRankRewardPro(string text)
    {
        int i = 0;

        string[] tStrArray = text.Split('\t');

        tId = int.Parse(tStrArray[i++].Trim());

        tDescForSelf = tStrArray[i++].Trim();

        tRankMin = int.Parse(tStrArray[i++].Trim());
        tRankMax = int.Parse(tStrArray[i++].Trim());
        tRewardId = int.Parse(tStrArray[i++].Trim());
        tTitle = tStrArray[i++].Trim();
        tDesc = tStrArray[i++].Trim();

        // If the reward id is missing from mRuleRewardProList, the error is logged and
        // mRuleRewardPro stays null, so readers of this row must allow for a null reward.
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList.ContainsKey(tRewardId))
        {
            mRuleRewardPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList[tRewardId];

        }
        else
        {
            Debuger.LogError(" ruleRewardPro not found id : " + tRewardId + " in FairArenaRankRewardPro id: " + tId);

        }


    }


}
