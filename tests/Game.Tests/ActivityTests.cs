using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>F. Activities and PvE modes: advance trial, demon boss, treasure hunt, trial tower, team raid lobby and room, team raid board.</summary>
public class ActivityTests
{
    // Init packets: the activity screen (3) and the team raid (11) not entered (FEATURE_ENTER_CHANGE;
    // the example's others are), rankers 1-3 and a full troop of five heroes (HERO_INIT, TROOP_SEAT_INIT layouts).
    const string Features = "4501 0 i:2 i:3 i:0 i:11 i:0";
    static readonly string Troop = "1100 0 i:3 i:1 i:1 i:1 i:1 i:2 i:1 i:1 i:1 i:3 i:1 i:1 i:1\n"
        + "200 0 i:5 " + Hero + Hero.Replace("i:1 i:201", "i:2 i:101") + Hero.Replace("i:1 i:201", "i:3 i:102")
        + Hero.Replace("i:1 i:201", "i:4 i:202") + Hero.Replace("i:1 i:201", "i:5 i:301") + "\n"
        + "300 0 i:5 i:1 i:1 i:0 i:0 i:0 i:0 i:100 i:2 i:2 i:0 i:0 i:0 i:0 i:100 i:3 i:3 i:0 i:0 i:0 i:0 i:100"
        + " i:4 i:4 i:0 i:0 i:0 i:0 i:100 i:5 i:5 i:0 i:0 i:0 i:0 i:100";
    const string Hero = "i:1 i:201 i:8 i:2001 i:3 i:500 i:1000 i:1000 i:110 i:0 i:0 i:0 i:1 i:5 i:900 i:0 i:0 i:0 i:0 ";

    /// <summary>The Lobby with the init packets above and init (frames sent before USER_ENTER_LOBBY), plus extra reply-script entries.</summary>
    static void EnterLobby(string init = "", string extra = "")
    {
        Client.EnterLobby(extra, string.Join("\n", Features, Troop, init));
    }

    static UserDataManager Data { get { return Singleton<UserDataManager>.Instance; } }

    static string Tip { get { return PopViewManager.Instance.textTips.gameObject.activeSelf ? PopViewManager.Instance.textTips.text : null; } }

    static string Label(string path)
    {
        return Client.Find(path).GetComponent<UILabel>().text;
    }

    static void Click(Component c)
    {
        Client.Click(c.gameObject);
    }

    /// <summary>The activity list (the lobby's activity button), then the button of one activity.</summary>
    static void OpenActivity(int activityId)
    {
        Client.Click("LobbyManager/PlotBtn");
        PlotBtnScript button = Client.Find("UIRoot/PlotPanel").GetComponentsInChildren<PlotBtnScript>().First(b => b.mActivityShowData.mActivityPro.tId == activityId);
        Click(button.enterBtn.transform);
    }

    /// <summary>Advance trial: the lobby's activity button, the trial's stages, ADVANCE_START_BATTLE, the battle, ADVACNE_BATTLE_OVER.</summary>
    [Fact]
    public void AdvanceActivity()
    {
        // Activity 1 (advance 1) is open; stage 1 of advance 1 was fought once.
        EnterLobby("4400 0 i:1 i:1\n2700 0 i:1 i:1 i:1 i:1",
            "on 2702\n2702 0\non 2703\n907 0 i:1 i:5 i:3 i:200\n2701 0 i:1 i:1 i:1 i:2\n2703 0 i:1 i:1 i:1");
        Client.Click("LobbyManager/PlotBtn");
        Client.Until(() => GameObject.Find("UIRoot/PlotPanel") != null, "the activity list");
        Engine.Frame();

        PlotBtnScript advance = Client.Find("UIRoot/PlotPanel").GetComponentsInChildren<PlotBtnScript>().First(b => b.mActivityShowData.mActivityPro.tId == 1);
        Assert.Equal("Advance Trial", advance.nameLab.text);
        Assert.Equal("Activities", Label("UIRoot/PlotPanel/titleLabel"));
        Assert.DoesNotContain(Client.Find("UIRoot/PlotPanel").GetComponentsInChildren<Transform>(), t => new[] { "plotBtn", "plotBtn2", "titleLab", "currentObj" }.Contains(t.name)); // the activities' buttons, no template
        Click(advance.enterBtn.transform);
        Engine.Run(1);
        Assert.Equal(-1140, advance.transform.position.x, 0); // the list slides out with its panel (activity)
        PlotBtn2Script stage = Client.Find("UIRoot/PlotPanel/AdvancePanel").GetComponentsInChildren<PlotBtn2Script>().Single();
        Assert.Equal("Advance: Hulao", stage.nameLab.text);
        Assert.EndsWith("2/3", stage.timeLab.text);
        Assert.Null(GameObject.Find("UIRoot/PlotPanel/AdvancePanel/plotBtn2"));
        Assert.Null(GameObject.Find("UIRoot/PlotPanel/AdvancePanel/TitleLab"));

        Click(stage.enterBtn.transform);
        Assert.Equal("Advance Trial", Label("UIRoot/EnsureFightingPop/chapterLabel"));
        Assert.Equal("Advance: Hulao", Label("UIRoot/EnsureFightingPop/gateLabel"));
        Assert.Equal(new[] { "Xiahou Dun Shard", "Zhao Yun Shard" }, Client.Find("UIRoot/EnsureFightingPop/rewardShow").GetComponentsInChildren<RewardItem>().Select(r => r.nameLabel.text)); // the stage's many-to-one rule
        Client.Click("UIRoot/EnsureFightingPop/ensureFightingBtn");
        BinaryReader start = Client.Request(Opcodes.ADVANCE_START_BATTLE);
        Assert.Equal(1, start.ReadInt32());
        Assert.Equal(1, start.ReadInt32());

        Client.SetUpBattle();
        BinaryReader over = Client.BattleResult(Opcodes.ADVACNE_BATTLE_OVER);
        Assert.Equal(1, over.ReadInt32());
        Assert.Equal(1, over.ReadInt32());
        Client.Until(() => GameObject.Find("UIRoot/WinOfLosePanel") != null, "the result screen");
        Assert.Equal(2, Data.mActivityDataManager.mActivityAdvanceDataList.Single().tAtkNum);
    }

