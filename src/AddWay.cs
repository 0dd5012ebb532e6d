/// <summary>
/// How a buff's Value is applied to the attribute it changes (HeroFighting.GetAllAdditionValue):
/// Add adds it, Proportion multiplies by it, Other leaves the number alone (a buff that only has
/// to be present, such as a shield or an immunity).
/// </summary>
public enum AddWay
{
    Add = 0,
    Proportion = 1,
    Other = 2,
}
