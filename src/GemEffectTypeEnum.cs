/// <summary>
/// What a gem (or rune, or magic) effect adds, column 2 of the gem effect table. No number is
/// fixed by the code, so they run from 1 in the order flat stats, rates, special effects,
/// percentages; 0 is no effect.
/// </summary>
public enum GemEffectTypeEnum
{
    GEM_EFFECT_ADD_ATK = 1,
    GEM_EFFECT_ADD_DEFEND = 2,
    GEM_EFFECT_ADD_HP = 3,
    GEM_EFFECT_ADD_LEADER = 4,
    GEM_EFFECT_ADD_ATKSORT = 5,
    GEM_EFFECT_ADD_MINHURT = 6,
    GEM_EFFECT_ADD_HITRATE = 7,
    GEM_EFFECT_ADD_CRITRATE = 8,
    GEM_EFFECT_ADD_AVOID = 9,
    GEM_EFFECT_ADD_SKILLCRITRATE = 10,
    GEM_EFFECT_ADD_BLOCKRATE = 11,
    GEM_EFFECT_ADD_TURNATKRATE = 12,
    GEM_EFFECT_ADD_HITLINKRATE = 13,
    GEM_EFFECT_ADD_SKILLLINKRATE = 14,
    GEM_EFFCET_SUCK_BLOOD = 15,
    GEM_EFFECT_IMMUNITYBADEFFECT = 16,
    GEM_EFFECT_ADD_REVIVE = 17,
    GEM_EFFECT_ADD_ATKPCT = 18,
    GEM_EFFECT_ADD_DEFENDPCT = 19,
    GEM_EFFECT_ADD_HPPCT = 20,
    GEM_EFFECT_ADD_MINHURTPCT = 21,
    GEM_EFFECT_ADD_ATKSORTPCT = 22,
}
