using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>L. Profile, settings, city, misc: profile, settings, bug report, buildings, tavern, tutorial, quit.</summary>
public class ProfileTests
{
    // Init packets: rankers 1-3, heroes Zhao Yun (201) and Xiahou Dun (101; the example's head
    // picture). A hero is (id, pro, lv, skill, ranker, leader, atk, hp, atk sort, 3 skill slots,
    // star, star exp, power, 3 offer heroes, lent to).
    const string Rankers = "1100 0 i:3 i:1 i:1 i:1 i:1 i:2 i:1 i:1 i:1 i:3 i:1 i:1 i:1";
    const string Heroes = "200 0 i:2 i:1 i:201 i:8 i:2001 i:3 i:500 i:1000 i:1000 i:110 i:0 i:0 i:0 i:1 i:5 i:900 i:0 i:0 i:0 i:0"
        + " i:2 i:101 i:5 i:2001 i:1 i:500 i:1000 i:1000 i:100 i:0 i:0 i:0 i:0 i:0 i:600 i:0 i:0 i:0 i:0";

    /// <summary>The Lobby with the init packets above and init (frames sent before USER_ENTER_LOBBY), plus extra reply-script entries.</summary>
    static void EnterLobby(string init = "", string extra = "")
    {
        Client.EnterLobby(extra, string.Join("\n", Rankers, Heroes, init));
    }

    static UserDataManager Data { get { return Singleton<UserDataManager>.Instance; } }

    static string Tip()
    {
        return Client.Find("UIRoot/WindowTips").GetComponent<TipsManager>().tipsLabel.text;
    }

    static string TextTip()
    {
        return PopViewManager.Instance.textTips.text;
    }

    /// <summary>The lobby menu's settings button opens the settings panel.</summary>
    static SetupManager ClickSettings()
    {
        Client.Click("LobbyManager/menuScrollView/SetupPanelBtn");
        Client.Until(() => GameObject.Find("UIRoot/SetupPanel") != null, "the settings panel");
        Engine.Frame();
        return Client.Find("UIRoot/SetupPanel").GetComponent<SetupManager>();
    }

    /// <summary>
    /// Profile: the settings panel shows the lord's stats; the avatar picker offers the owned
    /// heroes but the current one, and choosing Zhao Yun sends his id and shows him.
    /// </summary>
    [Fact]
    public void ProfileShowsStatsAndChangesAvatar()
    {
        EnterLobby();
        SetupManager setup = ClickSettings();
        Assert.Equal("Liubei", setup.nameLab.text);
        Assert.Equal("ID: 10001", setup.IDLab.text);
        Assert.Equal("Stamina: 69/69", setup.muscleLab.text);
        Assert.Equal("hero_101", setup.ImgReturn());

        Client.Click("UIRoot/SetupPanel/replaceBtn");
        Engine.Frame();
        HeroPhotoScript[] cells = setup.headPhotoPanel.GetComponentsInChildren<HeroPhotoScript>();
        Assert.Single(cells);
        Assert.Null(GameObject.Find("UIRoot/SetupPanel/headPhotoPanel/heroObj")); // the hero's cell, no bare cell template
        Client.Click(cells[0].gameObject);

        Assert.Equal(201, Client.Request((Opcodes)3000).ReadInt32());
        Assert.Equal(201, Data.mUserAttr.GetAttr(AttrType.ATTR_HEAD_IMG_ID));
        Assert.Equal("hero_201", setup.ImgReturn());
        Assert.Equal("hero_101", cells[0].heroImg.spriteName);
        Assert.False(setup.headPhotoPanel.activeSelf);

        // The cell now shows Xiahou Dun (hero 101), and choosing it sends his id.
        Client.Click("UIRoot/SetupPanel/replaceBtn");
        Client.Click(cells[0].gameObject);
        Client.Until(() => Client.Sent().Count(o => o == 3000) == 2, "the second avatar request");
        Assert.Equal(101, Client.Request((Opcodes)3000).ReadInt32());
        Assert.Equal("hero_101", setup.ImgReturn());
    }

