/*
 * Display record for one skill slot: skill, slot number and rate text.
 */
using Common.ResData;

public class SkillOfferSlotShowData
{
	public SkillPro mSkillPro;

	public int mSlotSeatId;

	public string mRateStr;
}
