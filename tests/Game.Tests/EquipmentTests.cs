using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Client;

/// <summary>C. Equipment, gems, runes, medals, relics.</summary>
public class EquipmentTests
{
    // HERO_INIT 200: count, then hero id, pro id, lv, skill, ranker, leader, atk, hp, atk sort,
    // 3 skills, star id, star exp, battle effect, 3 skill-offer heroes, in-hero id.
    const string Hero = "200 0 i:1 i:9001 i:101 i:10 i:2001 i:1 i:100 i:500 i:1000 i:100 i:0 i:0 i:0 i:0 i:0 i:0 i:0 i:0 i:0 i:0";

    /// <summary>KIT_BAG_MAGIC_WEAR_INIT 820: seat 1 wears no medals (attack, defense: pro id, id, lv, exp, worn).</summary>
    const string NoMedals = "820 0 i:1 i:1 i:0 i:0 i:0 i:0 i:0 i:0 i:0 i:0 i:0 i:0";

    /// <summary>KIT_BAG_EQUIP_CHANGE 805 / INIT 803 line: pro id, equip id, lv, temp, 4 gem ids.</summary>
    static string Equip(int opcode, int proId, int id, int lv, int gem1 = 0)
    {
        return opcode + " 0 i:1 i:" + proId + " i:" + id + " i:" + lv + " i:0 i:" + gem1 + " i:0 i:0 i:0";
    }

    /// <summary>TROOP_SEAT_INIT 300: seat 1 holds hero 9001 with this weapon.</summary>
    static string Seat(int weaponId)
    {
        return "300 0 i:1 i:1 i:9001 i:" + weaponId + " i:0 i:0 i:0 i:100";
    }

    /// <summary>The medal screen, by the lobby menu's door.</summary>
    static MagicManager OpenMedals()
    {
        Client.Click("LobbyManager/menuScrollView/MagicPanelBtn");
        Engine.Run(1);
        return Client.Find("UIRoot/MagicPanel").GetComponent<MagicManager>();
    }

    /// <summary>Enters the Lobby, lets the server send the bag and the lineup, and opens the hero of seat 1.</summary>
    static HeroShowManger OpenSeatHero(string extra, params string[] frames)
    {
        Client.EnterLobby(extra);
        Client.Push(Hero);
        foreach (string frame in frames) Client.Push(frame);
        ClickBuilding(506);
        Client.Click("UIRoot/SelectHeroPop/dianJiangTai/1");
        return Client.Find("UIRoot/HeroPop").GetComponent<HeroShowManger>();
    }

    /// <summary>
    /// Enters the Lobby with a hero on seat 1, in guild 7 (LEAGUE_INFO, LEAGUE_SELF_INIT: 500
    /// contribution; BOSS_INIT 5200: its boss and war times, later today), lets the server send
    /// these frames, and opens the rune screen from the guild screen (the lobby menu's guild door,
    /// then the guild's tally hall).
    /// </summary>
    static RuneGame OpenRunes(string extra, params string[] frames)
    {
        Client.EnterLobby(extra);
        Client.Push(Hero);
        Client.Push(Seat(0));
        Client.Push("4800 0 i:7 s:Shu i:2 i:900 i:3 s:Liubei i:12 i:1500 s:\"Hold the pass\" i:2 i:5");
        Client.Push("4801 0 i:10001 s:Liubei i:10 i:101 i:7 i:4001 i:1000 i:500 i:500 i:0 i:0");
        Client.Push("5200 0 i:2 i:1 i:1765003600 i:1765007200 i:4 i:1765010000 i:1765020000");
        foreach (string frame in frames) Client.Push(frame);
        Client.Click("LobbyManager/menuScrollView/GuildInBtn");
        Client.Until(() => GameObject.Find("UIRoot/guildManager") != null, "the guild screen");
        Engine.Frame();
        Client.Click("UIRoot/guildManager/hufuguan");
        return Client.Find("UIRoot/TigerRune").GetComponent<RuneGame>();
    }

