using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Client;

/// <summary>G. Arena, PvP and rankings: arena, daily rank reward, lineups, plunder, shard robbing, leaderboards, fair arena.</summary>
public class ArenaTests
{
    // Init packets: ILLUSTRACTIONS_INIT 3700: the hero names the player has (Zhao Yun); USER_ATTR_CHANGE
    // 104: 5 arena, plunder and shard-plunder attempts.
    const string Init = "3700 0 i:1 i:201\n104 0 i:3 i:32 i:5 i:34 i:5 i:37 i:5";

    // ARENA_ENTER 700: count, then per player: user id, in ranking list (0/1), nickname, role hero,
    // level, score, battle effect, banneret, ranking, reward silver, prestige, exploit, reward cd,
    // hero count, then per hero: seat, hero, level, star. The player (rank 20) and Caocao (rank 19).
    static string ArenaEnter(int selfRewardCd)
    {
        return "on 700\n700 0 i:2"
            + " i:10001 i:0 s:Liubei i:201 i:10 i:100 i:1500 i:1 i:20 i:500 i:30 i:0 i:" + selfRewardCd + " i:0"
            + " i:20002 i:0 s:Caocao i:101 i:12 i:200 i:2000 i:1 i:19 i:400 i:20 i:0 i:0 i:1 i:1 i:101 i:12 i:3\n";
    }

    static UserDataManager Data { get { return Singleton<UserDataManager>.Instance; } }

    /// <summary>
    /// The Lobby, with the init packets above (and init) and the extra reply-script entries (the
    /// example's answers an arena attempt recovery with nothing, as the attempts are full).
    /// </summary>
    static void EnterLobby(string extra, string init = "")
    {
        Client.EnterLobby(extra, Init + "\n" + init);
    }

    /// <summary>Waits until the object is in the scene and has had its Start.</summary>
    static void Shown(string path)
    {
        Client.Until(() => GameObject.Find(path) != null, path);
        Engine.Frame();
    }

    static string Text(string path)
    {
        return Client.Find(path).GetComponent<UILabel>().text;
    }

    /// <summary>Shown as the Player's dump lists it: active, not scaled to nothing, not in a panel faded out.</summary>
    static bool Shows(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
            if (!t.gameObject.activeSelf || t.localScale == Vector3.zero || t.gameObject.GetComponents<UIPanel>().Any(p => p.alpha == 0)) return false;
        return true;
    }

    /// <summary>The arena screen through the Lobby menu's arena door.</summary>
    static ArenaInManager OpenArenaIn()
    {
        Client.Click("LobbyManager/menuScrollView/ArenaInPanelBtn");
        Shown("UIRoot/ArenaInPanel");
        return ArenaInManager.Instance;
    }

    /// <summary>The arena screen's challenge list.</summary>
    static void OpenArena()
    {
        OpenArenaIn();
        Client.Click("UIRoot/ArenaInPanel/centerPanel/ChallengeBtn");
        Client.Until(() => GameObject.Find("UIRoot/ArenaInPanel/ArenaPop/grid/001") != null, "the arena rows");
        Engine.Frame();
    }

