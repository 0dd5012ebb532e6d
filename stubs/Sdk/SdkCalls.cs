// Stand-in support for the platform SDKs (push, analytics, ads, share, channel login/payment):
// the one place where their stand-ins record what src asked of them.
using System.Collections.Generic;

/// <summary>
/// Every call src makes into an SDK stand-in, in order, as "Type.method(arg,arg)".
/// Tests read and clear it; nothing in the game reads it.
/// </summary>
public static class SdkCalls
{
    public static readonly List<string> Calls = new List<string>();

    public static void Record(string call, params object[] args)
    {
        Calls.Add(call + "(" + string.Join(",", args) + ")");
    }
}
