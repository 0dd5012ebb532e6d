// Stand-in for the platform SDK utilities (in-app web view): records the page asked for and shows nothing.

public class SDKUtils
{
    public static readonly SDKUtils Instance = new SDKUtils();

    public void OpenWebView(string url) { SdkCalls.Record("SDKUtils.OpenWebView", url); }
}
