/// <summary>
/// Gem kind, from the gem table. Only the revive gem is told apart by the code; it is 1 so that a
/// default 0 is not a revive gem.
/// </summary>
public enum GemTypeEnum
{
    GEM_TYPE_TIAN_YOU = 1,  // 天佑: revive
}