    /// <summary>Arena challenge: the rank list, a challenge, the battle confirm, the battle and its result (ARENA_BATTLE_OVER).</summary>
    [Fact]
    public void ChallengesAPlayerInTheArena()
    {
        EnterLobby(ArenaEnter(1765003600) + "on 701\n104 0 i:1 i:32 i:4\n701 0\n");
        OpenArena();

        Assert.Equal("Caocao", Text("UIRoot/ArenaInPanel/ArenaPop/grid/000/playerNameLabel"));
        Assert.Equal("Xiahou Dun", Text("UIRoot/ArenaInPanel/ArenaPop/grid/000/heroList_0/nameLabel"));
        Assert.Single(Client.Find("UIRoot/ArenaInPanel/ArenaPop/grid/000").GetComponentsInChildren<HeroBase>());
        Assert.Equal("Liubei", Text("UIRoot/ArenaInPanel/ArenaPop/grid/001/playerNameLabel"));
        Assert.Equal("20", Text("UIRoot/ArenaInPanel/ArenaPop/currentRanklistLabel"));
        Assert.EndsWith("5/5", Text("UIRoot/ArenaInPanel/ArenaPop/challengeTimeLabel"));
        Assert.Equal(20, Data.mArenaDataManager.mSelfArenaRankId);
        // full attempts: the screen asks their recovery once; the answer, which recovers nothing, does not make it ask again
        Engine.Run(1);
        Assert.Single(Client.Sent(), o => o == (short)Opcodes.ARENA_ATK_NUM_RECOVER);
        Assert.Equal("Gate", Client.Find("UIRoot/ArenaInPanel/ArenaPop/grid/000").GetComponent<ArenaPlayerItem>().fightingBtn.tag); // the guide's mark on the row's button
        ArenaInManager arena = ArenaInManager.Instance;
        Assert.True(Shows(arena.timeLabel.gameObject) && Shows(arena.buyCountBtn)); // the challenges with their list, not the menu's doors and plunder counts
        Assert.False(Shows(arena.PlunderBtn) || Shows(arena.plunderCountLabel.gameObject));
        Assert.Null(GameObject.Find("UIRoot/ArenaInPanel/ArenaPop/areanTime"));

        Client.Click("UIRoot/ArenaInPanel/ArenaPop/grid/000/FightingBtn");
        BinaryReader start = Client.Request(Opcodes.ARENA_START_BATTLE);
        Assert.Equal(20, start.ReadInt32());
        Assert.Equal(20002, start.ReadInt32());
        Assert.Equal(19, start.ReadInt32());
        Shown("UIRoot/EnsureFightingPop");
        Assert.Equal(4, Data.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM));

