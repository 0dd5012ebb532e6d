/// <summary>
/// A hero rune slot. Row layout: seat id (1 for the first slot), player level that opens it. Every
/// slot shown needs a row.
/// </summary>
public class RunesSeatPro
{
    public int tSeatId;
    public int tOpenLv;

    public RunesSeatPro(string text)
    {
        string[] split = text.Split('\t');
        int idx = 0;
        tSeatId = int.Parse(split[idx++].Trim());
        tOpenLv = int.Parse(split[idx++].Trim());
    }
}