    /// <summary>Demon boss: the key pop-up (keys counted), DEVIL_ENTER, the demon screen with its energy (bought: DEVIL_BUY_ENERGY), DEVIL_START_BATTLE (devil, single), the battle, DEVIL_BATTLE_OVER.</summary>
    [Fact]
    public void DemonBoss()
    {
        // Activity 2 (devil 1) is open; two demon keys (item 414) in the bag, 40 energy (13), the next energy in an
        // hour (USER_ENERGY_RECOVER). DEVIL_CHANGE is (devil, level, attack cd, won, nine hero HPs).
        EnterLobby("4400 0 i:1 i:2\n801 0 i:1 i:414 i:2 i:0\n104 0 i:1 i:13 i:40",
            "on 2804\n2801 0 i:1 i:1 i:1 i:1765003600 i:0 i:800 i:500 i:0 i:0 i:0 i:0 i:0 i:0 i:0\n2804 0\non 2802\n2802 0\n"
            + "on 121\n121 0 i:1765003600\non 2805\n104 0 i:2 i:5 i:100 i:13 i:50\n2805 0");
        OpenActivity(2);
        Assert.Equal("Demon keys: 2", Label("UIRoot/EnterDemonPanel/keyCountLabel"));
        Client.Click("UIRoot/EnterDemonPanel/enterFightingBtn");
        Assert.Equal(1, Client.Request(Opcodes.DEVIL_ENTER).ReadInt32());

        Client.Until(() => GameObject.Find("UIRoot/PlotPanel/DemonPanel") != null, "the demon screen");
        Engine.Frame();
        DemonManager demon = Client.Find("UIRoot/PlotPanel/DemonPanel").GetComponent<DemonManager>();
        Assert.EndsWith("1300/1300", demon.HPLab.text);
        Assert.Equal("LV:1", demon.LVLab.text);
        Assert.Null(GameObject.Find("UIRoot/EnterDemonPanel"));
        Assert.Equal("Energy: 40/100", Label("UIRoot/PlotPanel/energyInfo/countLabel"));
        Assert.False(PlotManager.Instance.buyMuscleBtn.gameObject.activeInHierarchy); // hidden with the stamina count
        Client.Click("UIRoot/PlotPanel/energyInfo/addCountBtn");
        Assert.Equal("Spend 100 gold for 10 energy?", Label("UIRoot/WindowTips/tipsLabel"));
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Client.Request(Opcodes.DEVIL_BUY_ENERGY);
        Client.Until(() => Label("UIRoot/PlotPanel/energyInfo/countLabel") == "Energy: 50/100", "the bought energy");
        Click(demon.startGame.transform);
        Client.Click("UIRoot/EnsureFightingPop/ensureFightingBtn");
        BinaryReader start = Client.Request(Opcodes.DEVIL_START_BATTLE);
        Assert.Equal(1, start.ReadInt32());
        Assert.Equal(1, start.ReadInt32());

        Client.SetUpBattle();
        BinaryReader over = Client.BattleResult(Opcodes.DEVIL_BATTLE_OVER);
        Assert.Equal(1, over.ReadInt32());
        Client.Until(() => GameObject.Find("UIRoot/WinOfLosePanel") != null, "the result screen");
    }

    /// <summary>The demon gate needs a key: without one the pop-up says so and sends nothing.</summary>
    [Fact]
    public void DemonGateWithoutAKeyIsRefused()
    {
        EnterLobby("4400 0 i:1 i:2");
        OpenActivity(2);
        Assert.Equal("Demon keys: 0", Label("UIRoot/EnterDemonPanel/keyCountLabel"));
        Client.Click("UIRoot/EnterDemonPanel/enterFightingBtn");
        Engine.Run(0.5f);

        Assert.Equal("You need a demon key.", Tip);
        Assert.DoesNotContain((short)Opcodes.DEVIL_ENTER, Client.Sent());
    }

    // Treasure 1 in TREASURE_INIT/CHANGE (2900/2901): count, treasure, then the state (silver tier,
    // searches, deaths, reward taken, silver, open, event, three event values), two strings.
    // The hunt asks USER_SEARCH_NUM_RECOVER each second while no search is coming back; the reply is the next one's time.
    const string SearchTimer = "on 122\n122 0 i:1765003600";

    static string Treasure(int opcode, string state)
    {
        return opcode + " 0 i:1 i:1 " + state + " s:\"\" s:\"\"";
    }

    /// <summary>The hunt's search / fight / collect button (the label's parent), then its search intro played out.</summary>
    static void Press(DetailTreasure detail)
    {
        Engine.Frame();
        Client.Click(detail.fightingOrSearchLabel.transform.parent.gameObject);
        Client.Until(() => !detail.backGroundTweenS.gameObject.activeSelf, "the search intro");
    }

