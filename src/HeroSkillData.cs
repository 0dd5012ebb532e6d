/*
 * Describes one skill slot of a hero: the system skill the slot holds, an optional offered hero
 * whose skill replaces it, and its trigger rate. Rates are in tenths of a percent. When a hero is
 * offered, the rate comes from a color-to-color table; otherwise it is a config default, or the
 * stored mRate for gate heroes. IsOpen, IsCanChange and GetRate need mHeroData to be set, as
 * ChangeSkill does.
 */
using System;
using Common.ResData;
using UnityEngine;


public class HeroSkillData : ICloneable
{

	public object Clone()
	{
		return (HeroSkillData)base.MemberwiseClone();
	}

	public string mSkillRate
	{
		get
		{
			// Integer division drops the last digit, so a rate of 155 shows as 15%.
			return this.GetRate() / 10 + "%";
		}
	}

	public int GetRate()
	{
		if (this.mSkillPro == null)
		{
			return 0;
		}
		if (this.mHeroData.mHeroDataType == HeroDataType.HERO_DATA_TYPE_GATE)
		{
			return this.mRate;
		}
		// With no offered hero, the slot uses its own skill at the configured default rate.
		if (this.mOfferHeroData == null)
		{
			return Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_SKILL_DEFAULT_RATE);
		}
		int result = 0;
		// The rate is looked up by the owning hero's color, then by the offered hero's color. A
		// missing row logs an error and yields 0.
		if (Singleton<UserDataManager>.Instance.downLoadDataManager.mSkillLinkRateProList.ContainsKey(this.mHeroData.heroPro.mHeroColorPro.tColorType))
		{
			SkillLinkRatePro skillLinkRatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mSkillLinkRateProList[this.mHeroData.heroPro.mHeroColorPro.tColorType];
			if (skillLinkRatePro.mMountHeroColorList.ContainsKey(this.mOfferHeroData.heroPro.mHeroColorPro.tColorType))
			{
				result = skillLinkRatePro.mMountHeroColorList[this.mOfferHeroData.heroPro.mHeroColorPro.tColorType];
			}
			else
			{
				Debuger.LogError(string.Concat(new object[]
				{
					"SkillLinkRateProError HeroColorValue not found in :",
					this.mHeroData.heroPro.mHeroColorPro.tColorType,
					" where ",
					this.mOfferHeroData.heroPro.mHeroColorPro.tColorType
				}));
			}
		}
		else
		{
			Debuger.LogError("SkillLinkRateProError HeroColorValue not found :" + this.mHeroData.heroPro.mHeroColorPro.tColorType);
		}
		return result;
	}

	/// <summary>
	/// Same table lookup, but with a hero passed in instead of mOfferHeroData, and without the
	/// checks on mSkillPro or gate type.
	/// </summary>
	public int GetRate(HeroData selectedHeroData)
	{
		int result = 0;
		if (Singleton<UserDataManager>.Instance.downLoadDataManager.mSkillLinkRateProList.ContainsKey(this.mHeroData.heroPro.mHeroColorPro.tColorType))
		{
			SkillLinkRatePro skillLinkRatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mSkillLinkRateProList[this.mHeroData.heroPro.mHeroColorPro.tColorType];
			if (skillLinkRatePro.mMountHeroColorList.ContainsKey(selectedHeroData.heroPro.mHeroColorPro.tColorType))
			{
				result = skillLinkRatePro.mMountHeroColorList[selectedHeroData.heroPro.mHeroColorPro.tColorType];
			}
			else
			{
				Debuger.LogError(string.Concat(new object[]
				{
					"SkillLinkRateProError HeroColorValue not found in :",
					this.mHeroData.heroPro.mHeroColorPro.tColorType,
					" where ",
					selectedHeroData.heroPro.mHeroColorPro.tColorType
				}));
			}
		}
		else
		{
			Debuger.LogError("SkillLinkRateProError HeroColorValue not found :" + selectedHeroData.heroPro.mHeroColorPro.tColorType);
		}
		return result;
	}

	public bool IsOpen()
	{
		HeroPro heroPro = this.mHeroData.heroPro;
		HeroColorPro heroColorPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroColorProList[heroPro.tColorType];
		int tOpenSkillNum = heroColorPro.tOpenSkillNum;
		// Slots are numbered from 1: a color that opens two skills leaves slots 1 and 2 open and
		// slot 3 closed.
		return this.mSlotSeatId <= tOpenSkillNum;
	}

	public bool IsCanChange()
	{
		// Slot 1 can change whenever it is open. A later slot also needs the previous slot, looked
		// up in the manager by slot id, to hold a skill.
		return this.IsOpen() && (this.mSlotSeatId <= 1 || !(this.mHeroSkillDataManager.mHeroSkillDataList[this.mSlotSeatId - 1].mSkillPro == null));
	}

	public string GetRateStr()
	{
		int rate = this.GetRate();
		if (rate == 0)
		{
			return string.Empty;
		}
		// Keeps one decimal, unlike mSkillRate: 155 gives 15.5 in the label. A rate of 0 gives an
		// empty string.
		float num = (float)rate / 10f;
		return string.Format(LabelDescManager.GetStr("HeroSkillDataManager_GetRateStr_chain"), num.ToString());
	}

	public string GetOpenConditionStr()
	{
		if (this.IsOpen())
		{
			return string.Empty;
		}
		// Each closed slot from 1 to 3 gets its own label key; other ids get an empty string.
		switch (this.mSlotSeatId)
		{
		case 1:
			return LabelDescManager.GetStr("HeroSkillDataManager_GetOpenConditionStr_OpenBlue");
		case 2:
			return LabelDescManager.GetStr("HeroSkillDataManager_GetOpenConditionStr_Opengold");
		case 3:
			return LabelDescManager.GetStr("HeroSkillDataManager_GetOpenConditionStr_Donotopen");
		}
		return string.Empty;
	}

	public void ChangeSkill(int skillId, HeroData heroData, HeroSkillDataManager manager)
	{
		this.mHeroData = heroData;
		this.mHeroSkillDataManager = manager;
		this.tSystemSkillId = skillId;
		if (skillId != 0)
		{
			if (Singleton<UserDataManager>.Instance.downLoadDataManager.skillProList.ContainsKey(skillId))
			{
				this.mSkillPro = Singleton<UserDataManager>.Instance.downLoadDataManager.skillProList[skillId];
			}
			else
			{
				Debuger.LogError("ChangeSkill skillPro not found, skillProId = " + skillId);
				this.mSkillPro = null;
			}
		}
		else
		{
			this.mSkillPro = null;
		}
	}

	/// <summary>
	/// A non-zero id only records the offered hero; its HeroData and skill are linked elsewhere, as
	/// in HeroAddMuli. Zero detaches the hero and restores the system skill from tSystemSkillId.
	/// </summary>
	public void ChangeHeroSkill(int heroId)
	{
		this.mOfferHeroId = heroId;
		if (heroId == 0)
		{
			this.mOfferHeroData = null;
			if (this.tSystemSkillId != 0)
			{
				if (Singleton<UserDataManager>.Instance.downLoadDataManager.skillProList.ContainsKey(this.tSystemSkillId))
				{
					this.mSkillPro = Singleton<UserDataManager>.Instance.downLoadDataManager.skillProList[this.tSystemSkillId];
				}
				else
				{
					Debuger.LogError("ChangeSkill skillPro not found, skillProId = " + this.tSystemSkillId);
					this.mSkillPro = null;
				}
			}
			else
			{
				this.mSkillPro = null;
			}
		}
	}

	private HeroSkillDataManager mHeroSkillDataManager;

	public HeroData mHeroData;

	/// <summary>
	/// Slot number, starting at 1.
	/// </summary>
	public int mSlotSeatId;

	public SkillPro mSkillPro;

	public HeroData mOfferHeroData;

	public int mOfferHeroId;

	/// <summary>
	/// Rate in tenths of a percent; read only for gate heroes.
	/// </summary>
	public int mRate;

	/// <summary>
	/// Skill the slot falls back to when no hero is offered; 0 means none.
	/// </summary>
	public int tSystemSkillId;
}
