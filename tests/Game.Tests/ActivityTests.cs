using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>F. Activities.</summary>
public class ActivityTests
{
    const string LobbyInit = "on 123\n2 0 i:1765000000\n102 0 i:8 i:1 i:10 i:3 i:5000 i:4 i:3000 i:5 i:200 i:6 i:800 i:11 i:60 i:23 i:101 i:25 i:1\n"
        + "105 0 s:Liubei i:10001 i:0 s:\"\" i:1 i:0 i:0 i:1 i:3 i:0 i:0 i:0\n107 0 i:1 i:0\n3500 0 i:0 i:1\n";

    static void EnterLobby(string init = "", string extra = "")
    {
        Client.EnterLobby(LobbyInit + init + "\n101 0\n" + extra);
    }

    [Fact]
    public void ExploreF1()
    {
        EnterLobby("4500 0 i:1 i:3 i:0\n4400 0 i:1 i:1\n2700 0 i:1 i:1 i:1 i:1");
        Client.Click("LobbyManager/PlotBtn");
        Engine.Run(1);
        PlotBtnScript advance = Client.Find("UIRoot/PlotPanel").GetComponentsInChildren<PlotBtnScript>().First(b => b.mActivityShowData.mActivityPro.tId == 1);
        Click(advance.enterBtn);
        Engine.Run(1);
        System.Console.WriteLine(Dump(GameObject.Find("UIRoot/PlotPanel/AdvancePanel").transform, ""));
        PlotBtn2Script stage = Client.Find("UIRoot/PlotPanel/AdvancePanel").GetComponentsInChildren<PlotBtn2Script>().First();
        System.Console.WriteLine("STAGE " + stage.nameLab.text + " | " + stage.timeLab.text);
        Click(stage.enterBtn);
        Engine.Run(1);
        System.Console.WriteLine(Dump(GameObject.Find("UIRoot/EnsureFightingPop").transform, ""));
        Client.Click("UIRoot/EnsureFightingPop/ensureFightingBtn");
        Engine.Run(2);
        System.Console.WriteLine(string.Join(",", Client.Sent()) + " " + GlobalModule.Instance.currentScene);
    }

    static void Click(GameObject go)
    {
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Engine.Frame();
    }

    static string Dump(Transform t, string ind)
    {
        string s = ind + t.name + (t.gameObject.activeSelf ? "" : " (off)") + (Engine.IsHolder(t.gameObject) ? " [h]" : "") + "\n";
        if (ind.Length > 16) return s;
        foreach (Transform c in t) s += Dump(c, ind + "  ");
        return s;
    }
}
