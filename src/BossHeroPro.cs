using System.Collections.Generic;

/// <summary>
/// A boss hero: the skills it casts in turn. Row layout: id, then skill ids to the end of the row.
/// A 0 marks an empty slot and is skipped; an id missing from skillProList is logged and skipped,
/// so the skill table must be loaded first. An empty list means the boss never casts.
/// </summary>
public class BossHeroPro
{
    public int tBossHeroProId;
    /// <summary>
    /// Skills in cast order; HeroFighting cycles through them one per cast.
    /// </summary>
    public List<SkillPro> mSkillProList = new List<SkillPro>();

    public BossHeroPro(string text)
    {
        string[] split = text.Split('\t');
        int idx = 0;
        tBossHeroProId = int.Parse(split[idx++].Trim());
        Dictionary<int, SkillPro> skills = Singleton<UserDataManager>.Instance.downLoadDataManager.skillProList;
        while (idx < split.Length)
        {
            int skillId = int.Parse(split[idx++].Trim());
            if (skills.ContainsKey(skillId))
                mSkillProList.Add(skills[skillId]);
            else if (skillId != 0)
                Debuger.LogError("BossHeroPro skillPro not found, skillProId = " + skillId + " in BossHeroPro " + tBossHeroProId);
        }
    }
}
