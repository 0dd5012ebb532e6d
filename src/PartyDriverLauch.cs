/*
 * Starts and stops an AppDriverProxy session in step with the Unity app lifecycle. It runs only in
 * device builds whose platform data turns it on; in the Windows or macOS editor every hook returns
 * at once. Start registers the app and the callback names, pause and resume stop and start the
 * session, and quitting stops it.
 */
using UnityEngine;

public class PartyDriverLauch : MonoBehaviour
{
	static public bool IsUseParty 
	{
		get 
		{
			if ( Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor )
			{
				return false;
			}
			else
			{
				return GlobalModule.Instance.mPlatDataManager.IsUseParty;
			}
		}
	}

   void Start()
   {
		if ( !IsUseParty )
		{
			return;
		}

        Debuger.Log("PartyDriverLauch.requestAppDriver");
        AppDriverProxy.setVerboseMode(true);
        AppDriverProxy.requestAppDriver("YOUR_APP_ID", "YOUR_APP_KEY");
        AppDriverProxy.actionComplete("actionComplete");
        AppDriverProxy.childActionComplete("childActionComplete");
        AppDriverProxy.targetComplete("childActionComplete");
    }

    void OnApplicationPause(bool pauseStatus)
    {
		if ( !IsUseParty )
		{
			return;
		}
        // A true pauseStatus means the app is going to the background, so the session ends; false
        // means it resumed, so a new session starts.
        if (pauseStatus)
        {
            Debuger.Log(string.Empty);
            Debuger.Log("PartyDriverLauch.OnApplicationPause stopSession");
            AppDriverProxy.stopSession();
        }
        else
        {
            Debuger.Log("PartyDriverLauch.OnApplicationPause startSession");
            AppDriverProxy.startSession();
        }
    }

    void OnApplicationQuit()
    {
		if ( !IsUseParty )
		{
			return;
		}
        AppDriverProxy.stopSession();
    }
}
