using UnityEngine;

/// <summary>
/// Spins around Z at speed degrees per second; negative values turn clockwise.
/// </summary>
public class LightScript2 : MonoBehaviour {
    public float speed = -20f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        this.gameObject.transform.Rotate(0, 0, speed * Time.deltaTime);
	}
}