    /// <summary>Equip gear on a seat: drag a weapon from the bag onto the empty weapon slot, then take it off in its popup.</summary>
    [Fact]
    public void EquipsAndUnequipsAWeapon()
    {
        HeroShowManger hero = OpenSeatHero("", Equip(803, 301, 5001, 1), Seat(0));

        Client.Click("UIRoot/HeroPop/slot_0");
        Engine.Run(0.2f);
        GameObject item = hero.Bag.transform.GetChild(0).gameObject;
        Assert.Equal("LV1", item.GetComponent<BagSlot>().levelText.text);
        UICamera.Drag(item, hero.slot[0].gameObject);
        Engine.Frame();

        BinaryReader req = Client.Request(Opcodes.TROOP_CHANGE_EQUIP);
        Assert.Equal(new[] { 1, (int)EquipType.EQUIP_TYPE_WEAPON, 5001 }, new[] { req.ReadInt32(), req.ReadInt32(), req.ReadInt32() });
        Assert.Equal("equip_301", hero.slot[0].Icon.spriteName);
        Assert.Equal("LV1", hero.slot[0].levelText.text);
        Assert.Equal(5001, Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList[1].mTroopEquipData[EquipType.EQUIP_TYPE_WEAPON].mEquipData.tEquipId);

        Client.Click("UIRoot/HeroPop/slot_0");
        Assert.Null(GameObject.Find("UIRoot/EquipLevelUp/mySlotEquip"));
        Client.Click("UIRoot/EquipLevelUp/offBtn");
        req = Client.Request(Opcodes.TROOP_CHANGE_EQUIP);
        Assert.Equal(new[] { 1, (int)EquipType.EQUIP_TYPE_WEAPON, 0 }, new[] { req.ReadInt32(), req.ReadInt32(), req.ReadInt32() });
        Assert.Equal("", hero.slot[0].Icon.spriteName);
        Assert.False(hero.slot[0].IsCanEvoLab.gameObject.activeInHierarchy);
        Assert.False(hero.slot[0].CanFillNumber.gameObject.activeInHierarchy);
        Assert.Null(Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList[1].mTroopEquipData[EquipType.EQUIP_TYPE_WEAPON].mEquipData);

        Client.Click("UIRoot/HeroPop/slot_0");
        Engine.Run(0.2f);
        Client.Click(hero.Bag.transform.GetChild(0).gameObject);
        Client.Find("UIRoot/EquipShow");
        Assert.Null(GameObject.Find("UIRoot/EquipShow/mySlotEquip"));
    }

    /// <summary>Rules: a weapon dropped on the armour slot is refused and nothing is sent; the Leather Armor goes on it and raises the shown defence.</summary>
    [Fact]
    public void AWeaponOnTheArmourSlotIsRefused()
    {
        HeroShowManger hero = OpenSeatHero("", Equip(803, 301, 5001, 1), Equip(805, 302, 5004, 1), Seat(0));

        Client.Click("UIRoot/HeroPop/slot_0");
        Engine.Run(0.2f);
        UICamera.Drag(hero.Bag.transform.GetChild(0).gameObject, hero.slot[1].gameObject);
        Engine.Frame();

        Assert.DoesNotContain((short)Opcodes.TROOP_CHANGE_EQUIP, Client.Sent());
        Assert.Null(hero.slot[1].equipData);

        Assert.Equal("88", hero.heroDetai.HeroDef.text);
        Client.Click("UIRoot/HeroPop/slot_1");
        Engine.Run(0.2f);
        UICamera.Drag(hero.Bag.transform.GetChild(0).gameObject, hero.slot[1].gameObject);
        Engine.Frame();
        BinaryReader req = Client.Request(Opcodes.TROOP_CHANGE_EQUIP);
        Assert.Equal(new[] { 1, (int)EquipType.EQUIP_TYPE_DEFEND, 5004 }, new[] { req.ReadInt32(), req.ReadInt32(), req.ReadInt32() });
        Assert.Equal("118", hero.heroDetai.HeroDef.text);
    }

    /// <summary>Level up gear: the equipped weapon's popup, one level for silver.</summary>
    [Fact]
    public void LevelsUpTheEquippedWeapon()
    {
        HeroShowManger hero = OpenSeatHero("on 1400\n" + Equip(805, 301, 5001, 2) + "\n1400 0\n", Equip(803, 301, 5001, 1), Seat(5001));

        Client.Click("UIRoot/HeroPop/slot_0");
        Assert.Equal("Attack+50→60\n", Client.Find("UIRoot/EquipLevelUp/levelUpPart/equipAtk").GetComponent<UILabel>().text);
        Client.Click("UIRoot/EquipLevelUp/levelUpPart/ConfirmBtn");
        Assert.Equal(5001, Client.Request(Opcodes.EQUIP_UP_LV).ReadInt32());
        Client.Until(() => hero.slot[0].levelText.text == "LV2", "the slot at level 2");

        Assert.Equal(2, Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[5001].tLv);
        Assert.Contains("2", Client.Find("UIRoot/EquipLevelUp/levelUpPart/equipLevel").GetComponent<UILabel>().text);
    }

