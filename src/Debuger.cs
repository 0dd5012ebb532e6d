using UnityEngine;

/// <summary>
/// The game's log switch over Debug. Log prints only while EnableLog is on (GlobalModule sets it
/// from the test-server flag); LogError always prints.
/// </summary>
public static class Debuger
{
    public static bool EnableLog = true;

    public static void Log(object message)
    {
        if (EnableLog)
        {
            Debug.Log(message);
        }
    }

    public static void LogError(object message)
    {
        Debug.LogError(message);
    }
}
