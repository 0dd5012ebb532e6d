/// <summary>
/// A rune orb of the rune draw. Row layout: id, name, sprite name, shown on the draw reels (1 yes,
/// anything else no). The reels stop at id - 1001, so ids run from 1001 in reel order.
/// </summary>
public class RunesBasePro
{
    public int tRunesId;
    public string tRunesName;
    public string tRunesImg;
    public bool tRunesIsShow;

    public RunesBasePro(string text)
    {
        string[] split = text.Split('\t');
        int idx = 0;
        tRunesId = int.Parse(split[idx++].Trim());
        tRunesName = split[idx++].Trim();
        tRunesImg = split[idx++].Trim();
        tRunesIsShow = int.Parse(split[idx++].Trim()) == 1;
    }
}