    /// <summary>
    /// What the bag cannot pay for is refused before anything is sent: a level-up short of silver
    /// offers the silver quick-buy, a socket without its gem says so.
    /// </summary>
    [Fact]
    public void GearActionsTheBagCannotPayForSendNothing()
    {
        OpenSeatHero("", Equip(803, 301, 5001, 1), Seat(5001), "104 0 i:1 i:3 i:50");

        Client.Click("UIRoot/HeroPop/slot_0");
        Client.Click("UIRoot/EquipLevelUp/levelUpPart/ConfirmBtn");
        Assert.NotNull(GameObject.Find("UIRoot/WindowTips"));
        Client.Click("UIRoot/WindowTips/closeBtn");
        Engine.Frame();
        Client.Click("UIRoot/EquipLevelUp/gemPart/GemPosition_0/lvBtn");
        Assert.Equal(LabelDescManager.GetStr("Gem_Position_ShowTip_ShowTips"), Client.Find("UIRoot/WindowTips/tipsLabel").GetComponent<UILabel>().text);
        Engine.Run(0.5f);

        Assert.DoesNotContain((short)Opcodes.EQUIP_UP_LV, Client.Sent());
        Assert.DoesNotContain((short)Opcodes.EQUIP_ADD_GEM, Client.Sent());
    }

    /// <summary>An error result to a level-up shows its ErrCodePro text and leaves the gear as it was.</summary>
    [Fact]
    public void ARefusedLevelUpShowsTheServersReason()
    {
        HeroShowManger hero = OpenSeatHero("on 1400\n1400 1401\n", Equip(803, 301, 5001, 1), Seat(5001));

        Client.Click("UIRoot/HeroPop/slot_0");
        Client.Click("UIRoot/EquipLevelUp/levelUpPart/ConfirmBtn");
        Client.Until(() => PopViewManager.Instance.textTips.text == "The equip is at its limit.", "the error text");

        Assert.Equal("LV1", hero.slot[0].levelText.text);
        Assert.Equal(1, Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[5001].tLv);
    }

    /// <summary>Evolve gear: the weapon's popup turns the Iron Sword into the Steel Sword for silver and two Soul Pills; the hero, opened again, wears it.</summary>
    [Fact]
    public void EvolvesTheEquippedWeapon()
    {
        HeroShowManger hero = OpenSeatHero("on 1401\n" + Equip(805, 305, 5001, 1) + "\n1401 0\n",
            Equip(803, 301, 5001, 1), Seat(5001), "801 0 i:1 i:101 i:2 i:0");

        Client.Click("UIRoot/HeroPop/slot_0");
        Client.Click("UIRoot/EquipLevelUp/evolvePart/evolveBtn");
        Assert.Equal(5001, Client.Request(Opcodes.EQUIP_TURN).ReadInt32());
        Client.Until(() => GameObject.Find("UIRoot/EquipEvolveSuccess") != null, "the evolve success popup");

        Assert.Equal("Steel Sword", Client.Find("UIRoot/EquipEvolveSuccess/equipName").GetComponent<UILabel>().text);
        Assert.Null(GameObject.Find("UIRoot/EquipEvolveSuccess/GemColor")); // no empty gem colour label
        Assert.Equal(305, Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[5001].tEquipProId);

        Client.Click("UIRoot/EquipEvolveSuccess/back");
        Client.Click("UIRoot/EquipLevelUp/closeBtn");
        Client.Click("UIRoot/HeroPop/CloseBtn");
        Engine.Run(1);
        Client.Click("UIRoot/SelectHeroPop/dianJiangTai/1");
        Assert.Equal("equip_305", Client.Find("UIRoot/HeroPop/slot_0/Icon").GetComponent<UISprite>().spriteName);
    }

    /// <summary>Socket a gem: the weapon's first socket takes the Ruby Lv1 from the bag.</summary>
    [Fact]
    public void SocketsARubyIntoTheWeapon()
    {
        HeroShowManger hero = OpenSeatHero("on 1402\n" + Equip(805, 301, 5001, 1, 1001) + "\n808 0 i:1 i:1001\n1402 0\n",
            Equip(803, 301, 5001, 1), Seat(5001), "802 0 i:1 i:1001 i:0 i:1");

        Client.Click("UIRoot/HeroPop/slot_0");
        Assert.Equal("1/1", Client.Find("UIRoot/EquipLevelUp/gemPart/GemPosition_0/gemNum").GetComponent<UILabel>().text);
        Client.Click("UIRoot/EquipLevelUp/gemPart/GemPosition_0/lvBtn");
        BinaryReader req = Client.Request(Opcodes.EQUIP_ADD_GEM);
        Assert.Equal(5001, req.ReadInt32());
        Assert.Equal(1, req.ReadInt32());
        Client.Until(() => Client.Find("UIRoot/EquipLevelUp/gemPart/GemPosition_0/Gem1Level").GetComponent<UILabel>().text == "LV.1", "the socket showing the ruby");
        Assert.Equal("1/2", Client.Find("UIRoot/EquipLevelUp/gemSockets/gemNumLabel").GetComponent<UILabel>().text); // the sockets show it too

        Assert.Equal(1001, Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[5001].mEquipSlotDataList[0].mGemData.tGemProId);
        Assert.False(Singleton<UserDataManager>.Instance.mKitBagDataManager.mGemDataList.ContainsKey(1001));
    }

