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

    static string Tip()
    {
        return Client.Find("UIRoot/WindowTips").GetComponent<TipsManager>().tipsLabel.text;
    }

    /// <summary>A2 Play as guest: the quick-register button sends the device id, the reply logs in as a guest.</summary>
    [Fact]
    public void GuestLogin()
    {
        ToLoginPop("on 19\n" + LoginReply("guest7", 0));
        Client.Click("UIRoot/LoginPop/guestLoginBtn");

        BinaryReader req = Client.Request((Opcodes)19);
        Assert.Equal(UserDeviceInfo.DeviceId, Str(req));
        Assert.Equal("temp", Str(req));
        Client.Until(() => GameObject.Find("UIRoot/LoginPop") == null, "the popup to close");
        Assert.Equal("Guest", LoginManager.Instance.accountLabel.text);
        Assert.Equal("Server 1", LoginManager.Instance.serverNameLabel.text);
        Assert.False(Singleton<UserDataManager>.Instance.mLoginDataManager.tIsBind);
        Assert.Equal("guest7", PlayerPrefs.GetString("AccountAlias"));
    }

    /// <summary>A3 Register a new account: the register popup sends alias, password and mail, the reply logs in.</summary>
    [Fact]
    public void RegisterNewAccount()
    {
        ToLoginPop("on 17\n" + LoginReply("newbie", 1));
        Client.Click("UIRoot/LoginPop/registerAccountBtn");
        WaitFor("UIRoot/RegisterPop");
        Assert.Null(GameObject.Find("UIRoot/LoginPop"));
        Assert.Equal("Register", Client.Find("UIRoot/RegisterPop").GetComponent<RegisterPopManager>().registerBtnLabel.text);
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

    /// <summary>A3 Bind the guest account: once logged in as a guest, the account button opens the bind popup, which sends the old and the new alias.</summary>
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
}
