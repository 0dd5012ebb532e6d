/*
 * Holds one hero row and exposes it as an ICard. It combines its own stats with its RankerPro,
 * optional OfficerStarPro star bonuses and tables in the global data manager to build AdditionData
 * for battle and display. mRankerPro is filled lazily from rankerProList when first needed, and
 * the other linked rows are expected to be assigned after loading. The remaining members map the
 * color type and country to sprite or text keys, step to the next color tier, and rotate through
 * speech audio names. HeroChipPro pairs a color, a hero and the number of chips needed.
 */
using System.Collections.Generic;

public class HeroPro : ICard
{

    /// <summary>
    /// Id
    /// </summary>
    public int tId;

    // 国家类型（1蜀，2魏，3吴，4群）
    public CountryTypeEnum tCountryID;
    /// <summary>
    /// 武将名称
    /// </summary>
    public string tName;
    /// <summary>
    /// The four base stats live in EncInt wrappers and are reached only through the int properties
    /// below.
    /// </summary>
    private EncInt tLeaderEnc;
    private EncInt tAtkEnc;
    private EncInt tHpEnc;
    private EncInt tDefendEnc;
    /// <summary>
    /// 天命(由TID转换的动态数据)
    /// </summary>
    public int tLeader
    {
        get
        {
            return tLeaderEnc.value;
        }
        set
        {
            tLeaderEnc.value = value;
        }
    }
    /// <summary>
    /// 攻击(由TID转换的动态数据)
    /// </summary>
    public int tAtk
    {
        get
        {
            return tAtkEnc.value;
        }
        set
        {
            tAtkEnc.value = value;
        }
    }
    /// <summary>
    /// 生命(由TID转换的动态数据)
    /// </summary>
    public int tHp
    {
        get
        {
            return tHpEnc.value;
        }
        set
        {
            tHpEnc.value = value;
        }
    }
    /// <summary>
    /// 防御(由TID转换的动态数据)
    /// </summary>
    public int tDefend
    {
        get
        {
            return tDefendEnc.value;
        }
        set
        {
            tDefendEnc.value = value;
        }
    }
    /// <summary>
    /// 武将ART名称
    /// </summary>
    public string tImgName;
	
