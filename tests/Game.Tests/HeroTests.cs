using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>B. Heroes and formation: roster, formation, level, evolve, stars, summon, decompose, skills, troops, handbook, fate, star souls.</summary>
public class HeroTests
{
    // Init packets. Rankers 1-3 (id, atk/hp/defend levels). A hero is (id, pro, lv, skill, ranker,
    // leader, atk, hp, atk sort, 3 skill slots, star, star exp, power, 3 offer heroes, lent to).
    // Seats are (seat, hero, 4 equips, soldiers). Items are (item, count, temporary).
    const string Rankers = "1100 0 i:3 i:1 i:1 i:1 i:1 i:2 i:1 i:1 i:1 i:3 i:1 i:1 i:1";
    const string Heroes = "200 0 i:3 " + ZhaoYun + " " + XiahouDun + " " + ZhangLiao;
    const string ZhaoYun = "i:1 i:201 i:8 i:2001 i:3 i:500 i:1000 i:1000 i:110 i:0 i:0 i:0 i:1 i:5 i:900 i:0 i:0 i:0 i:0";
    const string XiahouDun = "i:2 i:101 i:5 i:2001 i:1 i:500 i:1000 i:1000 i:100 i:0 i:0 i:0 i:0 i:0 i:600 i:0 i:0 i:0 i:0";
    const string ZhangLiao = "i:3 i:102 i:3 i:2031 i:3 i:400 i:1000 i:1000 i:100 i:0 i:0 i:0 i:0 i:0 i:300 i:0 i:0 i:0 i:0";
    const string Seats = "300 0 i:2 i:1 i:1 i:0 i:0 i:0 i:0 i:100 i:2 i:0 i:0 i:0 i:0 i:0 i:0";
    const string Items = "801 0 i:2 i:101 i:10 i:0 i:2201 i:45 i:0";

    /// <summary>The Lobby with the init packets above and init (frames sent before USER_ENTER_LOBBY), plus extra reply-script entries.</summary>
    static void EnterLobby(string init = "", string extra = "")
    {
        Client.EnterLobby(extra, string.Join("\n", Rankers, Heroes, Seats, Items, init));
    }

    static void Click(Component c)
    {
        Client.Click(c.gameObject);
    }

    /// <summary>The component of a grid's i-th row (rows hold placeholder views of their own).</summary>
    static T Row<T>(Component grid, int i = 0)
    {
        return grid.transform.GetChild(i).GetComponent<T>();
    }

    static UserDataManager Data { get { return Singleton<UserDataManager>.Instance; } }

    /// <summary>The hero house (floor 506).</summary>
    static SelectHeroManager OpenHeroHouse()
    {
        Client.ClickBuilding(506);
        return SelectHeroManager.instance;
    }

    /// <summary>The hero house, then the detail screen of a hero (seated or in reserve).</summary>
    static HeroShowManger OpenHero(int heroId)
    {
        SelectHeroManager select = OpenHeroHouse();
        Click(select.dianJiangDic.ContainsKey(heroId) ? select.dianJiangDic[heroId] : select.wuJiangDic[heroId]);
        Engine.Run(0.2f);
        return Client.Find("UIRoot/HeroPop").GetComponent<HeroShowManger>();
    }

    static T Popup<T>(string name)
    {
        return Client.Find("UIRoot/" + name).GetComponent<T>();
    }

    static BinaryReader Request(Opcodes opcode, out int first)
    {
        BinaryReader r = Client.Request(opcode);
        first = r.ReadInt32();
        return r;
    }

    static string Tip { get { return PopViewManager.Instance.textTips.gameObject.activeSelf ? PopViewManager.Instance.textTips.text : null; } }

