/// <summary>
/// Magic (机关) slot kind, from the magic table. Slot views index an array with the number - 1, so
/// they run from 1.
/// </summary>
public enum MagicType
{
    MAGIC_ATTACK = 1,
    MAGIC_DEFENSE = 2,
}
