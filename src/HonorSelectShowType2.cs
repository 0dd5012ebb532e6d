/*
 * Sub-category button of the honor shop. Clicking asks NewHonorManager to show the current main
 * category filtered to this sub-category. Buttons set up with InitAll have no sub-category data
 * and select mAllShowType2 instead.
 */
using UnityEngine;

public class HonorSelectShowType2 : MonoBehaviour {


    public UISprite mHookSprite;
    public UILabel mName;

    private PrestigeShowType2Pro mPrestigeShowType2Pro;
    public NewHonorManager mNewHonorManager;
    // Use this for initialization
    void Start()
    {
    }

    void OnClick()
    {
        
        if (mPrestigeShowType2Pro == null)
        { 
            mNewHonorManager.SetCurShowType(mNewHonorManager.mCurPrestigeShowTypePro, mNewHonorManager.mAllShowType2);
        }
        else
        {
            mNewHonorManager.SetCurShowType(mNewHonorManager.mCurPrestigeShowTypePro, mPrestigeShowType2Pro.mShowType2);
        }
        
    }

    public void Init(PrestigeShowType2Pro prestigeShowType2Pro, NewHonorManager newHonorManager)
    {
        mPrestigeShowType2Pro = prestigeShowType2Pro;
        mName.text = mPrestigeShowType2Pro.mName;
        mNewHonorManager = newHonorManager;

    }

    public void InitAll(NewHonorManager newHonorManager)
    {
        mNewHonorManager = newHonorManager;

    }
}
