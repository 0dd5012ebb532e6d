using System.IO;
using UnityEngine;
using Xunit;

/// <summary>E. Campaign and battle.</summary>
public class CampaignTests
{
    [Fact]
    public void Explore()
    {
        Client.EnterLobby();
        Client.Push("4500 0 i:4 i:6 i:1 i:7 i:1 i:8 i:1 i:9 i:1");
        Client.Push("400 0 i:2 i:1001 i:1 i:1 i:3 i:1002 i:0 i:0 i:0");
        Client.Click("LobbyManager/gateSelectBtn");
        Engine.Run(1);
        string gateIn = "UIRoot/SelectLevelPop/GateInPanel/";
        Client.Find(gateIn + "mainLineBtn").name = "MainLineBtn";
        Client.Click(gateIn + "MainLineBtn");
        Engine.Run(1);
        System.Console.WriteLine(Dump(GameObject.Find("UIRoot").transform, ""));
        Client.Click(gateIn + "GatePanel/chapterListManger/grid/5001");
        Engine.Run(1);
        System.Console.WriteLine(Dump(GameObject.Find("UIRoot").transform, ""));
        Client.Click(gateIn + "GatePanel/levelListManager/grid/001");
        Engine.Run(1);
        System.Console.WriteLine(Dump(GameObject.Find("UIRoot").transform, ""));
        Client.Click("UIRoot/EnsureFightingPop/ensureFightingBtn");
        Engine.Run(5);
        System.Console.WriteLine(string.Join(",", Client.Sent()));
        System.Console.WriteLine(GlobalModule.Instance.currentScene);
    }

    static string Dump(Transform t, string ind)
    {
        string s = ind + t.name + (t.gameObject.activeSelf ? "" : " (off)") + "\n";
        if (ind.Length > 14) return s;
        foreach (Transform c in t) s += Dump(c, ind + "  ");
        return s;
    }
}