    /// <summary>Nickname: the first rename is free; the new name comes back and shows in the panel and the lobby.</summary>
    [Fact]
    public void RenameLord()
    {
        EnterLobby("", "on 3009\n105 0 s:Kongming i:10001 i:0 s:\"\" i:1 i:0 i:0 i:1 i:3 i:0 i:0 i:1\n3009 0");
        SetupManager setup = ClickSettings();
        Client.Click("UIRoot/SetupPanel/reNameBtn");
        Assert.Equal("Changing the name costs 0 gold.", setup.reNamePanel.GetComponent<ReNameManager>().tipsLabel.text);
        Client.Type("UIRoot/SetupPanel/reNamePanel/nameInput", "Kongming");
        Client.Click("UIRoot/SetupPanel/reNamePanel/ensureBtn");

        Assert.Equal("Kongming", Singleton<PacketManager>.Instance.GetString(Client.Request(Opcodes.SET_CHANGE_NICKNAME)));
        Client.Until(() => setup.nameLab.text == "Kongming", "the new name");
        Assert.False(setup.reNamePanel.activeSelf);
        Assert.Equal("Kongming", LobbyManager.Instance.nameLabel.text);
        Assert.Equal(1, Data.mUserAttr.tNickNameChangeNum);
    }

    /// <summary>
    /// The rename rules: after the first rename it costs 100 gold, so 50 gold is refused with the
    /// recharge tip; a banned word is refused and cleared. Neither sends anything.
    /// </summary>
    [Fact]
    public void RenameRefusesBannedWordsAndShortGold()
    {
        EnterLobby("105 0 s:Liubei i:10001 i:0 s:\"\" i:1 i:0 i:0 i:1 i:3 i:0 i:0 i:1\n104 0 i:1 i:5 i:50");
        SetupManager setup = ClickSettings();
        Client.Click("UIRoot/SetupPanel/reNameBtn");
        Assert.Equal("Changing the name costs 100 gold.", setup.reNamePanel.GetComponent<ReNameManager>().tipsLabel.text);
        Client.Type("UIRoot/SetupPanel/reNamePanel/nameInput", "Kongming");
        Client.Click("UIRoot/SetupPanel/reNamePanel/ensureBtn");
        Assert.Equal("You need 100 gold but have 50. Recharge now?", Tip());

        Client.Click("UIRoot/WindowTips/closeBtn");
        Client.Type("UIRoot/SetupPanel/reNamePanel/nameInput", "admin");
        Client.Click("UIRoot/SetupPanel/reNamePanel/ensureBtn");
        Engine.Frame();
        Assert.Equal("The name contains a word that is not allowed.", Tip());
        Assert.Equal("", setup.reNamePanel.GetComponent<ReNameManager>().nameInput.value);
        Assert.DoesNotContain((short)Opcodes.SET_CHANGE_NICKNAME, Client.Sent());
    }

