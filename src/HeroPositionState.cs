/// <summary>
/// State of a troop seat view: a hero on it, open with no hero, locked (not open yet). On is the
/// default: a reserve hero's view (HeroPosition.UpdateHero(HeroData)) sets no state and opens the
/// hero screen when clicked.
/// </summary>
public enum HeroPositionState
{
    On = 0,
    Empty = 1,
    Off = 2,
}