    /// <summary>View the hero roster and hero details.</summary>
    [Fact]
    public void RosterAndHeroDetails()
    {
        EnterLobby();
        SelectHeroManager select = OpenHeroHouse();

        Assert.Equal("Heroes: 3/" + Data.heroDataManager.GetHeroMaxNum(), select.HeroNumber.text);
        Assert.Equal(new[] { 1 }, select.dianJiangDic.Keys.ToArray());
        Assert.Equal(new[] { 2, 3 }, select.wuJiangDic.Keys.OrderBy(k => k).ToArray());
        Assert.Equal("8", select.dianJiangDic[1].heroLevel.text);
        Assert.EndsWith("Zhao Yun", select.dianJiangDic[1].heroName.text);
        // the use and decompose buttons wait for their modes, the glow lights only the empty seat (heroes wait); no unused check mark
        Assert.All(new[] { "1/CheckSprite", "1/shangZhengBtn", "1/fenjieBtn", "zb3/light" }, t => Assert.Null(GameObject.Find("UIRoot/SelectHeroPop/dianJiangTai/" + t)));
        Assert.All(select.wuJiangDic.Values, p => Assert.False(p.shangZhengBtn.gameObject.activeSelf || p.fenjieBtn.activeSelf || p.light.activeSelf));
        Assert.True(Client.Find("UIRoot/SelectHeroPop/dianJiangTai/2").GetComponent<HeroPosition>().light.activeSelf);
        Assert.Null(GameObject.Find("UIRoot/SelectHeroPop/NoUseBtn")); // the take-off button waits for a seated hero's change
        // the reserve tab is on at open, its page shown; the seat tab turns it off (one group)
        Assert.Equal("1/1", Client.Find("UIRoot/SelectHeroPop/PageNum").GetComponent<UILabel>().text);
        Assert.True(select.wuJiangfuBtn.value && !select.dianJiangTaiBtn.value);
        Client.Click("UIRoot/SelectHeroPop/dianJiangTaiBtn");
        Assert.True(select.dianJiangTaiBtn.value && !select.wuJiangfuBtn.value);

        HeroShowManger show = OpenHero(1);
        Assert.EndsWith("Zhao Yun", show.heroName.text);
        Assert.Equal("LV 8", show.heroLevel.text);
        Assert.Equal("5/" + Data.heroDataManager.heroDataList[1].GetUpStartCostExp(), show.chipLaber.text);
        // the cards (laid out by the seat and reserve rows, the grids), the stars and the bag's rows are copies of their prefabs: no bare template shows
        Assert.All(new[] { "SelectHeroPop/HeroPerfab", "SelectHeroPop/grid_0", "HeroPop/xingxing", "HeroPop/prefab", "HeroPop/mMagicPrefab" }, t => Assert.Null(GameObject.Find("UIRoot/" + t)));
        // no duplicate tween manager, no unused label or medal detail, no arena player name, no slot glow (no gear in the bag); the lists, the bag and the bonds wait for their buttons
        Assert.All(new[] { "bagTweenManager", "heroExprience", "heroHead", "FriendChipBtn", "mMagicGoodsDetail", "playerNameLabel", "SKillList", "HeroDetailList", "slot_0/Laber", "slot_0/light", "mSlotMagic_0/light", "mSlotMagic_0/CanFillNumber", "Package", "Bag", "scrollView", "FriendChip" },
            t => Assert.Null(GameObject.Find("UIRoot/HeroPop/" + t)));
        Assert.NotNull(GameObject.Find("UIRoot/HeroPop/NextBtn")); // a seated hero's way to the next seat
        Client.Click("UIRoot/HeroPop/DetailBtn");
        Assert.True(show.heroDetai.gameObject.activeInHierarchy);
        Assert.Null(GameObject.Find("UIRoot/HeroPop/HeroDetailList/heroDetai/mFriendChipShowManager/friengList")); // the bonds' rows, no row template
    }

    /// <summary>Set up the formation: deploy a hero on an empty seat (the team power shown grows), then swap two seats
    /// by dragging and close the formation.</summary>
    [Fact]
    public void DeployHeroAndSwapSeats()
    {
        EnterLobby(extra: "on 303\n303 0 i:2 i:1 i:2 i:0 i:0 i:0 i:0 i:0 i:2 i:1 i:0 i:0 i:0 i:0 i:100");
        SelectHeroManager select = OpenHeroHouse();
        Assert.Equal("1086", Client.Find("UIRoot/SelectHeroPop/FightEffectLabel").GetComponent<UILabel>().text);

        Client.Click("UIRoot/SelectHeroPop/dianJiangTai/2");
        Click(select.wuJiangDic[2].shangZhengBtn);
        int seat;
        Assert.Equal(2, Request(Opcodes.TROOP_HERO_CHANGE, out seat).ReadInt32());
        Assert.Equal(2, seat);
        Assert.Equal(2, Data.troopDataManager.mTroopSeatDataList[2].tHeroId);
        Assert.Equal(new[] { 1, 2 }, select.dianJiangDic.Keys.OrderBy(k => k).ToArray());
        Assert.Equal("2177", Client.Find("UIRoot/SelectHeroPop/FightEffectLabel").GetComponent<UILabel>().text);

        Client.Click("UIRoot/SelectHeroPop/zhengXing");
        Engine.Run(0.2f);
        TrooperManager troop = Client.Find("UIRoot/SelectHeroPop/troopPosition/NineTroopPop(Clone)").GetComponent<TrooperManager>();
        Assert.Equal("Zhao Yun", troop.position[0].heroName.text);
        Assert.Null(GameObject.Find("UIRoot/SelectHeroPop/troopPosition/NineTroopPop(Clone)/position_0/pic")); // no unused picture
        UICamera.Drag(troop.position[0].gameObject, troop.position[1].gameObject);
        Engine.Run(0.5f);

        int src;
        Assert.Equal(2, Request(Opcodes.TROOP_SEAT_CHANGE, out src).ReadInt32());
        Assert.Equal(1, src);
        Assert.Equal("Xiahou Dun", troop.position[0].heroName.text);
        Assert.Equal("Zhao Yun", troop.position[1].heroName.text);
        Assert.Equal(2, Data.troopDataManager.mTroopSeatDataList[1].tHeroId);
        Assert.Equal(1, Data.troopDataManager.mTroopSeatDataList[2].tHeroId);
        Client.Click("UIRoot/SelectHeroPop/troopPosition/NineTroopPop(Clone)/CloseBtn");
        Assert.Null(GameObject.Find("UIRoot/SelectHeroPop/troopPosition/NineTroopPop(Clone)"));
    }

    /// <summary>
    /// Rules: the last hero can't leave the troop, and a hero can't join it next to one of the
    /// same name; both are refused locally with the ErrCodePro text, and nothing is sent.
    /// </summary>
    [Fact]
    public void FormationRefusals()
    {
        // Hero 4: a second Zhao Yun.
        EnterLobby("201 0 i:1 " + ZhaoYun.Replace("i:1 i:201", "i:4 i:201"));
        OpenHero(1);
        Client.Click("UIRoot/HeroPop/ChangeBtn");
        Client.Click("UIRoot/SelectHeroPop/NoUseBtn");
        Assert.Equal("Troop hero empty.", Tip);
        Assert.Equal(1, Data.troopDataManager.mTroopSeatDataList[1].tHeroId);

        Client.Click("UIRoot/SelectHeroPop/dianJiangTai/2");
        Click(SelectHeroManager.instance.wuJiangDic[4].shangZhengBtn);
        Assert.Equal("A hero of the same name is already in the troop.", Tip);
        Assert.Equal(0, Data.troopDataManager.mTroopSeatDataList[2].tHeroId);
        Assert.DoesNotContain((short)Opcodes.TROOP_HERO_CHANGE, Client.Sent());
    }

