/*
 * Shows one chest entry in the lucky-box list. Init fills the chest's sprite, name and hint and
 * caches the player's level. Clicking enter then either hides the outer list and opens the
 * LuckGame view for this box, or shows the box's locked message.
 */
using UnityEngine;

public class ChestBtnScript : MonoBehaviour {

    public UISprite chestSprite;
    public UILabel name;
    public UILabel prompt;
    public UILabel enterLab;

    public GameObject enterBtn;

    ItemBoxShowData mItemBoxShowData;
    LuckGame mLuckGame;

    GameObject mOutBox;

    /// <summary>
    /// Read once in Init, so a level gained while the entry is on screen only counts after Init
    /// runs again.
    /// </summary>
    int userLv;
	// Use this for initialization
	void Start () {
        UIEventListener.Get(enterBtn).onClick = ClickEnterBtn;
	}

    public void Init(ItemBoxShowData itemBoxShowData, LuckGame luckGame, GameObject outBox) 
    {
        mItemBoxShowData = itemBoxShowData;
        mOutBox = outBox;
        mLuckGame = luckGame;
        userLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        chestSprite.spriteName = mItemBoxShowData.mItemBoxPro.tImg.Trim();

        name.text = mItemBoxShowData.mItemBoxPro.tName;
        prompt.text = mItemBoxShowData.mItemBoxPro.tIconDesc;
        // The button label shows a fixed enter text when the level is high enough, and otherwise
        // the box's own locked string.
        if (userLv >= mItemBoxShowData.mItemBoxPro.tOpenLv)
        {
            enterLab.text = "进入";
        }
        else 
        {
            enterLab.text = mItemBoxShowData.mItemBoxPro.tUnOpenStr;
        }

    }

    void ClickEnterBtn(GameObject sender) 
    {
        if (userLv >= mItemBoxShowData.mItemBoxPro.tOpenLv)
        {
            mOutBox.SetActive(false);
            mLuckGame.Init(mItemBoxShowData, mOutBox);
        }
        else
        {
            GlobalModule.Instance.ShowTips(mItemBoxShowData.mItemBoxPro.tUnOpenStr);
        }
       
    }
}
