using System.IO;
using UnityEngine;
using Xunit;

/// <summary>C. Equipment, gems, runes, medals, relics.</summary>
public class EquipmentTests
{
    // HERO_INIT 200: count, then hero id, pro id, lv, skill, ranker, leader, atk, hp, atk sort,
    // 3 skills, star id, star exp, battle effect, 3 skill-offer heroes, in-hero id.
    const string Hero = "200 0 i:1 i:9001 i:101 i:10 i:2001 i:1 i:100 i:500 i:1000 i:100 i:0 i:0 i:0 i:0 i:0 i:0 i:0 i:0 i:0 i:0";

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

    /// <summary>Enters the Lobby, lets the server send the bag and the lineup, and opens the hero of seat 1.</summary>
    static HeroShowManger OpenSeatHero(string extra, params string[] frames)
    {
        Client.EnterLobby(extra);
        Client.Push(Hero);
        foreach (string frame in frames) Client.Push(frame);
        // The hero house is opened by a scene-wired city building (BtnTips); its prefab leaves the
        // hero view field empty until a seat is clicked.
        SelectHeroManager house = PopViewManager.CreatePopPanel("Lobby/SelectHeroPop").GetComponent<SelectHeroManager>();
        Object.Destroy(house.heroShowManager.gameObject);
        Engine.Frame();
        Client.Click("UIRoot/SelectHeroPop/dianJiangTai/1");
        HeroShowManger hero = Client.Find("UIRoot/HeroPop").GetComponent<HeroShowManger>();
        // The slots' types are scene-wired, in EquipType order.
        for (int i = 0; i < 4; i++) hero.slot[i].type = (EquipType)(i + 1);
        return hero;
    }

    /// <summary>C1 Equip gear on a seat: drag a weapon from the bag onto the empty weapon slot.</summary>
    [Fact]
    public void EquipsAWeaponFromTheBag()
    {
        HeroShowManger hero = OpenSeatHero("", Equip(803, 301, 5001, 1), Seat(0));

        Client.Click("UIRoot/HeroPop/slot_0");
        Engine.Run(0.2f);
        GameObject item = hero.Bag.transform.GetChild(0).gameObject;
        Assert.Equal("LV1", item.GetComponent<BagSlot>().levelText.text);
        item.SendMessage("OnDragStart");
        UICamera.hoveredObject = hero.slot[0].gameObject;
        item.SendMessage("OnDragEnd");
        Engine.Frame();

        BinaryReader req = Client.Request(Opcodes.TROOP_CHANGE_EQUIP);
        Assert.Equal(1, req.ReadInt32());
        Assert.Equal((int)EquipType.EQUIP_TYPE_WEAPON, req.ReadInt32());
        Assert.Equal(5001, req.ReadInt32());
        Assert.Equal("equip_301", hero.slot[0].Icon.spriteName);
        Assert.Equal("LV1", hero.slot[0].levelText.text);
        Assert.Equal(5001, Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList[1].mTroopEquipData[EquipType.EQUIP_TYPE_WEAPON].mEquipData.tEquipId);
    }

    /// <summary>C2 Level up gear: the equipped weapon's popup, one level for silver.</summary>
    [Fact]
    public void LevelsUpTheEquippedWeapon()
    {
        HeroShowManger hero = OpenSeatHero("on 1400\n" + Equip(805, 301, 5001, 2) + "\n1400 0\n", Equip(803, 301, 5001, 1), Seat(5001));

        Client.Click("UIRoot/HeroPop/slot_0");
        Client.Click("UIRoot/EquipLevelUp/levelUpPart/ConfirmBtn");
        Assert.Equal(5001, Client.Request(Opcodes.EQUIP_UP_LV).ReadInt32());
        Client.Until(() => hero.slot[0].levelText.text == "LV2", "the slot at level 2");

        Assert.Equal(2, Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[5001].tLv);
        Assert.Contains("2", Client.Find("UIRoot/EquipLevelUp/levelUpPart/equipLevel").GetComponent<UILabel>().text);
    }