    /// <summary>Level up a hero: the exploit cost is paid, the labels follow the reply, the level-up effect plays.</summary>
    [Fact]
    public void LevelUpHero()
    {
        EnterLobby(extra: "on 202\n201 0 i:1 " + ZhaoYun.Replace("i:201 i:8", "i:201 i:9") + "\n104 0 i:1 i:6 i:720\n202 0 i:1");
        OpenHero(1);
        Client.Click("UIRoot/HeroPop/LevelUpBtn");
        HeroLevelUpManager levelUp = Popup<HeroLevelUpManager>("HeroLevelUp");
        Assert.Contains("800", levelUp.store.text);
        Assert.EndsWith("80", levelUp.need.text);
        Assert.All(new[] { "CheckSprite", "shangZhengBtn", "fenjieBtn", "light" }, t => Assert.Null(GameObject.Find("UIRoot/HeroLevelUp/heroDetail/" + t))); // the card, no hero house buttons

        Click(levelUp.LevelUpBtn);
        Engine.Run(1);

        int hero;
        Request(Opcodes.HERO_UP_LV, out hero);
        Assert.Equal(1, hero);
        Assert.Equal(9, Data.heroDataManager.heroDataList[1].tLv);
        Assert.Equal(720, Data.mUserAttr.GetAttr(AttrType.ATTR_EXPLOLT));
        Assert.Contains("720", levelUp.store.text);
        Assert.EndsWith("90", levelUp.need.text);
        Assert.Equal("LV 9", Client.Find("UIRoot/HeroPop").GetComponent<HeroShowManger>().heroLevel.text);
        Assert.Equal("9", SelectHeroManager.instance.dianJiangDic[1].heroLevel.text);
        Assert.NotNull(levelUp.trans.transform.FindChild("LevelUpPanel(Clone)"));
        // the Lobby's team-power popup counts up to the new total
        string power = Data.troopDataManager.GetSumBattleEffect(true).ToString();
        Client.Until(() => GameObject.Find("LobbyManager/BattaleEffectShow/showPanel/number/valueLabel")?.GetComponent<UILabel>().text == power, "the team power " + power);

        // Closing the level-up and the hero screen leaves the hero house working: a reserve hero opens.
        Client.Click("UIRoot/HeroLevelUp/backGroud");
        Client.Click("UIRoot/HeroPop/CloseBtn");
        Click(SelectHeroManager.instance.wuJiangDic[2]);
        Engine.Run(0.2f);
        Assert.Equal("LV 5", Client.Find("UIRoot/HeroPop").GetComponent<HeroShowManger>().heroLevel.text);
    }

    /// <summary>Rules: with too little exploit the level-up sends nothing and offers to buy it (GoldPointPanel).</summary>
    [Fact]
    public void LevelUpShortOfExploit()
    {
        EnterLobby("104 0 i:1 i:6 i:50");
        OpenHero(1);
        Client.Click("UIRoot/HeroPop/LevelUpBtn");
        Client.Click("UIRoot/HeroLevelUp/LevelUpBtn");
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");

        Assert.NotNull(GameObject.Find("UIRoot/GoldPointPanel"));
        Assert.DoesNotContain((short)Opcodes.HERO_UP_LV, Client.Sent());
    }

    /// <summary>Evolve a hero: items and silver are paid, the success popup shows the stats before and after.</summary>
    [Fact]
    public void EvolveHero()
    {
        string lv60 = XiahouDun.Replace("i:101 i:5", "i:101 i:60");
        EnterLobby("201 0 i:1 " + lv60,
            "on 203\n201 0 i:1 " + lv60.Replace("i:101 i:60", "i:111 i:60") + "\n804 0 i:1 i:101 i:6 i:0\n104 0 i:1 i:3 i:1000\n203 0 i:2");
        HeroPro before = Data.downLoadDataManager.heroProList[101], after = Data.downLoadDataManager.heroProList[111];
        int star = Data.heroDataManager.heroDataList[2].MOfficerStarPro.tId;
        OpenHero(2);
        Client.Click("UIRoot/HeroPop/EvolutionBtn");
        HeroEvolveManager evolve = Popup<HeroEvolveManager>("HeroEvolve");
        Assert.EndsWith("4000", evolve.Cost.text);
        Assert.All(new[] { "prefab1", "Step1/EvolvePosition(Clone)/equipment_Evolve", "Tip" }, t => Assert.Null(GameObject.Find("UIRoot/HeroEvolve/" + t))); // the cost slot, no bare template or gear part in it

        Click(evolve.EvolveBtn);
        Engine.Run(1);

        int hero;
        Assert.Equal(0, Request(Opcodes.HERO_TURN, out hero).ReadInt32());
        Assert.Equal(2, hero);
        Assert.Equal(111, Data.heroDataManager.heroDataList[2].tHeroProId);
        Assert.Equal(6, Data.mKitBagDataManager.mItemDataList[101].tNum);
        HeroEvolveSuccess success = Client.Find("UIRoot/HeroEvolveSuccess").GetComponent<HeroEvolveSuccess>();
        Assert.Equal("Xiahou Dun", success.heroName.text);
        Assert.Equal(before.GetAdditionData(60, star).atk.ToString(), success.tongshuaiBefore.text);
        Assert.Equal(after.GetAdditionData(60, star).atk.ToString(), success.tongshuaiAfter.text);
        Assert.Null(GameObject.Find("UIRoot/HeroEvolveSuccess/xingxing") ?? GameObject.Find("UIRoot/HeroEvolveSuccess/SkillEnable")); // no bare star template, no unused label
    }

