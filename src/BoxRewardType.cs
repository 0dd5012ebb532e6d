/// <summary>
/// Layer is 0, so it is also the default for an unset field.
/// </summary>
public enum BoxRewardType
{
    Layer = 0,    // 屠龙战 打完boss领取
    Sweep = 1,    // sweep 领取
}
