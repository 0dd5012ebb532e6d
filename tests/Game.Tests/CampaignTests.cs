using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>E. Campaign and battle: gates and their battles, sweeps, chapter star chests, elite stages, stamina, battle controls, the result screen.</summary>
public class CampaignTests
{
    // Init packets (the example's features are all entered: no "new" markers): gates 1001
    // (won, three stars) and 1002 (reached) of chapter 5001, rankers 1-3, and Zhao Yun (hero 1,
    // level 8, spearmen) in seat 1. Gate is (id, won, attacks, stars); the hero and seat layouts
    // are those of HERO_INIT and TROOP_SEAT_INIT.
    public const string Gates = "400 0 i:2 i:1001 i:1 i:1 i:3 i:1002 i:0 i:0 i:0";
    public const string Troop = "1100 0 i:3 i:1 i:1 i:1 i:1 i:2 i:1 i:1 i:1 i:3 i:1 i:1 i:1\n"
        + "200 0 i:1 i:1 i:201 i:8 i:2001 i:1 i:500 i:1000 i:1000 i:110 i:0 i:0 i:0 i:1 i:5 i:900 i:0 i:0 i:0 i:0\n"
        + "300 0 i:1 i:1 i:1 i:0 i:0 i:0 i:0 i:100";
    const string GateIn = "UIRoot/SelectLevelPop/GateInPanel/";
    const string FightPop = "UIRoot/EnsureFightingPop/";

    /// <summary>The Lobby with the init packets above and init (frames sent before USER_ENTER_LOBBY), plus extra reply-script entries.</summary>
    static void EnterLobby(string init = "", string extra = "")
    {
        Client.EnterLobby(extra, string.Join("\n", Gates, Troop, init));
    }

    static UserDataManager Data { get { return Singleton<UserDataManager>.Instance; } }

    static string Label(string path)
    {
        return Client.Find(path).GetComponent<UILabel>().text;
    }

    static void Click(Component c)
    {
        Client.Click(c.gameObject);
    }

    /// <summary>
    /// The campaign popup (lobby button), then the main line or the elite stages. GateInManager
    /// routes the two buttons by the names they have in the prefab.
    /// </summary>
    static void OpenGateIn(string button)
    {
        Client.Click("LobbyManager/gateSelectBtn");
        Client.Click(GateIn + button);
    }

    /// <summary>The main line, chapter 5001: its gate list.</summary>
    static LevelListManager OpenChapter()
    {
        OpenGateIn("MainLineBtn");
        Client.Click(GateIn + "GatePanel/chapterListManger/grid/5001");
        return GateManager.Instance.levelListManager;
    }

    static GateBtn Gate(LevelListManager list, int gateId)
    {
        return list.grid.GetComponentsInChildren<GateBtn>().First(b => b.isNeededGate(gateId));
    }

    /// <summary>From the gate list to the battle of the gate (its fight popup, then fight).</summary>
    static void FightGate(int gateId)
    {
        Click(Gate(OpenChapter(), gateId));
        Client.Click(FightPop + "ensureFightingBtn");
        Client.SetUpBattle();
    }

    static WinOrLoseManager ResultScreen()
    {
        Client.Until(() => GameObject.Find("UIRoot/WinOfLosePanel") != null, "the result screen");
        Engine.Frame();
        return Client.Find("UIRoot/WinOfLosePanel").GetComponent<WinOrLoseManager>();
    }

    // The reply to a won GATE_WIN for gate 1002: 100 silver (attribute 3), gate 1002 won with
    // three stars, GATE_WIN (gate, won, highest gate before, won).
    const string GateWon = "on 402\n402 0\non 401\n907 0 i:1 i:5 i:3 i:100\n405 0 i:1 i:1002 i:1 i:1 i:3\n401 0 i:1002 i:1 i:1002 i:0";