    /// <summary>Treasure hunt: pick the silver tier (TREASURE_SELECT_SLIVER), search (TREASURE_SEARCH) and meet a monster, fight it (TREASURE_START_BATTLE, the battle, TREASURE_BATTLE_OVER).</summary>
    [Fact]
    public void TreasureHunt()
    {
        // Activity 3 (treasure 1) is open, no tier picked yet, 3 searches (attribute 31). The search
        // meets a monster (event 2) guarding the treasure: elite 3201.
        EnterLobby("4400 0 i:1 i:3\n" + Treasure(2900, "i:0 i:0 i:0 i:0 i:0 i:0 i:0 i:0 i:0 i:0") + "\n104 0 i:1 i:31 i:3",
            "on 2904\n" + Treasure(2901, "i:1 i:0 i:0 i:0 i:0 i:1 i:0 i:0 i:0 i:0") + "\n2904 0\n"
            + "on 2905\n2906 0 i:0\n" + Treasure(2901, "i:1 i:1 i:0 i:0 i:0 i:1 i:2 i:3201 i:0 i:0") + "\n104 0 i:1 i:31 i:2\n2905 0\n"
            + "on 2907\n2907 0\n" + SearchTimer);
        OpenActivity(3);
        TreasureManager treasure = Client.Find("UIRoot/PlotPanel/TreasurePanel").GetComponent<TreasureManager>();
        TreasureElement tier = treasure.treasureGrid.GetComponentInChildren<TreasureElement>();
        Assert.Equal("1000 silver", tier.needMoneyLabel.text);
        Assert.Null(GameObject.Find("UIRoot/PlotPanel/TreasurePanel/treasurePrefab"));
        Click(tier.searchBtn.transform);
        Assert.Equal(1, Client.Request(Opcodes.TREASURE_SELECT_SLIVER).ReadInt32());

        DetailTreasure detail = treasure.detailTreasure;
        Client.Until(() => detail.gameObject.activeInHierarchy && detail.fightingOrSearchLabel.text == "Search", "the hunt");
        Press(detail);
        Assert.Equal(1, Client.Request(Opcodes.TREASURE_SEARCH).ReadInt32());
        Client.Until(() => detail.fightingOrSearchLabel.text == "Fight", "the monster");
        Assert.Equal("A monster blocks the way.", detail.descriptionLabel.text);
        Assert.Equal("2", detail.countLabel.text);

        Press(detail);
        Assert.Equal(1, Client.Request(Opcodes.TREASURE_START_BATTLE).ReadInt32());
        Client.Until(() => GameObject.Find("UIRoot/EnsureFightingPop") != null, "the fight popup");
        Engine.Frame();
        Client.Click("UIRoot/EnsureFightingPop/ensureFightingBtn");

        Client.SetUpBattle();
        Assert.Equal(1, Client.BattleResult(Opcodes.TREASURE_BATTLE_OVER).ReadInt32());
        Client.Until(() => GameObject.Find("UIRoot/WinOfLosePanel") != null, "the result screen");
    }

    /// <summary>
    /// The rest of the hunt: with no searches left a search offers to buy more
    /// (TREASURE_BUY_SEARCH_NUM); a search that finds silver and ends the hunt (ten searches)
    /// turns the button to collect, and the reward is collected (TREASURE_GET_REWARD).
    /// </summary>
    [Fact]
    public void TreasureSearchesAreBoughtAndTheRewardCollected()
    {
        EnterLobby("4400 0 i:1 i:3\n" + Treasure(2900, "i:1 i:9 i:0 i:0 i:250 i:1 i:0 i:0 i:0 i:0") + "\n104 0 i:1 i:31 i:0",
            "on 2910\n104 0 i:2 i:31 i:5 i:5 i:150\n2910 0\n"
            + "on 2905\n2906 0 i:1 i:1 i:150\n" + Treasure(2901, "i:1 i:10 i:0 i:0 i:400 i:1 i:0 i:0 i:0 i:0") + "\n104 0 i:1 i:31 i:4\n2905 0\n"
            + "on 2909\n2909 0\n" + SearchTimer);
        OpenActivity(3);
        DetailTreasure detail = Client.Find("UIRoot/PlotPanel/TreasurePanel").GetComponent<TreasureManager>().detailTreasure;
        Client.Until(() => detail.fightingOrSearchLabel.text == "Search", "the hunt");
        Press(detail);
        Assert.Equal("No searches left. Spend 50 gold for 5 more?", Label("UIRoot/WindowTips/tipsLabel"));
        Assert.DoesNotContain((short)Opcodes.TREASURE_SEARCH, Client.Sent());
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Client.Request((Opcodes)2910);
        Client.Until(() => Data.mUserAttr.GetAttr(AttrType.ATTR_SEARCH_NUM) == 5, "the searches bought");

        Press(detail);
        Client.Request(Opcodes.TREASURE_SEARCH);
        Client.Until(() => detail.fightingOrSearchLabel.text == "Collect", "the end of the hunt");
        Assert.Equal("Silver+150", detail.boxShow.transform.parent.GetComponentsInChildren<UILabel>().Last().text);
        Press(detail);
        Assert.Equal("400", detail.getReward.moneyLabel.text);
        // the hunt's reward, found silver and collect popup show no item or label template, nor a list of the popup's own
        Assert.DoesNotContain(detail.GetComponentsInChildren<Transform>(), t => new[] { "rewardPrefab", "getMoneyLabel", "prefab", "gblist_0" }.Contains(t.name));
        Engine.Frame();
        Click(detail.getReward.confirmBtn.transform);
        Assert.Equal(1, Client.Request(Opcodes.TREASURE_GET_REWARD).ReadInt32());
        Assert.False(detail.getReward.gameObject.activeSelf); // the claim closes the popup, so it cannot be confirmed twice
    }

