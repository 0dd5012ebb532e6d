using UnityEngine;

public class test : MonoBehaviour {



	// Use this for initialization
	void Start () {
        // Runs once at start, through the legacy Network API.
        Debuger.LogError("Network.player.externalIP = " + Network.player.externalIP);
        Debuger.LogError("Network.player.ipAddress = " + Network.player.ipAddress);
        Debuger.LogError("Network.player.guid = " + Network.player.guid);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
