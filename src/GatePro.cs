/*
 * Holds one gate's table values and reward lists. GetMainHeroPro resolves the gate's main hero
 * through the gate-hero table in the global data manager.
 */
using System.Collections.Generic;

public class GatePro
{
	public int tId;
	public string tName;
	public string tDesc;
	public string tMainHeroName;
	public int tChapterId;
	public int tMainHeroSeatId;
	public int[] mSeatHeroList;
	public int tCustomGateProId;
	public int tCostMuscle;
	public int tRuleId;
	public int tMaxSweepNum;
	public string tBGUp;
	public string tBGDown;
	public int tFirstRewardProId;
	public List<RewardGoodPro> mRewardGoodList = new List<RewardGoodPro>();
	public List<RewardGoodPro> mFirstRewardGoodList = new List<RewardGoodPro>();

	/// <summary>
	/// 关卡主将属性
	/// </summary>
	public HeroPro GetMainHeroPro()
	{
		// The seat id is 1-based, so seat 2 reads mSeatHeroList[1]; a seat id of 0 or one beyond
		// the array length throws.
		int gateHeroId = mSeatHeroList[tMainHeroSeatId - 1];
		if(Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData.ContainsKey(gateHeroId))
		{
			return Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData[gateHeroId].heroPro;
		}
		// On a miss this logs the error and returns null, so callers must handle a missing main
		// hero.
		Debuger.LogError("Error! GateHeroProData not found ！mainHeroSeatId :" + tMainHeroSeatId + " GatePro Id :" + tId);
		return null;
	}
}
