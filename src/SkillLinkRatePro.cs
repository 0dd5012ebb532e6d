using System.Collections.Generic;

/// <summary>
/// Skill chain rates of a hero colour grade. Row layout: the hero's colour grade, then one rate
/// per mounted hero's colour grade, from grade 1 up to HeroColorTypeOver - 1 (12 columns).
/// </summary>
public class SkillLinkRatePro
{
    public HeroColorTypeEnum mHeroColorTypeEnum;
    /// <summary>
    /// Rate by the colour grade of the hero mounted on the skill slot.
    /// </summary>
    public Dictionary<HeroColorTypeEnum, int> mMountHeroColorList = new Dictionary<HeroColorTypeEnum, int>();

    public SkillLinkRatePro(string text)
    {
        string[] split = text.Split('\t');
        int idx = 0;
        mHeroColorTypeEnum = (HeroColorTypeEnum)int.Parse(split[idx++].Trim());
        for (int i = 1; i < (int)HeroColorTypeEnum.HeroColorTypeOver; i++)
        {
            mMountHeroColorList[(HeroColorTypeEnum)i] = int.Parse(split[idx++].Trim());
        }
    }
}
