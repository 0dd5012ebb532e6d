using System.IO;
using System.Linq;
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
        Action(floor, type);
        Client.Find("UIRoot/" + screen);
    }

    /// <summary>The barracks' Collect asks the server for their output (FLOOR_BUILD_GAIN with the floor).</summary>
    [Fact]
    public void CollectAsksForTheOutput()
    {
        Client.EnterLobby();
        Action(502, BuildingTipsType.Collect);
        Assert.Equal(502, Client.Request(Opcodes.FLOOR_BUILD_GAIN).ReadInt32());
    }

    /// <summary>While an upgrade runs (a builder on the floor), the menu offers SpeedUp, which asks to pay gold.</summary>
    [Fact]
    public void SpeedUpOffersToFinishTheUpgrade()
    {
        Client.EnterLobby();
        Client.Push("504 0 i:1 i:502 i:" + (TimeManager.GetEpochSyn() + 3600));
        Client.Push("501 0 i:1");
        Action(502, BuildingTipsType.SpeedUp);
        Client.Find("UIRoot/EnsureSpeedUpPop");
    }

    /// <summary>The guide's hand finds the campaign button by its tag (Gate); tapping it finishes the guide step.</summary>
    [Fact]
    public void GuideHandPointsAtTheCampaignButton()
    {
        string example = File.ReadAllText(Path.Combine(Client.Root, "stubs/GameServer/example.txt"));
        Client.EnterLobby(example.Substring(example.IndexOf("on 123")).Replace("3500 0 i:0 i:1", "3500 0 i:1002 i:0"));
        Client.Until(() => NoviceLead.instance != null && NoviceLead.instance.hand.activeSelf, "the guide's hand");
        Assert.Same(Client.Find("LobbyManager/gateSelectBtn").transform, NoviceLead.instance.transform.parent);
        Client.Click("LobbyManager/gateSelectBtn");
        Assert.Equal(1002, Client.Request((Opcodes)3501).ReadInt32());
    }

    /// <summary>Clicks the building, then the button of this type in its menu.</summary>
    static void Action(int floor, BuildingTipsType type)
    {
        Client.Click("GameSceneManager/Building" + floor);
        Client.Click(Client.Find("GameSceneManager/switchMenu/tips0/grid").GetComponentsInChildren<BtnTips>().First(b => b.tipsType == type).gameObject);
        Engine.Run(0.5f);
    }
}
