/// <summary>
/// The reward for a star count on one practice tower layer. Row layout: id, layer id, stars
/// needed, rule reward id, layer condition id (PracticeTowerLayerConditionPro). The rule reward
/// table must be loaded first; an unknown reward id is logged and leaves mRuleRewardPro null.
/// </summary>
public class PracticeTowerLayerPro
{
    public int tId;
    public int tLayerId;
    public int tStarLv;
    public RuleRewardPro mRuleRewardPro;
    public int tPracticeTowerConditionProId;

    public PracticeTowerLayerPro(string text)
    {
        string[] split = text.Split('\t');
        int idx = 0;
        tId = int.Parse(split[idx++].Trim());
        tLayerId = int.Parse(split[idx++].Trim());
        tStarLv = int.Parse(split[idx++].Trim());
        int ruleRewardId = int.Parse(split[idx++].Trim());
        if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList.TryGetValue(ruleRewardId, out mRuleRewardPro))
            Debuger.LogError("ruleRewardPro id not found tid :" + ruleRewardId + " in PracticeTowerLayerPro tid " + tId);
        tPracticeTowerConditionProId = int.Parse(split[idx++].Trim());
    }
}
