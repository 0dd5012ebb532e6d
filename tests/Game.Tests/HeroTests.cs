using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>B. Heroes and formation: roster, formation, level, evolve, star, summon, decompose, skills, troops, handbook, fate, star souls.</summary>
public class HeroTests
{
    // Rankers 1-3; heroes (id, pro, lv, skill, ranker, leader, atk, hp, atk sort, 3 skill slots,
    // star, star exp, power, 3 offer heroes, lent to): 1 Zhao Yun lv 10 seated, 2 Xiahou Dun lv 5,
    // 3 Zhang Liao lv 3; seats (seat, hero, 4 equips, soldiers): 1 holds hero 1, 2 is empty.
    const string Rankers = "1100 0 i:3 i:1 i:1 i:1 i:1 i:2 i:1 i:1 i:1 i:3 i:1 i:1 i:1";
    const string Heroes = "200 0 i:3"
        + " i:1 i:201 i:10 i:2001 i:3 i:500 i:1000 i:1000 i:110 i:0 i:0 i:0 i:1 i:5 i:900 i:0 i:0 i:0 i:0"
        + " i:2 i:101 i:5 i:2001 i:1 i:500 i:1000 i:1000 i:100 i:0 i:0 i:0 i:0 i:0 i:600 i:0 i:0 i:0 i:0"
        + " i:3 i:102 i:3 i:2031 i:3 i:400 i:1000 i:1000 i:100 i:0 i:0 i:0 i:0 i:0 i:300 i:0 i:0 i:0 i:0";
    const string Seats = "300 0 i:2 i:1 i:1 i:0 i:0 i:0 i:0 i:100 i:2 i:0 i:0 i:0 i:0 i:0 i:0";

    /// <summary>The lobby with the heroes above sent among the init packets, plus extra script entries.</summary>
    static void EnterLobby(string init = "", string extra = "")
    {
        string example = File.ReadAllText(Path.Combine(Client.Root, "stubs/GameServer/example.txt"));
        string[] lines = example.Substring(example.IndexOf("on 123")).Split('\n');
        string entry = string.Join("\n", lines.TakeWhile((l, i) => i == 0 || !l.StartsWith("on ")).Where(l => !l.StartsWith("101 ")));
        Client.EnterLobby(entry + "\n" + Rankers + "\n" + Heroes + "\n" + Seats + "\n" + init + "\n101 0\n" + extra);
    }

    static void Click(Component c)
    {
        c.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Engine.Frame();
    }

    static HeroDataManager Heroes_ { get { return Singleton<UserDataManager>.Instance.heroDataManager; } }

    /// <summary>B1 View the hero roster and hero details.</summary>
    [Fact]
    public void B1_RosterAndHeroDetails()
    {
        EnterLobby();
        PopViewManager.CreatePopPanel("Lobby/SelectHeroPop");
        Engine.Run(0.5f);

        SelectHeroManager select = SelectHeroManager.instance;
        Assert.Equal("Heroes: 3/" + Heroes_.GetHeroMaxNum(), select.HeroNumber.text);
        Assert.Equal(new[] { 1 }, select.dianJiangDic.Keys.ToArray());
        Assert.Equal("10", select.dianJiangDic[1].heroLevel.text);
        Assert.EndsWith("Zhao Yun", select.dianJiangDic[1].heroName.text);

        Click(select.dianJiangDic[1]);
        HeroShowManger show = Client.Find("UIRoot/HeroPop").GetComponent<HeroShowManger>();
        Assert.EndsWith("Zhao Yun", show.heroName.text);
        Assert.Equal("LV 10", show.heroLevel.text);
        Assert.Equal("5/" + Heroes_.heroDataList[1].GetUpStartCostExp(), show.chipLaber.text);
    }
}
