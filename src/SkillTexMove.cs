using UnityEngine;

/// <summary>
/// Scrolls the texture horizontally by shifting its UV rect each frame.
/// </summary>
public class SkillTexMove : MonoBehaviour {

    UITexture texture;
	// Use this for initialization
	void Awake () {
	    texture = GetComponent<UITexture>();
	}

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
        Rect rect = texture.uvRect;
	    // Moves 4 UV widths per second; the offset only resets in OnEnable.
	    rect.x += 4 * Time.deltaTime;
	    texture.uvRect = rect;
	}

    void OnEnable()
    {
        Rect rect = texture.uvRect;
        rect.x = 0;
        texture.uvRect = rect;
    }
}
