using System.IO;
using UnityEngine;
using Xunit;

/// <summary>A. Account and login: guest, register/bind, account history, channel SDK, server list, new role, logout.</summary>
public class AccountTests
{
    /// <summary>A LOGIN reply frame (opcode 1) for this account alias, bound (1) or guest (0), as the example's.</summary>
    static string LoginReply(string alias, int bound)
    {
        return "1 0 s:" + alias + " s:token1 i:1 s:127.0.0.1 i:18081 s:\"Server 1\" i:1 s:new s:http://127.0.0.1:18080/ i:0 s:\"\" i:1 s:\"\" i:1 s:http://127.0.0.1:18080/ s:\"\" i:0 i:0 s:\"\" s:\"\" i:1765000000 s:" + alias + " i:" + bound;
    }

    /// <summary>Boots to the login popup (a fresh device opens it).</summary>
    static void ToLoginPop(string extra = "")
    {
        Client.Boot(extra);
        WaitFor("UIRoot/LoginPop");
    }

    /// <summary>Waits until the object is there, then runs a frame so that its Start has run.</summary>
    static void WaitFor(string path)
    {
        Client.Until(() => GameObject.Find(path) != null, path);
        Engine.Frame();
    }

    static string Str(BinaryReader br)
    {
        return Singleton<PacketManager>.Instance.GetString(br);
    }

    /// <summary>Forgets the requests sent so far.</summary>
    static void Forget()
    {
        lock (GameServer.Requests) GameServer.Requests.Clear();
    }

    static string Tip()
    {
        return Client.Find("UIRoot/WindowTips").GetComponent<TipsManager>().tipsLabel.text;
    }

    /// <summary>Play as guest: the quick-register button sends the device id and a new password, kept for the next login; the reply logs in as a guest.</summary>
    [Fact]
    public void GuestLogin()
    {
        ToLoginPop("on 19\n" + LoginReply("guest7", 0));
        Client.Click("UIRoot/LoginPop/guestLoginBtn");

        BinaryReader req = Client.Request((Opcodes)19);
        Assert.Equal(UserDeviceInfo.DeviceId, Str(req));
        string pwd = Str(req);
        Assert.NotEqual("temp", pwd); // the install's own password, not one shared by every guest
        Assert.Equal(pwd, MyPlayerPrefs.GetPwd());
        Client.Until(() => GameObject.Find("UIRoot/LoginPop") == null, "the popup to close");
        Assert.Equal("Guest", LoginManager.Instance.accountLabel.text);
        Assert.Equal("Server 1", LoginManager.Instance.serverNameLabel.text);
        Assert.False(Singleton<UserDataManager>.Instance.mLoginDataManager.tIsBind);
        Assert.Equal("guest7", PlayerPrefs.GetString("AccountAlias"));
    }

    /// <summary>Register a new account: the register popup sends alias, password and mail, the reply logs in.</summary>
    [Fact]
    public void RegisterNewAccount()
    {
        ToLoginPop("on 17\n" + LoginReply("newbie", 1));
        Client.Click("UIRoot/LoginPop/registerAccountBtn");
        WaitFor("UIRoot/RegisterPop");
        Assert.Null(GameObject.Find("UIRoot/LoginPop"));
        Client.Type("UIRoot/RegisterPop/registerAccount", "newbie");
        Client.Type("UIRoot/RegisterPop/registerpwd", "pw1");
        Client.Type("UIRoot/RegisterPop/registerpwd2", "pw1");
        Client.Type("UIRoot/RegisterPop/emailAddress", "a@b.example");
        Client.Click("UIRoot/RegisterPop/registerAndLoginBtn");

        BinaryReader req = Client.Request((Opcodes)17);
        Assert.Equal("newbie", Str(req));
        Assert.Equal("pw1", Str(req));
        Assert.Equal("a@b.example", Str(req));
        Client.Until(() => GameObject.Find("UIRoot/RegisterPop") == null, "the popup to close");
        Assert.Equal("newbie", LoginManager.Instance.accountLabel.text);
        Assert.True(Singleton<UserDataManager>.Instance.mLoginDataManager.tIsBind);
    }

