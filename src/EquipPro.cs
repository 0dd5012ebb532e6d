/*
 * Holds one equipment or relic row and exposes it as an ICard. Rows form a tier chain:
 * tBeforeEquipProId points to the previous tier and tNextId to the next, both as keys into
 * downLoadDataManager.mEquipProList. The addition-data and description members walk that chain
 * recursively, so each reaches every tier before or after this one. Every such property does a
 * fresh lookup in the global data manager on each read, so those tables must be loaded before any
 * of them is used. A few numeric values are held in EncInt wrappers behind plain int properties.
 */
using System.Collections.Generic;

public class EquipPro : ICard
{
	public int tId;
	/// <summary>
	/// 神器名称
	/// </summary>
	public string tName;
	/// <summary>
	/// 神器描述
	/// </summary>
	public string tDesc;
	public string tImg;
	public EquipType tType;
    /// <summary>
    /// Backing store for tInitValueRate; the property reads and writes only this wrapper's value,
    /// with no plain int copy.
    /// </summary>
    private EncInt tInitValueRateEnc;
	/// <summary>
	/// 神器初始值
	/// </summary>
    public int tInitValueRate { 
        get {
            return tInitValueRateEnc.value;
        }
        set {
            tInitValueRateEnc.value = value;
        }
    }
    /// <summary>
    /// Backing store for tLvGrowUpRate, read and written through its value in the same way.
    /// </summary>
    private EncInt tLvGrowUpRateEnc;
	/// <summary>
	/// 神器每级增加比例
	/// </summary>
    public int tLvGrowUpRate { 
        get {
            return tLvGrowUpRateEnc.value;
        }
        set {
            tLvGrowUpRateEnc.value = value;
        }
    }
	/// <summary>
	/// 神器最大等级
	/// </summary>
	public int tMaxLv;
	/// <summary>
	/// 神器升级卡系数
	/// </summary>
	public int tLvUpArgs;
	/// <summary>
	/// 神器下一级ID
	/// </summary>
	public int tNextId;
	/// <summary>
	/// 升品货币类型
	/// </summary>
	public PriceType tTurnPriceType;
	/// <summary>
	/// 升级货币价格
	/// </summary>
	public int tTurnCostPrice;
	/// <summary>
	/// 神器最大宝石数
	/// </summary>
	public int tMaxGemNum;
	/// <summary>
	/// 离职返还碎片系数
	/// </summary>
	public int tSendPriceArgs;
	/// <summary>
	/// Supplies the card's color through GetColorRGB and GetCommonColor, so it must be set before
	/// either of those is called.
	/// </summary>
	public CommonColorTypePro mCommonColorTypePro;
	public List<OfferPro> mOfferProList = new List<OfferPro>();
	/// <summary>
	/// 宝石列表，宝石使用ID
	/// </summary>
	public int[] tGemIdType = new int[3]; 
	public int tGemId1Type1;
	public int tGemId1Type2;
	public int tGemId1Type3;
	/// <summary>
	/// 友情值建造神器类型
	/// </summary>
	public int tFriendChipType;
	/// <summary>
	/// Key into mCostOfferProDic; zero means there is no cost offer and suppresses the error log on
	/// a miss.
	/// </summary>
	public int tCostId;
	/// <summary>
	/// Resolved on every read instead of being cached, so it reflects the current contents of
	/// mCostOfferProDic.
	/// </summary>
	public CostOfferPro mCostOfferPro
	{
		get{
			// ContainsKey is checked first so that a missing id falls through to the fallback
			// instead of throwing from the indexer.
			if(Singleton<UserDataManager>.Instance.downLoadDataManager.mCostOfferProDic.ContainsKey(tCostId))
			{
				return Singleton<UserDataManager>.Instance.downLoadDataManager.mCostOfferProDic[tCostId];
			}
            else if (this.tCostId != 0)
            {
                Debuger.LogError("LoadEquipPro Error mCostOfferProDic tCostOfferProId :" + this.tCostId + "in " + this.tId);
            }
			// On a miss this returns a new, empty CostOfferPro rather than null, so callers can
			// read its fields without a null check.
			return new CostOfferPro();
		}
	}