    /// <summary>Take a gem off: the weapon's first socket shows its Ruby Lv1, whose button sends EQUIP_REMOVE_GEM; the server's answer empties the socket and lowers the hero's attack.</summary>
    [Fact]
    public void TakesTheRubyOffTheWeapon()
    {
        HeroShowManger hero = OpenSeatHero("on 1403\n" + Equip(805, 301, 5001, 1) + "\n806 0 i:1 i:1001 i:0 i:1\n1403 0\n",
            Equip(803, 301, 5001, 1, 1001), Seat(5001));
        Assert.Equal("218", hero.heroDetai.HeroAtk.text);

        Client.Click("UIRoot/HeroPop/slot_0");
        Assert.Equal("1/2", Client.Find("UIRoot/EquipLevelUp/gemSockets/gemNumLabel").GetComponent<UILabel>().text);
        Assert.Null(GameObject.Find("UIRoot/EquipLevelUp/gemSockets/gemDetail"));
        Client.Click("UIRoot/EquipLevelUp/gemSockets/gemPositions_0");
        Assert.Equal("Ruby Lv1", Client.Find("UIRoot/EquipLevelUp/gemSockets/gemDetail/gemNameLabel").GetComponent<UILabel>().text);
        Client.Click("UIRoot/EquipLevelUp/gemSockets/gemDetail/removeBtn");

        BinaryReader req = Client.Request(Opcodes.EQUIP_REMOVE_GEM);
        Assert.Equal(new[] { 5001, 1 }, new[] { req.ReadInt32(), req.ReadInt32() });
        UILabel gems = Client.Find("UIRoot/EquipLevelUp/gemSockets/gemNumLabel").GetComponent<UILabel>();
        Client.Until(() => gems.text == "0/2", "the emptied socket");
        Assert.Equal("168", hero.heroDetai.HeroAtk.text);
        Assert.Equal("1/1", Client.Find("UIRoot/EquipLevelUp/gemPart/GemPosition_0/gemNum").GetComponent<UILabel>().text);
    }