    /// <summary>Fight a campaign gate: gate list, fight popup, GATE_START_BATTLE, the battle, GATE_WIN, result screen.</summary>
    [Fact]
    public void FightACampaignGate()
    {
        EnterLobby(extra: GateWon);
        OpenGateIn("MainLineBtn");
        LevelListManager gates = GateManager.Instance.levelListManager;
        Assert.False(gates.gameObject.activeSelf); // the chapter list alone until a chapter is picked
        Assert.Equal(Vector3.zero, gates.starRewardManager.starRewardShow.transform.localScale); // a chest's reward grows from nothing
        Client.Click(GateIn + "GatePanel/chapterListManger/grid/5001");
        Assert.Equal("Chapter 1: The Rebellion", gates.chapterLabel.text);
        Assert.Equal(gates.grid.GetComponentsInChildren<GateBtn>().Length, gates.GetComponentsInChildren<GateBtn>().Length); // the stages' rows, no row template
        Assert.DoesNotContain(GateManager.Instance.chapterListManger.GetComponentsInChildren<Transform>(), t => t.name == "chapterPrefab"); // the chapters' buttons only
        Assert.DoesNotContain(gates.grid.GetComponentsInChildren<Transform>(), t => t.name == "itemPrefab"); // no reward icon template in a row
        Assert.True(Gate(gates, 1001).passSprite.gameObject.activeSelf);
        Assert.Equal("Sweep", Gate(gates, 1001).eliteLabel.text); // the sweep button's caption
        GateBtn gate = Gate(gates, 1002);
        Assert.Equal("Mountain Pass", gate.titleLabel.text);
        Assert.False(gate.passSprite.gameObject.activeSelf);
        Assert.False(gate.eliteLabel.gameObject.activeInHierarchy); // no sweep, no caption

        Click(gate);
        Assert.Equal("Chapter 1: The Rebellion", Label(FightPop + "chapterLabel"));
        Assert.Equal("Mountain Pass", Label(FightPop + "gateLabel"));
        Assert.Equal("5", Label(FightPop + "muscleNumLabel"));
        Assert.Null(GameObject.Find(FightPop + "rewardShow/itemPrefab")); // the rewards' items only, no template
        Assert.Null(GameObject.Find(FightPop + "comeIntimeLabel")); // the team boss's countdown only
        Assert.Null(GameObject.Find(FightPop + "tweenScale"));
        Client.Click(FightPop + "ensureFightingBtn");
        Assert.Equal(1002, Client.Request(Opcodes.GATE_START_BATTLE).ReadInt32());

        Client.SetUpBattle();
        Assert.Equal("Zhang Liao", FightingManager.Instance.enemyInfo.nameLabel.text);
        BinaryReader result = Client.BattleResult(Opcodes.GATE_WIN);
        Assert.Equal(1002, result.ReadInt32());
        Assert.Equal(1, result.ReadInt32());
        int stars = result.ReadInt32();
        WinOrLoseManager screen = ResultScreen();
        Assert.Equal("shengli", screen.titleSprite.spriteName);
        Assert.Equal("Mountain Pass", screen.gate.gateNameLabel.text);
        Assert.Equal(stars, screen.gate.stars.Count(s => s.activeSelf));
        Assert.Equal("x100", screen.rewardGoodList.grid.GetComponentInChildren<RewardItem>().numLabel.text);
        Assert.Null(GameObject.Find("UIRoot/WinOfLosePanel/rewardGoodList/itemPrefab"));
        Assert.DoesNotContain(screen.jumpBtnList, b => b.activeInHierarchy);
        Assert.Equal(1, Data.mGateDataManager.mGateDataDic[1002].tIsWin);
        Assert.Equal(1002, Data.mGateDataManager.mGateData.tGateId);
    }

    /// <summary>
    /// With chapter 5001 won, its gate list notes it; the next chapter's first gate (1004) has a
    /// dialogue: its lines play over the battle, one a tap, each speaker's bar in the backdrop;
    /// after the last line nothing of it stays.
    /// </summary>
    [Fact]
    public void ClearedChapterAndGateDialogue()
    {
        Client.EnterLobby("on 402\n402 0", "400 0 i:4 i:1001 i:1 i:1 i:3 i:1002 i:1 i:1 i:3 i:1003 i:1 i:1 i:3 i:1004 i:0 i:0 i:0\n" + Troop);
        LevelListManager gates = OpenChapter();
        Assert.Equal("Chapter cleared!", Label(GateIn + "GatePanel/levelListManager/passTipsLabel"));
        Client.Click(GateIn + "GatePanel/chapterListManger/grid/5002");
        Assert.False(gates.passTipsLabel.gameObject.activeSelf);
        Client.Click(GateIn + "GatePanel/levelListManager/grid/000");
        Client.Click(FightPop + "ensureFightingBtn");
        Client.Until(() => GameObject.Find("UIRoot/LeadTalkPop/back/LeftBar") != null, "the first line");
        Assert.Equal("Zhao Yun", Label("UIRoot/LeadTalkPop/back/LeftBar/LeftName"));
        Assert.Null(GameObject.Find("UIRoot/LeadTalkPop/back/RightBar"));
        Client.Click("UIRoot/LeadTalkPop/Mycollider");
        Assert.Equal("Lu Bu", Label("UIRoot/LeadTalkPop/back/RightBar/RightName"));
        Assert.Null(GameObject.Find("UIRoot/LeadTalkPop/back/LeftBar"));
        Client.Click("UIRoot/LeadTalkPop/Mycollider");
        Assert.Empty(Client.Find("UIRoot/LeadTalkPop").GetComponentsInChildren<UILabel>());
    }

