using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the client as the start (Player/) does — the Ini scene, then frames — against the
/// game-server stand-in in this process, with the shipped tables and the example reply script,
/// and acts for the player: clicks, typing, frames.
/// </summary>
public static class Client
{
    public static readonly string Root = FindRoot();
    static bool serverStarted;

    /// <summary>The checkout this file sits in (tests/Game.Tests/Client.cs).</summary>
    static string FindRoot([CallerFilePath] string file = "")
    {
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", ".."));
    }

    /// <summary>
    /// A fresh client on a fresh device (no saved prefs), answered by the example reply script
    /// with init frames added to its reply to 123 before USER_ENTER_LOBBY (a frame there comes after
    /// the example's: an init frame of the same opcode replaces what the example's set) and the
    /// given script lines added after it (an "on N" entry there replaces the example's), with the
    /// Ini scene loaded.
    /// </summary>
    public static void Boot(string extra = "", string init = "")
    {
        string userData = Path.Combine(Path.GetTempPath(), "game-tests-userdata-" + Environment.ProcessId);
        if (Directory.Exists(userData)) Directory.Delete(userData, true);
        Environment.SetEnvironmentVariable("GAME_USERDATA", userData);
        Environment.SetEnvironmentVariable("GAME_PLATFORM", "Android");
        string scriptFile = Path.Combine(Path.GetTempPath(), "game-tests-script-" + Environment.ProcessId + ".txt");
        if (!serverStarted)
        {
            File.WriteAllText(scriptFile, "");
            GameServer.Start(new[] { scriptFile, "--tables", Path.Combine(Root, "stubs/GameServer/tables"), "--list", Path.Combine(Root, "Resources/Table/tableName.txt") });
            Environment.SetEnvironmentVariable("WWW_REDIRECT", "*=127.0.0.1:" + GameServer.HttpPort);
            Engine.Busy = GameServer.Busy;
            Console.SetError(new FailOnException(Console.Error));
            serverStarted = true;
        }
        string text = File.ReadAllText(Path.Combine(Root, "stubs/GameServer/example.txt"));
        text = text.Insert(text.IndexOf("\n101 0", text.IndexOf("on 123")), "\n" + init) + "\n" + extra;
        File.WriteAllText(scriptFile, text.Replace("18080", GameServer.HttpPort.ToString()).Replace("18081", GameServer.TcpPort.ToString()));
        GameServer.ReadScript(scriptFile);

        if (UnitySocket.clientSocket != null) UnitySocket.clientSocket.Close();
        UnitySocket.clientSocket = null;
        typeof(UnitySocket).GetField("recvBytesLen", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
        foreach (Type type in typeof(UserDataManager).Assembly.GetTypes().Where(t => t.IsClass && !t.IsGenericTypeDefinition && !t.IsAbstract))
        {
            FieldInfo instance = typeof(Singleton<>).MakeGenericType(type).GetField("sInstance", BindingFlags.Static | BindingFlags.NonPublic);
            instance.SetValue(null, null);
        }
        Config.Instance = null;
        Engine.ResourcesPath = Path.Combine(Root, "Resources");
        Engine.Reset();
        lock (GameServer.Requests) GameServer.Requests.Clear();
        Engine.LoadScene("Ini");
    }

    /// <summary>Boots (as Boot), logs in with account and password through the login popup and enters the game.</summary>
    public static void EnterGame(string extra = "", string init = "")
    {
        Boot(extra, init);
        Until(() => GameObject.Find("UIRoot/LoginPop") != null, "the login popup");
        Type("UIRoot/LoginPop/loginAccount", "player1");
        Type("UIRoot/LoginPop/loginpwd", "secret");
        Click("UIRoot/LoginPop/loginBtn");
        Until(() => MyPlayerPrefs.IsStoreAccountAlias(), "the LOGIN reply");
        Click("LoginManager/enterGameBtn");
    }

    /// <summary>EnterGame, then the Lobby.</summary>
    public static void EnterLobby(string extra = "", string init = "")
    {
        EnterGame(extra, init);
        Until(() => LobbyManager.Instance != null, "the Lobby");
        Engine.Run(1);
    }

    public static void Until(Func<bool> done, string what, float seconds = 30)
    {
        Assert.True(Engine.RunUntil(done, seconds), "timed out waiting for " + what);
    }

    public static GameObject Find(string path)
    {
        GameObject go = GameObject.Find(path);
        Assert.True(go != null, "not found: " + path);
        return go;
    }

    /// <summary>The NGUI click on the object, then a frame.</summary>
    public static void Click(string path)
    {
        UICamera.Click(Find(path));
        Engine.Frame();
    }

    public static void Type(string path, string text)
    {
        UIInput input = Find(path).GetComponent<UIInput>();
        input.value = text;
        input.Submit();
        Engine.Frame();
    }

    /// <summary>A frame from the server, written as a reply-script line, handled as the socket hands it over.</summary>
    public static void Push(string line)
    {
        byte[] frame = GameServer.Frame(line.Replace("18080", GameServer.HttpPort.ToString()).Replace("18081", GameServer.TcpPort.ToString()));
        Singleton<PacketManager>.Instance.OnRecive(new BinaryReader(new MemoryStream(frame)));
        Engine.Frame();
    }

    /// <summary>The opcodes of the requests the server has received so far.</summary>
    public static short[] Sent()
    {
        lock (GameServer.Requests) return GameServer.Requests.Select(r => BitConverter.ToInt16(r, 0)).ToArray();
    }

    /// <summary>Waits until the server has received a request with this opcode; returns its fields.</summary>
    public static BinaryReader Request(Opcodes opcode)
    {
        byte[] found = null;
        Until(() =>
        {
            lock (GameServer.Requests) found = GameServer.Requests.LastOrDefault(r => BitConverter.ToInt16(r, 0) == (short)opcode);
            return found != null;
        }, "request " + opcode);
        BinaryReader br = new BinaryReader(new MemoryStream(found));
        br.ReadInt16();
        return br;
    }

    /// <summary>Waits until the battle scene is loaded and its battle started.</summary>
    public static void SetUpBattle()
    {
        Client.Until(() => FightingManager.Instance != null, "the battle");
        Engine.Frame();
    }

    /// <summary>Runs the battle until it sends its result; returns the result's fields.</summary>
    public static BinaryReader BattleResult(Opcodes opcode)
    {
        Client.Until(() => Client.Sent().Contains((short)opcode), "the battle's result", 600);
        return Client.Request(opcode);
    }

    /// <summary>The NGUI click on this object, then a frame.</summary>
    public static void Click(GameObject go)
    {
        UICamera.Click(go);
        Engine.Frame();
    }

    /// <summary>Clicks the city building (floor), then its menu's button of this type (in the menu's slot: tips1 once another building is clicked while it is open).</summary>
    public static void ClickBuilding(int floor, BuildingTipsType type = BuildingTipsType.Enter, int slot = 0)
    {
        Click("GameSceneManager/Building" + floor);
        Click(Find("GameSceneManager/switchMenu/tips" + slot + "/grid").GetComponentsInChildren<BtnTips>().First(b => b.tipsType == type).gameObject);
        Engine.Run(1);
    }

    /// <summary>The bag: its city building (floor 508), then Enter.</summary>
    public static BagManager OpenBag()
    {
        ClickBuilding(508);
        return Find("UIRoot/KitbagPop").GetComponent<BagManager>();
    }

    /// <summary>The rows of a list under this path (active ones).</summary>
    public static T[] Tiles<T>(string path)
    {
        return Client.Find(path).GetComponentsInChildren<T>();
    }

    public static string TextTip()
    {
        return PopViewManager.Instance.textTips.gameObject.activeSelf ? PopViewManager.Instance.textTips.text : null;
    }
}

/// <summary>
/// The console's error writer: an exception that the engine logs (as the Player prints it), or that the
/// game's code catches and logs as an error (a reply that UnitySocket could not handle), fails the running test.
/// </summary>
class FailOnException : StringWriter
{
    readonly TextWriter inner;

    public FailOnException(TextWriter inner) { this.inner = inner; }

    public override void WriteLine(string value)
    {
        inner.WriteLine(value);
        if (value != null && (value.StartsWith("Exception: ") || value.StartsWith("Error: views.txt: ") || Regex.IsMatch(value, @"^Error: [\w.]+Exception\b"))) throw new Xunit.Sdk.XunitException("the engine logged " + value);
    }
}
