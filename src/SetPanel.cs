/*
 * Sets the panel clip region to the screen size when the screen is taller than 640 pixels,
 * otherwise to 1136 by 640.
 */
using UnityEngine;

public class SetPanel : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	    UIPanel panel = GetComponent<UIPanel>();
	    if (Screen.height > 640)
	    {
	        panel.baseClipRegion = new Vector4(0, 0, Screen.width, Screen.height);
	    }
        else
	    {
	        panel.baseClipRegion = new Vector4(0, 0, 1136, 640);
	    }
	}
}