    /// <summary>Rules: a hero below its top level can't evolve: the ErrCodePro text, nothing sent.</summary>
    [Fact]
    public void EvolveNeedsTopLevel()
    {
        EnterLobby();
        OpenHero(2);
        Client.Click("UIRoot/HeroPop/EvolutionBtn");
        Client.Click("UIRoot/HeroEvolve/EvolveBtn");

        Assert.Equal("The hero must reach the highest level first.", Tip);
        Assert.DoesNotContain((short)Opcodes.HERO_TURN, Client.Sent());
    }

    /// <summary>B5a Promote a hero's star rank from its own shards.</summary>
    [Fact]
    public void B5a_PromoteStarRank()
    {
        EnterLobby(extra: "on 206\n201 0 i:1 " + ZhaoYun.Replace("i:1 i:5 i:900", "i:2 i:0 i:900") + "\n804 0 i:1 i:2201 i:25 i:0\n206 0 i:1");
        OpenHero(1);
        Client.Click("UIRoot/HeroPop/PromotionBtn");
        PromotionShow promotion = Client.Find("UIRoot/PromotionPop").GetComponent<PromotionShow>();
        int need = Data.downLoadDataManager.mOfficerStarProList[2].tUplvNeedExp;
        Assert.Equal("45/" + need, promotion.chipNumber.text);
        Assert.Equal("Banneret", promotion.guanJueLaber.text); // the title star 2 asks for

        Click(promotion.confirmBtn);
        Engine.Run(1);

        int hero;
        Request(Opcodes.HERO_UP_STAR, out hero);
        Assert.Equal(1, hero);
        Assert.Equal(2, Data.heroDataManager.heroDataList[1].mOfficerStarPro.tId);
        Assert.Equal("25/" + Data.downLoadDataManager.mOfficerStarProList[3].tUplvNeedExp, promotion.chipNumber.text);
        Assert.Equal("Zhao Yun", Client.Find("UIRoot/GetHeroPop").GetComponent<GetHeroManager>().heroName.text);
        Assert.Null(GameObject.Find("UIRoot/GetHeroPop/xingxing")); // the stars, no bare star template
        Assert.Null(GameObject.Find("UIRoot/PromotionPop/xingxing"));
    }

    /// <summary>B5b Raise a hero's stars by feeding shards (the lobby's star-up button): from four stars to the top, six.</summary>
    [Fact]
    public void B5b_StarUpByFeedingShards()
    {
        EnterLobby("201 0 i:1 " + ZhaoYun.Replace("i:1 i:5 i:900", "i:4 i:0 i:900"), "on 209\n201 0 i:1 " + ZhaoYun.Replace("i:1 i:5 i:900", "i:6 i:0 i:900") + "\n804 0 i:1 i:2201 i:15 i:0\n104 0 i:1 i:3 i:4000\n209 0");
        Client.Click("LobbyManager/chipUpBtn");
        Engine.Run(0.2f);
        ChipUpManager chipUp = ChipUpManager.instance;
        Assert.All(new[] { "selectHeroPanel", "usedBack", "usedLab" }, t => Assert.Null(GameObject.Find("UIRoot/ChipUpPanel/" + t))); // no hero picker, no own-shards note before the pick
        Click(chipUp.selectHeroBtn.transform);
        Engine.Run(0.2f);
        ChipSelectHero picker = chipUp.selectHeroPanel.GetComponent<ChipSelectHero>();
        Assert.Null(GameObject.Find("UIRoot/ChipUpPanel/" + picker.name + "/prefab")); // the heroes, no row template
        Click(picker.grid.transform.GetChild(0));
        Assert.Equal("Zhao Yun", chipUp.heroName.text);
        Assert.True(chipUp.usedLab.gameObject.activeInHierarchy);

        ChipUpPrefab shards = chipUp.grid.GetComponentsInChildren<ChipUpPrefab>().First();
        for (int i = 0; i < 4; i++) Click(shards); // 10 a click; past five stars the fourth finds six full
        Engine.Run(1);
        Assert.Equal("30/45", shards.Number.text);
        Assert.Equal("1/1", chipUp.barText.text);
        Assert.Null(GameObject.Find("UIRoot/ChipUpPanel/chipPrefab") ?? GameObject.Find("UIRoot/ChipUpPanel/ChipNum")); // rows and gain labels, no templates
        Click(chipUp.confirmBtn.transform);

        int hero;
        BinaryReader r = Request(Opcodes.HERO_UP_STAR_2, out hero);
        Assert.Equal(1, hero);
        Assert.Equal(1, r.ReadInt32());
        Assert.Equal(2201, r.ReadInt32());
        Assert.Equal(30, r.ReadInt32()); // the count the row shows
        Engine.Run(1);
        Assert.Equal(6, Data.heroDataManager.heroDataList[1].mOfficerStarPro.tId);
        Assert.Equal(Color.white, chipUp.star[5].color);
        Assert.Equal(6, chipUp.GetComponentsInChildren<UISprite>().Count(s => s.name.StartsWith("star_"))); // a star a level, up to six
    }

