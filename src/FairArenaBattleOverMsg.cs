using System.Collections.Generic;

/// <summary>
/// Result of the last fair-arena battle and the rewards shown on the result screen.
/// </summary>
public class FairArenaBattleOverMsg
{
    public bool mIsWin;
    public List<RewardGoodPro> mBattleRewardDataList = new List<RewardGoodPro>();
}
