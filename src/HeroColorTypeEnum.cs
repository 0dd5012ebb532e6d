/// <summary>
/// Hero colour grade, from the hero, hero colour and ranker tables and the fair arena packet.
/// The code compares grades with &lt; and &gt;= and loops over 1 .. HeroColorTypeOver - 1, so they
/// run from 1, lowest first. HeroColorTypeOver is the bound: the hero name table has one chip
/// column per grade (12) and the skill link rate table one rate column per grade.
/// HeroColorTypeWhite is the highest grade that keeps a chip cost, the same number as red.
/// </summary>
public enum HeroColorTypeEnum
{
    HERO_COLOR_GRAY = 1,
    HERO_COLOR_GREEN = 2,
    HERO_COLOR_GREEN_1 = 3,
    HERO_COLOR_BLUE = 4,
    HERO_COLOR_BLUE_1 = 5,
    HERO_COLOR_BLUE_2 = 6,
    HERO_COLOR_PURPLE = 7,
    HERO_COLOR_PURPLE_1 = 8,
    HERO_COLOR_PURPLE_2 = 9,
    HERO_COLOR_PURPLE_3 = 10,
    HERO_COLOR_GOLD = 11,
    HERO_COLOR_TYPE_RED = 12,
    HeroColorTypeWhite = 12,
    HeroColorTypeOver = 13,
}