        Client.Click("UIRoot/EnsureFightingPop/ensureFightingBtn");
        BinaryReader enter = Client.Request(Opcodes.ARENA_ENTER_BATTLE);
        Assert.Equal(20, enter.ReadInt32());
        Assert.Equal(20002, enter.ReadInt32());
        Assert.Equal(19, enter.ReadInt32());
        Client.SetUpBattle();
        Assert.Equal(FightingWith.Arena, GlobalModule.Instance.playerFightingWith);
        Assert.Equal("Caocao", GlobalModule.Instance.fightingTargetUserNickName);
        Client.BattleResult(Opcodes.ARENA_BATTLE_OVER);
        Shown("UIRoot/WinOfLosePanel");
    }

    /// <summary>
    /// Buying attempts: with none left a challenge offers to buy (10 gold); short of gold the buy
    /// sends nothing and shows the gold tip; with gold it buys and the challenge goes on.
    /// </summary>
    [Fact]
    public void BuysArenaAttemptsWhenNoneAreLeft()
    {
        EnterLobby(ArenaEnter(1765003600) + "on 704\n104 0 i:1 i:32 i:5\n704 0\n", "104 0 i:2 i:32 i:0 i:5 i:5");
        OpenArena();

        Client.Click("UIRoot/ArenaInPanel/ArenaPop/grid/000/FightingBtn");
        Assert.Equal("Spend 10 gold for more challenges?", Text("UIRoot/WindowTips/tipsLabel"));
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Engine.Run(0.5f);
        Assert.DoesNotContain((short)Opcodes.ARENA_BUY_ATK_NUM, Client.Sent());
        Assert.Equal("You need 10 gold but have 5. Recharge now?", Text("UIRoot/WindowTips/tipsLabel"));
        Client.Click("UIRoot/WindowTips/closeBtn");
        Engine.Run(0.5f);

        Client.Push("104 0 i:1 i:5 i:200");
        Client.Click("UIRoot/ArenaInPanel/ArenaPop/grid/000/FightingBtn");
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Client.Request(Opcodes.ARENA_BUY_ATK_NUM);
        BinaryReader start = Client.Request(Opcodes.ARENA_START_BATTLE);
        Assert.Equal(20, start.ReadInt32());
        Assert.Equal(20002, start.ReadInt32());
        Assert.Equal(5, Data.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM));
    }

    /// <summary>Claim the arena daily rank reward: the own row's reward button, the reward shown, the next countdown.</summary>
    [Fact]
    public void ClaimsTheArenaDailyRankReward()
    {
        EnterLobby(ArenaEnter(1764990000) + "on 705\n104 0 i:1 i:7 i:130\n705 0 i:1765086400\n");
        OpenArena();

        Client.Click("UIRoot/ArenaInPanel/ArenaPop/grid/001/GetRewardBtn");
        Client.Request(Opcodes.ARENA_GET_DAILY_REWARD);
        Shown("UIRoot/ArenaInPanel/ArenaPop/arenaGetReward");

        Assert.Equal("500", Text("UIRoot/ArenaInPanel/ArenaPop/arenaGetReward/silverLabel"));
        Assert.Equal("30", Text("UIRoot/ArenaInPanel/ArenaPop/arenaGetReward/prestigeLabel"));
        Assert.Equal("Prestige: 130", Text("UIRoot/ArenaInPanel/ArenaPop/currentPrestigeLabel")); // the text keeps its own space
        Assert.Equal(1765086400, Data.mArenaDataManager.selfArenaShowData.mRewardCd);
        Assert.Null(GameObject.Find("UIRoot/ArenaInPanel/ArenaPop/grid/001/GetRewardBtn"));
    }

    /// <summary>Inspect another player's lineup: a hero of an arena row asks for the player's troop and shows it read-only.</summary>
    [Fact]
    public void ShowsAnArenaPlayersLineup()
    {
        // BATTLE_ENEMY_HERO_LIST 902: count, then heroes (id, pro, lv, skill, ranker, leader, atk, hp,
        // atk sort, 3 skill slots, star, star exp, power, 3 offer heroes, lent to);
        // BATTLE_ENEMY_TROOP_SEAT_LIST 901: count, then (seat, hero, 4 equips, soldiers).
        EnterLobby(ArenaEnter(1765003600) + "on 708\n"
            + "902 0 i:1 i:7 i:101 i:12 i:2001 i:1 i:500 i:1000 i:1000 i:100 i:0 i:0 i:0 i:0 i:0 i:1200 i:0 i:0 i:0 i:0\n"
            + "901 0 i:1 i:1 i:7 i:0 i:0 i:0 i:0 i:100\n708 0\n");
        OpenArena();

        Client.Click("UIRoot/ArenaInPanel/ArenaPop/grid/000/heroList_0");
        Assert.Equal(20002, Client.Request(Opcodes.ARENA_BATTLE_ENEMY).ReadInt32());
        Shown("UIRoot/ArenaInPanel/HeroPop");

        Assert.Equal("Caocao's troop", Text("UIRoot/ArenaInPanel/HeroPop/playerNameLabel"));
        Assert.Equal(7, Data.troopDataManager.mEnemyTroopSeatDataList[1].mHeroData.tHeroId);
        Assert.Equal(12, Data.troopDataManager.mEnemyTroopSeatDataList[1].mHeroData.tLv);
        Assert.False(Client.Find("UIRoot/ArenaInPanel/HeroPop/LevelUpBtn").GetComponent<UIButton>().isEnabled);
    }

    /// <summary>
    /// The arena ranking: its door lists the ranked players (ARENA_ENTER's ranked rows); the back
    /// button fades each door's screen out (ranking, plunder, shard raid) and shows the menu again.
    /// </summary>
    [Fact]
    public void TheArenaDoorsGoBackToTheMenu()
    {
        EnterLobby("on 700\n700 0 i:1 i:30003 i:1 s:Sunquan i:101 i:15 i:900 i:5000 i:2 i:1 i:1000 i:50 i:0 i:0 i:0\n"
            + "on 2300\n2301 0 s:Caocao i:12 i:500 i:2 i:300 i:200 i:40 i:30\n2300 0\n", "4500 0 i:13 i:1 i:0" + string.Concat(Enumerable.Range(2, 12).Select(f => " i:" + f + " i:1"))); // the arena not entered yet: its door's new mark
        ArenaInManager arena = OpenArenaIn();
        Assert.True(Shows(arena.arenaNewSprite));
        Engine.Run(1);
        Assert.Null(GameObject.Find("UIRoot/loading")); // the full attempts' recovery (709) is answered, which closes the loading mark
        foreach (string door in new[] { "RankingBtn ArenaRankingPop", "centerPanel/PlunderBtn PlunderPop", "centerPanel/ChipPlunderBtn RobPanel" })
        {
            Client.Click("UIRoot/ArenaInPanel/" + door.Split(' ')[0]);
            string path = "UIRoot/ArenaInPanel/" + door.Split(' ')[1];
            Client.Until(() => GameObject.Find(path) != null && Shows(GameObject.Find(path)) && !Shows(arena.PlunderBtn), door); // the door's screen in place of the menu
            GameObject screen = GameObject.Find(path);
            Assert.False(Shows(arena.arenaNewSprite), door);
            Client.Click("UIRoot/ArenaInPanel/backBtn");
            Engine.Run(1);
            Assert.False(Shows(screen), door);
            Assert.True(Shows(arena.PlunderBtn), door);
        }
        Assert.Equal("Sunquan", Text("UIRoot/ArenaInPanel/ArenaRankingPop/grid2/000/playerNameLabel"));
        Assert.Null(GameObject.Find("UIRoot/ArenaInPanel/ArenaRankingPop/areanTime"));
    }

    // SORT_INTO 2500: prestige rows (user, nickname, level, score, banneret; unsorted), gate rows (user,
    // nickname, level, gate), power rows (user, nickname, level, power), the VIP levels of the three
    // lists, then hero-score rows (none).
    const string SortInto = "on 2500\n2500 0"
        + " i:2 i:10001 s:Liubei i:10 i:300 i:1 i:20002 s:Caocao i:12 i:500 i:2"
        + " i:1 i:20002 s:Caocao i:12 i:1002"
        + " i:2 i:20002 s:Caocao i:12 i:2000 i:10001 s:Liubei i:10 i:1500"
        + " i:2 i:3 i:1 i:1 i:3 i:2 i:3 i:1 i:0\n";

    static string RowText(Component grid, int row, string label)
    {
        return grid.transform.GetChild(row).Find(label).GetComponent<UILabel>().text;
    }

    /// <summary>View leaderboards: the lobby's rank button, the power list first, the prestige list on its tab.</summary>
    [Fact]
    public void ShowsTheLeaderboards()
    {
        EnterLobby(SortInto);
        Client.Click("LobbyManager/RankBtn");
        Client.Request(Opcodes.SORT_INTO);
        Shown("UIRoot/RankingPanel");
        Engine.Run(0.2f);
        RankManager rank = RankManager.instance;

        Assert.Equal(2, rank.zGrid.transform.childCount);
        Assert.Equal("Caocao", RowText(rank.zGrid, 0, "nameLab"));
        Assert.Equal("2000", RowText(rank.zGrid, 0, "attLab"));
        Assert.Equal("2", RowText(rank.zGrid, 1, "numLab"));
        Assert.Equal("2", rank.nameLab.text);
        Assert.All(new[] { "sObj", "jObj", "zObj" }, t => Assert.Null(GameObject.Find("UIRoot/RankingPanel/" + t))); // no row templates
        Assert.False(rank.TroopScript.gameObject.activeSelf); // no lineup card before a player is clicked
        Assert.All(new[] { "sGrid", "jGrid" }, g => Assert.Null(GameObject.Find("UIRoot/RankingPanel/" + g))); // the power tab's list alone

        Client.Click("UIRoot/RankingPanel/toggle0");
        Engine.Run(0.2f);
        Assert.Equal("Caocao", RowText(rank.sGrid, 0, "nameLab"));
        Assert.Null(GameObject.Find("UIRoot/RankingPanel/zGrid")); // the prestige tab's list in its place
        Assert.Equal("Marquis", RowText(rank.sGrid, 0, "postLab"));
        Assert.Equal("V1", RowText(rank.sGrid, 0, "vipLab")); // the VIP levels follow the rows as sent: Liubei 3, Caocao 1
        Assert.Equal("V3", RowText(rank.sGrid, 1, "vipLab"));
        Assert.Equal("Caocao", Data.mSortDataManager.mSortGateData[0].mNickName);
    }

    /// <summary>Inspect another player's lineup from a leaderboard row: the guild troop request and the troop card.</summary>
    [Fact]
    public void ShowsALeaderboardPlayersLineup()
    {
        // BATTLE_ENEMY_INFO 905: head picture hero; then heroes and seats as above.
        EnterLobby(SortInto + "on 4816\n905 0 i:101\n"
            + "902 0 i:1 i:7 i:101 i:12 i:2001 i:1 i:500 i:1000 i:1000 i:100 i:0 i:0 i:0 i:0 i:0 i:1200 i:0 i:0 i:0 i:0\n"
            + "901 0 i:1 i:1 i:7 i:0 i:0 i:0 i:0 i:100\n4816 0\n");
        Client.Click("LobbyManager/RankBtn");
        Shown("UIRoot/RankingPanel");
        Engine.Run(0.2f);
        RankManager rank = RankManager.instance;

        Click(rank.zGrid.transform.GetChild(0).gameObject);
        Assert.Equal(20002, Client.Request(Opcodes.LEAGUE_USER_TROOP).ReadInt32());
        Client.Until(() => rank.TroopScript.gird.transform.childCount > 0, "the troop card");

        Assert.EndsWith("Caocao", rank.TroopScript.UserName.text);
        Assert.Equal("Power:1220", rank.TroopScript.battleEffect.text); // Xiahou Dun, level 12: hp 610, atk 122, defend 91 and the rates
        Assert.Equal(1, rank.TroopScript.gird.transform.childCount);
        Assert.Null(GameObject.Find("UIRoot/RankingPanel/TroopScript/prefab")); // no head template
    }

    /// <summary>Plunder another player: the match with its loot, the battle, the result with the gains.</summary>
    [Fact]
    public void PlundersAPlayer()
    {
        // PLUNDER_REWARD_INFO 2301: nickname, level, score, banneret, silver to rob, silver reward,
        // exploit to rob, exploit reward. PLUNDER_BATTLE_OVER 2305: win, silver, score, exploit.
        EnterLobby("on 2300\n2301 0 s:Caocao i:12 i:500 i:2 i:300 i:200 i:40 i:30\n2300 0\n"
            + "on 2305\n104 0 i:2 i:3 i:5500 i:34 i:4\n2305 0 i:1 i:500 i:15 i:70\n");
        ArenaInManager arena = OpenArenaIn();
        Assert.Equal("5/5", arena.plunderCountLabel.text);
        Assert.False(Shows(arena.timeLabel.gameObject)); // the arena challenges show with their list only

        Click(arena.PlunderBtn);
        Client.Request(Opcodes.PLUNDER_ENTER);
        Shown("UIRoot/ArenaInPanel/PlunderPop");
        Client.Until(() => Text("UIRoot/ArenaInPanel/PlunderPop/enemyNameLabel") == "Caocao", "the match");
        Assert.Equal("Marquis", Text("UIRoot/ArenaInPanel/PlunderPop/banneretLabel"));
        Assert.Equal("300", Text("UIRoot/ArenaInPanel/PlunderPop/robSliverLabel"));
        Assert.Equal("30", Text("UIRoot/ArenaInPanel/PlunderPop/rewardExploitLabel"));
        Assert.Equal("1000", Text("UIRoot/ArenaInPanel/PlunderPop/refreshCostLabel")); // level times PLUNDER_MATCH_COST_SLIVER, as the refresh charges

        Client.Click("UIRoot/ArenaInPanel/PlunderPop/fightBtn");
        Client.Request(Opcodes.PLUNDER_BATTLE_START);
        Client.SetUpBattle();
        BinaryReader over = Client.BattleResult(Opcodes.PLUNDER_BATTLE_OVER);
        Assert.Equal(1, over.ReadInt32());
        Shown("UIRoot/WinOfLosePanel");
        Engine.Run(3);

        Assert.Equal(": + 500", Text("UIRoot/WinOfLosePanel/plunder/sliverLabel"));
        Assert.Equal(": + 70", Text("UIRoot/WinOfLosePanel/plunder/exploitsLabel"));
        Assert.Null(GameObject.Find("UIRoot/WinOfLosePanel/plunder/forageLabel")); // no forage gain: no label
        Assert.Equal(5500, Data.mUserAttr.GetAttr(AttrType.ATTR_SILVER));
    }

    /// <summary>
    /// Plunder rules: under war protection entering asks first; with no attempts left it offers
    /// to buy them (sends nothing else); buying protection costs gold and restarts its countdown.
    /// </summary>
    [Fact]
    public void PlunderAsksUnderProtectionAndSellsAttemptsAndProtection()
    {
        EnterLobby("on 2307\n104 0 i:1 i:30 i:1765007200\n2307 0\n", "104 0 i:2 i:30 i:1765003600 i:34 i:0");
        ArenaInManager arena = OpenArenaIn();

        Click(arena.PlunderBtn);
        Assert.Equal(LabelDescManager.GetStr("PlunderInManager_ProtectTips"), Text("UIRoot/WindowTips/tipsLabel"));
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Assert.Equal(string.Format(LabelDescManager.GetStr("PlunderDataManager_IsCanRefreshEnemy_buytimes"), 10), Text("UIRoot/WindowTips/tipsLabel"));
        Engine.Run(0.5f);
        Assert.DoesNotContain((short)Opcodes.PLUNDER_ENTER, Client.Sent());
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Client.Request(Opcodes.PLUNDER_BUY_ATK_NUM);

        Click(arena.buyProtectBtn);
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Client.Request(Opcodes.PLUNDER_BUY_WAR_CD);
        Client.Until(() => arena.plunderProtectTimeLabel.text.EndsWith(TimeManager.GetTimeString(TimeManager.GetFitureSyn(1765007200), "HH:mm:ss")), "the new protection time");
    }

    /// <summary>Rob hero shards: a hero of the player's book, the players who hold its shards, the battle confirm, the battle and its result.</summary>
    [Fact]
    public void RobsHeroShardsFromAPlayer()
    {
        // CHIP_PLUNDER_GET_LIST 7100: count, then per player: user, nickname, level, power, role hero,
        // chance (2 medium), reward item, reward silver, 3 unused, hero count, then (seat, hero, level,
        // star, 2 unused).
        EnterLobby("on 7100\n7100 0 i:1 i:20002 s:Caocao i:12 i:2000 i:101 i:2 i:2201 i:100 i:0 i:0 i:0 i:1 i:1 i:101 i:12 i:3 i:0 i:0\n"
            + "on 708\n708 0\non 7101\n7101 0\n");
        ArenaInManager arena = OpenArenaIn();
        Client.Click("UIRoot/ArenaInPanel/centerPanel/ChipPlunderBtn");
        Shown("UIRoot/ArenaInPanel/RobPanel");
        Assert.Equal("Attempts: 5/5", Text("UIRoot/ArenaInPanel/RobPanel/chipPlunderInfo/countLabel"));
        Assert.Equal("Protected: 00:00:00", Text("UIRoot/ArenaInPanel/RobPanel/chipProtectInfo/timeLabel"));

        RobManager rob = Client.Find("UIRoot/ArenaInPanel/RobPanel").GetComponent<RobManager>();
        RobHeroScript zhaoYun = rob.GetComponentsInChildren<RobHeroScript>().Single(h => h.mRobManager == rob && h.name.text == "Zhao Yun");
        Assert.Null(GameObject.Find("UIRoot/ArenaInPanel/RobPanel/prefab")); // the heroes, no hero template
        Click(zhaoYun.gameObject);
        Assert.Equal(201, Client.Request(Opcodes.CHIP_PLUNDER_GET_LIST).ReadInt32());
        Shown("UIRoot/ArenaInPanel/RobingPanel(Clone)");
        RobPlayerItem row = Client.Find("UIRoot/ArenaInPanel/RobingPanel(Clone)").GetComponentInChildren<RobPlayerItem>();
        Assert.Equal("Caocao", row.playerNameLabel.text);
        Assert.Single(row.GetComponentsInChildren<HeroBase>());
        Assert.Equal(LabelDescManager.GetStr("RobPlayerItem_Init_ChipPlunserRateEnumMedium_robChanceLabel"), row.robChanceLabel.text);

        Rob(row, Opcodes.CHIP_PLUNDER_START_BATTLE, FightingWith.ChipPlunder, Opcodes.CHIP_PLUNDER_BATTLE_OVER);
    }

    /// <summary>
    /// Fair arena: its screens are not in the client (no screen starts its battle); what runs is
    /// the server's state packets (open and view status, the day's data, the matched enemy) and the
    /// battle troop built on "ready".
    /// </summary>
    [Fact]
    public void KeepsTheFairArenaState()
    {
        // NEW_FAIR_ARENA_PRE_INIT 8200: open status, view status (5 fight); FAIR_ARENA_USER_DATA_INIT
        // 8101: trusteed, lives, lives bought, rank reward taken; NEW_FAIR_ARENA_USER_DATA_INIT 8205:
        // enemy user, nickname.
        EnterLobby("");
        Client.Push("8200 0 i:3 i:5");
        Client.Push("8101 0 i:0 i:3 i:0 i:0");
        Client.Push("8205 0 i:20002 s:Caocao");
        Client.Push("8207 0");
        FairArenaDataManager fair = Data.mFairArenaDataManager;
        Assert.Equal(FairArenaViewStatusEnum.FairArenaViewStatusEnumFight, fair.mFairArenaViewStatusEnum);
        Assert.Equal(3, fair.tLife);
        Assert.Equal("Caocao", fair.tEnemyNIckName);
    }

    /// <summary>
    /// Buying shard-plunder attempts: with none left, a hero of the book and a row's rob button
    /// both offer to buy (10 gold) and send nothing else; the row's buy goes on to the fight. The
    /// screen's protection is bought too (an hour: CHIP_PLUNDER_BUY_CD, attribute 38).
    /// </summary>
    [Fact]
    public void BuysShardPlunderAttemptsWhenNoneAreLeft()
    {
        EnterLobby("on 7100\n7100 0 i:1 i:20002 s:Caocao i:12 i:2000 i:101 i:2 i:2201 i:100 i:0 i:0 i:0 i:0\n"
            + "on 7103\n104 0 i:1 i:37 i:5\n7103 0\non 708\non 7104\n104 0 i:1 i:38 i:1765003600\n7104 0\n", "104 0 i:1 i:37 i:0");
        ArenaInManager arena = OpenArenaIn();
        Client.Click("UIRoot/ArenaInPanel/centerPanel/ChipPlunderBtn");
        Shown("UIRoot/ArenaInPanel/RobPanel");
        RobManager rob = Client.Find("UIRoot/ArenaInPanel/RobPanel").GetComponent<RobManager>();
        RobHeroScript zhaoYun = rob.GetComponentsInChildren<RobHeroScript>().Single(h => h.mRobManager == rob && h.name.text == "Zhao Yun");

        Click(zhaoYun.gameObject);
        Assert.Equal(string.Format(LabelDescManager.GetStr("RobManager_BuyPlunderCountEnsure"), 10), Text("UIRoot/WindowTips/tipsLabel"));
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Client.Request(Opcodes.CHIP_PLUNDER_BUY_ATK_NUM);
        Client.Until(() => Text("UIRoot/ArenaInPanel/RobPanel/chipPlunderInfo/countLabel") == "Attempts: 5/5", "the attempts");
        Assert.DoesNotContain((short)Opcodes.CHIP_PLUNDER_GET_LIST, Client.Sent());

        Click(zhaoYun.gameObject);
        Shown("UIRoot/ArenaInPanel/RobingPanel(Clone)");
        Client.Push("104 0 i:1 i:37 i:0");
        RobPlayerItem row = Client.Find("UIRoot/ArenaInPanel/RobingPanel(Clone)").GetComponentInChildren<RobPlayerItem>();
        Click(row.robBtn);
        Assert.DoesNotContain((short)Opcodes.ARENA_BATTLE_ENEMY, Client.Sent());
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Assert.Equal(20002, Client.Request(Opcodes.ARENA_BATTLE_ENEMY).ReadInt32());
        Assert.Equal(2, Client.Sent().Count(o => o == (short)Opcodes.CHIP_PLUNDER_BUY_ATK_NUM));

        Client.Click("UIRoot/ArenaInPanel/RobPanel/chipProtectInfo/addCountBtn");
        Assert.Equal("Spend 10 gold for shard protection?", Text("UIRoot/WindowTips/tipsLabel"));
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Client.Request((Opcodes)7104); // CHIP_PLUNDER_BUY_CD (no Opcodes member)
        Client.Until(() => Text("UIRoot/ArenaInPanel/RobPanel/chipProtectInfo/timeLabel") == "Protected: " + TimeManager.GetTimeString(TimeManager.GetFitureSyn(1765003600), "HH:mm:ss"), "the protection time");
    }

    /// <summary>
    /// The medal screen, through its Lobby door (a PopJumpControl of Lobby_MagicPanel).
    /// </summary>
    static MagicManager OpenMedals()
    {
        Client.Click("LobbyManager/menuScrollView/MagicPanelBtn");
        Shown("UIRoot/MagicPanel");
        return Client.Find("UIRoot/MagicPanel").GetComponent<MagicManager>();
    }

    /// <summary>
    /// Rob medal fragments: a fragment of the medal screen asks for the players who hold it
    /// (KIT_BAG_MAGIC_CHIP_PLUNDER_LIST) and lists them; robbing one asks for the player's troop,
    /// then the battle confirm (KIT_BAG_MAGIC_CHIP_PLUNDER_START_BATTLE), the battle and its result.
    /// </summary>
    [Fact]
    public void RobsAMedalFragmentFromAPlayer()
    {
        // KIT_BAG_MAGIC_CHIP_PLUNDER_LIST 821: count, then per player: user, nickname, level, power,
        // role hero, chance, fragment, reward, full, repeated hero, hero count, then (seat, hero,
        // level, star, dead, hp change).
        EnterLobby("on 821\n821 0 i:1 i:20002 s:Caocao i:12 i:2000 i:101 i:3 i:501 i:0 i:0 i:0 i:1 i:1 i:101 i:12 i:3 i:0 i:0\n"
            + "on 708\n708 0\non 827\n827 0\non 829\n104 0 i:1 i:40 i:1765003600\n829 0\n", "104 0 i:1 i:39 i:3");
        MagicManager medals = OpenMedals();
        Assert.Equal("Tiger Medal", medals.curNameLabel.text);
        // the fragments' protection: none, then an hour bought (KIT_BAG_MAGIC_CHIP_PLUNDER_BUG_CD, attribute 40)
        Assert.Equal("00:00:00", Text("UIRoot/MagicPanel/magicChipProtectInfo/timeLabel"));
        Client.Click("UIRoot/MagicPanel/magicChipProtectInfo/addCountBtn");
        Assert.Equal("Spend 10 gold for protection?", Text("UIRoot/WindowTips/tipsLabel"));
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Client.Request(Opcodes.KIT_BAG_MAGIC_CHIP_PLUNDER_BUG_CD);
        Client.Until(() => Text("UIRoot/MagicPanel/magicChipProtectInfo/timeLabel") == TimeManager.GetTimeString(TimeManager.GetFitureSyn(1765003600), "HH:mm:ss"), "the protection time");

        // robbing while protected asks first
        Click(medals.chipItems[0].gameObject);
        Assert.Equal(LabelDescManager.GetStr("PlunderInManager_ProtectTips"), Text("UIRoot/WindowTips/tipsLabel"));
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        BinaryReader list = Client.Request(Opcodes.KIT_BAG_MAGIC_CHIP_PLUNDER_LIST);
        Assert.Equal(601, list.ReadInt32());
        Assert.Equal(501, list.ReadInt32());
        Client.Until(() => medals.robingScript.gameObject.activeSelf, "the players");
        Engine.Frame();
        RobPlayerItem row = medals.robingScript.grid.GetComponentInChildren<RobPlayerItem>();
        Assert.Equal("Caocao", row.playerNameLabel.text);
        Assert.Single(row.GetComponentsInChildren<HeroBase>());
        Assert.Equal(LabelDescManager.GetStr("RobPlayerItem_Init_ChipPlunserRateEnumHigh_robChanceLabel"), row.robChanceLabel.text);

        Rob(row, Opcodes.KIT_BAG_MAGIC_CHIP_PLUNDER_START_BATTLE, FightingWith.MagicChipPlunder, Opcodes.KIT_BAG_MAGIC_CHIP_PLUNDER_BATTLE_OVER);
    }

    /// <summary>Robs the row's player: the player's troop (ARENA_BATTLE_ENEMY), the battle confirm, the battle (its start and result requests) and the result screen.</summary>
    static void Rob(RobPlayerItem row, Opcodes start, FightingWith with, Opcodes over)
    {
        Click(row.robBtn);
        Assert.Equal(20002, Client.Request(Opcodes.ARENA_BATTLE_ENEMY).ReadInt32());
        Shown("UIRoot/EnsureFightingPop");
        Client.Click("UIRoot/EnsureFightingPop/ensureFightingBtn");
        Assert.Equal(20002, Client.Request(start).ReadInt32());
        Client.SetUpBattle();
        Assert.Equal(with, GlobalModule.Instance.playerFightingWith);
        Client.BattleResult(over);
        Shown("UIRoot/WinOfLosePanel");
    }
}
