/// <summary>
/// A translated scene text. Row layout: key, text. The key is trimmed; the text loses only a line end,
/// since callers join it to a value and its own spaces stay.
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
        tValue = split[idx++].TrimEnd('\r', '\n');
    }
}
