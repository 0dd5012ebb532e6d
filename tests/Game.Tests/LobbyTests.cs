using UnityEngine;
using Xunit;

/// <summary>The Lobby's own doors that no area test enters by: its buttons, a menu door and the city's buildings.</summary>
public class LobbyTests
{
    /// <summary>
    /// GATE_INIT 400: the star-soul gate 1002 won; STAR_SOUL_INIT 3600: layer 1, no soul composed;
    /// SYSTEM_MAIL_INIT 1600: (mail, opened, rule reward, value) the welcome mail, unread.
    /// </summary>
    const string Init = "400 0 i:1 i:1002 i:1 i:1 i:3\n3600 0 i:1 i:0 i:0 i:0 i:0 i:0 i:0 i:0 i:0 i:0 i:0 i:0 i:0\n1600 0 i:1 i:1 i:0 i:0 i:0";

    /// <summary>A door of the Lobby (a button LobbyManager joins, a menu PopJumpControl) opens its screen on its own page.</summary>
    [Theory]
    [InlineData("VipBtn", "VipPanel/titleLab", "Privileges")]
    [InlineData("addGoldBtn", "VipPanel/titleLab", "Recharge")]
    [InlineData("buyExploitBtn", "GoldPointPanel/nameLabel", "Exploit")]
    [InlineData("menuScrollView/MailBoxPanelBtn", "MailBoxPanel/grid/mailBtnA(Clone)/mailLab_0", "Welcome")]
    public void DoorOpensItsPage(string door, string label, string text)
    {
        Client.EnterLobby("", Init);
        Client.Click("LobbyManager/" + door);
        Engine.Run(0.5f);
        Assert.Equal(text, Client.Find("UIRoot/" + label).GetComponent<UILabel>().text);
    }

    /// <summary>A click on a building shows its menu; the menu's button opens the building's screen, showing the label's text.</summary>
    [Theory]
    [InlineData(502, BuildingTipsType.Enter, "StarSoulPanel/Lay2", "Layer 1")]
    [InlineData(503, BuildingTipsType.Store, "StorePanel/grid/StoreGoodsScript(Clone)/nameLab", "Soul Pill")]
    [InlineData(501, BuildingTipsType.Info, "BuildingInfoPop/nameLabel", "Main City")]
    public void BuildingButtonOpensItsScreen(int floor, BuildingTipsType type, string label, string text)
    {
        Client.EnterLobby("", Init);
        Client.ClickBuilding(floor, type);
        Client.Until(() => GameObject.Find("UIRoot/" + label) != null, label); // the secret shop's goods come with its reply
        Assert.Equal(text, Client.Find("UIRoot/" + label).GetComponent<UILabel>().text);
        Assert.Null(GameObject.Find("UIRoot/StorePanel/goods") ?? GameObject.Find("UIRoot/StorePanel/buyTips")); // the secret shop shows no goods template, nor its buy popup before a good's click
    }
}