    /// <summary>
    /// Trial tower: first entry (PRACTICE_TOWER_ENTER, then the tower opens for the full troop),
    /// the floors, a floor's difficulty, PRACTICE_TOWER_START_BATTLE, the battle, PRACTICE_TOWER_BATTLE_OVER.
    /// </summary>
    [Fact]
    public void TrialTower()
    {
        // PRACTICE_TOWER_USER_INFO: best stars, free resets, stars now, layer, gate, status
        // (5 not entered, 1 climbing), layer reward, resets bought. The win brings floor 1's record
        // (PRACTICE_TOWER_TODAY_CHANGE: count, then (PracticeTowerPro 2: floor 1, 2 stars; 3 unused)) and floor 2.
        // The history (PRACTICE_TOWER_HISTORY_INIT) holds floors 1 and 2 cleared at three stars (PracticeTowerPro 3 and 6).
        EnterLobby("7604 0 i:0 i:1 i:0 i:1 i:1 i:5 i:0 i:0\n7600 0 i:2 i:3 i:0 i:0 i:0 i:6 i:0 i:0 i:0",
            "on 7607\n7604 0 i:0 i:1 i:0 i:1 i:1 i:1 i:0 i:0\n7607 0\non 7606\n7606 0\non 7608\n907 0 i:1 i:5 i:14 i:30\n7603 0 i:1 i:2 i:0 i:0 i:0\n7604 0 i:2 i:1 i:2 i:1 i:2 i:1 i:0 i:0\n7608 0");

        OpenActivity(4);
        Client.Request(Opcodes.PRACTICE_TOWER_ENTER);
        Client.Until(() => GameObject.Find("UIRoot/PlotPanel/PracticeTowerPanel") != null, "the tower");
        Engine.Frame();
        PracticeTowerManager tower = Client.Find("UIRoot/PlotPanel/PracticeTowerPanel").GetComponent<PracticeTowerManager>();
        Assert.Equal("Defeat all enemies.", tower.conditionsLabel.text);
        Assert.Equal("Floor 2", tower.practiceGateInfoList[1].gateLabel.text);
        Assert.True(tower.practiceGateInfoList[0].currentTips.activeSelf);
        Assert.All(tower.practiceGateInfoList, g => Assert.DoesNotContain(g.stars, s => s.activeInHierarchy)); // no floor's record yet: no stars
        Assert.Equal("Sweep", tower.resetOrSweepLabel.text); // on floor 1, the climb may sweep past the floors of the history
        Click(tower.reSetOrSweepBtn.transform);
        Assert.Equal("Sweep to floor 2", Label("UIRoot/PlotPanel/PracticeTowerPanel/PracticeSweepPanel/infoLabel"));
        Client.Click("UIRoot/PlotPanel/PracticeTowerPanel/PracticeSweepPanel/returnBtn");

        Click(tower.practiceGateInfoList[0]);
        Assert.Equal("Floor 1", Label("UIRoot/SelectPracticeLevelPanel/levelShowLabel"));
        PracticeGateSelect hard = Client.Find("UIRoot/SelectPracticeLevelPanel").GetComponent<PracticeTowerGateSeletInit>().practiceGateInfoList[2];
        Assert.Equal("Hard", hard.modelLabel.text);
        Click(hard);
        Assert.Equal("Tower Guard", GlobalModule.Instance.fightingTargetUserNickName);
        Engine.Frame();
        Assert.Equal("Hard", Label("UIRoot/EnsureFightingPop/gateLabel"));
        Client.Click("UIRoot/EnsureFightingPop/ensureFightingBtn");
        Assert.Equal(3, Client.Request(Opcodes.PRACTICE_TOWER_START_BATTLE).ReadInt32());

        Client.SetUpBattle();
        Assert.Equal(1, Client.BattleResult(Opcodes.PRACTICE_TOWER_BATTLE_OVER).ReadInt32());
        Client.Until(() => GameObject.Find("UIRoot/WinOfLosePanel") != null, "the result screen");

        // Back in the tower, floor 1's record (2 stars) lights two of its stars; floor 2, now current, has none.
        Engine.Frame();
        Client.Click("UIRoot/WinOfLosePanel/backBtn");
        Client.Until(() => GameObject.Find("UIRoot/PlotPanel") != null, "the activity list");
        Engine.Frame();
        OpenActivity(4);
        Client.Until(() => GameObject.Find("UIRoot/PlotPanel/PracticeTowerPanel") != null, "the tower");
        Engine.Frame();
        tower = Client.Find("UIRoot/PlotPanel/PracticeTowerPanel").GetComponent<PracticeTowerManager>();
        Assert.Equal(new[] { true, true, false }, tower.practiceGateInfoList[0].stars.Select(s => s.activeInHierarchy));
        Assert.DoesNotContain(tower.practiceGateInfoList[1].stars, s => s.activeInHierarchy);
    }

