using System.IO;
using UnityEngine;
using Xunit;

/// <summary>G. Arena, PvP and rankings.</summary>
public class ArenaTests
{
    // ARENA_ENTER 700: count, then per player: user id, in ranking list (0/1), nickname, role hero,
    // level, score, battle effect, banneret, ranking, reward silver, prestige, exploit, reward cd,
    // hero count, then per hero: seat, hero, level, star.
    const string ArenaEnter = "on 700\n700 0 i:2"
        + " i:10001 i:0 s:Liubei i:201 i:10 i:100 i:1500 i:1 i:20 i:500 i:30 i:0 i:1765003600 i:0"
        + " i:20002 i:0 s:Caocao i:101 i:12 i:200 i:2000 i:1 i:19 i:400 i:20 i:0 i:0 i:1 i:1 i:101 i:12 i:3\n";

    static PacketManager Packets { get { return Singleton<PacketManager>.Instance; } }

    /// <summary>Opens the arena screen as its lobby button does and names its buttons as the prefab does.</summary>
    static void OpenArenaIn()
    {
        PopViewManager.CreatePopPanel("Lobby/ArenaInPanel");
        Engine.Frame();
        Client.Find("UIRoot/ArenaInPanel/arenaBtn").name = "ChallengeBtn";
    }

    /// <summary>G1 Arena challenge: the rank list, a challenge, the battle confirm and the battle entry.</summary>
    [Fact]
    public void ChallengesAPlayerInTheArena()
    {
        Client.EnterLobby(ArenaEnter + "on 701\n104 0 i:1 i:32 i:4\n701 0\n");
        OpenArenaIn();
        Client.Click("UIRoot/ArenaInPanel/ChallengeBtn");
        Client.Until(() => GameObject.Find("UIRoot/ArenaInPanel/ArenaPop/grid/001") != null, "the arena rows");

        Assert.Equal("Caocao", Client.Find("UIRoot/ArenaInPanel/ArenaPop/grid/000/playerNameLabel").GetComponent<UILabel>().text);
        Assert.Equal("20", Client.Find("UIRoot/ArenaInPanel/ArenaPop/currentRanklistLabel").GetComponent<UILabel>().text);
        Assert.Equal(20, Singleton<UserDataManager>.Instance.mArenaDataManager.mSelfArenaRankId);

        Client.Click("UIRoot/ArenaInPanel/ArenaPop/grid/000/fightingBtn");
        BinaryReader start = Client.Request(Opcodes.ARENA_START_BATTLE);
        Assert.Equal(20, start.ReadInt32());
        Assert.Equal(20002, start.ReadInt32());
        Assert.Equal(19, start.ReadInt32());
        Client.Until(() => GameObject.Find("UIRoot/EnsureFightingPop") != null, "the battle confirm");

        Client.Click("UIRoot/EnsureFightingPop/ensureFightingBtn");
        BinaryReader enter = Client.Request(Opcodes.ARENA_ENTER_BATTLE);
        Assert.Equal(20, enter.ReadInt32());
        Assert.Equal(20002, enter.ReadInt32());
        Client.Until(() => FightingManager.Instance != null, "the battle");
        Assert.Equal(FightingWith.Arena, GlobalModule.Instance.playerFightingWith);
    }
}
