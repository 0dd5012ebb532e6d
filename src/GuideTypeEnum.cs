/// <summary>
/// Guide kind, from the guide table. LoadGuidePro keeps only rows strictly between NULL and MAX,
/// so the valid numbers are 1 (forced guide) and 2 (trigger guide, which no code names).
/// </summary>
public enum GuideTypeEnum
{
    GUIDE_TYPE_NULL = 0,
    GUIDE_TYPE_FORCE = 1,
    GUIDE_TYPE_MAX = 3,
}
