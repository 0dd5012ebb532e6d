/*
 * List entry for a weapon with forge and break buttons. Init sets the icon and wires both buttons
 * to one handler. The forge button opens the forging panel; the break button opens the break panel
 * with a details panel created under it.
 */
using UnityEngine;

public class GodWeaponItem : MonoBehaviour {

    public GameObject mForgeBtn;
    public GameObject mBreachBtn;

    public UILabel mName;
    public UILabel mLv;

    public UILabel mBreachLv;
    public UILabel mWearer;

    public UISprite mIcon;

    public void Init(ICard mIcard)
    {
        // Assigning with = keeps repeated Init calls from stacking handlers.
        UIEventListener.Get(mForgeBtn).onClick = Event_OnClick;
        UIEventListener.Get(mBreachBtn).onClick = Event_OnClick;

        KitBagAtlasManager.Instance.SetSprite(mIcon, mIcard.GetImg());
    }

    void Event_OnClick(GameObject sender)
    {
        if (sender == mForgeBtn)
        {
            Debuger.LogError("锻造");
            PopViewManager.CreatePopPanel(PopViewEnum.Lobby_GodWeaponForfingPanel);
        }

        if (sender == mBreachBtn)
        {
            Debuger.LogError("突破");
            GameObject _go=PopViewManager.CreatePopPanel(PopViewEnum.Lobby_GodWeaponBreakPanel);
            // The details panel is created as a child of the break panel's transform, so it lives
            // inside that panel.
            GameObject _go2= PopViewManager.CreateChildPopPanel(PopViewEnum.Lobby_GodWeaponDetailsPanel, _go.transform);
        }
    }
}
