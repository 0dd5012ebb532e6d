/*
 * Highlights a lobby menu button when its UIToggle is on. OnToggle tints targetSprite with the
 * toggle color and centers the UICenterOnChild on controledObj; when the toggle is off, it
 * restores the normal color. The UIToggle is looked up lazily, both by controlToggle and by
 * OnToggle.
 */
using UnityEngine;

public class LobbyMenuToggle : MonoBehaviour {
    public UISprite targetSprite;
    public UICenterOnChild mCenterOnChild;
    public GameObject controledObj;
    public Color normal = Color.white;
	public Color toggle = new Color(1f,0.53333336f,0.2f);
    private UIToggle mToggle;
    
    public UIToggle controlToggle
    {
        get
        {
            if(this.mToggle == null)
            {
                this.mToggle = GetComponent<UIToggle>();
            }
            return this.mToggle;
        }
    }


    public void OnToggle()
    {
        // Caches the same component that controlToggle returns, so OnToggle also works before the
        // property is read.
        if(this.mToggle == null)
        {
            this.mToggle = GetComponent<UIToggle>();
        }
        if(mToggle.value)
        {
			targetSprite.color = toggle;
            mCenterOnChild.CenterOn( controledObj.transform );
        }
        else
        {
            targetSprite.color = normal;
        }
    }
}