    /// <summary>
    /// Settings: music, sound and voice are local switches (kept over a restart); the skill-effect
    /// switch goes to the server.
    /// </summary>
    [Fact]
    public void SoundAndEffectSettings()
    {
        EnterLobby();
        SetupManager setup = ClickSettings();
        Client.Click("UIRoot/SetupPanel/systemBtn");
        Engine.Frame();
        SoundScript sound = setup.soundPanel.GetComponent<SoundScript>();
        Assert.Equal("Music: on", sound.musicLab.text);
        Assert.Equal("Skill effects: on", sound.effectLab.text);

        Client.Click("UIRoot/SetupPanel/soundPanel/musicBtn");
        Client.Click("UIRoot/SetupPanel/soundPanel/soundBtn");
        Client.Click("UIRoot/SetupPanel/soundPanel/speakBtn");
        Assert.Equal("Music: off", sound.musicLab.text);
        Assert.Equal("Sound: off", sound.soundLab.text);
        Assert.Equal("Voice: off", sound.speakLab.text);
        Assert.False(AudioManager.Instance.BackGroudMusicSwitch);
        Assert.False(AudioManager.Instance.SoundSwitch);
        Assert.False(AudioManager.Instance.HeroSpeakSwitch);
        Assert.DoesNotContain((short)3008, Client.Sent());
        Engine.Reset(); // the game closes; its PlayerPrefs stay on the device
        Assert.False(AudioManager.Instance.BackGroudMusicSwitch || AudioManager.Instance.SoundSwitch || AudioManager.Instance.HeroSpeakSwitch);
        EnterLobby();
        setup = ClickSettings();
        Client.Click("UIRoot/SetupPanel/systemBtn");
        Engine.Frame();
        sound = setup.soundPanel.GetComponent<SoundScript>();

        Client.Click("UIRoot/SetupPanel/soundPanel/effectBtn");
        BinaryReader req = Client.Request((Opcodes)3008);
        Assert.Equal((int)AttrType.ATTR_IS_CLOSS_SKILL_EFFECT, req.ReadInt32());
        Assert.Equal(1, req.ReadInt32());
        Assert.Equal("Skill effects: off", sound.effectLab.text);
        Assert.Equal(1, Data.mUserAttr.GetAttr(AttrType.ATTR_IS_CLOSS_SKILL_EFFECT));

        Client.Click("UIRoot/SetupPanel/soundPanel/grayBagd");
        Assert.False(setup.soundPanel.activeSelf);
    }

    /// <summary>
    /// Bug report: an empty report is not sent and asks for a description; a written one goes
    /// out with the device details, closes the panel and thanks the player.
    /// </summary>
    [Fact]
    public void SendBugReport()
    {
        EnterLobby();
        SetupManager setup = ClickSettings();
        Client.Click("UIRoot/SetupPanel/bugReportBtn");
        Engine.Frame();
        Client.Click("UIRoot/SetupPanel/bugReportPanel/sendBtn");
        Assert.Equal("Please describe the problem.", TextTip());
        Assert.DoesNotContain((short)117, Client.Sent());

        Client.Type("UIRoot/SetupPanel/bugReportPanel/userInput", "The map freezes.");
        Client.Click("UIRoot/SetupPanel/bugReportPanel/sendBtn");
        BinaryReader req = Client.Request((Opcodes)117);
        Assert.Equal(UserDeviceInfo.deviceModel, Singleton<PacketManager>.Instance.GetString(req));
        Assert.Equal(UserDeviceInfo.operatingSystem, Singleton<PacketManager>.Instance.GetString(req));
        Assert.Equal(UserDeviceInfo.graphicsDeviceName, Singleton<PacketManager>.Instance.GetString(req));
        Assert.Equal("The map freezes.", Singleton<PacketManager>.Instance.GetString(req));
        Assert.False(setup.bugReportPanel.activeSelf);
        Assert.Equal("Thank you, your report was sent.", TextTip());
    }

    /// <summary>Redeem a gift code: the settings' exchange box sends the code; the card's text shows and the box clears.</summary>
    [Fact]
    public void RedeemGiftCode()
    {
        EnterLobby("", "on 3007\n3007 0 i:1");
        ClickSettings();
        Client.Click("UIRoot/SetupPanel/exchangeBtn");
        Client.Type("UIRoot/SetupPanel/ExchangePanel/exchangeIn", "GIFT-2026");
        Client.Click("UIRoot/SetupPanel/ExchangePanel/confirmBtn");

        Assert.Equal("GIFT-2026", Singleton<PacketManager>.Instance.GetString(Client.Request(Opcodes.SET_EXCHANGE_CARD_USE_CMD)));
        Client.Until(() => TextTip() == "Gift code: 50 gold.", "the card's text");
        Assert.Equal("", Client.Find("UIRoot/SetupPanel/ExchangePanel/exchangeIn").GetComponent<UIInput>().value);
    }

