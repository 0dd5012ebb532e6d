/// <summary>
/// A hero picture shown while loading. Row layout: hero name id, which names the texture under
/// Resources/HeroTex. LoadLoadingShowHeroPro passes every line, so a blank line throws.
/// </summary>
public class LoadingShowHeroPro
{
    public int tHeroNameProId;

    public LoadingShowHeroPro(string text)
    {
        string[] split = text.Split('\t');
        int idx = 0;
        tHeroNameProId = int.Parse(split[idx++].Trim());
    }
}
