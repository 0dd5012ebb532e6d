using System.Collections.Generic;

/// <summary>
/// Row of the boss table, shared by league bosses, team-battle bosses and practice-tower bosses.
/// Columns: id, type, name, description, needed league level, main hero seat (1-9), nine seat
/// hero ids (gate hero ids, 0 = empty seat), reward rule id, battle background up, down.
/// </summary>
public class LeagueBossPro
{
    public int tLeagueBossProId;
    public BossTypeEnum tType;
    public string tBossGateName;
    public string tDesc;
    public int tNeedLv;
    public int tMainHeroSeatId;
    public int[] mSeatHeroList = new int[9];
    /// <summary>
    /// The reward rule's own list, so rewards that the table loader builds later show up here too.
    /// </summary>
    public List<RewardGoodPro> mRewardGoodList = new List<RewardGoodPro>();
    public string tBGUp;
    public string tBGDown;

    public LeagueBossPro(string text)
    {
        int i = 0;
        string[] tStrArray = text.Split('\t');

        tLeagueBossProId = int.Parse(tStrArray[i++].Trim());
        tType = (BossTypeEnum)int.Parse(tStrArray[i++].Trim());
        tBossGateName = tStrArray[i++].Trim();
        tDesc = tStrArray[i++].Trim();
        tNeedLv = int.Parse(tStrArray[i++].Trim());
        tMainHeroSeatId = int.Parse(tStrArray[i++].Trim());
        for (int j = 0; j < mSeatHeroList.Length; j++)
        {
            mSeatHeroList[j] = int.Parse(tStrArray[i++].Trim());
        }
        int rewardId = int.Parse(tStrArray[i++].Trim());
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList.ContainsKey(rewardId))
        {
            mRewardGoodList = Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList[rewardId].mRewardGoodProList;
        }
        else
        {
            Debuger.LogError("LeagueBossPro RewardPro not found, rewardId = " + rewardId + " bossId = " + tLeagueBossProId);
        }
        tBGUp = tStrArray[i++].Trim();
        tBGDown = tStrArray[i++].Trim();
    }

    /// <summary>
    /// The hero on the main seat (1-based), or null when that gate hero is not in the table.
    /// </summary>
    public HeroPro GetMainHeroPro()
    {
        int mainHeroId = mSeatHeroList[tMainHeroSeatId - 1];
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData.ContainsKey(mainHeroId))
        {
            return Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData[mainHeroId].heroPro;
        }
        Debuger.LogError("LeagueBossPro main hero not found, seatId = " + tMainHeroSeatId + " bossId = " + tLeagueBossProId);
        return null;
    }

    /// <summary>
    /// Full health of the boss troop: the sum of the seat heroes' table HP; empty or unknown seats
    /// add nothing.
    /// </summary>
    public int GetTotalHp()
    {
        int total = 0;
        Dictionary<int, HeroData> heroDic = Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData;
        foreach (int heroId in mSeatHeroList)
        {
            if (heroDic.ContainsKey(heroId))
            {
                total += heroDic[heroId].tHp;
            }
        }
        return total;
    }
}