    /// <summary>Summon a hero from shards: the bag's compose button, the colour picked, the new hero shown.</summary>
    [Fact]
    public void SummonHeroFromShards()
    {
        EnterLobby(extra: "on 812\n201 0 i:1 " + ZhaoYun.Replace("i:1 i:201 i:8", "i:4 i:201 i:1") + "\n804 0 i:1 i:2201 i:5 i:0\n812 0 i:4");
        BagManager bag = Client.OpenBag();
        Client.Click("UIRoot/KitbagPop/Suipian");
        Click(Row<BagSlot>(bag.Bag3.transform));
        Click(bag.ComposeBtn.transform);
        ItemComposeHero compose = Client.Find("UIRoot/NewHeroCompose").GetComponent<ItemComposeHero>();
        Assert.Equal(1, compose.grid.transform.childCount);
        Assert.Null(GameObject.Find("UIRoot/NewHeroCompose/prefab")); // the colour's row, no row template
        HeroComposePosition zhaoYun = Row<HeroComposePosition>(compose.grid);
        Assert.Equal("[00FF00]45[-]/40", zhaoYun.Num.text);

        Click(zhaoYun.ComposeBtn.transform);
        Engine.Run(1);

        int item;
        Assert.Equal((int)HeroColorTypeEnum.HERO_COLOR_BLUE, Request(Opcodes.KIT_BAG_CHIP_USE, out item).ReadInt32());
        Assert.Equal(2201, item);
        Assert.True(Data.heroDataManager.heroDataList.ContainsKey(4));
        Assert.Equal(5, Data.mKitBagDataManager.mItemDataList[2201].tNum);
        GetHeroManager got = Client.Find("UIRoot/GetHeroPop").GetComponent<GetHeroManager>();
        Assert.Equal(new[] { "Zhao Yun", "New hero!" }, new[] { got.heroName.text, got.title.text });
        Assert.Null(GameObject.Find("UIRoot/NewHeroCompose"));
    }

    /// <summary>Decompose a hero into shards from the hero house: the tip lists what comes back.</summary>
    [Fact]
    public void DecomposeHero()
    {
        EnterLobby(extra: "on 205\n204 0 i:1 i:3\n804 0 i:1 i:2102 i:5 i:0\n205 0");
        SelectHeroManager select = OpenHeroHouse();
        Click(select.fenjieToggle);
        Click(select.wuJiangDic[3].fenjieBtn.transform);
        Assert.StartsWith("You got " + Data.downLoadDataManager.heroProList[102].GetSaleRewardChip(null) + " x [8B00FF]Zhang Liao Shard", Tip);
        Engine.Run(1);

        int hero;
        Request(Opcodes.HERO_SEND, out hero);
        Assert.Equal(3, hero);
        Assert.False(Data.heroDataManager.heroDataList.ContainsKey(3));
        Assert.Equal(5, Data.mKitBagDataManager.mItemDataList[2102].tNum);
        Assert.Equal(new[] { 2 }, select.wuJiangDic.Keys.ToArray());
    }

    /// <summary>Dismiss a hero from its details: the popup shows its four skills (main and three slots), the confirm sends HERO_SEND.</summary>
    [Fact]
    public void DismissFromDetails()
    {
        EnterLobby(extra: "on 205\n204 0 i:1 i:3\n205 0");
        OpenHero(3);
        Client.Click("UIRoot/HeroPop/sellBtn");
        SellHeroManager sell = Popup<SellHeroManager>("SellHeroPop");
        Assert.Equal(new[] { "Slash", "", "", "" }, sell.heroSkillText.Select(l => l.text));
        Assert.Null(GameObject.Find("UIRoot/SellHeroPop/heroSkillPic_4")); // no bare placeholder skill
        Assert.Null(GameObject.Find("UIRoot/HeroPop/NextBtn")); // a reserve hero has no next seat
        Click(sell.confirmBtn);
        Engine.Run(1);

        int hero;
        Request(Opcodes.HERO_SEND, out hero);
        Assert.Equal(3, hero);
        Assert.Null(GameObject.Find("UIRoot/SellHeroPop"));
    }

    /// <summary>Rules: a hero whose skill is lent to another can't be sold: the tip, no sell popup, nothing sent.</summary>
    [Fact]
    public void LentSkillHeroCantBeSold()
    {
        EnterLobby("201 0 i:1 " + ZhangLiao.Substring(0, ZhangLiao.Length - 3) + "i:1");
        OpenHero(3);
        Client.Click("UIRoot/HeroPop/sellBtn");

        Assert.Equal("This skill cannot be removed.", Tip);
        Assert.Null(GameObject.Find("UIRoot/SellHeroPop"));
        Assert.DoesNotContain((short)Opcodes.HERO_SEND, Client.Sent());
    }

