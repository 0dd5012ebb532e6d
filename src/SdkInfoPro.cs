/*
 * Parses one SDK info row: a PlatTorreTorSubEnum value, then URL, description, app id and two
 * platform URLs, read from six tab-separated columns in that order, with each column trimmed.
 */
using System;

public class SdkInfoPro
{
    public PlatTorreTorSubEnum tPlatSubEnum;

    public string tUrl;

    public string tDesc;

    public string twxAppId;

    public string tIosWxUrl;

    public string tAndroidWxUrl;

    public SdkInfoPro()
    {

    }

    public SdkInfoPro(string text)
    {
        int i = 0;

        string[] textlist = text.Split('\t');

        tPlatSubEnum = (PlatTorreTorSubEnum)int.Parse(textlist[i++].Trim());
        tUrl = textlist[i++].Trim();
        tDesc = textlist[i++].Trim();
        twxAppId = textlist[i++].Trim();
        tIosWxUrl = textlist[i++].Trim();
        tAndroidWxUrl = textlist[i++].Trim();

    }

}
