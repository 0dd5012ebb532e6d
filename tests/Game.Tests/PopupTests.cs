using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Popups as the screens open and close them through PopViewManager.</summary>
public class PopupTests
{
    /// <summary>
    /// Short of gold, the tip's button closes every open view and opens the VIP panel (GotoVip):
    /// views opened by path (the Lobby's mall button) and by PopViewEnum (a menu door) are closed
    /// alike, the tip itself closes too.
    /// </summary>
    [Fact]
    public void ShortOfGoldTipClosesEveryViewAndOpensVip()
    {
        Client.EnterLobby();
        Client.Click("LobbyManager/troopSettingsBtn");
        Client.Click("LobbyManager/menuScrollView/IllustrationsBtn");
        Engine.Run(0.5f);
        GameObject byPath = Client.Find("UIRoot/MallPanel"), byEnum = Client.Find("UIRoot/Illustrations");

        Assert.False(GlobalModule.Instance.IsGoldEnough(100000));
        Assert.Equal("OK", Client.Find("UIRoot/WindowTips/ensureQuitBtn/buttonNameLabel").GetComponent<UILabel>().text);
        Assert.DoesNotContain(Client.Find("UIRoot/WindowTips").GetComponentsInChildren<UILabel>(), l => l.text == "");
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Engine.Run(0.5f);

        Assert.True(byPath == null && byEnum == null);
        Assert.Null(GameObject.Find("UIRoot/WindowTips"));
        Assert.Equal(new[] { "Camera", "loading", "sceneLoading", "textTips", "VipPanel" }, Client.Find("UIRoot").transform.Cast<Transform>().Select(t => t.name));
    }
}
