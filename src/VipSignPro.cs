/// <summary>
/// A VIP sign-in day. Row layout: id, rule reward id, VIP level that multiplies the reward, the
/// multiplier (0 shows no VIP mark and counts as 1). The rule reward table must be loaded first;
/// an unknown reward id is logged and leaves mRuleRewardPro null.
/// </summary>
public class VipSignPro
{
    public int tId;
    public RuleRewardPro mRuleRewardPro;
    public int tMultiVipLv;
    public int tMultiNum;

    public VipSignPro(string text)
    {
        string[] split = text.Split('\t');
        int idx = 0;
        tId = int.Parse(split[idx++].Trim());
        int ruleRewardId = int.Parse(split[idx++].Trim());
        if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList.TryGetValue(ruleRewardId, out mRuleRewardPro))
            Debuger.LogError("ruleRewardPro id not found tid :" + ruleRewardId + " in VipSignPro tid " + tId);
        tMultiVipLv = int.Parse(split[idx++].Trim());
        tMultiNum = int.Parse(split[idx++].Trim());
    }
}