    /// <summary>Compose gems: the compose screen opened from the bag's sapphire; the ruby picked in its own list,
    /// three Ruby Lv1 and a Polish Scroll become a Ruby Lv2.</summary>
    [Fact]
    public void ComposesRubiesFromTheBag()
    {
        Client.EnterLobby("on 813\n808 0 i:1 i:1001\n806 0 i:1 i:1002 i:0 i:1\n813 0 i:1002\n");
        Client.Push("802 0 i:2 i:1001 i:0 i:3 i:1101 i:0 i:1");
        Client.Push("801 0 i:1 i:105 i:1 i:0");
        BagManager bag = OpenBag();
        Client.Click("UIRoot/KitbagPop/Baoshi");
        Click(bag.Bag4.transform.GetChild(1).gameObject);
        Client.Click("UIRoot/KitbagPop/GemCompose");
        Engine.Run(0.2f);
        Assert.DoesNotContain(GemCompose.instance.bagGrid.GetComponentsInChildren<GemIcon>(), g => g.jinbian.gameObject.activeSelf); // no gem picked yet
        Click(GemCompose.instance.bagGrid.transform.GetChild(0).gameObject);
        Assert.Single(GemCompose.instance.bagGrid.GetComponentsInChildren<GemIcon>(), g => g.jinbian.gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.Equal("3/3", Client.Find("UIRoot/GemCompose/ComposeDes/GemBeforeNum").GetComponent<UILabel>().text);
        Assert.Null(GameObject.Find("UIRoot/GemCompose/IconPrefab") ?? GameObject.Find("UIRoot/GemCompose/selectPrefab")); // the gems and choices, no templates
        Client.Click("UIRoot/GemCompose/btn");

        Assert.Equal(1001, Client.Request(Opcodes.KIT_BAG_GEM_COMPOSE).ReadInt32());
        Client.Until(() => GameObject.Find("UIRoot/GemComposeSuccess") != null, "the compose success popup");
        Assert.Equal("Ruby Lv2", Client.Find("UIRoot/GemComposeSuccess/GemName").GetComponent<UILabel>().text);
        Assert.Equal(1, Singleton<UserDataManager>.Instance.mKitBagDataManager.mGemDataList[1002].mNum);
    }

    /// <summary>Forge a relic weapon: the god-weapon list's forge button, then the forge button, turns the Tiger Sword and five Forge Stones into Dragon Blade.</summary>
    [Fact]
    public void ForgesARelicWeapon()
    {
        Client.EnterLobby("on 7500\n" + Equip(805, 311, 5003, 1) + "\n807 0 i:1 i:107\n7500 0\n");
        Client.Push(Equip(803, 306, 5003, 1));
        Client.Push("801 0 i:2 i:107 i:5 i:0 i:101 i:3 i:0");
        Client.Click("LobbyManager/menuScrollView/MagicGodSelectPanelBtn");
        Engine.Run(1);
        Assert.Null(GameObject.Find("UIRoot/MagicGodSelectPanel/mWaiSelectItem")); // the relics' rows, no row template
        Client.Click("UIRoot/MagicGodSelectPanel/mGrid/mWaiSelectItem(Clone)/mForgingBtn");
        Assert.Null(GameObject.Find("UIRoot/GodWeaponForfingPanel/mGodWeaponChipItem"));
        Assert.Equal("5/5", Client.Find("UIRoot/GodWeaponForfingPanel/mGodWeaponMatItem_0/mNumLab").GetComponent<UILabel>().text);
        Client.Click("UIRoot/GodWeaponForfingPanel/mForgingBtn");

        BinaryReader req = Client.Request(Opcodes.RELIC_FORGE);
        Assert.Equal(2, req.ReadInt32());
        Assert.Equal(5003, req.ReadInt32());
        Client.Until(() => GameObject.Find("UIRoot/GodWeaponDetailsPanel") != null, "the forged relic's details");
        Assert.Equal("Dragon Blade", Client.Find("UIRoot/GodWeaponDetailsPanel/weaponNameLab").GetComponent<UILabel>().text.Replace("\n", ""));
        Assert.Equal(3, Client.Find("UIRoot/GodWeaponDetailsPanel").GetComponentsInChildren<GemDes>().Length);
        Assert.Null(GameObject.Find("UIRoot/GodWeaponForfingPanel"));
        Assert.Equal(311, Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[5003].tEquipProId);
    }

    /// <summary>Rule: a weapon that no forge rune fits (the Steel Sword): the forge button and the weapon icon send and open nothing.</summary>
    [Fact]
    public void ForgesNothingWithoutARune()
    {
        Client.EnterLobby();
        Client.Push(Equip(803, 305, 5004, 1));
        Client.Click("LobbyManager/menuScrollView/MagicGodSelectPanelBtn");
        Engine.Run(1);
        Client.Click("UIRoot/MagicGodSelectPanel/mGrid/mWaiSelectItem(Clone)/mForgingBtn");
        Client.Click("UIRoot/GodWeaponForfingPanel/mForgingBtn");
        Client.Click("UIRoot/GodWeaponForfingPanel/mWeaponItemBtn");
        Assert.DoesNotContain((short)Opcodes.RELIC_FORGE, Client.Sent());
        Assert.Null(GameObject.Find("UIRoot/GodWeaponDetailsPanel"));
    }

    /// <summary>Advance a relic weapon: the god-weapon list's break button, then the breach button, turns Dragon Blade into Dragon Blade II.</summary>
    [Fact]
    public void AdvancesARelicWeapon()
    {
        Client.EnterLobby("on 7501\n" + Equip(805, 312, 5002, 1) + "\n7501 0\n");
        Client.Push(Equip(803, 311, 5002, 1));
        Client.Click("LobbyManager/menuScrollView/MagicGodSelectPanelBtn");
        Engine.Run(1);
        Client.Click("UIRoot/MagicGodSelectPanel/mGrid/mWaiSelectItem(Clone)/mBreakBtn");
        Client.Click("UIRoot/GodWeaponBreakPanel/mBreachBtn");

        Assert.Equal(5002, Client.Request(Opcodes.RELIC_ADVANCED).ReadInt32());
        UILabel name = Client.Find("UIRoot/GodWeaponBreakPanel/mWeaponNameLab").GetComponent<UILabel>();
        Client.Until(() => name.text.Replace("\n", "") == "Dragon Blade II", "the advanced relic's name");
        Assert.Equal(312, Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[5002].tEquipProId);
    }

    /// <summary>Tiger runes: a draw brings the Tiger Tally of Might into the rune bag, where it is levelled up with rune
    /// experience and worn on the hero's first rune seat.</summary>
    [Fact]
    public void DrawsARuneAndLevelsItUp()
    {
        // The player has 500 rune experience (attribute 20). RUNES_TROOP_CHANGE 4907: troop seat 1's eight rune ids.
        RuneGame runes = OpenRunes("on 4900\n4904 0 i:3 i:1001 i:1001 i:1001 i:0\n4901 0 i:1 i:7001 i:801 i:1 i:0\n4903 0 i:1 i:7001 i:801 i:1 i:0\n4900 0\n"
            + "on 4910\n4903 0 i:1 i:7001 i:801 i:2 i:0\n104 0 i:1 i:20 i:400\n4910 0\n"
            + "on 4909\n4907 0 i:1 i:1 i:7001 i:0 i:0 i:0 i:0 i:0 i:0 i:0\n4909 0\n", "104 0 i:1 i:20 i:500");
        // the reels show their cells, no bare templates, and the quick draw's stop button only with its panel
        Assert.All(new[] { "scrollPart1/runesPrefab", "quickRunesPrefab", "quickRunesStopBtn", "popLabel1" }, t => Assert.Null(GameObject.Find("UIRoot/TigerRune/runeGamePanel/" + t)));
        Client.Click("UIRoot/TigerRune/runeGamePanel/startRuneGameBtn");
        Client.Request(Opcodes.RUNES_EXCHANGE);
        Client.Until(() => runes.runeGamePanel.scrollPart1.isPlaying, "the reels spinning");
        Client.Click("UIRoot/TigerRune/runeGamePanel/startRuneGameBtn"); // a tap while the reels spin draws nothing more
        Assert.Single(Client.Sent(), o => o == (short)Opcodes.RUNES_EXCHANGE);
        RunesAnima orbs = runes.runeGamePanel.runesAnima;
        Client.Until(() => orbs.PrefabList[2].runesNameLabel.text == "Red Orb", "the drawn orbs");
        Client.Until(() => Singleton<UserDataManager>.Instance.mRunesDataManager.mRunesDataList.Count == 1, "the drawn rune");
        Assert.Equal(3, Singleton<UserDataManager>.Instance.mRunesDataManager.mRewardRunesBaseProList.Count);
        // The three equal orbs burst, shrink, fly together and merge; the tip shows once the merged orbs have shrunk,
        // and a tap on the background collects them.
        Client.Until(() => runes.runeGamePanel.runesTips.gameObject.activeInHierarchy, "the tip after the merge");
        Assert.Equal("Tap to collect the runes.", runes.runeGamePanel.runesTips.text);
        Client.Click("UIRoot/TigerRune/runeGamePanel/runesAnima/bgClip");
        Client.Until(() => !orbs.PrefabList.Any(o => o.gameObject.activeSelf), "the orbs collected");
        Assert.False(runes.runeGamePanel.runesTips.gameObject.activeInHierarchy);
        Assert.False(orbs.bgClip.activeSelf);

        Client.Click("UIRoot/TigerRune/runeBagBtn");
        RuneHero bag = Client.Find("UIRoot/TigerRune/RuneBag").GetComponent<RuneHero>();
        Engine.Frame();
        Assert.Equal("1 / ", bag.runesNumLabel.text.Substring(0, 4));
        Assert.Null(GameObject.Find("UIRoot/TigerRune/RuneBag/runesPrefab") ?? GameObject.Find("UIRoot/TigerRune/bagRuneExpLabel") ?? GameObject.Find("UIRoot/TigerRune/RuneBag/xingxing")); // the bag's runes, no template
        Assert.DoesNotContain(bag.myRuneList, s => s.mRune.equiped.activeInHierarchy); // nothing worn, no seat marked
        Click(bag.runesGrid.transform.GetChild(0).gameObject);
        Assert.Equal("Tiger Tally of Might LV1", bag.runesIntroduce.nameLabel.text);
        Click(bag.runesIntroduce.levelUpBtn);

        Assert.Equal(7001, Client.Request(Opcodes.RUNES_UP_LV).ReadInt32());
        Client.Until(() => bag.runesIntroduce.nameLabel.text == "Tiger Tally of Might LV2", "the rune at level 2");
        Assert.Equal("The rune levelled up.", Client.TextTip());

        Assert.Equal("Equip", bag.runesIntroduce.upDownLabel.text);
        Click(bag.runesIntroduce.upDownBtn);
        BinaryReader equip = Client.Request(Opcodes.RUNES_CHANGE_TROOP);
        Assert.Equal(new[] { 1, 1, 7001 }, new[] { equip.ReadInt32(), equip.ReadInt32(), equip.ReadInt32() });
        Client.Until(() => bag.myRuneList[0].mRune.runeLabel.text == "Tiger Tally of Might LV2", "the rune on the first seat");
        Assert.Equal("0 / ", bag.runesNumLabel.text.Substring(0, 4));
        Assert.False(bag.runesIntroduce.gameObject.activeSelf);
    }

    /// <summary>Levelling a rune with no rune experience is refused with a tip, and nothing is sent.</summary>
    [Fact]
    public void LevellingARuneWithoutExperienceIsRefused()
    {
        // The Tiger Tally of Guard is worn on troop seat 1's second rune seat.
        RuneGame runes = OpenRunes("", "4902 0 i:2 i:7001 i:801 i:1 i:0 i:7002 i:802 i:1 i:0", "4907 0 i:1 i:1 i:0 i:7002 i:0 i:0 i:0 i:0 i:0 i:0");
        Client.Click("UIRoot/TigerRune/runeBagBtn");
        Engine.Frame();
        Assert.Equal("Tiger Tally of Guard LV1", runes.runeHero.myRuneList[1].mRune.runeLabel.text);
        Assert.Equal("1 / ", runes.runeHero.runesNumLabel.text.Substring(0, 4));
        Assert.False(runes.runeHero.runesIntroduce.gameObject.activeSelf);
        Click(runes.runeHero.runesGrid.transform.GetChild(0).gameObject);
        Click(runes.runeHero.runesIntroduce.levelUpBtn);
        Engine.Run(0.5f);

        Assert.Equal("Not enough rune experience.", PopViewManager.Instance.textTips.text);
        Assert.DoesNotContain((short)Opcodes.RUNES_UP_LV, Client.Sent());
    }

    /// <summary>The hero screen's rune button shows the runes the hero wears on its eight seats, those above the player's level locked.</summary>
    [Fact]
    public void ShowsTheRunesAHeroWears()
    {
        OpenSeatHero("", Seat(0), "4902 0 i:1 i:7002 i:802 i:1 i:0", "4907 0 i:1 i:1 i:0 i:7002 i:0 i:0 i:0 i:0 i:0 i:0");
        Client.Click("UIRoot/HeroPop/checkRunesBtn");
        CheckHeroRunes seats = Client.Find("UIRoot/HeroPop/HeroRunesTips").GetComponent<CheckHeroRunes>();
        Assert.Equal("Tiger Tally of Guard LV1", seats.myRuneList[1].mRune.runeLabel.text);
        Assert.Null(GameObject.Find("UIRoot/HeroPop/HeroRunesTips/runesPrefab")); // the seats only: the tips make no rune rows
        Assert.Equal(new[] { "", "", "", "40Lv to open", "50Lv to open", "60Lv to open", "70Lv to open", "80Lv to open" },
            seats.GetComponentsInChildren<HeroRune>().Select(s => s.openLvLabel.text));
        Assert.DoesNotContain(seats.myRuneList, s => s.mRune.equiped.activeInHierarchy);
        Client.Click("UIRoot/HeroPop/HeroRunesTips/myRuneList_1/mRune");
        Assert.Equal("Tiger Tally of Guard LV1", seats.runesIntroduce.nameLabel.text);
        Assert.Null(GameObject.Find("UIRoot/HeroPop/HeroRunesTips/RunesIntroduce/bagRunes")); // the detail holds the seat's own tile
    }

    /// <summary>Medals: wear the Tiger Medal from the bag on the hero's attack slot, then take it off in its detail popup.</summary>
    [Fact]
    public void WearsAndRemovesAMedal()
    {
        HeroShowManger hero = OpenSeatHero("on 826\n820 0 i:1 i:1 i:601 i:6001 i:1 i:0 i:1 i:0 i:0 i:0 i:0 i:0\n815 0 i:1 i:601 i:6001 i:1 i:0 i:1\n826 0\n",
            Seat(0), NoMedals, "814 0 i:1 i:601 i:6001 i:1 i:0 i:0");

        Client.Click("UIRoot/HeroPop/mSlotMagic_0");
        Engine.Run(0.2f);
        BagSlotMagic medal = hero.Bag.transform.GetChild(0).GetComponent<BagSlotMagic>();
        Assert.Equal("Tiger Medal", medal.mMagicNameLab.text);
        Click(medal.mWearBtn);
        BinaryReader wear = Client.Request(Opcodes.KIT_BAG_MAGIC_WEAR);
        Assert.Equal(new[] { 1, 1, 6001 }, new[] { wear.ReadInt32(), wear.ReadInt32(), wear.ReadInt32() });
        Client.Until(() => hero.mSlotMagic[0].levelText.text == "LV1", "the medal on the attack slot");

        Client.Click("UIRoot/HeroPop/mSlotMagic_0");
        Client.Click("UIRoot/MagicGoodsPanel/mUnloadBtn");
        BinaryReader unwear = Client.Request(Opcodes.KIT_BAG_MAGIC_UNWEAR);
        Assert.Equal(new[] { 1, 1, 6001 }, new[] { unwear.ReadInt32(), unwear.ReadInt32(), unwear.ReadInt32() });
    }

    /// <summary>Medals: strengthen the worn Tiger Medal by feeding it a second one from the bag, then close the strengthen panel.</summary>
    [Fact]
    public void StrengthensTheWornMedal()
    {
        OpenSeatHero("on 825\n819 0 i:1 i:6002\n815 0 i:1 i:601 i:6001 i:2 i:0 i:1\n825 0\n",
            Seat(0), "820 0 i:1 i:1 i:601 i:6001 i:1 i:0 i:1 i:0 i:0 i:0 i:0 i:0", "814 0 i:2 i:601 i:6001 i:1 i:0 i:1 i:601 i:6002 i:1 i:0 i:0");

        Client.Click("UIRoot/HeroPop/mSlotMagic_0");
        Client.Click("UIRoot/MagicGoodsPanel/mSthengthenBtn");
        MagicBag bag = Client.Find("UIRoot/MagicStrengthenPanel").GetComponent<MagicBag>();
        Assert.False(bag.mMagicItemDic.ContainsKey(6001));
        Assert.Null(GameObject.Find("UIRoot/MagicStrengthenPanel/mMagicBagItem") ?? GameObject.Find("UIRoot/MagicStrengthenPanel/magicItemPrefab")); // the medals' rows, no templates
        Assert.Empty(bag.GetComponentsInChildren<MagicChipItem>());
        Assert.Null(GameObject.Find("UIRoot/MagicStrengthenPanel/curNameLabel") ?? GameObject.Find("UIRoot/MagicStrengthenPanel/composeBtn")); // nor the medal screen's chosen medal
        Assert.Null(GameObject.Find("UIRoot/MagicStrengthenPanel/mHaveMagicNum") ?? GameObject.Find("UIRoot/MagicStrengthenPanel/mQuitBagBtn") ?? GameObject.Find("UIRoot/MagicStrengthenPanel/mCloseBtn")); // nor the bag's Normal-mode count and close buttons
        Assert.DoesNotContain(bag.mMagicItemDic[6002].GetComponentsInChildren<UILabel>(), l => l.text == ""); // a material row: no wearer label,
        Assert.Null(bag.mMagicItemDic[6002].mSthengthenBtn); // its select button only
        Click(bag.mMagicItemDic[6002].mBtnSelect);
        Assert.Equal(5, bag.GetComponentsInChildren<UISprite>().Count(s => s.name.StartsWith("consumeSprites")));
        Client.Click("UIRoot/MagicStrengthenPanel/ensureBtn");

        BinaryReader req = Client.Request(Opcodes.KIT_BAG_MAGIC_UPGRADE);
        Assert.Equal(new[] { 6001, 6002, 0, 0, 0, 0 }, new[] { req.ReadInt32(), req.ReadInt32(), req.ReadInt32(), req.ReadInt32(), req.ReadInt32(), req.ReadInt32() });
        UILabel level = bag.GetComponent<MagicSthengthen>().levelLabel;
        Client.Until(() => level.text == "LV:2", "the strengthened medal's level");
        Assert.False(Singleton<UserDataManager>.Instance.mMagicDataManager.mMagicDataList.ContainsKey(6002));

        Client.Click("UIRoot/MagicStrengthenPanel/closeBtn");
        Engine.Run(1);
        Assert.Null(GameObject.Find("UIRoot/MagicStrengthenPanel"));
    }

    /// <summary>Medals: the medal screen composes the Tiger Medal from its three shards; the fusion lays them out in the first three of its five slots.</summary>
    [Fact]
    public void ComposesAMedalFromItsShards()
    {
        Client.EnterLobby("on 822\n818 0 i:3 i:501 i:1 i:502 i:1 i:503 i:1\n815 0 i:1 i:601 i:6003 i:1 i:0 i:0\n822 0\n");
        Client.Push("816 0 i:3 i:501 i:1 i:502 i:1 i:503 i:1");
        MagicManager screen = OpenMedals();
        Assert.Equal("Tiger Medal", screen.curNameLabel.text);
        Assert.Null(GameObject.Find("UIRoot/MagicPanel/magicItemPrefab")); // the catalogue's medals, no template
        Client.Click("UIRoot/MagicPanel/composeBtn");

        Assert.Equal(601, Client.Request(Opcodes.KIT_BAG_COMPOSE_MAGIC).ReadInt32());
        Client.Until(() => screen.magicEffect.gameObject.activeSelf, "the fusion effect");
        MagicEffect effect = screen.magicEffect;
        bool[] firstThree = { true, true, true, false, false };
        Assert.Equal(firstThree, effect.mMagicChipItems.Select(c => c.gameObject.activeSelf));
        Assert.Equal(firstThree, effect.mRotateObjs.Select(r => r.gameObject.activeSelf));
        Assert.Equal(firstThree, effect.mLights.Select(l => l.activeSelf));
        Client.Until(() => Singleton<UserDataManager>.Instance.mMagicDataManager.mMagicDataList.ContainsKey(6003), "the composed medal");
        Client.Until(() => !screen.magicEffect.gameObject.activeSelf, "the fusion effect to end");
        Assert.False(screen.composeBtn.activeSelf);
    }
}
