/*
 * Holds officer star-level rows and plain officer rows. The static helpers on OfficerStarPro treat
 * mOfficerStarProList as a table keyed by star level from 1 upward, with each row holding the
 * experience needed to pass that level. From it they compute cumulative experience and convert
 * total experience back into a level. tBanneret finds the banneret tier that unlocks at the next
 * star.
 */
using System.Collections.Generic;

public class OfficerStarPro
{
    public OfficerStarPro()
    {
       
    }
	/// <summary>
	/// 计算这个等级需要多少经验
	/// </summary>
	public static int GetAllExperience(int lv)
	{
		// Sums tUplvNeedExp for levels lv down to 1; a level of 0 or below returns 0 without
		// touching the table.
		int NeedExpTotal = 0;
		// Each key from 1 to lv must exist, or the indexer throws.
		for(; lv >= 1; lv--)
		{
			NeedExpTotal += Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[lv].tUplvNeedExp;

		}
		return NeedExpTotal;
	}
	public static int ReturnLv(int experience)
	{
		int lv = 0;

        // Scans from 0 up to and including Count, so it relies on keys 1 through Count all being
        // present.
        for ( ; lv <= Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList.Count; lv++)
		{

			if (experience < GetAllExperience(lv))
			{
				// Returns the last level whose cumulative total still fits: with per-level costs
				// of 100, 200 and 300 the totals are 0, 100, 300 and 600, so 250 experience
				// returns level 1. Negative experience returns -1.
				return lv - 1;
			}
		}
		// Reached when the experience covers every level, and then returns Count.
		return lv - 1;
		
	}
	public int tId;
	private EncInt tAtkIncRateEnc;
	/// <summary>
	/// 攻击伤害提升万分比
	/// </summary>
	public int tAtkIncRate {
		get {
			return tAtkIncRateEnc.value;
		}
		set {
			tAtkIncRateEnc.value = value;
		}
		
	}
	
	private EncInt tHpIncRateEnc;
	/// <summary>
	/// 生命提升万分比
	/// </summary>
	public int tHpIncRate {
		get {
			return tHpIncRateEnc.value;
		}
		set {
			tHpIncRateEnc.value = value;
		}
		
	}
	private EncInt tDefendIncRateEnc;
	/// <summary>
	/// 防御伤害吸收万分比
	/// </summary>
	public int tDefendIncRate {
		get {
			return tDefendIncRateEnc.value;
		}
		set {
			tDefendIncRateEnc.value = value;
		}
		
	}
	private EncInt tUpLvNeedExpEnc;
	/// <summary>
	/// 当前等级升级所需经验
	/// </summary>
	public int tUplvNeedExp {
		get {
			return tUpLvNeedExpEnc.value;
		}
		set {
			tUpLvNeedExpEnc.value = value;
		}
		
	}
	public CommonColorTypePro mCommonColorTypePro;
    public int tSaleAddChip;
	/// <summary>
	/// Scans every banneret and keeps the one with the smallest key among those whose
	/// tUnlockStartNum equals this star's tId + 1; it returns null when none match.
	/// </summary>
	public BanneretPro tBanneret
	{
		get
		{
			BanneretPro finishMontionBanneretPro = null;
			foreach(KeyValuePair<int, BanneretPro> KeyValue  in Singleton<UserDataManager>.Instance.downLoadDataManager.mBanneretProList)
			{
				if(KeyValue.Value.tUnlockStartNum == tId + 1)
				{
					if(finishMontionBanneretPro == null)
					{
						// The first match is taken directly; later matches replace it only when
						// their key is lower than the stored banneret's tId.
						finishMontionBanneretPro = KeyValue.Value;
					}
					else if(KeyValue.Key < finishMontionBanneretPro.tId)
					{
						finishMontionBanneretPro = KeyValue.Value;
					}
				}
			}
			return finishMontionBanneretPro;
		}
	}
}

/// <summary>
/// Plain officer row whose rates carry the same meanings as in OfficerStarPro, but held as plain
/// ints.
/// </summary>
public class OfficerPro
{
    
	public OfficerPro()
	{

	}

	public int tId;
	public string tName;
	//攻击伤害提升万分比
	public int tAtkIncRate;
	//生命提升万分比
    public int tHpIncRate;
	//防御伤害吸收万分比
	public int tDefendIncRate;
}
