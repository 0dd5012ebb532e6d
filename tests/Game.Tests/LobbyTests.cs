using UnityEngine;
using Xunit;

/// <summary>The Lobby's own doors: its menu, its buttons, its mini chat and its city's buildings.</summary>
public class LobbyTests
{
    /// <summary>GATE_INIT 400: the star-soul gate 1002 won.</summary>
    const string StarSoulGate = "400 0 i:1 i:1002 i:1 i:1 i:3";

    /// <summary>A door of the Lobby (a menu PopJumpControl, a button LobbyManager joins, the mini chat) opens its screen.</summary>
    [Theory]
    [InlineData("menuScrollView/SetupPanelBtn", "SetupPanel")]
    [InlineData("menuScrollView/GuildInBtn", "GuildCreatePanel")] // no guild yet: the create panel
    [InlineData("menuScrollView/RechargePanelBtn", "RechargePanel")]
    [InlineData("menuScrollView/ArenaInPanelBtn", "ArenaInPanel")]
    [InlineData("menuScrollView/MutiFightingInPanelBtn", "MutiFightingInPanel")]
    [InlineData("menuScrollView/DestinyBtn", "Destiny")]
    [InlineData("menuScrollView/MagicGodSelectPanelBtn", "MagicGodSelectPanel")]
    [InlineData("menuScrollView/ChipUpPanelBtn", "ChipUpPanel")]
    [InlineData("menuScrollView/MailBoxPanelBtn", "MailBoxPanel")]
    [InlineData("menuScrollView/IllustrationsBtn", "Illustrations")]
    [InlineData("menuScrollView/OnlineRewardPanelBtn", "OnLineRewardPanel")]
    [InlineData("menuScrollView/MagicPanelBtn", "MagicPanel")]
    [InlineData("VipBtn", "VipPanel")]
    [InlineData("buySliverBtn", "GoldPointPanel")]
    [InlineData("buyExploitBtn", "GoldPointPanel")]
    [InlineData("addGoldBtn", "VipPanel")]
    [InlineData("openChatWindow", "ChatWindowPanel")]
    public void DoorOpensItsScreen(string door, string screen)
    {
        Client.EnterLobby();
        Client.Click("LobbyManager/" + door);
        Engine.Run(0.5f);
        Client.Find("UIRoot/" + screen);
    }

    /// <summary>The star-soul door opens once the player has won its gate.</summary>
    [Fact]
    public void StarSoulDoorOpensAfterItsGate()
    {
        Client.EnterLobby(StarSoulGate);
        Client.Click("LobbyManager/menuScrollView/StarSoulPanelBtn");
        Engine.Run(0.5f);
        Client.Find("UIRoot/StarSoulPanel");
    }

    /// <summary>A click on a building shows its menu; the menu's button opens the building's screen.</summary>
    [Theory]
    [InlineData(506, BuildingTipsType.Enter, "SelectHeroPop")]
    [InlineData(503, BuildingTipsType.Enter, "WinePanel")]
    [InlineData(508, BuildingTipsType.Enter, "KitbagPop")]
    [InlineData(502, BuildingTipsType.Enter, "StarSoulPanel")]
    [InlineData(503, BuildingTipsType.Store, "StorePanel")]
    [InlineData(501, BuildingTipsType.Info, "BuildingInfoPop")]
    [InlineData(501, BuildingTipsType.Upgrade, "EnsureUpgradePop")]
    public void BuildingButtonOpensItsScreen(int floor, BuildingTipsType type, string screen)
    {
        Client.EnterLobby(StarSoulGate);
        Client.ClickBuilding(floor, type);
        Client.Find("UIRoot/" + screen);
    }
}