    /// <summary>A used gift code comes back as an error code: its ErrCodePro text shows and the code stays in the box.</summary>
    [Fact]
    public void UsedGiftCodeShowsTheErrorText()
    {
        EnterLobby("", "on 3007\n3007 3008");
        ClickSettings();
        Client.Click("UIRoot/SetupPanel/exchangeBtn");
        Client.Type("UIRoot/SetupPanel/ExchangePanel/exchangeIn", "GIFT-2026");
        Client.Click("UIRoot/SetupPanel/ExchangePanel/confirmBtn");

        Client.Until(() => TextTip() == "Set activity card has use.", "the error text");
        Assert.Equal("GIFT-2026", Client.Find("UIRoot/SetupPanel/ExchangePanel/exchangeIn").GetComponent<UIInput>().value);
    }

    /// <summary>
    /// Reopen the notices: the lobby shows them once at entry; closing them with a VIP sign-in due
    /// opens the VIP sign-in; the settings' notice button shows them again.
    /// </summary>
    [Fact]
    public void ReopenTheNotices()
    {
        EnterLobby("104 0 i:1 i:8 i:1\n2102 0 i:1");
        Assert.Equal("Welcome", Client.Find("UIRoot/Announcement/grid").GetComponentInChildren<AnnouncePrefab>().Title.text);
        Assert.Null(GameObject.Find("UIRoot/Announcement/prefab"));
        Client.Click("UIRoot/Announcement/CloseBtn");
        Engine.Frame();
        Assert.Null(GameObject.Find("UIRoot/Announcement"));
        Assert.Equal(RegisterManager.RegistState.Vip, Client.Find("UIRoot/RegisterPanel").GetComponent<RegisterManager>().initState);
        ClickSettings();
        Client.Click("UIRoot/SetupPanel/GonggaoBtn");
        Engine.Frame();
        Assert.Equal("Welcome", Client.Find("UIRoot/Announcement/grid").GetComponentInChildren<AnnouncePrefab>().Title.text);
    }

    /// <summary>A server time a day after the example's.</summary>
    const string Later = "1765090000";

    // The city is the example's: floors 501-510 with their buildings at level 1, output ready, two free builders.
    static Building Building(int floor)
    {
        return Client.Find("GameSceneManager/Building" + floor).GetComponent<Building>();
    }

    /// <summary>
    /// Collect building output: the barracks collect through FLOOR_BUILD_GAIN, the mine field
    /// through FIELD_MINE_GAIN; each shows the gain over the building and the lobby's resources.
    /// </summary>
    [Fact]
    public void CollectBuildingOutput()
    {
        EnterLobby("", "on 511\n505 0 i:502 i:102 i:1 i:" + Later + " i:0\n104 0 i:1 i:4 i:3150\n511 0 i:502 i:150\n"
            + "on 1200\n1201 0 i:509 i:80\n505 0 i:509 i:201 i:1 i:" + Later + " i:0\n104 0 i:1 i:3 i:5080\n1200 0");
        Assert.Equal("Barracks Lv1", Building(502).nameLabel.text);
        Client.ClickBuilding(502, BuildingTipsType.Collect);
        Assert.Equal("Barracks(Lv1)", Client.Find("GameSceneManager/switchMenu/tips0").GetComponent<LobbyTipsManager>().tipsName.text);
        Assert.Null(GameObject.Find("GameSceneManager/switchMenu/tips0/tipsBtn")); // the menu's buttons, no button template
        Assert.Equal(502, Client.Request(Opcodes.FLOOR_BUILD_GAIN).ReadInt32());
        Client.Until(() => Building(502).gainLabel.text == "+150", "the barracks' gain");
        Assert.Equal(3150, Data.mUserAttr.GetAttr(AttrType.ATTR_FORAGE));
        Assert.False(Building(502).IsCanHarvest());

        Assert.False(Building(509).gainLabel.gameObject.activeSelf || Building(509).levelUpEffect.activeSelf); // neither shows before a gain or level-up
        Client.ClickBuilding(509, BuildingTipsType.Collect, 1);
        Assert.Equal(0, Client.Find("GameSceneManager/switchMenu/tips0").GetComponent<UIPanel>().alpha); // the barracks' menu faded out
        Assert.Equal(509, Client.Request(Opcodes.FIELD_MINE_GAIN).ReadInt32());
        Client.Until(() => Building(509).gainLabel.text == "+80", "the mine's gain");
        Assert.True(Building(509).gainLabel.gameObject.activeSelf);
        Assert.Equal(5080, Data.mUserAttr.GetAttr(AttrType.ATTR_SILVER));
        Client.Until(() => LobbyManager.Instance.sliverInfo.currentNumLabel.text == "5080", "the lobby's silver");
    }

