/*
 * Shows an arena reward popup with silver and prestige amounts. Clicking either the confirm button
 * or the background hides it.
 */
using UnityEngine;

public class ArenaGetReward : MonoBehaviour {
	public UILabel silverLabel, prestigeLabel;
	public GameObject ensureBtn, background;

	void Start () {
		UIEventListener.Get (ensureBtn).onClick = Close;
		UIEventListener.Get (background).onClick = Close;
	}

	public void Init(int SilverNum, int prestigeNum){
		silverLabel.text = SilverNum.ToString ();
		prestigeLabel.text = prestigeNum.ToString ();
	}

	/// <summary>
	/// Only deactivates the object, so the popup can be shown again later with a fresh Init call.
	/// </summary>
	void Close(GameObject sender){
		gameObject.SetActive (false);
	}

	void Update () {
	
	}
}