    /// <summary>Bind the guest account: once logged in as a guest, the account button opens the bind popup, which sends the old and the new alias.</summary>
    [Fact]
    public void BindGuestAccount()
    {
        ToLoginPop("on 19\n" + LoginReply("guest7", 0) + "\non 18\n" + LoginReply("lord", 1));
        Client.Click("UIRoot/LoginPop/guestLoginBtn");
        Client.Until(() => GameObject.Find("UIRoot/LoginPop") == null, "the guest login");
        Client.Click("LoginManager/Account");
        WaitFor("UIRoot/RegisterPop");
        Client.Type("UIRoot/RegisterPop/registerAccount", "lord");
        Client.Type("UIRoot/RegisterPop/registerpwd", "pw1");
        Client.Type("UIRoot/RegisterPop/registerpwd2", "pw1");
        Client.Click("UIRoot/RegisterPop/registerAndLoginBtn");

        BinaryReader req = Client.Request((Opcodes)18);
        Assert.Equal("guest7", Str(req));
        Assert.Equal("lord", Str(req));
        Assert.Equal("pw1", Str(req));
        Client.Until(() => Singleton<UserDataManager>.Instance.mLoginDataManager.tIsBind, "the bound login");
        Assert.Equal("lord", LoginManager.Instance.accountLabel.text);
    }

    /// <summary>The register popup's own checks: passwords that differ, or an empty one, send nothing and show their tip.</summary>
    [Fact]
    public void RegisterPopRefusesBadPasswords()
    {
        ToLoginPop();
        Client.Click("UIRoot/LoginPop/registerAccountBtn");
        WaitFor("UIRoot/RegisterPop");
        Client.Type("UIRoot/RegisterPop/registerAccount", "newbie");
        Client.Type("UIRoot/RegisterPop/registerpwd", "pw1");
        Client.Type("UIRoot/RegisterPop/registerpwd2", "pw2");
        Client.Click("UIRoot/RegisterPop/registerAndLoginBtn");
        Assert.Equal("The passwords do not match.", Tip());

        Client.Type("UIRoot/RegisterPop/registerpwd", "");
        Client.Click("UIRoot/RegisterPop/registerAndLoginBtn");
        Engine.Run(0.5f);
        Assert.Contains(Client.Find("UIRoot").GetComponentsInChildren<TipsManager>(), t => t.tipsLabel.text == "Please enter a password.");
        Assert.DoesNotContain((short)17, Client.Sent());
        Assert.DoesNotContain((short)18, Client.Sent());
    }

    /// <summary>Logs in through the login popup with the example's LOGIN reply (player1).</summary>
    static void LogIn(string extra = "")
    {
        ToLoginPop(extra);
        Client.Type("UIRoot/LoginPop/loginAccount", "player1");
        Client.Type("UIRoot/LoginPop/loginpwd", "secret");
        Client.Click("UIRoot/LoginPop/loginBtn");
        Client.Until(() => GameObject.Find("UIRoot/LoginPop") == null, "the LOGIN reply");
    }

    /// <summary>
    /// Switch to / forget a remembered account: the history toggle shows the remembered account
    /// under "Other account"; choosing it logs in with its alias and password, deleting the last one
    /// forgets everything and hides the list.
    /// </summary>
    [Fact]
    public void SwitchAndForgetRememberedAccount()
    {
        LogIn();
        Client.Click("LoginManager/showHitoryToggle");
        Assert.Equal("Other account", Client.Find("LoginManager/accountList/mGrid/0000").GetComponent<AccountInfoShow>().accountLabel.text);
        Assert.Equal("player1", Client.Find("LoginManager/accountList/mGrid/0005").GetComponent<AccountInfoShow>().accountLabel.text);
        Forget();

        Client.Click("LoginManager/accountList/mGrid/0005");
        BinaryReader req = Client.Request(Opcodes.LOGIN);
        Assert.Equal("player1", Str(req));
        Assert.Equal("secret", Str(req));
        Assert.Null(GameObject.Find("LoginManager/accountList"));
        Client.Until(() => !PopViewManager.Instance.loading.activeSelf, "the LOGIN reply");

        Client.Click("LoginManager/showHitoryToggle");
        Client.Click("LoginManager/accountList/mGrid/0005/delBtn");
        Assert.Empty(AccountListDataManager.ReadHistory());
        Assert.False(MyPlayerPrefs.IsStoreAccountAlias());
        Assert.Equal("UserName", LoginManager.Instance.accountLabel.text);
        Assert.Null(GameObject.Find("LoginManager/accountList"));
    }

