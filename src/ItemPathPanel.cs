/*
 * Popup describing a normal item: icon, name, owned count, description and how to obtain it. It
 * closes from the close button or the background mask.
 */
using UnityEngine;

public class ItemPathPanel : MonoBehaviour {

    public UILabel nameLab;

    public UILabel numLab;

    public UILabel canSynthesisGodWeaponStr;

    public UILabel getPaths;

    public UISprite icon;

    public GameObject closeBtn;
    public GameObject mMask;

    public UIPanel selfPanel;
    public UIPanel scrollPanel;
    void Start()
    {
        UIEventListener.Get(closeBtn).onClick = CloseOnClick;
        UIEventListener.Get(mMask).onClick = CloseOnClick;
    }
    public void Init(ICard mICard)
    {
        // Places the popup above every panel depth already in use so it draws on top, with its
        // scroll area one depth higher still.
        selfPanel.depth = UIPanel.nextUnusedDepth+1;
        scrollPanel.depth = selfPanel.depth+1;
        KitBagAtlasManager.Instance.SetSprite(icon, mICard.GetImg());
        nameLab.text = mICard.GetName();
        numLab.text=LabelDescManager.GetStr("Resources_PopView_Lobby@KitbagPop_GoodsDetial_NumberTitle")+Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(mICard);
        canSynthesisGodWeaponStr.text = mICard.GetDesc();
        // The cast requires an ItemPro; GodWeaponMatItem only opens this popup for normal-item
        // cards.
        ItemPro mItemPro = (ItemPro)mICard;
        getPaths.text = mItemPro.tGetPath;
    }
    void CloseOnClick(GameObject sender)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }
}