    /// <summary>Change a hero's skills: a red hero outside the lineup gives its skill to a slot of a seated hero.</summary>
    [Fact]
    public void ChangeSkill()
    {
        // Hero 5: a red Lu Bu (Whirlwind) in reserve.
        string luBu = "i:5 i:1111 i:20 i:2002 i:3 i:760 i:1000 i:1000 i:120 i:0 i:0 i:0 i:0 i:0 i:1500 i:0 i:0 i:0 i:0";
        EnterLobby("201 0 i:1 " + luBu, "on 1500\n201 0 i:2 " + ZhaoYun.Replace("i:900 i:0 i:0 i:0 i:0", "i:900 i:5 i:0 i:0 i:0")
            + " " + luBu.Substring(0, luBu.Length - 3) + "i:1\n1500 0 i:2002");
        OpenHero(1);
        Client.Click("UIRoot/HeroPop/SkillBtn");
        Engine.Frame();
        Client.Click("UIRoot/HeroPop/SKillList/changeBtn");
        Engine.Frame();
        // A blue hero has slot 1 open; slots 2 and 3 are locked: what opens them.
        Client.Click("UIRoot/HeroPop/NewSkillChange/2");
        Assert.Equal("Opens at gold grade", Tip);
        Client.Click("UIRoot/HeroPop/NewSkillChange/3");
        Assert.Equal("Not open", Tip);
        Client.Click("UIRoot/HeroPop/NewSkillChange/1");
        NewHeroSkill_selectSkill givers = Popup<NewHeroSkill_selectSkill>("HeroPop/NewSkillSelectHero");
        Assert.Equal(1, givers.grid.transform.childCount);
        Assert.Null(GameObject.Find("UIRoot/HeroPop/NewSkillSelectHero/heroPrefab")); // the giver's row, no bare row template
        Assert.StartsWith("Lu Bu Lv20 Whirlwind", Row<UILabel>(givers.grid).text);
        Click(Row<UILabel>(givers.grid));
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Engine.Run(1);

        int hero;
        BinaryReader r = Request(Opcodes.SKILL_CHANGE, out hero);
        Assert.Equal(1, hero);
        Assert.Equal(1, r.ReadInt32());
        Assert.Equal(5, r.ReadInt32());
        HeroSkillData slot = Data.heroDataManager.heroDataList[1].mHeroSkillDataManager.mHeroSkillDataList[1];
        Assert.Equal(2002, slot.mSkillPro.tId);
        Assert.Equal(1, Data.heroDataManager.heroDataList[5].tInHeroId);
        Assert.StartsWith("Whirlwind", Client.Find("UIRoot/HeroPop/SKillList").GetComponent<NewHeroSkillShow>().slotLabels[0].text);
        Assert.False(givers.gameObject.activeSelf);
    }

    /// <summary>A giver that already lends its skill is moved over after the EnsureReplaceSkill confirmation (1502).</summary>
    [Fact]
    public void MoveALentSkill()
    {
        EnterLobby("201 0 i:1 i:5 i:1111 i:20 i:2002 i:3 i:760 i:1000 i:1000 i:120 i:0 i:0 i:0 i:0 i:0 i:1500 i:0 i:0 i:0 i:2");
        OpenHero(1);
        Client.Click("UIRoot/HeroPop/SkillBtn");
        Client.Click("UIRoot/HeroPop/SKillList/changeBtn");
        Engine.Frame();
        Client.Click("UIRoot/HeroPop/NewSkillChange/1");
        Client.Click("UIRoot/HeroPop/NewSkillSelectHero/grid/000");
        Client.Click("UIRoot/HeroPop/NewSkillSelectHero/EnsureReplaceSkill/ensureBtn");

        int hero;
        BinaryReader r = Request((Opcodes)1502, out hero);
        Assert.Equal(new[] { 1, 1, 5 }, new[] { hero, r.ReadInt32(), r.ReadInt32() });
        Engine.Frame();
        Assert.Null(GameObject.Find("UIRoot/HeroPop/NewSkillSelectHero"));
        Assert.True(Client.Find("UIRoot/HeroPop/NewSkillChange").activeSelf);
    }

    /// <summary>
    /// Refill the troops before a battle. Blocked: nothing calls EnsurePopManager.EnsureAddRanker
    /// or TroopBattleManager.EnsureAddRanker, so no screen sends RANKER_INC_HAND. What runs: the
    /// server's refill replies update the rankers and the seats' soldier counts.
    /// </summary>
    [Fact]
    public void RefillRepliesUpdateRankersAndSeats()
    {
        EnterLobby();
        Client.Push("1101 0 i:3 i:2");
        Client.Push("1103 0 i:1 i:3 i:2 i:2 i:2");
        Client.Push("303 0 i:1 i:1 i:1 i:0 i:0 i:0 i:0 i:600");

        Assert.Equal(2, Data.mRankerDataManager.mRankeDataList[3].tAtkLv);
        Assert.Equal(600, Data.troopDataManager.mTroopSeatDataList[1].tRankerNum);
        Assert.Same(Data.heroDataManager.heroDataList[1], Data.troopDataManager.mTroopSeatDataList[1].mHeroData);
    }

