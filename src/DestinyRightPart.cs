using UnityEngine;

/// <summary>
/// This behaviour has no logic; Start and Update are empty.
/// </summary>
public class DestinyRightPart : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
