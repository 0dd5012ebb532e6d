/*
 * Main category tab of the honor shop. Init stores the category, labels the tab, hooks the click
 * and chooses the sprites; clicking selects that category with all sub-categories. Hide and Show
 * swap the two background objects.
 */
using UnityEngine;

public class HonorShowTypeBtn : MonoBehaviour {
    public UISprite[] btnSprite;
    public GameObject mBg;
    public GameObject mFrontBg;
    public UILabel mUILabel;

    private NewHonorManager mNewHonorManager;
    public PrestigeShowTypePro mPrestigeShowTypePro;
    public void Hide()
    {
        mBg.SetActive(true);
        mFrontBg.SetActive(false);
    }

    public void Show()
    {
        mBg.SetActive(false);
        mFrontBg.SetActive(true);
    }

    public void Init(NewHonorManager newHonorManager, PrestigeShowTypePro prestigeShowTypePro)
    {
        mNewHonorManager = newHonorManager;
        mPrestigeShowTypePro = prestigeShowTypePro;
        mUILabel.text = prestigeShowTypePro.mName;
        UIEventListener.Get(gameObject).onClick = Onclick;
        Debuger.Log(prestigeShowTypePro.mShowType);
        // Type 101 uses the gem sprite pair and every other type the item pair; btnSprite needs at
        // least two entries.
        if (prestigeShowTypePro.mShowType == 101)
        {
            btnSprite[0].spriteName = "gemBtn";
            btnSprite[1].spriteName = "gemBtn_s";
        }
        else
        {
            btnSprite[0].spriteName = "ItemBtn";
            btnSprite[1].spriteName = "ItemBtn_s";
        }
    }

    void Onclick(GameObject sender)
    {
        mNewHonorManager.SetCurShowType(mPrestigeShowTypePro,mNewHonorManager.mAllShowType2);
    }
}
