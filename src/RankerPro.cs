/// <summary>
/// Holds one troop type's table values. Its hp, attack and defend are kept in EncInt wrappers
/// behind int properties, and HeroPro.GetAdditionData multiplies them by the hero's leader and
/// growth values.
/// </summary>
public class RankerPro
{
    public int tId;
    public string tName;
    private EncInt tHpEnc;
    private EncInt tAtkEnc;
    private EncInt tDefendEnc;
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
    public int tCostForage;
    public int tCd;
    public RankerTypeEnum tRankerType;
    public string tImg;
    public HeroColorTypeEnum tOpenHeroColor;
	/// <summary>
	/// 兵种图标
	/// </summary>
	public string tIcon;

}