    /// <summary>Reset: after a lost climb the tower shows its end and offers the day's free reset (PRACTICE_TOWER_REFRESH), then climbs again.</summary>
    [Fact]
    public void TrialTowerIsResetAfterALostClimb()
    {
        // Status 2: the climb was lost on floor 2; one free reset left.
        EnterLobby("7604 0 i:0 i:1 i:1 i:1 i:2 i:2 i:0 i:0",
            "on 7609\n7604 0 i:1 i:0 i:0 i:1 i:1 i:1 i:0 i:0\n7609 0");
        OpenActivity(4);
        Engine.Frame();
        PracticeTowerManager tower = Client.Find("UIRoot/PlotPanel/PracticeTowerPanel").GetComponent<PracticeTowerManager>();
        Assert.True(tower.overTips.gameObject.activeSelf);
        Assert.Equal("Reset", tower.resetOrSweepLabel.text);

        Click(tower.reSetOrSweepBtn.transform);
        Assert.Equal("Reset the tower for 0 gold?", Client.Find("UIRoot/WindowTips/tipsLabel").GetComponent<UILabel>().text);
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Client.Request(Opcodes.PRACTICE_TOWER_REFRESH);
        Client.Until(() => !tower.overTips.gameObject.activeSelf, "the tower climbed again");
        Assert.True(tower.practiceGateInfoList[0].currentTips.activeSelf);
        Assert.Equal(0, Data.mPracticeDataManager.tRefreshNum);
    }

    /// <summary>Floor reward: a cleared floor's reward box pops on entering the tower; its back button closes it unclaimed.</summary>
    [Fact]
    public void TrialTowerFloorRewardBoxCloses()
    {
        // Status 3: floor 1's reward (PracticeTowerLayerPro 1) waits to be claimed.
        EnterLobby("7604 0 i:0 i:1 i:3 i:1 i:3 i:3 i:1 i:0");
        OpenActivity(4);
        Engine.Frame();
        string box = "UIRoot/PlotPanel/PracticeTowerPanel/BoxReward/";
        Assert.Equal("Silver", Label(box + "grid/RewardItem(Clone)/nameLabel"));
        Assert.Equal("x1000", Label(box + "grid/RewardItem(Clone)/numLabel"));
        Assert.Null(GameObject.Find(box + "rewardGood"));
        Client.Click(box + "backBtn");
        Assert.Null(GameObject.Find("UIRoot/PlotPanel/PracticeTowerPanel/BoxReward"));
        Assert.DoesNotContain((short)Opcodes.PRACTICE_TOWER_GET_LAYER_REWARD, Client.Sent());
    }

    /// <summary>The trial tower ranking: the tower's rank button (PRACTICE_TOWER_RANK), the rows in rank order and the tip.</summary>
    [Fact]
    public void ShowsTheTowerRanking()
    {
        // PRACTICE_TOWER_RANK 7610: count, then (user, nickname, stars, 3 unused).
        EnterLobby("7604 0 i:0 i:1 i:0 i:1 i:1 i:1 i:0 i:0",
            "on 7610\n7610 0 i:2 i:20002 s:Caocao i:45 i:0 i:0 i:0 i:10001 s:Liubei i:30 i:0 i:0 i:0");
        OpenActivity(4);
        Client.Until(() => GameObject.Find("UIRoot/PlotPanel/PracticeTowerPanel") != null, "the tower");
        Engine.Frame();
        Client.Click("UIRoot/PlotPanel/PracticeTowerPanel/rankBtn");
        Client.Request(Opcodes.PRACTICE_TOWER_RANK);
        Client.Until(() => GameObject.Find("UIRoot/PlotPanel/PracticeTowerPanel/RankOfTower") != null, "the ranking");
        Engine.Frame();

        Assert.Equal("Caocao", Label("UIRoot/PlotPanel/PracticeTowerPanel/RankOfTower/grid/00001/nameLab"));
        Assert.Equal("45", Label("UIRoot/PlotPanel/PracticeTowerPanel/RankOfTower/grid/00001/starLab"));
        Assert.Equal("2", Label("UIRoot/PlotPanel/PracticeTowerPanel/RankOfTower/grid/00002/ListLab"));
        Assert.Contains("50", Label("UIRoot/PlotPanel/PracticeTowerPanel/RankOfTower/tipsLabel"));
        Assert.Null(GameObject.Find("UIRoot/PlotPanel/PracticeTowerPanel/RankOfTower/RankShow"));
    }

    /// <summary>The tower opens only for a full troop (five heroes): with fewer it says so.</summary>
    [Fact]
    public void TrialTowerNeedsAFullTroop()
    {
        EnterLobby("7604 0 i:0 i:1 i:0 i:1 i:1 i:1 i:0 i:0\n300 0 i:4 i:1 i:1 i:0 i:0 i:0 i:0 i:100 i:2 i:2 i:0 i:0 i:0 i:0 i:100"
            + " i:3 i:3 i:0 i:0 i:0 i:0 i:100 i:4 i:4 i:0 i:0 i:0 i:0 i:100");
        OpenActivity(4);
        Engine.Run(0.5f);

        Assert.Equal("Your troop is not full.", Tip);
        Assert.Null(GameObject.Find("UIRoot/PlotPanel/PracticeTowerPanel"));
    }

    // Team raid: TEAM_BATTLE_ENTER_LOBBY / ROOM_LOBBY_CHANGE rooms are (room, players, stage,
    // password needed, leader); ROOM_SEAT_INIT seats are (seat, status 1 empty / 2 not ready /
    // 3 ready, then for a player: user, nickname, power, leader, guild, guild name, level,
    // picture hero, left, map status, life); SELF_ROOM is (room, password).
    const string RaidRooms = "5500 0 i:1 i:3 i:2 i:1 i:0 s:Caocao";
    const string MyRoom = "5501 0 i:1 i:7 i:1 i:1 i:0 s:Liubei\n5508 0 i:7 s:\"\"\n"
        + "5504 0 i:4 i:1 i:2 i:10001 s:Liubei i:900 i:1 i:0 s:\"\" i:10 i:201 i:0 i:0 i:3"
        + " i:2 i:2 i:20002 s:Caocao i:800 i:0 i:0 s:\"\" i:12 i:101 i:0 i:0 i:3 i:3 i:1 i:4 i:1";

