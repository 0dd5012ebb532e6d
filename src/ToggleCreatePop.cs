/*
 * Creates the named child popup under this object the first time it is enabled.
 */
using UnityEngine;

public class ToggleCreatePop : MonoBehaviour {

	public string popName;
	private GameObject child = null;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable()
	{
		if (child == null) {
			child = PopViewManager.CreateChildPopPanel (popName, transform);
		}
	}
}
