using UnityEngine;

/// <summary>
/// Base of the item icons: while the icon is pressed, the item's tooltip (Ini/ItemInfoPanel) shows
/// its sprite, name and description next to mBaseSprite (the icon itself when none is set), and it
/// hides on release. Only code sets mBaseSprite (MagicChipItem); a prefab leaves it empty.
/// </summary>
public class ItemBase : MonoBehaviour
{
    [System.NonSerialized] public UISprite mBaseSprite;

    /// <summary>
    /// One tooltip is shared by all icons of the scene.
    /// </summary>
    private static ItemInfo mItemInfo;
    private ICard mCard;

    public void InitBase(ICard card)
    {
        mCard = card;
        UIEventListener.Get(gameObject).onPress = OnPressItem;
    }

    void OnPressItem(GameObject sender, bool isPressed)
    {
        if (!isPressed)
        {
            if (mItemInfo != null)
            {
                mItemInfo.Hide();
            }
            return;
        }
        if (mItemInfo == null)
        {
            mItemInfo = PopViewManager.CreateChildPopPanel(PopViewPath.Ini_ItemInfoPanel, PopViewManager.Instance.transform).GetComponent<ItemInfo>();
        }
        Transform anchor = mBaseSprite != null ? mBaseSprite.transform : transform;
        mItemInfo.Init(mCard, PopViewManager.Instance.transform.InverseTransformPoint(anchor.position));
    }
}