    /// <summary>
    /// Log in through a channel SDK (1SDK): not signed in, the login screen asks the SDK for its
    /// sign-in and sends nothing; once the SDK reports a user, entering sends LOGIN_PLAT_BY_TYPE
    /// with the channel user id.
    /// </summary>
    [Fact]
    public void ChannelSdkLogin()
    {
        SdkCalls.Calls.Clear();
        Client.Boot("on 12\n" + LoginReply("ch42", 1));
        Config.Instance.jsConfig.targetPlat = PlatEnum.PlatEnum1SDK;
        Client.Until(() => SdkCalls.Calls.Contains("OneSdkBridge.Login()"), "the SDK sign-in");
        Engine.Run(1);
        Assert.Null(GameObject.Find("UIRoot/LoginPop"));
        Assert.DoesNotContain((short)12, Client.Sent());

        OneSdkBridge.Instance.isLogin = true;
        OneSdkBridge.Instance.user.channelUserId = "42";
        try
        {
            Client.Click("LoginManager/enterGameBtn");
            BinaryReader req = Client.Request((Opcodes)12);
            Assert.Equal(0, req.ReadInt32());
            Assert.Equal("42", Str(req));
            Client.Until(() => LoginManager.Instance.accountLabel.text == "ch42", "the LOGIN reply");
        }
        finally
        {
            OneSdkBridge.Instance.isLogin = false;
        }
    }

    /// <summary>
    /// Through a channel SDK (Mi, TorreTor and Wandoujia by the Android bridge; 91, Baidu, UC, Oppo),
    /// not signed in: the start of those that init their SDK first goes on when the SDK reports its init;
    /// the login screen and Enter ask the SDK for its sign-in (Oppo: by account) and send nothing.
    /// </summary>
    [Theory]
    [InlineData(PlatEnum.PlatEnumMi)]
    [InlineData(PlatEnum.PlatEnumTorreTor)]
    [InlineData(PlatEnum.PlatWdj)]
    [InlineData(PlatEnum.PlatEnumIOS91)]
    [InlineData(PlatEnum.PlatEnumBDY)]
    [InlineData(PlatEnum.PlatEnumUC)]
    [InlineData(PlatEnum.PlatEnumOppo)]
    public void ChannelBridgeLoginNotSignedIn(PlatEnum plat)
    {
        Client.Boot();
        Config.Instance.jsConfig.targetPlat = plat;
        Config.Instance.jsConfig.configVersionCodeList.Add(new ConfigVersionInfo(plat, 1, 1));
        Config.Instance.jsConfig.configVersionCodeList.Add(new ConfigVersionInfo(PlatEnum.PlatEnumBDY, 1, 1)); // 91 reads Baidu's
        Engine.Run(2);
        WaitFor("LoginManager/enterGameBtn");
        Client.Click("LoginManager/enterGameBtn");
        Engine.Run(1);
        // Oppo logs in by account, as the plain platform: its login screen opens the account popup
        Assert.Equal(plat == PlatEnum.PlatEnumOppo, GameObject.Find("UIRoot/LoginPop") != null);
        Assert.DoesNotContain((short)12, Client.Sent());
    }

    /// <summary>
    /// Pick a server from the server list: the server button asks for the list; it opens on the
    /// recent servers with the next server's opening countdown; a page button shows that page;
    /// choosing a server sets the name and status and remembers it.
    /// </summary>
    [Fact]
    public void PickServerFromList()
    {
        string server = " s:127.0.0.1 i:18081 s:\"Server {0}\" i:1 s:{1} s:http://127.0.0.1:18080/";
        string login = LoginReply("player1", 1).Replace("i:0 i:0 s:\"\" s:\"\"", "i:1 i:1765003600 s:\"Opens in {0}\" s:\"\"");
        LogIn("on 1\n" + login + "\non 4\n4 0 i:1 i:1" + string.Format(server, 1, "new") + " i:2 i:1" + string.Format(server, 1, "new")
            + " i:2" + string.Format(server, 2, "xin") + " i:0 i:0");
        Client.Click("LoginManager/serverListBtn");

        BinaryReader req = Client.Request(Opcodes.GET_RECOMMEND_SERVER);
        Assert.Equal("player1", Str(req));
        Client.Until(() => GameObject.Find("LoginManager/serverListPop/classListGrid/0000Server") != null, "the server list");
        ServerListManager list = Client.Find("LoginManager/serverListPop").GetComponent<ServerListManager>();
        Assert.Equal("Recommended", list.areaLab.text);
        Assert.Matches("^Opens in (01:00:00|00:59:..)$", list.serverTimeLabel.text);
        Assert.Equal("Server 1", Client.Find("LoginManager/serverListPop/serversGrid/0000").GetComponent<ServerInfo>().serverName.text);
        Assert.Null(GameObject.Find("LoginManager/serverListPop/ServerBtn")); // no button templates
        Assert.Null(GameObject.Find("LoginManager/serverListPop/classListBtn"));

        Assert.Equal("1--10", Client.Find("LoginManager/serverListPop/classListGrid/0001Server").GetComponent<ClassListBtnScript>().numLab.text);
        Client.Click("LoginManager/serverListPop/classListGrid/0001Server");
        Assert.Equal("Servers 1 - 10", list.areaLab.text);
        Assert.Equal("Server 2", Client.Find("LoginManager/serverListPop/serversGrid/0001").GetComponent<ServerInfo>().serverName.text);
        Client.Click("LoginManager/serverListPop/serversGrid/0001");
        Assert.Equal("Server 2", LoginManager.Instance.serverNameLabel.text);
        Assert.Equal("xin", LoginManager.Instance.serverStateSprite.spriteName);
        Assert.Equal(2, MyPlayerPrefs.GetServerId());
        Assert.Null(GameObject.Find("LoginManager/serverListPop"));
    }