    /// <summary>The fight popup checks stamina: short of it, it offers to buy stamina and sends nothing.</summary>
    [Fact]
    public void FightWithoutStaminaOffersToBuyIt()
    {
        EnterLobby("104 0 i:1 i:11 i:3");
        Click(Gate(OpenChapter(), 1002));
        Client.Click(FightPop + "ensureFightingBtn");
        Engine.Run(1);

        Assert.DoesNotContain((short)Opcodes.GATE_START_BATTLE, Client.Sent());
        Assert.Contains("[FF0000]10[-] gold for 60 stamina", Label("UIRoot/WindowTips/tipsLabel"));
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Client.Request(Opcodes.USER_MUSCLE_BUY);
    }

    /// <summary>Sweep a cleared gate: the gate's sweep popup, GATE_SWEEP (gate, 1), the sweep results.</summary>
    [Fact]
    public void SweepAClearedGate()
    {
        EnterLobby(extra: "on 403\n404 0 i:2 i:1 i:5 i:3 i:50 i:1 i:5 i:3 i:50\n104 0 i:1 i:11 i:55\n403 0");
        LevelListManager gates = OpenChapter();
        GateBtn gate = Gate(gates, 1001);
        Assert.True(gate.sweepBtn.activeSelf);
        Assert.False(Gate(gates, 1002).sweepBtn.activeSelf);
        Assert.Equal(Vector3.zero, gates.sweepPop.transform.localScale);

        Click(gate.sweepBtn.transform);
        Engine.Run(1);
        Assert.Equal(Vector3.one, gates.sweepPop.transform.localScale);
        Assert.Equal("Yellow Turbans", gates.sweepPop.gateLabel.text);
        Assert.Equal("5", gates.sweepPop.sweep1CostLabel.text);
        SweepPop pop = gates.sweepPop; // the buttons' captions: sweep counts, and no gold for a gate
        Assert.Equal(new[] { "Sweep 1", "0 gold", "Sweep 10", "50", "0 gold" }, new[] { pop.btnDescLabel, pop.sweep1YuanbaoLabel, pop.btn10DescLabel, pop.sweep10CostLabel, pop.sweep10YuanbaoLabel }.Select(l => l.text));
        Click(gates.sweepPop.sweep1Btn.transform);
        BinaryReader sweep = Client.Request(Opcodes.GATE_SWEEP);
        Assert.Equal(1001, sweep.ReadInt32());
        Assert.Equal(1, sweep.ReadInt32());
        Client.Until(() => gates.sweepPop.transform.localScale == Vector3.zero, "the sweep popup closed");

        Client.Until(() => GameObject.Find("UIRoot/SweepResultPanel") != null, "the sweep results");
        Assert.Equal(2, Data.mRewardDataManager.mSweepRewardDataList.Count);
        Assert.Null(GameObject.Find("UIRoot/SweepResultPanel/closeBtn")); // until the last card is out
        // the fight's card, then the total block with its reward: no card, block or reward template
        Engine.Run(2);
        Client.Find("UIRoot/SweepResultPanel/closeBtn");
        Assert.Equal("x50", Label("UIRoot/SweepResultPanel/parent/SweepOver(Clone)/list/parent/RewardItem(Clone)/numLabel"));
        Assert.Equal("No items.", Label("UIRoot/SweepResultPanel/parent/SweepItem(Clone)/list/textLabel")); // the fight gave silver only
        Assert.DoesNotContain(Client.Find("UIRoot/SweepResultPanel").GetComponentsInChildren<Transform>(), t => t.name == "sweepPrefab" || t.name == "sweepOverPrefab" || t.name == "prefab");
        Assert.Equal(55, Data.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE));
    }

    /// <summary>Claim a chapter star chest: three stars open the first chest; GATE_STAR_REWARD (chapter, tier), then the chest is empty and shows what it gave.</summary>
    [Fact]
    public void ClaimAChapterStarChest()
    {
        EnterLobby(extra: "on 406\n407 0 i:1 i:5001 i:1 i:0 i:0\n907 0 i:1 i:5 i:3 i:1000\n406 0");
        LevelListManager gates = OpenChapter();
        StarRewardManager chests = gates.starRewardManager;
        Assert.Equal("3/9", chests.countLabel.text);
        Assert.Equal("baoxiang_kai", chests.rewardBtnList[0].boxSprite.spriteName);
        Assert.Equal("baoxiang_guan", chests.rewardBtnList[1].boxSprite.spriteName);

        Click(chests.rewardBtnList[0]);
        BinaryReader claim = Client.Request(Opcodes.GATE_STAR_REWARD);
        Assert.Equal(5001, claim.ReadInt32());
        Assert.Equal(1, claim.ReadInt32());
        Client.Until(() => chests.starRewardShow.silverLabel.text == "1000", "the chest's reward");
        Client.Until(() => chests.starRewardShow.transform.localScale == Vector3.one, "the chest's reward shown");
        Assert.Equal("baoxiang_kong", chests.rewardBtnList[0].boxSprite.spriteName);
        Assert.Equal(1, Data.mGateDataManager.mGateChapterRewardDic[5001].mGateChapterStarInfoArrr[0].tIsGetReward);
    }

    /// <summary>A chest without its stars only shows what it holds (here 500 silver and an item) and sends nothing.</summary>
    [Fact]
    public void ChestWithoutItsStarsOnlyShowsItsReward()
    {
        EnterLobby();
        StarRewardManager chests = OpenChapter().starRewardManager;

        Click(chests.rewardBtnList[1]);
        Engine.Run(0.5f);
        Assert.DoesNotContain((short)Opcodes.GATE_STAR_REWARD, Client.Sent());
        Assert.Equal("500", chests.starRewardShow.silverLabel.text);
        Assert.Equal("x2", chests.starRewardShow.itemRoot.GetComponentInChildren<RewardItem>().numLabel.text);
    }

    // Elite stage 3001 (chapter 6001) opens with gate 1003, here won (GATE_CHANGE); ELITE_INIT is
    // (stage, attacks, gold attacks, in a gold attack, wins); attribute 33 is the elite attempts left.
    const string EliteOpen = "405 0 i:1 i:1003 i:1 i:1 i:3";

    static GateBtn EliteStage()
    {
        OpenGateIn("EliteBtn");
        return NewEliteManager.Instance.eliteListManager.grid.GetComponentsInChildren<GateBtn>().First(b => b.name == "3001");
    }

    /// <summary>Elite stages: fight (ELITE_START_BATTLE, the battle, ELITE_BATTLE_OVER) and sweep (ELITE_SWEEP, the results).</summary>
    [Fact]
    public void FightAndSweepAnEliteStage()
    {
        EnterLobby(EliteOpen + "\n104 0 i:1 i:33 i:3\n2200 0 i:1 i:3001 i:1 i:0 i:0 i:1",
            "on 2203\n2203 0\non 2204\n2201 0 i:1 i:3001 i:2 i:0 i:0 i:2\n2204 0 i:3001 i:1\n"
            + "on 2207\n404 0 i:2 i:1 i:5 i:3 i:80 i:1 i:5 i:3 i:80\n2207 0");
        GateBtn stage = EliteStage();
        Assert.Equal("Elite: Tiger Gate", stage.titleLabel.text);
        Assert.Equal("Attempts: 2  Gold attempts: 1", stage.countLabel.text);
        Assert.Single(NewEliteManager.Instance.eliteListManager.GetComponentsInChildren<GateBtn>()); // the stage's row, no row template

        SweepPop sweep = NewEliteManager.Instance.sweepPanel;
        Assert.Equal(Vector3.zero, sweep.transform.localScale);
        Assert.Equal(Vector3.zero, NewEliteManager.Instance.eliteListManager.sweepPop.transform.localScale);
        Click(stage.sweepBtn.transform);
        Engine.Run(1);
        Assert.Equal(Vector3.one, sweep.transform.localScale);
        Assert.False(sweep.sweep1Btn.activeSelf);
        Assert.DoesNotContain(new[] { sweep.sweep1CostLabel, sweep.sweep1YuanbaoLabel, sweep.btnDescLabel }, l => l.gameObject.activeInHierarchy); // in the hidden button
        Click(sweep.sweep10Btn.transform);
        Assert.Equal(3001, Client.Request(Opcodes.ELITE_SWEEP).ReadInt32());
        Client.Until(() => GameObject.Find("UIRoot/SweepResultPanel") != null, "the sweep results");
        Client.Until(() => GameObject.Find("UIRoot/SweepResultPanel/closeBtn") != null, "the sweep's last card");
        Client.Click("UIRoot/SweepResultPanel/closeBtn");

        Click(stage);
        Assert.Equal("Elite: Tiger Gate", Label(FightPop + "gateLabel"));
        Client.Click(FightPop + "ensureFightingBtn");
        Assert.Equal(3001, Client.Request(Opcodes.ELITE_START_BATTLE).ReadInt32());
        Client.SetUpBattle();
        BinaryReader result = Client.BattleResult(Opcodes.ELITE_BATTLE_OVER);
        Assert.Equal(3001, result.ReadInt32());
        ResultScreen();
        Assert.Equal(2, Data.mEliteDataManager.mEliteDataList[3001].tAtkNum);
    }

    /// <summary>
    /// Buy attempts: with no elite attempts left, a stage offers to restore them; ELITE_BUY_ATK_NUM,
    /// then its reply opens the stage's fight popup. Free attempts used up, a gold attempt is offered instead.
    /// </summary>
    [Fact]
    public void EliteAttemptsAreBoughtWithGold()
    {
        EnterLobby(EliteOpen + "\n104 0 i:1 i:33 i:0\n2200 0 i:1 i:3001 i:0 i:0 i:0 i:0",
            "on 2205\n104 0 i:2 i:33 i:3 i:5 i:180\n2205 0");
        GateBtn stage = EliteStage();
        Click(stage);
        Assert.Equal("Spend 20 gold to restore all attempts?", Label("UIRoot/WindowTips/tipsLabel"));
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Client.Request(Opcodes.ELITE_BUY_ATK_NUM);
        Client.Until(() => GameObject.Find("UIRoot/EnsureFightingPop") != null, "the fight popup");
        Assert.Equal(3, Data.mUserAttr.GetAttr(AttrType.ATTR_ELITE_ATK_NUM));

        Client.Push("2201 0 i:1 i:3001 i:3 i:0 i:0 i:1");
        Client.Click(FightPop + "closeBtn");
        Click(stage);
        Assert.Equal("Spend 20 gold for one more attempt?", Label("UIRoot/WindowTips/tipsLabel"));
    }

    /// <summary>Buy stamina: the lobby's + button, the confirm tip, USER_MUSCLE_BUY, the new stamina; the 1 s timer asks USER_MUSCLE_RECOVER.</summary>
    [Fact]
    public void BuyStamina()
    {
        EnterLobby("104 0 i:1 i:11 i:60", "on 113\n104 0 i:3 i:11 i:120 i:12 i:1 i:5 i:190\n113 0\non 112\n112 0 i:1765000300");
        Client.Request(Opcodes.USER_MUSCLE_RECOVER);
        Client.Until(() => Data.mUserAttr.tMuscleCd == 1765000300, "the stamina timer");
        Assert.Equal("60/69", LobbyManager.Instance.muscleLabel.text);

        Client.Click("LobbyManager/addMuscleBtn");
        Assert.Equal("Spend [FF0000]10[-] gold for 60 stamina?", Label("UIRoot/WindowTips/tipsLabel"));
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Client.Request(Opcodes.USER_MUSCLE_BUY);
        Client.Until(() => LobbyManager.Instance.muscleLabel.text == "120/69", "the stamina label");
        Assert.Equal(190, Data.mUserAttr.GetAttr(AttrType.ATTR_GOLD));
    }

    /// <summary>Stamina needs gold: short of it, the + button offers the VIP screen and sends nothing.</summary>
    [Fact]
    public void StaminaWithoutGoldIsNotBought()
    {
        EnterLobby("104 0 i:1 i:5 i:5");
        Client.Click("LobbyManager/addMuscleBtn");
        Engine.Run(0.5f);

        Assert.Equal("You need 10 gold but have 5. Recharge now?", Label("UIRoot/WindowTips/tipsLabel"));
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Assert.NotNull(GameObject.Find("UIRoot/VipPanel"));
        Assert.DoesNotContain((short)Opcodes.USER_MUSCLE_BUY, Client.Sent());
    }

    /// <summary>Control a running battle: auto (BATTLE_CHANGE_AUTO), speed 2 (BATTLE_CHANGE_SPEED), skill effects (SET_OPEN_CHANGE), quit (a lost GATE_WIN).</summary>
    [Fact]
    public void ControlARunningBattle()
    {
        EnterLobby(extra: "on 402\n402 0\non 401\n401 0 i:1002 i:0 i:1002 i:0");
        FightGate(1002);
        Engine.Run(2);
        FightingManager battle = FightingManager.Instance;
        Assert.False(battle.isAutoFighting || battle.autoFightingBtn.value); // auto battle saved off: the battle starts by hand, as its toggle shows

        Client.Click("FightingManager/autoFightingBtn");
        Client.Request((Opcodes)909);
        // The effect toggle's first change (at its start) ran ChangeEffectState, which opened the speed choice.
        Assert.Equal("x2", Label("FightingManager/speedUpInfoList_1/speedLabel"));
        Client.Click("FightingManager/speedUpInfoList_1");
        Assert.Equal(2, Client.Request((Opcodes)910).ReadInt32());
        Assert.Equal("x2", battle.speedUpInfoList[0].speedLabel.text);
        Assert.Null(GameObject.Find("FightingManager/speedUpInfoList_1"));
        Client.Click("FightingManager/speedUpInfoList_0");
        Client.Click("FightingManager/openEffect");
        Assert.Equal((int)AttrType.ATTR_IS_CLOSS_SKILL_EFFECT, Client.Request((Opcodes)3008).ReadInt32());
        Assert.EndsWith("OFF", battle.effectStateLabel.text);

        Click(battle.quitFightingBtn.transform);
        Assert.Equal("Leave the battle? It counts as a loss.", Label("UIRoot/EnsureQuitPanel/tipsLabel"));
        Assert.Equal("OK", Label("UIRoot/EnsureQuitPanel/ensureQuitBtn/buttonNameLabel"));
        Assert.DoesNotContain(Client.Find("UIRoot/EnsureQuitPanel").GetComponentsInChildren<UILabel>(), l => l.text == "");
        Client.Click("UIRoot/EnsureQuitPanel/ensureQuitBtn");
        BinaryReader result = Client.BattleResult(Opcodes.GATE_WIN);
        Assert.Equal(1002, result.ReadInt32());
        Assert.Equal(0, result.ReadInt32());
        Assert.Equal("shibai01", ResultScreen().titleSprite.spriteName);
    }

    /// <summary>The result screen: fight the gate again (its fight popup), or back to the chapter's gate list in the Lobby. Sharing is off (no WeChat).</summary>
    [Fact]
    public void LeaveOrRetryFromTheResultScreen()
    {
        EnterLobby(extra: GateWon);
        FightGate(1002);
        Client.BattleResult(Opcodes.GATE_WIN);
        WinOrLoseManager screen = ResultScreen();
        Assert.False(screen.shareToFriendBtn.activeSelf);
        Assert.True(screen.reFightingBtn.activeSelf);

        Click(screen.reFightingBtn.transform);
        Assert.Equal("Mountain Pass", Label(FightPop + "gateLabel"));
        Client.Click(FightPop + "closeBtn");
        Click(screen.backBtn.transform);
        Client.Until(() => LobbyManager.Instance != null, "the Lobby");
        Engine.Run(1);
        Assert.Equal("Chapter 1: The Rebellion", Label("UIRoot/GateInPanel/GatePanel/levelListManager/chapterLabel"));
        Assert.True(Gate(GateManager.Instance.levelListManager, 1002).passSprite.gameObject.activeSelf);
    }

    /// <summary>After a loss: a way to grow the team (here experience) goes back to the Lobby and opens the hero house.</summary>
    [Fact]
    public void LostBattleJumpsToTheHeroHouse()
    {
        EnterLobby(extra: "on 402\n402 0\non 401\n401 0 i:1002 i:0 i:1002 i:0");
        FightGate(1002);
        Client.Click("FightingManager/quitFightingBtn");
        Client.Click("UIRoot/EnsureQuitPanel/ensureQuitBtn");
        ResultScreen();
        Client.Click("UIRoot/WinOfLosePanel/jumpBtnsParent/1Exp");
        Client.Until(() => GameObject.Find("UIRoot/SelectHeroPop") != null, "the hero house");
    }
}
