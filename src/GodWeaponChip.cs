/*
 * One selectable forge rune in the forging panel's grid. Init shows how many the player owns and
 * the rune's icon, and stores the rune with its owning panel. A click hands the rune back to
 * SelectRuleRelic.
 */
using UnityEngine;

public class GodWeaponChip : MonoBehaviour {
    public UILabel mNumLab;
    public UISprite mIcon;

    private RuleRelicForgePro mRuleRelicForgePro;
    private GodWeaponForfingManager mForfingManager;
    public void Init(RuleRelicForgePro mRuleRelicForgePro,GodWeaponForfingManager mForfingManager)
    {
        // Uses = rather than +=, so calling Init again on a reused item does not stack click
        // handlers.
        UIEventListener.Get(gameObject).onClick = Event_OnClick;
        ICard icard = mRuleRelicForgePro.GetItemPro();
        mNumLab.text = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(icard).ToString();
        KitBagAtlasManager.Instance.SetSprite(mIcon, icard.GetImg());
        this.mRuleRelicForgePro = mRuleRelicForgePro;
        this.mForfingManager = mForfingManager;
    }
    void Event_OnClick(GameObject sender)
    {
        Debuger.LogError("切换碎片");
        mForfingManager.SelectRuleRelic(mRuleRelicForgePro);
    }
}
