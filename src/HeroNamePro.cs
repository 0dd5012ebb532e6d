using System.Collections.Generic;

/// <summary>
/// Groups every colour grade of one hero under one name id. HeroPro.GetNextLevel matches grades on
/// this tId. mChipCostList holds one chip cost per grade.
/// </summary>
public class HeroNamePro
{
	public int tId;
	public string tName;
    /// <summary>
    /// 某将领外部pro
    /// </summary>
    public Dictionary<HeroColorTypeEnum, HeroChipPro> mChipCostList = new Dictionary<HeroColorTypeEnum, HeroChipPro>();
    public List<HeroPro> mHeroProList = new List<HeroPro>();
    /// <summary>
    /// 某将领碎片
    /// </summary>
    public ItemPro mChipPro;
	public int tChipProId;
	/// <summary>
	/// 自已吃自己另升的经验(普通)
	/// </summary>
	public int tStarEatSelfExp;
	/// <summary>
	/// 吃另一个的升的经验(普通)
	/// </summary>
	public int tStarEatOtherExp;
	/// <summary>
	/// 是否在图鉴显示true显示，false不显示
	/// </summary>
	public int tIsIllustrationsShow;

    public string heroLvShowImg;

    /// <summary>
    /// 武将没有的话，好友碎片表
    /// </summary>
    public List<FriendChipPro> mFriendChipProList = new List<FriendChipPro>();
    /// <summary>
    /// 是否可以选为竞技场技能武将
    /// </summary>
    public int tIsUseInFairArena;
    /// <summary>
    /// 选中上阵武将技能个数
    /// </summary>
    public int tFairArenaSkillNum;
    /// <summary>
    /// 竞技场技能选择数排除表
    /// </summary>
    public Dictionary<int, int> mFairArenaExcludeDic = new Dictionary<int, int>();
}