    /// <summary>The Lobby menu's team raid door, then the raid entry's button (first entry noted): TEAM_BATTLE_ENTER_LOBBY, the raid lobby.</summary>
    static TeamBattle RaidLobby()
    {
        Client.Click("LobbyManager/menuScrollView/MutiFightingInPanelBtn");
        Client.Until(() => GameObject.Find("UIRoot/MutiFightingInPanel") != null, "the raid entry");
        Engine.Frame();
        Client.Click("UIRoot/MutiFightingInPanel/FragMentsBattleBtn");
        Assert.Equal(LabelDescManager.GetStr("PlunderInManager_NotOpen"), Tip);
        Client.Click("UIRoot/MutiFightingInPanel/MutiEliteBtn");
        Assert.Equal(11, Client.Request((Opcodes)4502).ReadInt32());
        Client.Request(Opcodes.TEAM_BATTLE_ENTER_LOBBY);
        Client.Until(() => GameObject.Find("UIRoot/TeamBattle") != null, "the raid lobby");
        Engine.Frame();
        return Client.Find("UIRoot/TeamBattle").GetComponent<TeamBattle>();
    }

    /// <summary>Creates a room in the raid lobby (TEAM_BATTLE_CREATE_ROOM) and waits for its seats.</summary>
    static MultiPlayerRoom CreateRoom(TeamBattle raid)
    {
        MultiPlayerLobby lobby = raid.multiPlayerLobby;
        Click(lobby.creatRoomBtn.transform);
        Engine.Frame();
        Click(lobby.creatRoomPanel.creatBtn.transform);
        Client.Until(() => !lobby.gameObject.activeInHierarchy, "the room");
        Engine.Frame();
        return raid.multiPlayerRoom;
    }

    /// <summary>
    /// Team raid lobby and room: the raid door, TEAM_BATTLE_ENTER_LOBBY, the rooms and stages,
    /// buy an attempt (TEAM_BATTLE_BUY_ATK_NUM), create a room (TEAM_BATTLE_CREATE_ROOM), its seats;
    /// the leader kicks a member (TEAM_BATTLE_KICK), locks the room only with a typed password
    /// (TEAM_BATTLE_SET_PWD) and starts with fewer than three ready after a
    /// confirm (TEAM_BATTLE_ENTER_BOOS, the board opens).
    /// </summary>
    [Fact]
    public void TeamRaidLobbyAndRoom()
    {
        EnterLobby("", "on 5500\n" + RaidRooms + "\non 5503\n" + MyRoom + "\n5503 0\non 5515\n5515 0 i:1");
        TeamBattle raid = RaidLobby();
        Assert.Null(GameObject.Find("UIRoot/MutiFightingInPanel"));
        MultiPlayerLobby lobby = raid.multiPlayerLobby;
        Assert.True(lobby.gameObject.activeSelf);
        Assert.DoesNotContain(new[] { raid.multiPlayerRoom.gameObject, lobby.creatRoomPanel.gameObject, lobby.enterRoomPassWord.gameObject }, g => g.activeSelf);
        MultiPlayerRoomPlefab room = lobby.roomGrid.GetComponentInChildren<MultiPlayerRoomPlefab>();
        Assert.Equal("Caocao", room.roomNameLabel.text);
        Assert.Equal("Players: 2/3", room.playerNumLabel.text);
        Assert.Equal("Rewards of Bandit Camp", lobby.gateRewardTittle.text);
        Assert.DoesNotContain(lobby.GetComponentsInChildren<Transform>(), t => t.name == "roomPrefab" || t.name == "gatePrefab" || t.name == "rewardPrefab"); // the rows only
        Click(lobby.addChallengeNum.transform);
        Assert.Equal("Spend 10 gold for one more attempt?", Label("UIRoot/WindowTips/tipsLabel"));
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Client.Request(Opcodes.TEAM_BATTLE_BUY_ATK_NUM);

        MultiPlayerRoom myRoom = CreateRoom(raid);
        BinaryReader create = Client.Request(Opcodes.TEAM_BATTLE_CREATE_ROOM);
        Assert.Equal(1, create.ReadInt32());
        Assert.Equal("", Singleton<PacketManager>.Instance.GetString(create));
        Assert.Equal("Bandit Camp(Lv 10)", myRoom.gateNameLabel.text);
        Assert.False(lobby.creatRoomPanel.gameObject.activeInHierarchy);
        Assert.False(myRoom.checkPlayer.gameObject.activeSelf);
        Assert.Equal("Liubei", myRoom.playerPrefabList[0].nickNameLabel.text);
        Assert.Equal("Leader", myRoom.playerPrefabList[0].readyState.text);
        Assert.False(myRoom.playerPrefabList[0].buttonLabel.gameObject.activeInHierarchy);
        Assert.Equal(MultiPlayerRoom.BUTTON_TYPE.KICK, myRoom.playerPrefabList[1].buttonType);
        Assert.Equal("Kick", myRoom.playerPrefabList[1].buttonLabel.text);
        Assert.DoesNotContain(myRoom.GetComponentsInChildren<Transform>(), t => t.name == "tweenScale" || t.name == "countDownTween"); // the button and the countdown pulse, no bare tweens
        Click(myRoom.playerPrefabList[1].button.transform);
        Assert.Equal(2, Client.Request((Opcodes)5507).ReadInt32());
        Click(myRoom.lockToggle.transform);
        Assert.Equal("Please enter a password.", Tip);
        Assert.DoesNotContain((short)Opcodes.TEAM_BATTLE_SET_PWD, Client.Sent());
        Client.Type("UIRoot/TeamBattle/multiPlayerRoom/passWordLabel", "1234");
        Click(myRoom.lockToggle.transform);
        Assert.Equal("1234", Singleton<PacketManager>.Instance.GetString(Client.Request(Opcodes.TEAM_BATTLE_SET_PWD)));

        Click(myRoom.enterGateBtn.transform);
        Assert.Equal("Start the team battle?", Label("UIRoot/WindowTips/tipsLabel"));
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Client.Request(Opcodes.TEAM_BATTLE_ENTER_BOOS);
        Client.Until(() => GameObject.Find("UIRoot/TeamBattleGame") != null, "the raid board");
        Assert.Null(GameObject.Find("UIRoot/TeamBattle"));
    }

