/// <summary>
/// Battle mode. None = 0 is the default for an uninitialized field. Values 12 and 13 are distinct
/// modes, and 12 is a magic attack inside chip plunder.
/// </summary>
public enum FightingWith{

    None = 0,
    /// 关卡
    Level = 1,
    /// 竞技场
    Arena = 2,
    /// 掠夺
    Plunder = 3,
    /// 精英
    Elite = 4,
    /// 积分战
    Actity = 5,
    /// 教学战斗
    GuideFighting = 6,
    /// 军团BOSS
    LeagueBoss = 7,
    /// 军团战
    LeagueWar = 8,

    /// 多人副本小怪
    MutiEliteSmallBoss = 9,
    /// 多人副本大怪
    MutiEliteBoss = 10,
    /// 筹码掠夺
    ChipPlunder = 11,
    /// 筹码掠夺中的法术攻击
    MagicChipPlunder = 12,
	/// 练兵营
	PracticeGate = 13,
	/// 比武大会
	FairArena = 14,
	
}
