/// <summary>
/// Gem colour, from the gem and gem colour tables. GemPro maps each colour to the
/// CommonColorTypeEnum of the same name, so the numbers are the same as there.
/// </summary>
public enum GemColorType
{
    GEM_COLOR_TYPE_GREEN = 2,
    GEM_COLOR_TYPE_BLUE = 3,
    GEM_COLOR_TYPE_PURPLE = 4,
    GEM_COLOR_TYPE_GOLD = 5,
}
