/// <summary>
/// Whose hero a HeroData is: the player's (stats from the hero table, the default) or a gate
/// enemy (stats from the gate hero table).
/// </summary>
public enum HeroDataType
{
    HERO_DATA_TYPE_USER = 0,
    HERO_DATA_TYPE_GATE = 1,
}
