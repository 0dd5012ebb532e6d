using UnityEngine;

/// <summary>
/// Spins its object at a fixed 20 degrees per second around Z.
/// </summary>
public class LightScript1 : MonoBehaviour {

    public LightScript1() {

    }
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        this.gameObject.transform.Rotate(0, 0, 20 * Time.deltaTime);
	}
}
