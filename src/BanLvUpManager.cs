/*
 * Shows the player's current banneret title in a secondary popup, plays a sound when it opens, and
 * closes the popup when the gray backdrop is clicked.
 */
using UnityEngine;

public class BanLvUpManager : MonoBehaviour {
    public UILabel BanneretLv;
    public TweenScale lightTweenS;
    public GameObject grayBagd;
	public BanLvUpManager () {}
	void Start () 
    {
        UIEventListener.Get(grayBagd).onClick = GetClose;
        Init();
	}

    private void Init()
    {
        BanneretLv.text = Singleton<UserDataManager>.Instance.mUserAttr.mBanneretPro.tName;
        AudioManager.Instance.PlayAudio(1024);
    }

    void GetClose(GameObject sender)
    {
        PopViewManager.CloseSecondPopPanel(this.gameObject);
    }
}
