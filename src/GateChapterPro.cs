/*
 * Holds one chapter's table values together with links that are filled after loading. These links
 * are the gates in the chapter, the next chapter, the gate with the highest id and the chapter's
 * hero. Star rewards are kept both as raw numbered fields and as a three-slot array of
 * GateChapterStarRewardPro.
 */
using System.Collections.Generic;

public class GateChapterStarRewardPro
{
	public int tRuleId;
	public RuleRewardPro mRuleRewardPro;
	public int tNeedStar;
}

public class GateChapterPro
{
	public int tId;
	public string tName;
	public int tOpenLv;
	public int tSweepRuleRewardProId;
	/// <summary>
	/// Pre-filled with three empty entries, so code can set each slot's fields without creating the
	/// objects first.
	/// </summary>
	public GateChapterStarRewardPro[] mStarRewardArr = new GateChapterStarRewardPro[3]{new GateChapterStarRewardPro(),new GateChapterStarRewardPro(), new GateChapterStarRewardPro()};
	public int tNeedStarNum1;
	public int tStarReward1;
	public int tNeedStarNum2;
	public int tStarReward2;
	public int tNeedStarNum3;
	public int tStarReward3;
	public int tHeroProId;
	/// <summary>
	/// 所属此章节下的所有关卡
	/// </summary>
	public Dictionary<int, GatePro> gateProPool;
	/// <summary>
	/// 关联这个章节的下一个章节
	/// </summary>
	public GateChapterPro mNextGateChapterPro;
	/// <summary>
	/// 此章节里id最大的关卡
	/// </summary>
	public GatePro mMaxGatePro;
	/// <summary>
	/// 此章节对应的英雄属性
	/// </summary>
	public HeroPro mHeroPro;
}
