/*
 * Draws one row of the score ranking. Init alternates the background by rank parity, highlights
 * the local player's row, shows the VIP label according to a config flag and fills the labels. A
 * click requests that user's troop and fills the shared troop card with this row.
 */
using UnityEngine;
using XmlConfig;

public class SObjScript : MonoBehaviour
{
    public UILabel numLab;// 编号
    public UILabel lvLab;//lv级别
    public UILabel vipLab;// 等级
    public UILabel nameLab;// 名称
    public UILabel integralLab;// 积分
    public UILabel postLab;// 官职
    public UISprite bkgd;//背景

    private SortScoreData mSortScoreData;

    void Start()
    {

    }
    public void Init(SortScoreData sortScoreData)
    {
        mSortScoreData = sortScoreData;
        // Even ranks such as 2 use "danrenguankatiao" at the sprite's existing alpha, while odd
        // ranks such as 3 use "quedingzhandou" at alpha 0.729.
        if (mSortScoreData.mSortId % 2 == 0)
        {
            bkgd.spriteName = "danrenguankatiao";
        }
        else
        {
            bkgd.spriteName = "quedingzhandou";
            bkgd.alpha = 0.729f;
        }
        // The local player's row gets a fixed opaque tint; other rows are white but keep the alpha
        // chosen above.
        if (mSortScoreData.mUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
        {
            bkgd.color = new Color(0.039215688f, 0.73333335f, 0.7647059f, 1f);
        }
        else
        {
            bkgd.color = new Color(1, 1, 1, bkgd.alpha);
        }
        // A flag value of 0 hides the VIP label; any other value shows it.
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_RANKING_VIP_IS_NEED_SHOW) == 0)
        {
            vipLab.gameObject.SetActive(false);
        }
        else
        {
            vipLab.gameObject.SetActive(true);
        }
        numLab.text = mSortScoreData.mSortId.ToString();
        lvLab.text = mSortScoreData.mLv.ToString();
        vipLab.text = "V" + mSortScoreData.tVipLv.ToString();
        nameLab.text = mSortScoreData.mNickName;
        integralLab.text = mSortScoreData.mScore.ToString();
        postLab.text = mSortScoreData.mBanneretPro.tName;
    }
    private void OnClick()
    {
        Singleton<SendPacket>.Instance.LEAGUE_USER_TROOP(mSortScoreData.mUserId);
        // The request is sent first, and the card is filled immediately with the name and level
        // already held by this row.
        RankManager.instance.TroopScript.Init(mSortScoreData, mSortScoreData.mUserId);
    }
}
