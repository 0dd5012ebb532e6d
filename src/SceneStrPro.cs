/// <summary>
/// A translated scene text. Row layout: key, text. Both are trimmed, so a Windows line end does
/// not stay on the text.
/// </summary>
public class SceneStrPro
{
    public string tStrName;
    public string tValue;

    public SceneStrPro(string text)
    {
        string[] split = text.Split('\t');
        int idx = 0;
        tStrName = split[idx++].Trim();
        tValue = split[idx++].Trim();
    }
}