    /// <summary>Browse the hero handbook: the cards by country, a card opens the hero's details.</summary>
    [Fact]
    public void BrowseHandbook()
    {
        EnterLobby("3700 0 i:1 i:201");
        Client.Click("LobbyManager/menuScrollView/IllustrationsBtn");
        Engine.Run(1);
        IllustrationManage book = Client.Find("UIRoot/Illustrations").GetComponent<IllustrationManage>();

        Assert.Equal(new[] { "Zhao Yun", "Guan Yu" }, Enumerable.Range(0, 2).Select(i => Row<IllustrationHero>(book.shuGrid.transform, i).nameLabel.text));
        Assert.Equal(1, Data.mIllustrationsDataManager.mIllustrationsDataDic[201].tIsOpen);
        Assert.Equal(0, Data.mIllustrationsDataManager.mIllustrationsDataDic[202].tIsOpen);
        Assert.Null(GameObject.Find("UIRoot/Illustrations/prefab")); // the cards, no card template
        Assert.False(Row<IllustrationHero>(book.shuGrid.transform).loveLabel.gameObject.activeInHierarchy); // no affinity level in the handbook
        Click(Row<IllustrationHero>(book.shuGrid.transform));
        Engine.Frame();
        heroInformation info = book.transform.parent.GetComponentsInChildren<heroInformation>().First(h => h.manager == book);
        Assert.Equal("Zhao Yun", info.heroName.text);
        Assert.Null(GameObject.Find("UIRoot/" + info.name + "/prefab")); // the grades and stars, no bare templates
        Assert.Null(GameObject.Find("UIRoot/" + info.name + "/xingPrefab"));
        Assert.Null(GameObject.Find("UIRoot/" + info.name + "/xingList_6")); // six star slots, as the stars go up to 6
        Assert.Null(GameObject.Find("UIRoot/" + info.name + "/friendList") ?? GameObject.Find("UIRoot/" + info.name + "/listGrid")); // no unused list
        for (int i = 0; i < 6; i++) Click(info.AddBtn);
        Assert.EndsWith(" " + (Row<IllustrationHero>(book.shuGrid.transform).data.tAtk + Data.downLoadDataManager.mOfficerStarProList[6].tAtkIncRate), info.wuli.text); // six stars' growth
        Assert.False(info.mFriendChipShowManager.friengList.activeInHierarchy); // the bonds' rows, no row template
        Assert.False(book.gameObject.activeSelf);
    }

    // Affinity of Xiahou Dun (name 101): (name, lv, exp, claimed reward lv, dice rolled, streak,
    // streak reward, shop left, shop bought); dice left 5 today; two Wine Jars (item 106).
    const string Fate = "3700 0 i:1 i:101\n3702 0 i:1 i:101 i:1 i:150 i:0 i:0 i:0 i:0 i:5 i:0\n6100 0 i:5 i:0 i:0\n804 0 i:1 i:106 i:2 i:0";

    /// <summary>The affinity screen, by the lobby menu's door.</summary>
    static DestinyManager OpenDestiny()
    {
        Client.Click("LobbyManager/menuScrollView/DestinyBtn");
        Engine.Run(1);
        return DestinyManager.Instance;
    }

    /// <summary>Raise hero affinity: a gift, then the dice game.</summary>
    [Fact]
    public void AffinityGiftAndDice()
    {
        EnterLobby(Fate, "on 6104\n3702 0 i:1 i:101 i:1 i:250 i:0 i:0 i:0 i:0 i:5 i:0\n804 0 i:1 i:106 i:1 i:0\n6104 0 i:100\n"
            + "on 6102\n3702 0 i:1 i:101 i:2 i:400 i:0 i:1 i:1 i:50 i:5 i:0\n6100 0 i:4 i:0 i:0\n6102 0 i:5 i:1");
        DestinyManager destiny = OpenDestiny();
        Assert.Equal("Xiahou Dun", destiny.heroName.text);
        Assert.Equal("50/200", destiny.powerLabel.text);
        Assert.All(new[] { "giftPrefab", "rewardPrefab", "lovePrefab", "levelUpPrefab", "illustrationManage/prefab", "illustrationHero" }, t => Assert.Null(GameObject.Find("UIRoot/Destiny/" + t))); // no templates, no bare hero card
        // the rules' and the reward's popups and a roll's result keep their parts until shown; none that no code reads
        Assert.All(new[] { "explainLabel", "explainClose", "rewardGrid", "getRewardBtn", "heroPanel", "destinyGamePart/blackSprite", "destinyGamePart/winTween1", "destinyGamePart/lostAnimator2", "destinyGamePart/winPart", "destinyGamePart/bigTween", "destinyGamePart/startTween" }, t => Assert.Null(GameObject.Find("UIRoot/Destiny/" + t)));
        Assert.Equal("1", Client.Find("UIRoot/Destiny/rewardPoint/rewardPointLabel").GetComponent<UILabel>().text); // the badge's count
        Click(destiny.explainBtn.transform);
        Client.Click("UIRoot/Destiny/explain/explainClose");
        Assert.False(destiny.explainLabel.gameObject.activeInHierarchy);

        DestinyGift wine = Assert.Single(destiny.giftGrid.GetComponentsInChildren<DestinyGift>());
        Assert.Equal("Wine Jar", wine.name.text);
        Assert.Equal("2", wine.num.text);
        Click(wine.buyBtn.transform);
        Engine.Run(2);
        int name;
        BinaryReader r = Request(Opcodes.FATE_SEND, out name);
        Assert.Equal(101, name);
        Assert.Equal(106, r.ReadInt32());
        Assert.Equal(1, r.ReadInt32());
        Assert.Equal("1", wine.num.text);
        Assert.Equal("150/200", destiny.powerLabel.text);

        DestinyGamePart game = destiny.destinyGamePart;
        Click(destiny.gameBtn);
        Click(game.startBtn.transform);
        Engine.Run(2);
        Click(game.bigBtn);
        Engine.Run(5);
        Assert.Equal(1, Request(Opcodes.FATE_DICE, out name).ReadInt32());
        Assert.Equal(101, name);
        Assert.Equal("siceNum05", game.sprite.spriteName);
        Assert.True(Data.mIllustrationsDataManager.mFateDiceBackMsg.mIsWin);
        Assert.Equal("2", destiny.levelLabel.text);
        Assert.Equal("Rolls left: 4", game.gameNumLabel.text);
        Assert.False(game.winTween1.gameObject.activeInHierarchy); // the win's effect went with the result
        Assert.Empty(destiny.GetComponentsInChildren<DestinyLove>()); // the gift's and the roll's affinity gains faded and went
    }