    /// <summary>
    /// Upgrade, speed up and build: upgrading the barracks costs 10 silver and takes a builder;
    /// speeding it up for gold finishes it; an empty plot (510, emptied by a FLOOR_CHANGE) offers its
    /// building. Removing a building and collecting the main city have no button in src: their
    /// replies still refresh the city.
    /// </summary>
    [Fact]
    public void UpgradeSpeedUpAndBuild()
    {
        // The speed-up's reply: the barracks at level 2, their builder's cooldown ended (the example's server time), the gold paid.
        EnterLobby("505 0 i:510 i:0 i:1 i:0 i:0", "on 501\non 510\n505 0 i:502 i:102 i:2 i:0 i:0\n504 0 i:1 i:502 i:1765000000\n104 0 i:1 i:5 i:199\n510 0 i:1\n"
            + "on 506\n505 0 i:510 i:202 i:1 i:0 i:0\n506 0 i:510");
        Client.ClickBuilding(502, BuildingTipsType.Upgrade);
        Assert.Equal("10", Client.Find("UIRoot/EnsureUpgradePop").GetComponent<UpgradeOrBuildingPop>().costLabel.text);
        Client.Click("UIRoot/EnsureUpgradePop/ensureBtn");
        Assert.Equal(502, Client.Request(Opcodes.FLOOR_BUILD_UP_LV).ReadInt32());
        // The reply: the builder's cooldown (ending in an hour and 30 s: its price, 61, holds while the test runs), the silver paid, the cooldown id.
        Client.Push("504 0 i:1 i:502 i:" + (TimeManager.GetEpochSyn() + 3630));
        Client.Push("104 0 i:1 i:3 i:4990");
        Client.Push("501 0 i:1");
        Assert.NotNull(Building(502).floorCd);
        Assert.Equal("1/2", LobbyManager.Instance.workerNumLabel.text);

        Client.Click("GameSceneManager/Building502"); // closes its menu
        Engine.Run(1);
        Assert.Equal(0, Client.Find("GameSceneManager/switchMenu/tips0").GetComponent<UIPanel>().alpha);
        Client.ClickBuilding(502, BuildingTipsType.SpeedUp);
        Engine.Frame();
        Assert.Equal("61", Client.Find("UIRoot/EnsureSpeedUpPop").GetComponent<EnsureSpeedUpPop>().priceLabel.text);
        Client.Click("UIRoot/EnsureSpeedUpPop/ensureBtn");
        Assert.Equal(1, Client.Request(Opcodes.FLOOR_BUILD_GOLD_SPEED).ReadInt32());
        Client.Until(() => Building(502).nameLabel.text == "Barracks Lv2", "the finished upgrade");
        Assert.Null(Building(502).floorCd);

        Client.Click("GameSceneManager/Building510");
        Engine.Frame();
        Client.Click("UIRoot/EnsureUpgradePop/ensureBtn");
        BinaryReader build = Client.Request(Opcodes.FLOOR_BUILD_CREATE);
        Assert.Equal(510, build.ReadInt32());
        Assert.Equal(202, build.ReadInt32());
        Client.Until(() => Building(510).nameLabel.text == "Rice Field Lv1", "the new building");

        Client.Push("505 0 i:510 i:0 i:1 i:0 i:0");
        Client.Push("507 0 i:510");
        Assert.Equal("", Building(510).nameLabel.text);
        Client.Push("508 0 i:300 i:100");
        Assert.Equal("+300 +100", Building(501).gainLabel.text);
    }

