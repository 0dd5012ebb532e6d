/// <summary>
/// State of a troop seat view: open with no hero, a hero on it, locked (not open yet).
/// </summary>
public enum HeroPositionState
{
    Empty = 0,
    On = 1,
    Off = 2,
}