    /// <summary>The raid entry: the plunder attempts, bought there (PLUNDER_BUY_ATK_NUM), show the new count.</summary>
    [Fact]
    public void RaidEntryShowsTheBoughtPlunderAttempts()
    {
        EnterLobby("", "on 2302\n104 0 i:1 i:34 i:1\n2302 0");
        Client.Click("LobbyManager/menuScrollView/MutiFightingInPanelBtn");
        Client.Until(() => GameObject.Find("UIRoot/MutiFightingInPanel") != null, "the raid entry");
        Engine.Frame();
        Assert.Equal("0/5", Label("UIRoot/MutiFightingInPanel/countLabel"));
        Client.Click("UIRoot/MutiFightingInPanel/buyCountBtn");
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Client.Request(Opcodes.PLUNDER_BUY_ATK_NUM);
        Client.Until(() => Label("UIRoot/MutiFightingInPanel/countLabel") == "1/5", "the new count");
    }

    /// <summary>
    /// As a member: a locked room asks for its password on joining (TEAM_BATTLE_JOIN with it),
    /// then the member readies (TEAM_BATTLE_CHANGE_READY_STATUS) and leaves (TEAM_BATTLE_EXIT, back
    /// to the lobby).
    /// </summary>
    [Fact]
    public void TeamRaidRoomJoinReadyAndLeave()
    {
        // Room 3 is locked; joining it makes the player the member of seat 2.
        string joined = "5508 0 i:3 s:pw\n5504 0 i:4 i:1 i:2 i:20002 s:Caocao i:900 i:1 i:0 s:\"\" i:12 i:101 i:0 i:0 i:3"
            + " i:2 i:2 i:10001 s:Liubei i:900 i:0 i:0 s:\"\" i:10 i:201 i:0 i:0 i:3 i:3 i:1 i:4 i:1";
        EnterLobby("", "on 5500\n5500 0 i:1 i:3 i:2 i:1 i:1 s:Caocao\non 5506\n" + joined + "\n5506 0\non 5509\n5509 0");
        TeamBattle raid = RaidLobby();
        MultiPlayerRoomPlefab room = raid.multiPlayerLobby.roomGrid.GetComponentInChildren<MultiPlayerRoomPlefab>();
        Assert.True(room.lockSprite.activeSelf);

        Click(room);
        Assert.DoesNotContain((short)Opcodes.TEAM_BATTLE_JOIN, Client.Sent());
        MultiPlayerRoomPassWord password = raid.multiPlayerLobby.enterRoomPassWord;
        Engine.Frame();
        Client.Type("UIRoot/TeamBattle/multiPlayerLobby/enterRoomPassWord/inputPassWord", "pw");
        Click(password.btn.transform);
        BinaryReader join = Client.Request(Opcodes.TEAM_BATTLE_JOIN);
        Assert.Equal(3, join.ReadInt32());
        Assert.Equal("pw", Singleton<PacketManager>.Instance.GetString(join));
        Client.Until(() => !raid.multiPlayerLobby.gameObject.activeInHierarchy, "the room");
        Engine.Frame();
        MultiPlayerRoom myRoom = raid.multiPlayerRoom;
        Assert.False(myRoom.isLeader);
        Assert.Equal("Ready", myRoom.playerPrefabList[1].buttonLabel.text);

        Click(myRoom.playerPrefabList[1].button.transform);
        Client.Request(Opcodes.TEAM_BATTLE_CHANGE_READY_STATUS);
        Click(myRoom.leaveBtn.transform);
        Client.Request(Opcodes.TEAM_BATTLE_EXIT);
        Client.Until(() => raid.multiPlayerLobby.gameObject.activeInHierarchy, "the lobby");
    }

