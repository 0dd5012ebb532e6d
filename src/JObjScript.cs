/*
 * Fills one ranking row from a SortGateData entry. Clicking the row requests that user's troop
 * data and opens the troop view with the same entry.
 */
using UnityEngine;
using RankMessage;

public class JObjScript : MonoBehaviour
{

    public UILabel numLab;
    public UILabel lvLab;
    public UILabel vipLab;
    public UILabel nameLab;
    public UILabel chapterLab;
    public UILabel chLab;
    public UISprite bkgd;

    SortGateData mSortGateData;
    void Start()
    {

    }

    public void Init(SortGateData sortGateData)
    {
        mSortGateData = sortGateData;
        // Even and odd sort ids get different background sprites. Only the odd branch sets alpha,
        // to 0.729.
        if (mSortGateData.mSortId % 2 == 0)
        {
            bkgd.spriteName = "danrenguankatiao";
        }
        else
        {
            bkgd.spriteName = "quedingzhandou";
            bkgd.alpha = 0.729f;
        }

        // The current user's row is tinted a fixed teal at full opacity. Other rows become white
        // and keep whatever alpha bkgd already has, which is 0.729 after an odd row.
        if (mSortGateData.mUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
        {
            bkgd.color = new Color(10.0f / 255.0f, 187.0f / 255.0f, 195.0f / 255.0f, 1.0f);
        }
        else
        {
            bkgd.color = new Color(1.0f, 1.0f, 1.0f, bkgd.alpha);
        }

        // A config value of 0 hides the VIP label, and any other value shows it.
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_RANKING_VIP_IS_NEED_SHOW) == 0)
        {
            vipLab.gameObject.SetActive(false);
        }
        else
        {
            vipLab.gameObject.SetActive(true);
        }

        numLab.text = mSortGateData.mSortId.ToString();
        lvLab.text = mSortGateData.mLv.ToString();
        vipLab.text = "V" + mSortGateData.tVipLv.ToString();
        nameLab.text = mSortGateData.mNickName;
        chapterLab.text = mSortGateData.GetGateChapterStr_Cwc();

        // When isHG() is true, chLab is cleared instead of showing the gate's tName.
        if (GlobalModule.Instance.mPlatDataManager.isHG())
        {
            chLab.text = string.Empty;
        }
        else
        {
            chLab.text = mSortGateData.mGatePro.tName;
        }
        
    }

    void OnClick()
    {

        // The troop request is sent first, and the troop view is then initialised at once with the
        // same entry and user id.
        Singleton<SendPacket>.Instance.LEAGUE_USER_TROOP(mSortGateData.mUserId);        
        //显示部队信息

        RankManager.instance.TroopScript.Init(mSortGateData,mSortGateData.mUserId);
    }
    

}
