/// <summary>
/// A tip shown while loading. Row layout: tip text. A blank line becomes an empty tip.
/// </summary>
public class LoadingShowTipsPro
{
    public string tDesc;

    public LoadingShowTipsPro(string text)
    {
        string[] split = text.Split('\t');
        int idx = 0;
        tDesc = split[idx++].Trim();
    }
}