    /// <summary>
    /// A building's upgrade cooldown counts down and, when it ends, asks the server to finish the
    /// upgrade; the reply shows the new level.
    /// </summary>
    [Fact]
    public void EndedCooldownFinishesTheUpgrade()
    {
        EnterLobby("", "on 503\n505 0 i:502 i:102 i:2 i:0 i:0\n504 0 i:1 i:0 i:0\n503 0 i:502 i:1");
        Assert.False(Building(502).levelUpEffect.activeSelf || Building(502).gainLabel.gameObject.activeSelf); // neither shows before a gain or level-up
        Client.Push("504 0 i:1 i:502 i:" + (TimeManager.GetEpochSyn() + 1));
        Client.Push("501 0 i:1");
        Assert.NotEqual("", Building(502).buildingCDTime);

        Client.Until(() => Client.Sent().Contains((short)Opcodes.FLOOR_FIHISH_UP_LV), "the finish request", 300);
        Assert.Equal(502, Client.Request(Opcodes.FLOOR_FIHISH_UP_LV).ReadInt32());
        Client.Until(() => Building(502).nameLabel.text == "Barracks Lv2", "the new level");
        Assert.True(Building(502).levelUpEffect.activeSelf);
    }

    /// <summary>
    /// The upgrade's checks: with every builder busy it shows the cooldown error; with a builder
    /// free but too little silver it offers to buy silver. Neither sends the upgrade.
    /// </summary>
    [Fact]
    public void UpgradeNeedsAFreeBuilderAndSilver()
    {
        EnterLobby();
        Client.Push("504 0 i:1 i:505 i:" + Later);
        Client.Push("504 0 i:2 i:506 i:" + Later);
        Client.ClickBuilding(502, BuildingTipsType.Upgrade);
        Client.Click("UIRoot/EnsureUpgradePop/ensureBtn");
        Assert.Equal("The floor cooldown is at its limit.", TextTip());

        Client.Push("504 0 i:2 i:0 i:0");
        Client.Push("104 0 i:1 i:3 i:5");
        Client.Click("UIRoot/EnsureUpgradePop/ensureBtn");
        Assert.Equal("Not enough Silver. Get more silver?", Tip());
        Assert.DoesNotContain((short)Opcodes.FLOOR_BUILD_UP_LV, Client.Sent());
    }

    /// <summary>
    /// Tavern: no screen of src sends the tavern requests (the wine panel hosts the lucky-box
    /// draws); the server's tavern packets still fill the tavern's seats (src reads nothing of
    /// WINE_INIT; the refresh packet carries the seats).
    /// </summary>
    [Fact]
    public void TavernPacketsFillTheSeats()
    {
        EnterLobby("600 0 i:2 i:1 i:201 i:0 i:0 i:1 i:2 i:102 i:0 i:0 i:1 i:" + Later);
        WineDataManager wine = Data.mWineDataManager;
        Assert.Equal(2, wine.mWineRefreshList.Count);
        Assert.Equal(201, wine.mWineRefreshList[1].tHeroProId);
        Assert.True(wine.GetWineCdDownDown() > 0);

        Client.Push("602 0 i:2 i:1");
        Client.Push("603 0 i:1");
        Assert.Equal(1, wine.mWineRefreshList[2].tIsSelect);
        Assert.Equal(1, wine.mWineRefreshList[1].tIsBuy);
        Client.Push("604 0 i:1 i:3 i:202 i:0 i:0 i:1 i:0");
        Assert.Equal(202, wine.mWineRefreshList[3].tHeroProId);
        Assert.Single(wine.mWineRefreshList);
    }

    /// <summary>
    /// Follow the tutorial: with guide 1002 still to do, the guide points a hand and its text at
    /// the campaign button (tagged Gate); tapping it finishes the guide (GUIDE_FINISH with its id) and hides the guide.
    /// </summary>
    [Fact]
    public void FollowTheTutorial()
    {
        EnterLobby("3500 0 i:1002 i:0");
        Client.Until(() => NoviceLead.instance != null && NoviceLead.instance.hand.activeSelf, "the guide's hand");
        NoviceLead lead = NoviceLead.instance;
        Assert.Same(LobbyManager.Instance.gateSelectBtn.transform, lead.transform.parent);
        Assert.Equal("Tap here to begin the campaign.", lead.laber2.text);
        Assert.Equal("laber2", lead.GetComponentsInChildren<UILabel>().Single().name); // the shown bubble's text only, none of the hidden one
        Client.Find("LobbyManager/gateSelectBtn/NoviceLeadPop/Right/laber2");

        Client.Click("LobbyManager/gateSelectBtn");
        Assert.Equal(1002, Client.Request((Opcodes)3501).ReadInt32());
        Assert.Equal(GuildeProIdEnum.GUIDE_PRO_ID_BASE, Data.mGuideDataManager.mGuideData.mGuildeProIdEnum);
        Assert.False(lead.gameObject.activeSelf);
    }

