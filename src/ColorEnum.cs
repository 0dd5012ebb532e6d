/// <summary>
/// Label 颜色
/// </summary>
public enum ColorEnum
{
    COLOR_BASE = 0,
    COLOR_WRITE = 1,
    COLOR_RED = 2,
    COLOR_ORANGE = 3,
    COLOR_YELLOW = 4,
    COLOR_GREEN = 5,
    COLOR_CYAN = 6,
    COLOR_BLUE = 7,
    COLOR_PURPLE = 8,
    COLOR_GOLD = 9,
    COLOR_GRAY = 10,
    /// <summary>
    /// MAX is one past GRAY, so the usable colors run 1 to 10.
    /// </summary>
    COLOR_MAX = 11,
}

/// <summary>
/// Each constant is a six-digit hex RGB code in square brackets. For example, Red is FF0000, which
/// is full red with no green or blue. There is no entry for BASE or MAX.
/// </summary>
public struct ColorStr
{
    public const string Write = "[FFFFFF]";
    public const string Red = "[FF0000]";
    public const string Orange = "[FF7F00]";
    public const string Yellow = "[FFFF00]";
    public const string Green = "[00FF00]";
    public const string Cyan = "[00FFFF]";
    public const string Blue = "[0000FF]";
    public const string Purple = "[8B00FF]";
    public const string Gold = "[D9D919]";
    public const string Gray = "[CCCCCC]";
}
