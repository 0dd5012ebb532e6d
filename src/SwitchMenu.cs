/*
 * Two tip managers and two tweeners form alternating slots, selected by currentTips (0 or 1).
 * Clicking a different building while open slides the current slot out and fills the other one.
 * Clicking the same building closes the menu. When the menu opens over the open chat window, it
 * calls OpenChatMini and records this in isMinChatWindowShow; closing calls OpenChatMini again.
 */
using UnityEngine;

/// <summary>
/// 建筑弹出按钮的管理
/// </summary>
public class SwitchMenu : MonoBehaviour
{
    public LobbyTipsManager[] lobbyTipsManagers;
    public UITweener[] tweeners;
    /// <summary>
    /// 当前显示的按钮类型
    /// </summary>
    private int currentTips;

    public Building building;
    /// <summary>
    /// 是否已经弹出菜单
    /// </summary>
    private bool isShow;

    /// <summary>
    /// Set by the parameterless ShowMenu after its call, so it changes how the next opening treats
    /// the chat window.
    /// </summary>
    private bool isBackFromBuilding;
    private bool isMinChatWindowShow;
    public bool IsShow
    {
        get { return isShow; }
    }
    void Start()
    {
        isShow = false;
        currentTips = 0;
    }

    /// <summary>
    /// 弹出菜单
    /// </summary>
    /// <param name="building"></param>
    public void ShowMenu(Building building)
    {
        if (isShow)
        {
            if (this.building != building)
            {
                this.building = building;
                tweeners[currentTips].PlayReverse();
                // Switches 0 and 1, so the new building fills the slot that is not animating out.
                currentTips = currentTips == 0 ? 1 : 0;
                lobbyTipsManagers[currentTips].Init(building);
                tweeners[currentTips].PlayForward();
            }
            else
            {
                // Same building clicked again: close and reset to slot 0, like CloseMenu.
                isShow = false;
                //将Timer的回调函数置为null
                building.timeCountEvent = null;
                //关闭菜单后，显示类型变回0
                tweeners[currentTips].PlayReverse();
                currentTips = 0;
                if (isMinChatWindowShow)
                {
                    LobbyManager.Instance.OpenChatMini(this.gameObject);
                    isMinChatWindowShow = false;
                }
            }
        }
        else
        {
            isShow = true;
            this.building = building;
            lobbyTipsManagers[currentTips].Init(building);
            tweeners[currentTips].PlayForward();
            // After a return from a building, opening calls OpenChatMini without setting
            // isMinChatWindowShow.
            if (isBackFromBuilding)
            {
                LobbyManager.Instance.OpenChatMini(this.gameObject);
                isBackFromBuilding = false;
            }
            else if(LobbyManager.Instance.openChatWindow.activeSelf)
            {
                isMinChatWindowShow = true;
                LobbyManager.Instance.OpenChatMini(this.gameObject);
                isBackFromBuilding = false;
            }
        }
    }

    /// <summary>
    /// Reuses the last building and does nothing if none was ever shown.
    /// </summary>
    public void ShowMenu()
    {
        if (building == null)
        {
            return;
        }
        ShowMenu(building);
        isBackFromBuilding = true;
    }

    /// <summary>
    /// Re-inits the current slot with the stored building, for example to update its content in
    /// place.
    /// </summary>
    public void Refresh()
    {
        lobbyTipsManagers[currentTips].Init(building);
    }


    /// <summary>
    /// 关闭按钮菜单
    /// </summary>
    public void CloseMenu()
    {
        // The timer callback is cleared only if open, but the reverse tween and the chat check run
        // on every call.
        if (isShow == true)
        {
            building.timeCountEvent = null;
        }
        isShow = false;
        tweeners[currentTips].PlayReverse();
        currentTips = 0;
        if (isMinChatWindowShow)
        {
            LobbyManager.Instance.OpenChatMini(this.gameObject);
            isMinChatWindowShow = false;
        }
    }
}