    /// <summary>
    /// Create a role: a new account gets USER_NEED_CREATE_ROLE and the role screen with the
    /// recommended name; picking Shu asks for a name of its sex, creating sends the name and Shu's
    /// hero, and the server's USER_ENTER_LOBBY opens the Lobby.
    /// </summary>
    [Fact]
    public void CreateRole()
    {
        LogIn("on 123\n2 0 i:1765000000\n100 0 s:Zhaoyun\non 124\n103 0 s:Guanyu\non 125\n"
            + "102 0 i:1 i:1 i:1\n105 0 s:Guanyu i:10001 i:0 s:\"\" i:2 i:0 i:0 i:1 i:1 i:0 i:0 i:0\n3500 0 i:0 i:1\n101 0");
        Client.Click("LoginManager/enterGameBtn");
        Client.Until(() => GameObject.Find("RoleSelectionManager") != null, "the role screen");
        RoleSelectionManager role = GameObject.Find("RoleSelectionManager").GetComponent<RoleSelectionManager>();
        Assert.Equal(3, role.GetComponentsInChildren<UIToggle>().Length); // the three factions, no fourth toggle
        Engine.Run(0.5f);
        Assert.Equal("Zhaoyun", role.nameInput.value);
        // Its own check: an empty name sends nothing and shows a tip.
        Client.Type("RoleSelectionManager/nameInput", "");
        Client.Click("RoleSelectionManager/createRoleBtn");
        Assert.Equal("That name is not allowed.", Tip());

        Client.Click("RoleSelectionManager/200ShuToggle");
        Assert.Equal("di201", role.backgroundSprite.spriteName);
        Assert.True(role.selectInitHeroTexList[1].isShow);
        // the new hero's name and sprite in the name tween that slides in (name1), the first hero's in the one that slides out
        Assert.Equal("Zhao Yun", Client.Find("RoleSelectionManager/name1/nameLabel").GetComponents<UILabel>()[0].text);
        Assert.Equal("201", Client.Find("RoleSelectionManager/name1/nameSprite").GetComponents<UISprite>()[0].spriteName);
        Assert.Equal("Xiahou Dun", Client.Find("RoleSelectionManager/name0/nameLabel").GetComponents<UILabel>()[0].text);
        Client.Click("RoleSelectionManager/randomNameBtn");
        BinaryReader nick = Client.Request((Opcodes)124);
        Assert.Equal(2, nick.ReadInt32());
        Client.Until(() => role.nameInput.value == "Guanyu", "the recommended name");

        Assert.DoesNotContain((short)125, Client.Sent());
        Client.Click("RoleSelectionManager/createRoleBtn");
        BinaryReader create = Client.Request((Opcodes)125);
        Assert.Equal("player1", Str(create));
        Assert.Equal("Guanyu", Str(create));
        Assert.Equal(201, create.ReadInt32());
        Client.Until(() => LobbyManager.Instance != null, "the Lobby");
        Assert.Equal("Guanyu", Singleton<UserDataManager>.Instance.mUserAttr.tNickName);
    }

    /// <summary>Log out: the settings panel's login button goes back to the login screen, which logs the remembered account in again.</summary>
    [Fact]
    public void LogOutToLoginScreen()
    {
        Client.EnterLobby();
        Client.Click("LobbyManager/menuScrollView/SetupPanelBtn");
        Client.Until(() => GameObject.Find("UIRoot/SetupPanel") != null, "the settings panel");
        Engine.Frame();
        Forget();
        Client.Click("UIRoot/SetupPanel/gameLoginBta");

        Client.Until(() => LoginManager.Instance != null && LoginManager.Instance.gameObject.activeInHierarchy, "the login screen");
        Assert.Null(GameObject.Find("LobbyManager"));
        BinaryReader req = Client.Request(Opcodes.LOGIN);
        Assert.Equal("player1", Str(req));
        Client.Until(() => LoginManager.Instance.accountLabel.text == "player1", "the LOGIN reply");
    }
}
