using UnityEngine;

/// <summary>
/// Exit callbacks: the SDK's exit quits; with no SDK exit dialog the game shows its own.
/// </summary>
public class ExitCallbackImpl : ExitCallback
{
    public void OnGameExit()
    {
        LJSDK.Instance.releaseResource();
        Application.Quit();
    }

    public void OnNo3rd()
    {
        LJSDK.Instance.releaseResource();
        GlobalModule.Instance.ShowQuit();
    }
}
