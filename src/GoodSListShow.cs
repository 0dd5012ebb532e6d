using UnityEngine;

/// <summary>
/// Row view with two labels. Init sets nothing yet.
/// </summary>
public class GoodSListShow : MonoBehaviour {
	public UILabel nameLab;
	public UILabel goodLab;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Init(){
	}
}
