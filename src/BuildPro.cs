/// <summary>
/// Holds one building type's table parameters and derives per-level values from them. Experience is
/// linear: tLvUpExpIncArgs * level + tLvUpExpIncInit. Production is a float divided by tProductGap,
/// so a gap of zero gives infinity or NaN rather than an exception. The production limit is linear
/// and then multiplied by tProductLimitArgs2. The store limit grows with the square of the level:
/// init 100, args 10 and level 3 give 100 + 9 * 10 = 190. IsUnique is true only when tFloorId is
/// positive.
/// </summary>
public class BuildPro
{
	public BuildPro()
	{
	}

	public int mLvUpExp(int level)
	{
		return this.tLvUpExpIncArgs * level + this.tLvUpExpIncInit;
	}
	public float mProductNum(int level)
	{
		return (this.tProductInit + level * this.tProductArgs * 1f) / this.tProductGap;
	}
	public int mProductLimit(int level)
	{
		return (this.tProductLimitArgs1 * level + this.tProductLimitInit) * this.tProductLimitArgs2;
	}
	public int mStoreLimit(int level)
	{
		return this.tStoreLimitInit + level * level * this.tStoreLimitArgs;
	}
	bool IsUnique()
	{
		if(this.tFloorId > 0)
		{
			return true;
		}
		return false;
	}
	public BuildProIdEnum tId;
	public string tName;
	public string tDesc;
	public int tLvUpArgs;
	public BuildConditionEnum tLvUpCondition;
	public int tCdArgs;
	public int tStartShowNum;
	public int tFloorId;
	public int tLvUpExpIncArgs;
	public int tLvUpExpIncInit;
	public int tProductLimitArgs1;
	public int tProductLimitArgs2;
	public int tProductLimitInit;
	public int tProductArgs;
	public int tProductInit;
	public int tProductGap;
	public AttrType tProductAttrId;
	public int tStoreLimitArgs;
	public int tStoreLimitInit;
}