	/// <summary>
	/// 是否是神器
	/// </summary>
	public bool tIsRelic;
	/// <summary>
	/// 没升级神器前的神器
	/// </summary>
	public int tBeforeEquipProId;
	public int tBreakLv;
	/// <summary>
	/// Sums the AdditionData of this tier's effect with the result of the same property on the
	/// previous tier. The recursion stops at the first tier whose tBeforeEquipProId is 0, so tier 3
	/// yields effect1 + effect2 + effect3.
	/// </summary>
	public AdditionData mRelicAdditionData
	{
			get
			{
				AdditionData data = new AdditionData();
                if (mGodWeaponEffectPro != null)
                {
                    // Skipped when there is no effect row, so a tier without an effect adds
                    // nothing.
                    data += new AdditionData(mGodWeaponEffectPro);
                }
                if (this.tBeforeEquipProId != 0)
                {
                    // The indexer throws if the previous id is missing from mEquipProList.
                    data += Singleton<UserDataManager>.Instance.downLoadDataManager.mEquipProList[this.tBeforeEquipProId].mRelicAdditionData;
                }
                return data;
			}
	}
	/// <summary>
	/// 神器效果ID
	/// </summary>
	public int tEffectProId;
    /// <summary>
    /// Returns null both when tEffectProId is 0 and when the id is not found; the error is logged
    /// only for a non-zero id.
    /// </summary>
    public GemEffectPro mGodWeaponEffectPro
    {
        get
        {
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.mGemEffectProList.ContainsKey(tEffectProId))
            {
                return Singleton<UserDataManager>.Instance.downLoadDataManager.mGemEffectProList[tEffectProId];
            }
            else if (this.tEffectProId != 0)
            {
                Debuger.LogError("LoadEquipPro Error  gemEffectPro id :" + this.tEffectProId + "  tID : " + this.tId);
            }
            // Callers such as BeforeBreakEffect and GetGodWeaponDesc test for this null before
            // using the effect.
            return null;
        }
    }
	/// <summary>
	/// 神器等级对应的技能属性过多，放到一个数组里，升级方便
	/// </summary>
	public List<GemEffectPro> mGemEffectProList = new List<GemEffectPro>();
    /// <summary>
    /// 得到单个武器按等级的技能描述
    /// </summary>
    /// <returns></returns>
    public string GetEffectStr(int lv)
    {
        string effectStr = string.Empty;
        // Joins each effect's description for level lv in list order; an empty list gives an empty
        // string.
        for (int i = 0; i < this.mGemEffectProList.Count; i++)
        {
            effectStr += mGemEffectProList[i].GetDescWithLv(lv);
            // Adds a newline only between entries, so the result never ends with a trailing
            // newline.
            if(i < this.mGemEffectProList.Count - 1)
            {
                effectStr += "\n";
            }
        }
        return effectStr;
    }
	
	/// <summary>
	/// 神器提升前技能
	/// </summary>
	/// <returns>The break effect.</returns>
	public string BeforeBreakEffect()
	{
		// Starts empty so that a tier without an effect contributes only its predecessors' text.
		string descStr = string.Empty;
		if (this.mGodWeaponEffectPro != null)
        {
				descStr = this.mGodWeaponEffectPro.GetDesc();
		}
		// Recurses first, so the earliest tier's text comes first and the current tier's text
		// comes last, one tier per line.
		if(tBeforeEquipProId != 0)
		{
             return Singleton<UserDataManager>.Instance.downLoadDataManager.mEquipProList[this.tBeforeEquipProId].BeforeBreakEffect() + "\n" + descStr;
		}
		return descStr;
	}
	/// <summary>
	/// 下一个神器属性
	/// </summary>
	/// <returns></returns>
	public string NextBreakEffect()
	{
        // Emits the current tier first and then every later tier up to the tier whose tNextId is
        // 0.
        if (this.tNextId != 0)
        {
            // This reads mGodWeaponEffectPro without a null check, unlike BeforeBreakEffect.
            return this.mGodWeaponEffectPro.GetDesc() + '\n' + Singleton<UserDataManager>.Instance.downLoadDataManager.mEquipProList[this.tNextId].NextBreakEffect();
		}
        return this.mGodWeaponEffectPro.GetDesc();
	}

    /// <summary>
    /// 查看神器的提升属性
    /// </summary>
    /// <returns></returns>
    public string GetGodWeaponDesc()
    {
        // Builds the full chain text: earlier tiers and the current tier inside the [FF7F00] ...
        // [-] color tags, then the later tiers after them without tags.
        string descStr = string.Empty;
        if (mGodWeaponEffectPro != null)
        {
            descStr = "[FF7F00]" + mGodWeaponEffectPro.GetDesc() + "[-]";
        }
		
		if(this.tBeforeEquipProId != 0)
        {
			// Wraps the predecessors' text and the already-tagged current text in a second outer
			// tag pair, with the predecessors placed first.
			descStr = "[FF7F00]" +Singleton<UserDataManager>.Instance.downLoadDataManager.mEquipProList[this.tBeforeEquipProId].BeforeBreakEffect() + "\n" + descStr +"[-]";
        }
		
        if (this.tNextId != 0)
        {
			 
			// Starts from the next tier, so NextBreakEffect's own-first order lists the following
			// tiers without repeating this one.
			descStr += "\n" + Singleton<UserDataManager>.Instance.downLoadDataManager.mEquipProList[this.tNextId].NextBreakEffect() ;
        }

        return descStr;
    }

	// ICard接口实现
	public TableType GetTableType ()
	{
		return TableType.TABLE_TYPE_EQUIP;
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
		return this.tImg;
	}
	
	public string GetDesc ()
	{
		return this.tDesc;
	}
	
	/// <summary>
	/// An equipment card always counts as a single item.
	/// </summary>
	public int GetNum ()
	{
		return 1;
	}
    //得到重铸后图片
    public string GetNextPic()
    {
        // Returns an empty string when there is no next tier; the indexer throws if tNextId is set
        // but missing from the table.
        if (this.tNextId != 0)
        {
            return Singleton<UserDataManager>.Instance.downLoadDataManager.mEquipProList[this.tNextId].GetImg();
        }
        return string.Empty;
    }

    /// <summary>
    /// Null marks the last tier of the chain.
    /// </summary>
    public EquipPro NextPro
    {
        get
        {
            if (this.tNextId != 0)
            {
                return Singleton<UserDataManager>.Instance.downLoadDataManager.mEquipProList[this.tNextId];
            }
            else
            {
                return null;
            }
        }
    }

	//背景卡牌颜色
	public string GetColorRGB ()
	{			
		// Throws if mCommonColorTypePro was never assigned.
		return mCommonColorTypePro.tRGBColor;
	}
	
	public CommonColorTypePro GetCommonColor ()
	{				
		return mCommonColorTypePro;
	}
}