    /// <summary>C3 Evolve gear: the weapon's popup turns the Iron Sword into the Steel Sword for silver and two Soul Pills.</summary>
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
        Assert.Equal(305, Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[5001].tEquipProId);
    }

    /// <summary>C4 Socket a gem: the weapon's first socket takes the Ruby Lv1 from the bag.</summary>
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

        Assert.Equal(1001, Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[5001].mEquipSlotDataList[0].mGemData.tGemProId);
        Assert.False(Singleton<UserDataManager>.Instance.mKitBagDataManager.mGemDataList.ContainsKey(1001));
    }

    /// <summary>C5 Compose gems: from the bag, three Ruby Lv1 and a Polish Scroll become a Ruby Lv2.</summary>
    [Fact]
    public void ComposesRubiesFromTheBag()
    {
        Client.EnterLobby("on 813\n808 0 i:1 i:1001\n806 0 i:1 i:1002 i:0 i:1\n813 0 i:1002\n");
        Client.Push("802 0 i:1 i:1001 i:0 i:3");
        Client.Push("801 0 i:1 i:105 i:1 i:0");
        // The bag is opened by a scene-wired city building (BtnTips).
        BagManager bag = PopViewManager.CreatePopPanel("Lobby/KitbagPop").GetComponent<BagManager>();
        Engine.Frame();
        Click(bag.Bag4.transform.GetChild(0).gameObject);
        Client.Find("UIRoot/KitbagPop/GemCompose").SendMessage("OnClick");
        // In the prefab the carousel's centring sits on its grid.
        GemCompose compose = Client.Find("UIRoot/GemCompose").GetComponent<GemCompose>();
        compose.ComposeDes.center = compose.selectGrid.GetComponent<UICenterOnChild>();
        Engine.Run(0.2f);
        Assert.Equal("3/3", Client.Find("UIRoot/GemCompose/ComposeDes/GemBeforeNum").GetComponent<UILabel>().text);
        Client.Click("UIRoot/GemCompose/btn");

        Assert.Equal(1001, Client.Request(Opcodes.KIT_BAG_GEM_COMPOSE).ReadInt32());
        Client.Until(() => GameObject.Find("UIRoot/GemComposeSuccess") != null, "the compose success popup");
        Assert.Equal("Ruby Lv2", Client.Find("UIRoot/GemComposeSuccess/GemName").GetComponent<UILabel>().text);
        Assert.Equal(1, Singleton<UserDataManager>.Instance.mKitBagDataManager.mGemDataList[1002].mNum);
    }

    /// <summary>C7 Tiger runes: a draw brings the Tiger Tally of Might into the rune bag, where it is levelled up with rune experience.</summary>
    [Fact]
    public void DrawsARuneAndLevelsItUp()
    {
        Client.EnterLobby("on 4900\n4904 0 i:3 i:1001 i:1001 i:1001 i:0\n4901 0 i:1 i:7001 i:801 i:1 i:0\n4903 0 i:1 i:7001 i:801 i:1 i:0\n4900 0\n"
            + "on 4910\n4903 0 i:1 i:7001 i:801 i:2 i:0\n104 0 i:1 i:20 i:400\n4910 0\n");
        // Own guild member entry (LEAGUE_USER_CHANGE): 500 contribution; rune experience 500.
        Client.Push("4811 0 i:1 i:10001 s:Liubei i:10 i:101 i:1 i:4001 i:1000 i:500 i:500 i:0");
        Client.Push("104 0 i:1 i:20 i:500");
        // The rune screen is opened from the guild screen.
        PopViewManager.CreatePopPanel("Lobby/TigerRune");
        Engine.Frame();
        Client.Click("UIRoot/TigerRune/runeGamePanel/startRuneGameBtn");
        Client.Request(Opcodes.RUNES_EXCHANGE);
        Client.Until(() => Singleton<UserDataManager>.Instance.mRunesDataManager.mRunesDataList.Count == 1, "the drawn rune");
        Assert.Equal(3, Singleton<UserDataManager>.Instance.mRunesDataManager.mRewardRunesBaseProList.Count);

        Client.Click("UIRoot/TigerRune/runeBagBtn");
        RuneHero bag = Client.Find("UIRoot/TigerRune/RuneBag").GetComponent<RuneHero>();
        Engine.Frame();
        Assert.Equal("1 / ", bag.runesNumLabel.text.Substring(0, 4));
        Click(bag.runesGrid.transform.GetChild(0).gameObject);
        Assert.Equal("Tiger Tally of Might LV1", bag.runesIntroduce.nameLabel.text);
        Click(bag.runesIntroduce.levelUpBtn);

        Assert.Equal(7001, Client.Request(Opcodes.RUNES_UP_LV).ReadInt32());
        Client.Until(() => bag.runesIntroduce.nameLabel.text == "Tiger Tally of Might LV2", "the rune at level 2");
    }

    /// <summary>An effect panel's prefab holds a fly-in and a scale tween on each of its slots.</summary>
    static void AddSlotTweens(Component[] slots)
    {
        foreach (Component slot in slots)
        {
            slot.gameObject.AddComponent<TweenPosition>();
            slot.gameObject.AddComponent<TweenScale>();
        }
    }

    static void Click(GameObject go)
    {
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Engine.Frame();
    }

    /// <summary>C6 Forge a relic weapon: the god-weapon list's forge button, then the forge button, turns the Tiger Sword and five Forge Stones into Dragon Blade.</summary>
    [Fact]
    public void ForgesARelicWeapon()
    {
        Client.EnterLobby("on 7500\n" + Equip(805, 311, 5003, 1) + "\n807 0 i:1 i:107\n7500 0\n");
        Client.Push(Equip(803, 306, 5003, 1));
        Client.Push("801 0 i:2 i:107 i:5 i:0 i:101 i:3 i:0");
        // The god-weapon door is a scene-wired lobby button (PopJumpControl).
        PopViewManager.CreatePopPanel("Lobby/MagicGodSelectPanel");
        GameObject prefab = (GameObject)Resources.Load("PopView/Lobby/GodWeaponForfingPanel", typeof(GameObject));
        AddSlotTweens(prefab.GetComponent<GodWeaponForfingManager>().mForfingEffectPanel.mGodWeaponMatItem);
        Engine.Frame();
        Client.Click("UIRoot/MagicGodSelectPanel/mGrid/mWaiSelectItem(Clone)/mForgingBtn");
        Assert.Equal("5/5", Client.Find("UIRoot/GodWeaponForfingPanel/mGodWeaponMatItem_0/mNumLab").GetComponent<UILabel>().text);
        Client.Click("UIRoot/GodWeaponForfingPanel/mForgingBtn");

        BinaryReader req = Client.Request(Opcodes.RELIC_FORGE);
        Assert.Equal(2, req.ReadInt32());
        Assert.Equal(5003, req.ReadInt32());
        Client.Until(() => GameObject.Find("UIRoot/GodWeaponDetailsPanel") != null, "the forged relic's details");
        Assert.Equal("Dragon Blade", Client.Find("UIRoot/GodWeaponDetailsPanel/weaponNameLab").GetComponent<UILabel>().text.Replace("\n", ""));
        Assert.Null(GameObject.Find("UIRoot/GodWeaponForfingPanel"));
        Assert.Equal(311, Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[5003].tEquipProId);
    }

    /// <summary>C6 Advance a relic weapon: the god-weapon list's break button, then the breach button, turns Dragon Blade into Dragon Blade II.</summary>
    [Fact]
    public void AdvancesARelicWeapon()
    {
        Client.EnterLobby("on 7501\n" + Equip(805, 312, 5002, 1) + "\n7501 0\n");
        Client.Push(Equip(803, 311, 5002, 1));
        // The god-weapon door is a scene-wired lobby button (PopJumpControl).
        PopViewManager.CreatePopPanel("Lobby/MagicGodSelectPanel");
        GameObject prefab = (GameObject)Resources.Load("PopView/Lobby/GodWeaponBreakPanel", typeof(GameObject));
        AddSlotTweens(prefab.GetComponent<GodWeaponBreakManager>().mGodWeaponBreakEffectManger.mGodWeapon);
        Engine.Frame();
        Client.Click("UIRoot/MagicGodSelectPanel/mGrid/mWaiSelectItem(Clone)/mBreakBtn");
        Client.Click("UIRoot/GodWeaponBreakPanel/mBreachBtn");

        Assert.Equal(5002, Client.Request(Opcodes.RELIC_ADVANCED).ReadInt32());
        UILabel name = Client.Find("UIRoot/GodWeaponBreakPanel/mWeaponNameLab").GetComponent<UILabel>();
        Client.Until(() => name.text.Replace("\n", "") == "Dragon Blade II", "the advanced relic's name");
        Assert.Equal(312, Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[5002].tEquipProId);
    }
}
