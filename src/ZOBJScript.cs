/*
 * Draws one row of the battle-effect ranking. It alternates the background by rank parity,
 * highlights the local player, shows the VIP label per a config flag, and shows total battle
 * effect. A click requests that user's troop and fills the shared troop card.
 */
using UnityEngine;
using XmlConfig;

public class ZOBJScript : MonoBehaviour {
    public UILabel numLab ;// 编号
    public UILabel lvLab;//lv级别
    public UILabel vipLab;// 等级
    public UILabel nameLab ;// 名称
    public UILabel attLab;// 总战力
    public UISprite bkgd;//背景

    private SortBattleEffect mSortBattleEffect;

    void Start () {

    }
    public void Init(SortBattleEffect sortBattleEffect)
    {
        mSortBattleEffect = sortBattleEffect;
        // Even ranks keep the sprite's current alpha, while odd ranks get "quedingzhandou" at
        // 0.729.
        if (mSortBattleEffect.mSortId % 2 == 0)
        {
            bkgd.spriteName = "danrenguankatiao";
        }
        else
        {
            bkgd.spriteName = "quedingzhandou";
            bkgd.alpha = 0.729f;
        }
        if (mSortBattleEffect.mUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
        {
            // The local player's row is tinted opaque; other rows stay white with the alpha set
            // above.
            bkgd.color = new Color(0.039215688f, 0.73333335f, 0.7647059f, 1f);
        }
        else
        {
            bkgd.color = new Color(1, 1, 1, bkgd.alpha);
        }
        // A flag value of 0 hides the VIP label, and any other value shows it.
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_RANKING_VIP_IS_NEED_SHOW) == 0)
        {
            vipLab.gameObject.SetActive(false);
        }
        else
        {
            vipLab.gameObject.SetActive(true);
        }
        numLab.text = mSortBattleEffect.mSortId.ToString();
        lvLab.text = mSortBattleEffect.mLv.ToString();
        vipLab.text = "V" + mSortBattleEffect.tVipLv.ToString();
        nameLab.text = mSortBattleEffect.mNickName;
        attLab.text = mSortBattleEffect.mBattleEffect.ToString();
    }
    private void OnClick()
    {
        Singleton<SendPacket>.Instance.LEAGUE_USER_TROOP(mSortBattleEffect.mUserId);
        RankManager.instance.TroopScript.Init(mSortBattleEffect, mSortBattleEffect.mUserId);
    }
}
