using System.Collections.Generic;

/// <summary>
/// One hero of a fair-arena troop: troop slot id, board seat, hero and its skills in slot order.
/// </summary>
public class FairArenaTroopSeat
{
    public int tId;
    public int tSeatId;
    public HeroNamePro mHeroNamePro;
    public List<FairSkill> mFairSkillList = new List<FairSkill>();
}