	/// <summary>
	/// Adds up the cost counts of turn costs that are normal items with id 101, for every color
	/// level from 1 up to but not including this hero's color, then scales the sum by a per-mille
	/// rate.
	/// </summary>
	public int GetBackTurnDanNum()
	{
		int num = 0;
		// Starts at color 1 and is exclusive of the current color, so a hero at color 1 returns 0;
		// each level must exist in mHeroColorProList or the indexer throws.
		for(int colorLv = 1; colorLv < (int)this.mHeroColorPro.tColorType; colorLv++)
		{
			HeroColorPro retHeroColorPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroColorProList[(HeroColorTypeEnum)colorLv];
			foreach(HeroTurnCost cost in retHeroColorPro.mHeroTurnCostList)
			{
				if(cost.tTurnTableType == TableType.TABLE_TYPE_NORMA_ITEM && cost.tTurnCostId == 101)
				{
					num += cost.tTurnCostNum;
				}
			}
		}
		// Multiplies before dividing so integer division loses less precision: a sum of 30 at rate
		// 500 gives 30 * 500 / 1000 = 15.
		num = num*Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_HERO_DECOMPOSE_ZS_RATE)/1000;
		return num;
	}

	/// <summary>
	/// A null star adds nothing, so the result is just tSaleNum.
	/// </summary>
	public int GetSaleRewardChip(OfficerStarPro officerStarPro)
	{
		int num = tSaleNum;
		if(officerStarPro != null)
		{
			num += officerStarPro.tSaleAddChip;
		}
		return num;
	}
    /// <summary>
    /// 武将的颜色
    /// </summary>
    public HeroColorTypeEnum tColorType;

    /// <summary>
    /// Read by GetColorRGB and GetCommonColor; both throw if this is unassigned.
    /// </summary>
    public HeroColorPro mHeroColorPro;
    /// <summary>
    /// 此类型颜色武将升品颜色背景底图的图片名
    /// </summary>
    public string tColorTypeImg;
    /// <summary>
    /// 卖掉返代币数量
    /// </summary>
    public int tCostOffer;

    // 是否可以购买 0 不能，1 能
    public int tIsCanBuy;
	/// <summary>
	/// 国家名称
	/// </summary>
	public string tCountryName;
	/// <summary>
	/// 武将技能
	/// </summary>
	public int tSkillId;
	/// <summary>
	/// 武将头像坐标横
	/// </summary>
	public int tHeadPixelX;
	/// <summary>
	/// 武将头像坐标竖
	/// </summary>
	public int tHeadPixelY;
	/// <summary>
	/// 将领性别
	/// </summary>
	public SexType tSex;
	/// <summary>
	/// 兵种Id
	/// </summary>
	public int tRankerId;
	/// <summary>
	/// 兵种属性配置表
	/// </summary>
	public RankerPro mRankerPro;
	/// <summary>
	/// 武将升品加成颜色值
	/// </summary>
	public string tColorAddStr;
	/// <summary>
	/// 武将升品加成攻击生命防御
	/// </summary>
	public int tColorAdd;
	/// <summary>
	/// 武将技能
	/// </summary>
	public SkillPro mSkillPro;

	/// <summary>
	/// 该武将语言Id
	/// </summary>
	public int tHeroSpeakProId;
	/// <summary>
	/// 该武将语言表
	/// </summary>
	public HeroSpeakPro mHeroSpeakPro;
	/// <summary>
	/// 升级等级加成(fixed)
	/// </summary>
	public int tLvIncRankerNum;
	/// <summary>
	/// 命中率(使用时需扩大10倍)
	/// </summary>
	public int tHitRate;
	/// <summary>
	/// 暴击率(使用时需扩大10倍)
	/// </summary>
	public int tCritRate;
	/// <summary>
	/// 闪避率(使用时需扩大10倍)
	/// </summary>
	public int tAvoidRate;
	/// <summary>
	/// 技能暴击率(使用时需扩大10倍)
	/// </summary>
	public int tSkillCritRate;
	/// <summary>
	/// 最低伤害值
	/// </summary>
	public int tMinHurt;
	/// <summary>
	/// 格挡率(使用时需扩大10倍)
	/// </summary>
	public int tBlockRateRate;
	/// <summary>
	/// 流转返还率(使用时需扩大10倍)
	/// </summary>
	public int tTurnAtkRate;
	/// <summary>
	/// 攻击排序类型
	/// </summary>
	public int tAtkSort;
	/// <summary>
	/// 升品武将
	/// </summary>
	public int tNextProId;
	/// <summary>
	/// 升品列表，需要武将id
	/// </summary>
	public int tBeforeProId;
	/// <summary>
	/// 最大等级
	/// </summary>
	public int tMaxLv;
	/// <summary>
	/// 最低等级
	/// </summary>
	public int tMinLv;
	/// <summary>
	/// 是否可以流转
	/// </summary>
	public int tIsCanTurn;
	/// <summary>
	/// 武将名称Id
	/// </summary>
	public int tHeroNameProId;
	/// <summary>
	/// 武将名称表
	/// </summary>
	public HeroNamePro mHeroNamePro;

	///显示的数据

    /// <summary>
    /// 卖掉得的碎片
    /// </summary>
    public int tSaleNum;
	/// <summary>
    /// 常规武将定义的描述
    /// </summary>
    public string tHeroDesc;
    
    /// <summary>
    /// 国家名称
    /// </summary> 
    public CountryPro mCountryPro;
	/// <summary>
	/// 技能描述列表
	/// </summary>
	public List<SkillInfo> skillInfoList = new List<SkillInfo>();
	/// <summary>
	/// Position in the speech-name list for the next read of HeroSpeakAudioName; it is per instance
	/// and advances on every read.
	/// </summary>
	private int sort = 0;
	/// <summary>
	/// Computes stats with no level or star adjustment. Each of attack, defend and hp is leader *
	/// ranker stat * growth, with the last two factors scaled by 0.001. For example, leader 1000,
	/// ranker attack 2000 and tAtk 1500 give 1000 * 2 * 1.5 = 3000.
	/// </summary>
	public AdditionData GetAdditionData()
	{
		// Filled lazily from rankerProList, which throws if tRankerId is not a key; later calls
		// reuse the stored row.
		if(mRankerPro == null)
		{
			mRankerPro = Singleton<UserDataManager>.Instance.downLoadDataManager.rankerProList[tRankerId];
		}
		
		// Each rate is multiplied by 0.1 and truncated toward zero, so a tHitRate of 955 becomes
		// 95.
		return new AdditionData
		{
				leader = tLeader,
				atkGrowUp = tAtk,
				defendGrowUp = tDefend,
				hpGrowUp = tHp,
				atk = (int)(tLeader * mRankerPro.tAtk * 0.001f * tAtk *0.001f),
				defend = (int)(tLeader * mRankerPro.tDefend * 0.001f * tDefend *0.001f),
				hp = (int)(tLeader * mRankerPro.tHp * 0.001f * tHp *0.001f),
				atkSort = tAtkSort,
				hitRate = (int)(tHitRate * 0.1f),
				critRate = (int)(tCritRate * 0.1f),
				avoidRate = (int)(tAvoidRate * 0.1f),
				skillCritRate = (int)(tSkillCritRate * 0.1f),
				minHurt = tMinHurt,
				blockRateRate = (int)(tBlockRateRate * 0.1f),
				turnAtkRate = (int)(tTurnAtkRate * 0.1f),
		};
	}
	/// <summary>
	/// Like the parameterless overload, but leader grows with the level and the growth rates
	/// include the star's bonuses when the star exists in mOfficerStarProList.
	/// </summary>
	public AdditionData GetAdditionData(int lv, int star)
	{
		if(mRankerPro == null)
		{
			mRankerPro = Singleton<UserDataManager>.Instance.downLoadDataManager.rankerProList[tRankerId];
		}
		OfficerStarPro officerStarPro = null;
		if(Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList.ContainsKey(star))
		{
			officerStarPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[star];
		}
		
		AdditionData data = new AdditionData();
		// Level 1 adds nothing; level 5 with tLvIncRankerNum 20 adds 4 * 20 = 80 to the leader
		// value.
		data.leader = tLeader + (lv-1)*tLvIncRankerNum;
		// An unknown star adds zero, so the growth falls back to the base stat.
		data.atkGrowUp = tAtk + (officerStarPro == null? 0: officerStarPro.tAtkIncRate);
		data.defendGrowUp = tDefend + (officerStarPro == null? 0: officerStarPro.tDefendIncRate);
		data.hpGrowUp = tHp + (officerStarPro == null? 0: officerStarPro.tHpIncRate);
		// Uses the adjusted leader and growth values, not the raw fields, so both the level and
		// the star feed into the final stat.
		data.atk = (int)(data.leader * mRankerPro.tAtk * 0.001f * data.atkGrowUp *0.001f);
		data.defend = (int)(data.leader * mRankerPro.tDefend * 0.001f * data.defendGrowUp *0.001f);
		data.hp = (int)(data.leader * mRankerPro.tHp * 0.001f * data.hpGrowUp *0.001f);
		data.atkSort = tAtkSort;
		data.hitRate = (int)(tHitRate * 0.1f);
		data.critRate = (int)(tCritRate * 0.1f);
		data.avoidRate = (int)(tAvoidRate * 0.1f);
		data.skillCritRate = (int)(tSkillCritRate * 0.1f);
		data.minHurt = tMinHurt;
		data.blockRateRate = (int)(tBlockRateRate * 0.1f);
		data.turnAtkRate = (int)(tTurnAtkRate * 0.1f);
		return data;

	}
	/// <summary>
	/// Same as the level overload, but evaluated at tMinLv instead of a given level.
	/// </summary>
	public AdditionData GetAdditionData(int star)
	{
		if(mRankerPro == null)
		{
			mRankerPro = Singleton<UserDataManager>.Instance.downLoadDataManager.rankerProList[tRankerId];
		}
		OfficerStarPro officerStarPro = null;
		if(Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList.ContainsKey(star))
		{
			officerStarPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[star];
		}
		
		AdditionData data = new AdditionData();
		data.atkGrowUp = tAtk + (officerStarPro == null? 0: officerStarPro.tAtkIncRate);
		data.hpGrowUp = tHp + (officerStarPro == null? 0: officerStarPro.tHpIncRate);
		data.defendGrowUp = tDefend + (officerStarPro == null? 0: officerStarPro.tDefendIncRate);
		// With tMinLv 1 this is just tLeader.
		data.leader = tLeader + (tMinLv-1)*tLvIncRankerNum;
		data.atk = (int)(data.leader * mRankerPro.tAtk * 0.001f * data.atkGrowUp *0.001f);
		data.defend = (int)(data.leader * mRankerPro.tDefend * 0.001f * data.defendGrowUp *0.001f);
		data.hp = (int)(data.leader * mRankerPro.tHp * 0.001f * data.hpGrowUp *0.001f);
		data.atkSort = tAtkSort;
		data.hitRate = (int)(tHitRate * 0.1f);
		data.critRate = (int)(tCritRate * 0.1f);
		data.avoidRate = (int)(tAvoidRate * 0.1f);
		data.skillCritRate = (int)(tSkillCritRate * 0.1f);
		data.minHurt = tMinHurt;
		data.blockRateRate = (int)(tBlockRateRate * 0.1f);
		data.turnAtkRate = (int)(tTurnAtkRate * 0.1f);
		return data;
	}

	/// <summary>
	/// Only the listed colors have a suffix key; every other color returns an empty string.
	/// </summary>
	public string JiaJi
	{
		get
		{
            switch (this.tColorType)
            {
                case HeroColorTypeEnum.HERO_COLOR_GREEN_1:
                    return "lv+1";
                case HeroColorTypeEnum.HERO_COLOR_BLUE_1:
                    return "lan+1";
                case HeroColorTypeEnum.HERO_COLOR_BLUE_2:
                    return "lan+2";
                case HeroColorTypeEnum.HERO_COLOR_PURPLE_1:
                    return "zi+1";
                case HeroColorTypeEnum.HERO_COLOR_PURPLE_2:
                    return "zi+2";
                case HeroColorTypeEnum.HERO_COLOR_PURPLE_3:
                    return "zi+3";
                default:
                    return string.Empty;
            }
		}
	}
    
    /// <summary>
    /// Groups the colors into frame keys "1" to "5" by base color, so GREEN and GREEN_1 share a
    /// frame; any unlisted color gives an empty string.
    /// </summary>
    public string HeroBorderImg
    {
        get
        {
            switch (tColorType)
            {
                case HeroColorTypeEnum.HERO_COLOR_GRAY:
                    return "1";
                case HeroColorTypeEnum.HERO_COLOR_GREEN:
                case HeroColorTypeEnum.HERO_COLOR_GREEN_1:
                    return "2";
                case HeroColorTypeEnum.HERO_COLOR_BLUE:
                case HeroColorTypeEnum.HERO_COLOR_BLUE_1:
                case HeroColorTypeEnum.HERO_COLOR_BLUE_2:
                    return "3";
                case HeroColorTypeEnum.HERO_COLOR_PURPLE:
                case HeroColorTypeEnum.HERO_COLOR_PURPLE_1:
                case HeroColorTypeEnum.HERO_COLOR_PURPLE_2:
                case HeroColorTypeEnum.HERO_COLOR_PURPLE_3:
                    return "4";
                case HeroColorTypeEnum.HERO_COLOR_GOLD:
                    return "5";
                default:
                    return string.Empty; ;
            }
        }
    }

	/// <summary>
	/// Returns null when tNextProId is 0; a non-zero id missing from heroProList throws from the
	/// indexer.
	/// </summary>
	public HeroPro GetNextPro()
	{
		if(tNextProId != 0)
		{
			return Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList[tNextProId];
		}
		return null;
	}
	/// <summary>
	/// Goes through mHeroColorPro and its color row, so both must be assigned.
	/// </summary>
	public string GetColorRGB()
	{
		 return mHeroColorPro.mCommonColorTypePro.tRGBColor;
	}
	public CommonColorTypePro GetCommonColor()
	{
		return mHeroColorPro.mCommonColorTypePro;
	}
	/// <summary>
	/// Copies every hero in heroProList on each read, then finds the first one that has the same
	/// name row and a color enum value exactly one higher. Find returns null when there is none.
	/// </summary>
	public HeroPro GetNextLevel
	{
		get
		{
			List<HeroPro> List = new List<HeroPro>(Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList.Values);
			// The comparison needs mHeroNamePro set on every hero in the table, not only on this
			// one.
			return List.Find((HeroPro a) => a.mHeroNamePro.tId == mHeroNamePro.tId && a.tColorType == tColorType + 1);
		}
	}
	public string RankerTypeName
	{
		get
		{
			// Reads mRankerPro as LoadHeroPro set it from tRankerId.
			return this.mRankerPro.tIcon;
		}
	}
	/// <summary>
	/// Reads mRankerPro directly, so it throws if GetAdditionData has not filled the field and it
	/// was never assigned.
	/// </summary>
	public int RankerType
	{
		get
		{
			return (int)this.mRankerPro.tRankerType;
		}
	}
    /// <summary>
    /// Maps each country to a lowercase key used as a text or sprite key.
    /// </summary>
    public string CountryName
    {
        get
        {
            switch (tCountryID)
            {
                case CountryTypeEnum.COUNTRY_TYPE_SHU:
                    return "shu";
                case CountryTypeEnum.COUNTRY_TYPE_WEI:
                    return "wei";
                case CountryTypeEnum.COUNTRY_TYPE_WU:
                    return "wu";
                case CountryTypeEnum.COUNTRY_TYPE_QUN:
                    return "qun";
                default:
                    // An unknown value is logged and falls back to the "qun" key instead of
                    // failing.
                    Debuger.LogError("CountryName err, enum = " + tCountryID);
                    return "qun";
            }
        }
    }
	//背景卡牌颜色
	public  string GetBackgroundSpriteName(HeroColorTypeEnum colorTypeId)
	{
			
		// Looks up the requested color, not this hero's own color, so the caller can preview
		// another tier's background.
		return Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroColorProList[colorTypeId].mCommonColorTypePro.tBgSpriteName;
	}

	/// <summary>
	/// Returns the speech names in order and wraps back to the first, so with three names
	/// successive reads give 0, 1, 2, 0 and so on. A hero without a speech row returns an empty
	/// string.
	/// </summary>
	public string HeroSpeakAudioName
	{
		get
		{
			if(mHeroSpeakPro == null)
			{
				return string.Empty;
			}
			// Clamps an out-of-range position back to the first entry.
			int index = sort >= mHeroSpeakPro.heroSpeakNameList.Count? 0: sort;
			// Advances the position by exactly one, or resets it to 0 after the last entry.
			sort = ++sort >= mHeroSpeakPro.heroSpeakNameList.Count? 0 : sort++;
			return mHeroSpeakPro.heroSpeakNameList[index];
		}
	}


	public TableType GetTableType ()
	{
		return TableType.TABLE_TYPE_HERO;
	}
	
	public int GetId ()
	{
		return this.tId;
	}
	
	public string GetName ()
	{
		return this.tName;
	}
	
	public string GetImg ()
	{
		return this.tImgName;
	}
	
	/// <summary>
	/// Heroes have no per-row description, so every hero returns the same localized text.
	/// </summary>
	public string GetDesc ()
	{
		return LabelDescManager.GetStr ("ProDefine_GetDesc_Nodescript");
	}
	
	/// <summary>
	/// A hero card always counts as a single unit.
	/// </summary>
	public int GetNum ()
	{
		return 1;
	}
}

/// <summary>
/// Pairs a hero color with the hero row and the number of chips needed, as stored per color in
/// HeroNamePro.mChipCostList.
/// </summary>
public class HeroChipPro
{
    /// <summary>
    /// 武将品质
    /// </summary>
    public HeroColorTypeEnum mHeroColorTypeEnum;
    /// <summary>
    /// 武将属性
    /// </summary>
    public HeroPro mHeroPro;
    /// <summary>
    /// 需要的数量
    /// </summary>
    public int mNeedChipNum;
}