    /// <summary>
    /// Team raid board: entered from a room (TEAM_BATTLE_ENTER_BOOS); the board's events as the
    /// server sends them open their panels: a question (TEAM_BATTLE_ANSWER with the 1-based pick,
    /// then the result tip), a lucky box (TEAM_BATTLE_FINISH_LUCKY_BOX, one pick only, its reward)
    /// and a monster, fought to TEAM_BATTLE_MONSTER_BATTLE_OVER and the result screen; back on the
    /// board, the lost raid's end panel (TEAM_BATTLE_GAME_OVER) with its rewards, then the leave
    /// question's yes (TEAM_BATTLE_EXIT) closes it and the raid's rooms show.
    /// </summary>
    [Fact]
    public void TeamRaidBoardEvents()
    {
        EnterLobby("", "on 5500\n" + RaidRooms + "\non 5503\n" + MyRoom + "\n5503 0\non 5515\n5515 0 i:1\n"
            + "on 5522\n5522 0 i:0 i:2\non 5532\n5532 0");
        MultiPlayerRoom room = CreateRoom(RaidLobby());
        Click(room.enterGateBtn.transform);
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Client.Until(() => TeamBattleGame.instance != null, "the raid board");
        Engine.Frame();
        TeamBattleEvent board = TeamBattleGame.instance.teamBattleEvent;
        Assert.DoesNotContain(new[] { board.wenhaoPart.gameObject, board.datiPart.gameObject, board.boxPart.gameObject,
            board.bossPart.gameObject, board.quitePart, board.leavePart, board.glass }, g => g.activeSelf);
        Assert.Empty(board.GetComponentsInChildren<UILabel>());

        Client.Push("5519 0 s:\"Who rode the Red Hare?\" s:\"Lu Bu\" s:\"Guan Yu\" s:\"Zhang Fei\"");
        TeamBattleAnswer quiz = board.datiPart;
        Assert.True(quiz.gameObject.activeSelf);
        Assert.Equal("Who rode the Red Hare?", quiz.topicLabel.text);
        Assert.Equal("Guan Yu", quiz.answerLabel2.text);
        Assert.DoesNotContain(new[] { quiz.answergou1, quiz.answergou2, quiz.answergou3 }, s => s.gameObject.activeSelf);
        Click(quiz.answer3);
        Assert.True(quiz.answergou3.gameObject.activeSelf);
        Assert.False(quiz.answergou1.gameObject.activeSelf);
        Assert.Equal(3, Client.Request(Opcodes.TEAM_BATTLE_ANSWER).ReadInt32());
        Client.Until(() => Tip == "Wrong answer.", "the answer");

        // TEAM_BATTLE_FRONT_OR_BACK: a ? tile moves the piece two steps on.
        Client.Push("5526 0 i:2");
        Assert.True(board.wenhaoPart.gameObject.activeSelf);
        Assert.Equal("Steps +2", board.wenhaoPart.descLabel.text + " " + board.wenhaoPart.valueLabel.text);

        // TEAM_BATTLE_LUCKY_BOX_REWARD: count, then (table type, id, count): 5 of item 414.
        Client.Push("5528 0 i:1 i:1 i:414 i:5");
        TeamBattleBox chests = board.boxPart;
        Assert.True(chests.gameObject.activeSelf);
        Engine.Frame();
        Assert.Equal(4, chests.boxList.Count);
        Assert.Null(GameObject.Find("UIRoot/TeamBattleGame/teamBattleEvent/boxPart/boxPrefab")); // the four chests, no template
        Click(chests.boxList[1]);
        Client.Request((Opcodes)5532);
        Client.Until(() => chests.closeBtn.activeSelf, "the chest's reward");
        Assert.True(chests.boxList[1].boxOpen.activeSelf);
        Click(chests.boxList[2]);
        Assert.Single(Client.Sent(), o => o == 5532);

        // TEAM_BATTLE_INIT_MONSTER: the Bandit King (boss 2) blocks the way; the fight starts by itself.
        Client.Push("5523 0 i:2");
        Client.Until(() => GameObject.Find("UIRoot/EnsureFightingPop") != null, "the monster");
        Assert.Equal("10", Label("UIRoot/EnsureFightingPop/comeIntimeLabel")); // the fight's countdown
        Client.SetUpBattle();
        Assert.Equal(FightingWith.MutiEliteSmallBoss, GlobalModule.Instance.playerFightingWith);
        Client.BattleResult(Opcodes.TEAM_BATTLE_MONSTER_BATTLE_OVER);
        Client.Until(() => GameObject.Find("UIRoot/WinOfLosePanel") != null, "the result screen");

        // Back on the board after the fight, the raid is lost (TEAM_BATTLE_GAME_OVER 0) with the rewards of the
        // boss beaten (TEAM_BATTLE_BOSS_HP: event 1, boss 2, beaten; TEAM_BATTLE_REWARD_CHANGE: 5 of item 414):
        // the end panel shows them, and no reward template. The player leaves the board (TEAM_BATTLE_EXIT): the raid's rooms show again.
        Engine.Frame();
        Client.Click("UIRoot/WinOfLosePanel/backBtn");
        Client.Until(() => TeamBattleGame.instance != null, "the board again");
        Engine.Frame();
        board = TeamBattleGame.instance.teamBattleEvent;
        Client.Push("5533 0 i:1 i:1 i:2 i:3 i:1 i:1 i:0" + string.Concat(Enumerable.Repeat(" i:0", 10)));
        Client.Push("5543 0 i:1 i:1 i:1 i:1 i:414 i:5 i:0");
        Client.Push("5537 0 i:0");
        Assert.True(board.quitePart.activeSelf);
        Engine.Frame();
        Assert.Equal(new[] { "The raid failed.", "Demon KeyX5" }, board.quitePart.GetComponentsInChildren<UILabel>().Select(l => l.text));
        Assert.Null(GameObject.Find("UIRoot/TeamBattleGame/teamBattleEvent/quitePart/rewardPrefab"));
        Client.Click(TeamBattleGame.instance.leaveBtn);
        Assert.True(board.leavePart.activeSelf);
        Client.Click(board.yesBtn);
        Client.Request(Opcodes.TEAM_BATTLE_EXIT);
        Client.Until(() => GameObject.Find("UIRoot/TeamBattleGame") == null, "the board left");
        Engine.Frame();
        Assert.Equal("Caocao", Client.Find("UIRoot/TeamBattle").GetComponent<TeamBattle>().multiPlayerLobby.roomGrid.GetComponentInChildren<MultiPlayerRoomPlefab>().roomNameLabel.text);
    }
}
