/*
 * Popup that shows a hero texture with a fade and scale-in. Init sets the texture and restarts
 * both tweens, and the close button hides the object.
 */
using UnityEngine;

public class WineTipsManager : MonoBehaviour {

    public UITexture tipsTexture;
    public TweenAlpha tipsAlpha;
    public TweenScale tipsScale;
    public GameObject closeBtn;


	// Use this for initialization
	void Start () {
        UIEventListener.Get(this.closeBtn).onClick = new UIEventListener.VoidDelegate(this.GetClose);
	}

    public void Init(Texture heroTexture)
    {
        tipsTexture.mainTexture = heroTexture;
        TipsShow();
    }

    private void TipsShow()
    {
        // Resetting first lets the animation replay from the start each time Init is called.
        tipsAlpha.ResetToBeginning();
        tipsScale.ResetToBeginning();
        tipsAlpha.PlayForward();
        tipsScale.PlayForward();
    }

    private void GetClose(GameObject sender)
    {
        this.gameObject.SetActive(false);
    }
}
