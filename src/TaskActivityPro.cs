/*
 * Parses one task activity row, reads selected columns and skips others by advancing the running
 * index. It then resolves the reward id against mRuleRewardProList, so that table must already be
 * loaded; an unknown id is logged and mRuleRewardPro stays null.
 */
using System;

public class TaskActivityPro
{
    public int tId;

    public int tType;

    public string tDescForUser;

    public string tTitle;

    public int tSort;

    public int tJoinLv;
    //需要达到的完成数
    public int tNeedFinishNum;
    
    public int tRewardId;

    public string tIconImg;

    public RuleRewardPro mRuleRewardPro;

    public TaskActivityPro()
    { }

    public TaskActivityPro(string text)
    {

        int i = 0;
        string[] strArray = text.Split('\t');

        tId = int.Parse(strArray[i++].Trim());
        
        tType= int.Parse(strArray[i++].Trim());

        // 随机完成数最大 没有在用
        i++;

        tDescForUser = strArray[i++].Trim();

        tTitle = strArray[i++].Trim();

        tSort = int.Parse(strArray[i++].Trim());

        tJoinLv = int.Parse(strArray[i++].Trim());
        
        tNeedFinishNum = int.Parse(strArray[i++].Trim());
        
        // After tNeedFinishNum, i is 8. Skipping 20 columns puts the reward id at column 28, and
        // skipping 3 more puts the icon at column 32, so a row needs at least 33 columns.
        i += 20;

        tRewardId = int.Parse(strArray[i++]);

        i += 3;

        tIconImg = strArray[i++];


        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList.ContainsKey(tRewardId))
        {
            mRuleRewardPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList[tRewardId];
        }
        else
        {
            Debuger.LogError(" ruleRewardPro not found id : " + tRewardId + " in GoodsExchangePro id: " + tId);

        }

    }
}
