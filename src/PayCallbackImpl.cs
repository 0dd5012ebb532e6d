using UnityEngine;

/// <summary>
/// Payment callbacks: only logged; the gold arrives from the game server.
/// </summary>
public class PayCallbackImpl
{
    public void OnPaySuccess(string successInfo)
    {
        Debug.Log("PayCallbackImpl OnPaySuccess " + successInfo);
    }

    public void OnPayFail(string failInfo)
    {
        Debug.Log("PayCallbackImpl OnPayFail " + failInfo);
    }
}