    /// <summary>
    /// The tutorial's first battle: a new lord (guide 1001) goes from the login straight into
    /// the battle of gate 400001, built from the tables without asking the server.
    /// </summary>
    [Fact]
    public void TutorialStartsWithTheLocalBattle()
    {
        Client.EnterGame("", string.Join("\n", Rankers, Heroes, "3500 0 i:1001 i:0"));
        Client.Until(() => FightingManager.Instance != null, "the battle");

        Assert.Equal(FightingWith.GuideFighting, GlobalModule.Instance.playerFightingWith);
        Assert.Equal(400001, GlobalModule.Instance.currentGate);
        Assert.Null(LobbyManager.Instance);
        Assert.Equal(GuildeProIdEnum.GUIDE_PRO_ID_1001, Data.mGuideDataManager.mGuideData.mGuildeProIdEnum);
        Assert.DoesNotContain((short)Opcodes.GATE_WIN, Client.Sent());
    }

    /// <summary>Skip the tutorial: the skip button clears the guide (GUIDE_CLEAR) and removes it.</summary>
    [Fact]
    public void SkipTheTutorial()
    {
        EnterLobby("3500 0 i:1002 i:0");
        Client.Until(() => NoviceLead.instance != null && NoviceLead.instance.hand.activeSelf, "the guide's hand");
        Client.Click(NoviceLead.instance.overBtn);
        Engine.Frame();

        Client.Request((Opcodes)3502);
        Assert.Null(NoviceLead.instance);
        Assert.Equal(GuildeProIdEnum.GUIDE_PRO_ID_BASE, Data.mGuideDataManager.mGuideData.mGuildeProIdEnum);
        Assert.DoesNotContain((short)3501, Client.Sent());
    }

    /// <summary>
    /// "New" markers: the lobby menu's star-up door, its feature (4) not entered yet, shows its
    /// marker; the first entry reports it (FEATURE_ENTER_FINISH) and hides the marker, a second
    /// entry reports nothing.
    /// </summary>
    [Fact]
    public void FirstEntryClearsTheNewMarker()
    {
        EnterLobby("4500 0 i:13 i:1 i:1 i:2 i:1 i:3 i:1 i:4 i:0 i:5 i:1 i:6 i:1 i:7 i:1 i:8 i:1 i:9 i:1 i:10 i:1 i:11 i:1 i:12 i:1 i:13 i:1");
        GameObject marker = Client.Find("LobbyManager/menuScrollView/ChipUpPanelBtn/NewSprite");
        Assert.True(marker.activeSelf);

        Client.Click("LobbyManager/menuScrollView/ChipUpPanelBtn");
        Assert.Equal(4, Client.Request((Opcodes)4502).ReadInt32());
        Assert.Equal(1, Data.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumUpStar].tIsEnter);
        Assert.False(marker.activeSelf);
        Client.Click("LobbyManager/menuScrollView/ChipUpPanelBtn");
        Engine.Run(0.5f);
        Assert.Single(Client.Sent(), o => o == 4502);
    }

    /// <summary>Quit: the Back key asks for confirmation; confirming quits the application.</summary>
    [Fact]
    public void QuitTheGame()
    {
        EnterLobby();
        Input.Press(KeyCode.Escape);
        Engine.Run(0.5f);
        Assert.Equal("Quit the game?", Tip());
        Assert.False(Engine.QuitRequested);
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Assert.True(Engine.QuitRequested);
    }
}