    /// <summary>Rules: without a gift the row offers the shop instead; nothing is sent.</summary>
    [Fact]
    public void NoGiftSendsNothing()
    {
        EnterLobby(Fate.Substring(0, Fate.LastIndexOf('\n')));
        DestinyManager destiny = OpenDestiny();
        DestinyGift jar = Assert.Single(destiny.giftGrid.GetComponentsInChildren<DestinyGift>());
        Click(jar.buyBtn.transform);

        Assert.Equal("You have no gifts. Buy some in the shop?", Client.Find("UIRoot/WindowTips").GetComponent<TipsManager>().tipsLabel.text);
        Assert.DoesNotContain((short)Opcodes.FATE_SEND, Client.Sent());
    }

    /// <summary>The star-soul screen, by the lobby menu's door.</summary>
    static StarSoulManager OpenStarSouls()
    {
        Client.Click("LobbyManager/menuScrollView/StarSoulPanelBtn");
        Engine.Run(1);
        return StarSoulManager.instace;
    }

    /// <summary>Compose star souls: a composed soul's effects; a need's drop stage swept; a soul whose items are in the bag is composed; the success popup and the redrawn seat.</summary>
    [Fact]
    public void ComposeStarSoul()
    {
        // Layer 1, seat 1 composed; one Star Scroll and one Polish Scroll (with the Soul Pills: the cost of a soul).
        string souls = "3600 0 i:1 i:1 i:0 i:0 i:0 i:0 i:0 i:0 i:0 i:0 i:0 i:0 i:0";
        // Gate 1002 (which opens star souls) won.
        EnterLobby(souls + "\n400 0 i:1 i:1002 i:1 i:1 i:3\n804 0 i:2 i:3001 i:1 i:0 i:105 i:1 i:0",
            "on 403\n404 0 i:2 i:1 i:5 i:3 i:50 i:1 i:5 i:3 i:50\n403 0\non 3601\n" + souls.Replace("i:1 i:1 i:0", "i:1 i:1 i:1") + "\n807 0 i:2 i:3001 i:105\n804 0 i:1 i:101 i:9 i:0\n3601 0");
        StarSoulManager star = OpenStarSouls();
        Assert.Equal("1/1 layers", star.layLabel.text);
        Assert.True(star.position[0].isOpen);
        Assert.True(star.position[1].light.activeSelf);
        Assert.False(star.tip.gameObject.activeSelf || star.tip2.gameObject.activeSelf); // the tips wait for a click

        Click(star.position[0]); // a composed soul: its effects
        Assert.Equal(new[] { "Attack+50", "HP+200" }, star.tip2.EffectLabel.Select(l => l.text));
        Click(star.position[1]);
        Assert.Equal("Star of Valor", star.tip.SoulName.text);
        Assert.Null(GameObject.Find("UIRoot/StarSoulPanel/tip/prefab")); // the sources' stages, no row template
        Assert.Null(GameObject.Find("UIRoot/StarSoulPanel/tip/grid") ?? GameObject.Find("UIRoot/StarSoulPanel/tip/chapterName")); // they and their chapter wait in the chooser
        Assert.Equal("Attack+50", star.tip.EffectLabel[0].text);
        Click(star.tip.SoulEffect[1]); // the Soul Pills' drop stage, swept ten times (60 stamina)
        StarGate stage = Row<StarGate>(star.tip.grid);
        Assert.Equal("Mountain Pass", stage.chapterName.text);
        Click(stage.btn.transform);
        int gate;
        Assert.Equal(10, Request(Opcodes.GATE_SWEEP, out gate).ReadInt32());
        Assert.Equal(1002, gate);
        Click(star.tip.ComposeBtn.transform);
        Engine.Run(1);

        int seat;
        Request(Opcodes.STAR_SOUL_COMPOSE, out seat);
        Assert.Equal(2, seat);
        Client.Until(() => star.position[1].isOpen, "the composed seat lit");
        Assert.Equal(1, Data.mStarSoulDataManager.mStarSoulData.mSoulIsCompose[1]);
        Assert.False(star.tip.gameObject.activeSelf);
        Assert.Equal("Star of Valor", Client.Find("UIRoot/StarComposeSuccess").GetComponent<StarComposeSuccess>().name.text);
        Assert.Null(GameObject.Find("UIRoot/StarSoulPanel/lineSprite_6") ?? GameObject.Find("UIRoot/StarSoulPanel/NumLab")); // a layer's six lines, no unused count
    }

    /// <summary>Rules: before the opening gate is cleared the star-soul button only names that gate.</summary>
    [Fact]
    public void StarSoulsLockedBeforeTheGate()
    {
        EnterLobby();
        Client.Click("LobbyManager/menuScrollView/StarSoulPanelBtn");

        GatePro gate = Data.downLoadDataManager.gateProList[Data.downLoadDataManager.GetIntProValue(IntProEnum.INT_STAR_SOUL_OPEN_GATE)];
        Assert.Equal("Clear " + gate.tName + " of " + Data.downLoadDataManager.gateChapterProList[gate.tChapterId].tName + " to open star souls.", Tip);
        Engine.Run(1);
        Assert.Null(GameObject.Find("UIRoot/StarSoulPanel"));
    }
}
