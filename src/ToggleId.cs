/*
 * Holds a public integer toggleId; Start and Update do nothing.
 */
using UnityEngine;

public class ToggleId : MonoBehaviour {
	public int toggleId;

	void Start () {
	
	}

	void Update () {

	}
}
