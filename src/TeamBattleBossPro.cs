/// <summary>
/// A team battle stage. Row layout: id, name, type (1 normal, other values the hard stages), level
/// shown for the stage, level needed to enter, rule reward id. The rule reward table must be
/// loaded first; an unknown reward id is logged and leaves mRuleRewardPro null.
/// </summary>
public class TeamBattleBossPro
{
    public int tId;
    public string tName;
    public int tType;
    public int tCreateLv;
    public int tEnterLv;
    public RuleRewardPro mRuleRewardPro;

    public TeamBattleBossPro(string text)
    {
        string[] split = text.Split('\t');
        int idx = 0;
        tId = int.Parse(split[idx++].Trim());
        tName = split[idx++].Trim();
        tType = int.Parse(split[idx++].Trim());
        tCreateLv = int.Parse(split[idx++].Trim());
        tEnterLv = int.Parse(split[idx++].Trim());
        int ruleRewardId = int.Parse(split[idx++].Trim());
        if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList.TryGetValue(ruleRewardId, out mRuleRewardPro))
            Debuger.LogError("ruleRewardPro id not found tid :" + ruleRewardId + " in TeamBattleBossPro tid " + tId);
    }

    /// <summary>
    /// Name with the stage level, as the room list shows it: name, "(", tCreateLv, the
    /// "InviteManager_Init_Lv" label, ")".
    /// </summary>
    public string GetNameAddCreateLv()
    {
        return tName + "(" + tCreateLv + LabelDescManager.GetStr("InviteManager_Init_Lv") + ")";
    }
}
