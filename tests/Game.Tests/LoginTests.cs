using System.IO;
using UnityEngine;
using Xunit;

/// <summary>A. Account and login: the start, the login popup, entering the game.</summary>
public class LoginTests
{
    /// <summary>Account and password, tables downloaded and loaded, then the Lobby with the player's data.</summary>
    [Fact]
    public void LogsInDownloadsTablesAndEntersTheLobby()
    {
        Client.EnterLobby();

        BinaryReader login = Client.Request(Opcodes.LOGIN);
        Assert.Equal("player1", Singleton<PacketManager>.Instance.GetString(login));
        Assert.Equal("secret", Singleton<PacketManager>.Instance.GetString(login));
        Assert.Contains((short)Opcodes.ENTER_GAME, Client.Sent());
        Assert.Contains((short)123, Client.Sent()); // USER_ENTER_LOBBY_WITH_LANGUAGE
        Assert.True(Singleton<UserDataManager>.Instance.downLoadDataManager.isFinishDownload);
        Assert.Equal("Liubei", Singleton<UserDataManager>.Instance.mUserAttr.tNickName);
        Assert.Equal(5000, Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER));
        Assert.Equal("player1", PlayerPrefs.GetString("AccountAlias"));
        Assert.Equal("Liubei", Client.Find("LobbyManager/nameLabel").GetComponent<UILabel>().text);
        Assert.Equal("5000", Client.Find("LobbyManager/sliverInfo/currentNumLabel").GetComponent<UILabel>().text);
        // no label that nothing fills, no count beside its hidden badge, no daily tip off the mission door
        Assert.Null(GameObject.Find("LobbyManager/silverLabel"));
        Assert.Null(GameObject.Find("LobbyManager/mailNumLab") ?? GameObject.Find("LobbyManager/mailNumSprite/mailNumLab"));
        Assert.Null(GameObject.Find("LobbyManager/menuScrollView/SetupPanelBtn/DailyTip"));
        Assert.Null(GameObject.Find("LobbyManager/lobbyMenuToggleList_0"));
        // full stamina: the Lobby asks no recovery
        Assert.Equal("69/69", LobbyManager.Instance.muscleLabel.text);
        Engine.Run(2);
        Assert.DoesNotContain((short)Opcodes.USER_MUSCLE_RECOVER, Client.Sent());
    }

    /// <summary>The login popup's own check: an empty password sends nothing and shows a tip.</summary>
    [Fact]
    public void EmptyPasswordIsRefusedByThePopup()
    {
        Client.Boot();
        Client.Until(() => GameObject.Find("UIRoot/LoginPop") != null, "the login popup");
        Client.Type("UIRoot/LoginPop/loginAccount", "player1");
        Client.Click("UIRoot/LoginPop/loginBtn");
        Engine.Run(1);

        Assert.DoesNotContain((short)Opcodes.LOGIN, Client.Sent());
        Assert.NotNull(GameObject.Find("UIRoot/WindowTips"));
    }
}
