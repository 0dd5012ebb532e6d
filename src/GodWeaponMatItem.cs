/*
 * A material slot in the forging panel. Init shows the icon and an "owned/needed" count, with the
 * needed number in red when the player is short. A click on a normal item opens its item path
 * popup.
 */
using UnityEngine;

public class GodWeaponMatItem :MonoBehaviour {
    public UISprite mIcon;
    public UILabel mNumLab;
    private ICard mICard;
    void Start()
    {
        UIEventListener.Get(gameObject).onClick = GetDetailOnClick;
    }

    public void Init(ICard mICard, int mNeedNum)
    {
        this.mICard = mICard;
        // For example, owning 5 of 5 shows "5/5", while owning 2 of 5 shows "2/[FF0000]5", where
        // the NGUI colour tag turns the needed number red.
        if (Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(mICard) >= mNeedNum)
        {
            mNumLab.text = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(mICard).ToString()+"/" + mNeedNum;
        }
        else
        {
            mNumLab.text = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(mICard).ToString()+"/[FF0000]" + mNeedNum;
        }
        KitBagAtlasManager.Instance.SetSprite(mIcon, mICard.GetImg());
    }
    void GetDetailOnClick(GameObject sender)
    {
        // Only normal items open the path popup, which matters because ItemPathPanel casts the
        // card to ItemPro.
        if (mICard.GetTableType() == TableType.TABLE_TYPE_NORMA_ITEM)
        {
            GameObject go = PopViewManager.CreatePopPanel(PopViewEnum.Lobby_ItemPathPanel);
            go.GetComponent<ItemPathPanel>().Init(mICard);
        }
    }

    /// <summary>
    /// Icon-only overload; it leaves the stored card and the count label as they were.
    /// </summary>
    public void Init(string mIconName)
    {
        KitBagAtlasManager.Instance.SetSprite(mIcon, mIconName);
    }
}
