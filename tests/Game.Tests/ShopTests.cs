using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Client;

/// <summary>I. Shops and payment.</summary>
public class ShopTests
{
    /// <summary>Buy in the mall: the props tab, a tile's buy button, the quantity dialog, SHOP_BUY 1001.</summary>
    [Fact]
    public void BuysInTheMall()
    {
        Client.EnterLobby("on 1001\n1002 0 i:1 i:1 i:2\n104 0 i:1 i:5 i:160\n1001 0 i:1\n");
        Client.Click("LobbyManager/troopSettingsBtn");
        Client.Click("UIRoot/MallPanel/PropsBtn");
        Engine.Run(0.5f);
        Assert.Null(GameObject.Find("UIRoot/MallPanel/propsCom")); // the tiles, no tile template
        Commodity tile = Tiles<Commodity>("UIRoot/MallPanel/propsObj/propsGrid").First(c => c.mShopShowData.mShopPro.tId == 1);
        Click(tile.buyBtn);
        Assert.Equal("Price:20", Client.Find("UIRoot/BuyEnsurePanel/priceLab").GetComponent<UILabel>().text);
        Assert.Equal("1", Client.Find("UIRoot/BuyEnsurePanel/numInput/label").GetComponent<UILabel>().text); // the count shows
        Assert.Null(GameObject.Find("UIRoot/BuyEnsurePanel/moneySprite")); // no empty price icon beside mMoneySprite
        Client.Click("UIRoot/BuyEnsurePanel/AddBtn");
        Client.Click("UIRoot/BuyEnsurePanel/buyBtn");

        BinaryReader buy = Client.Request(Opcodes.SHOP_BUY);
        Assert.Equal(1, buy.ReadInt32());
        Assert.Equal(2, buy.ReadInt32());
        Client.Until(() => TextTip() == LabelDescManager.GetStr("NewHonorManager_OnReceive_ShowTextTips"), "the bought tip");
        Assert.Null(GameObject.Find("UIRoot/BuyEnsurePanel"));
        Assert.Equal(2, Singleton<UserDataManager>.Instance.mShopDataManager.mShopDataList[1].tNum);
        Assert.Equal(160, Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_GOLD));
        Assert.Equal(string.Format(LabelDescManager.GetStr("ShopDataManager_GetLimitStr_buytimes2"), 2, 10), tile.limit.text);
    }

    /// <summary>
    /// The mall's cost checks: gold short of the price sends nothing and offers the VIP panel;
    /// silver short of the price sends nothing and offers the silver exchange (GoldPointPanel).
    /// </summary>
    [Fact]
    public void MallRefusesABuyThePlayerCannotPay()
    {
        Client.EnterLobby();
        Client.Push("104 0 i:2 i:5 i:10 i:3 i:500");
        Client.Click("LobbyManager/troopSettingsBtn");
        Client.Click("UIRoot/MallPanel/PropsBtn");
        Engine.Run(0.5f);
        Commodity[] tiles = Tiles<Commodity>("UIRoot/MallPanel/propsObj/propsGrid");

        Click(tiles.First(c => c.mShopShowData.mShopPro.tId == 2).buyBtn);
        Client.Click("UIRoot/BuyEnsurePanel/buyBtn");
        Assert.Equal(string.Format(LabelDescManager.GetStr("GlobalModule_IsGoldEnough_ShowTips_lab"), 30, 10), WindowTip());
        Client.Click("UIRoot/WindowTips/closeBtn");
        Client.Click("UIRoot/BuyEnsurePanel/GrayBagd");

        Click(tiles.First(c => c.mShopShowData.mShopPro.tId == 3).buyBtn);
        Client.Click("UIRoot/BuyEnsurePanel/buyBtn");
        Assert.NotNull(GameObject.Find("UIRoot/BuyEnsurePanel"));
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Assert.Equal(LabelDescManager.GetStr("GoldPointManager_Init_dianjin1"), Client.Find("UIRoot/GoldPointPanel").GetComponent<GoldPointManager>().nameLabel.text);
        Engine.Run(1);
        Assert.DoesNotContain((short)Opcodes.SHOP_BUY, Client.Sent());
    }

    /// <summary>
    /// Quick-buy a missing material: the chest wheel needs a key the player lacks; the tip's
    /// confirm sends SHOP_QUICK_BUY 1003, and its reply re-runs the spin, which then sends ITEM_BOX_OPEN.
    /// </summary>
    [Fact]
    public void QuickBuysAMissingKeyAndRetries()
    {
        Client.EnterLobby("on 1003\n804 0 i:1 i:102 i:1 i:0\n104 0 i:1 i:5 i:140\n1003 0 i:4\non 1800\n"); // the box opening is not answered
        Client.Click("LobbyManager/LuckyBox");
        ChestBtnScript chest = Tiles<ChestBtnScript>("UIRoot/LuckyBoxPanel/mOutBox/chestGrid").Single();
        Click(chest.enterBtn);
        Client.Click("UIRoot/LuckyBoxPanel/mLuckGame/startBtn");

        Assert.Equal(string.Format(LabelDescManager.GetStr("GlobalModule_IsRequestEnough_quickBuyPro_formatStr"), "Bronze Key", 30, 1), WindowTip());
        Assert.DoesNotContain((short)Opcodes.ITEM_BOX_OPEN, Client.Sent());
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");

        BinaryReader quick = Client.Request(Opcodes.SHOP_QUICK_BUY);
        Assert.Equal(4, quick.ReadInt32());
        Assert.Equal(1, quick.ReadInt32());
        Assert.Equal(1, Client.Request(Opcodes.ITEM_BOX_OPEN).ReadInt32());
        Assert.Equal(102, Singleton<UserDataManager>.Instance.mShopDataManager.mShopQuickBuyMsg.mQuickBuyPro.tGoodsId);
        Assert.Equal(1, Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList[102].tNum);
    }

    /// <summary>Secret shop: the mall's MysteryShop tab enters (3400), buy one good (3404), refresh by hand for gold (3403).</summary>
    [Fact]
    public void BrowsesBuysAndRefreshesTheSecretShop()
    {
        Client.EnterLobby("on 3400\n3401 0 i:2 i:1 i:0 i:2 i:0\n3400 0 i:2 i:0\n"
            + "on 3404\n104 0 i:1 i:3 i:3000\n3404 0 i:1\n"
            + "on 3403\n3401 0 i:1 i:3 i:0\n104 0 i:1 i:5 i:180\n3403 0\n");
        Client.Click("LobbyManager/troopSettingsBtn"); // the mall opens on its MysteryShop tab
        Client.Request(Opcodes.SECRET_SHOP_ENTER);
        Client.Until(() => Tiles<StoreGoodsScript>("UIRoot/MallPanel/StorePanel/grid").Length == 2, "the goods grid");
        Engine.Frame();
        Assert.Null(GameObject.Find("UIRoot/MallPanel/StorePanel/goods")); // the goods, no goods template
        Assert.Null(GameObject.Find("UIRoot/MallPanel/StorePanel/buyTips") ?? GameObject.Find("UIRoot/MallPanel/giftObj") ?? GameObject.Find("UIRoot/MallPanel/propsObj") ?? GameObject.Find("UIRoot/MallPanel/propsGrid")); // nor the buy popup, nor the other tabs' views
        Assert.Equal(string.Format(LabelDescManager.GetStr("StoreManager_RefreshTime"), "21:00"), Client.Find("UIRoot/MallPanel/StorePanel/timeLab").GetComponent<UILabel>().text);

        StoreGoodsScript soul = Tiles<StoreGoodsScript>("UIRoot/MallPanel/StorePanel/grid").First(g => g.priceLab.text == "2000");
        Click(soul.gameObject);
        GameObject buyTips = Client.Find("UIRoot/MallPanel/StorePanel/buyTips");
        Client.Click("UIRoot/MallPanel/StorePanel/buyTips/buyBtn");
        Assert.Equal(1, Client.Request(Opcodes.SECRET_SHOP_BUY).ReadInt32());
        Client.Until(() => soul.tips.activeSelf, "the bought mark");
        Assert.Equal(1, Singleton<UserDataManager>.Instance.mSecretShopManager.mSecretShopDataList[1].tBuyNum);
        Assert.False(buyTips.activeSelf);

        Client.Click("UIRoot/MallPanel/StorePanel/refreshBtn");
        Assert.Equal(string.Format(LabelDescManager.GetStr("StoreManager_RefreshNeed"), "20"), WindowTip());
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Client.Request(Opcodes.SECRET_SHOP_REFRESH_HAND);
        Client.Until(() => Tiles<StoreGoodsScript>("UIRoot/MallPanel/StorePanel/grid").Length == 1, "the rebuilt grid");
        Assert.Equal(new[] { 3 }, Singleton<UserDataManager>.Instance.mSecretShopManager.mSecretShopDataList.Keys.ToArray());
    }

    /// <summary>Spend prestige in the arena's prestige shop: a good's button, the quantity dialog, PRESTIGE_SHOP_BUY 3802, the bought tip.</summary>
    [Fact]
    public void BuysWithPrestige()
    {
        Client.EnterLobby("on 3802\n3801 0 i:1 i:1 i:1\n104 0 i:1 i:7 i:150\n3802 0 i:1\n");
        Client.Push("104 0 i:1 i:7 i:250");
        Client.Click("LobbyManager/menuScrollView/ArenaInPanelBtn");
        Client.Until(() => GameObject.Find("UIRoot/ArenaInPanel") != null, "the arena screen");
        Engine.Frame();
        Client.Click("UIRoot/ArenaInPanel/ShopBtn");
        Assert.Equal("250", Client.Find("UIRoot/ArenaInPanel/HonorPop/prestigeLabel").GetComponent<UILabel>().text);
        // a button a category, each with its name and its sprite (chosen or not)
        HonorShowTypeBtn[] types = Tiles<HonorShowTypeBtn>("UIRoot/ArenaInPanel/HonorPop");
        Assert.Equal(new[] { "Hot", "Equipment", "Gems" }, types.Select(t => t.mUILabel.text));
        Assert.Equal(new[] { "ItemBtn_s", "ItemBtn", "ItemBtn" }, types.Select(t => t.GetComponentsInChildren<UISprite>().Single().spriteName)); // the chosen one's sprite, the others' normal one
        // the sub-categories: the all button (its label's own text) and the category's one; the goods; no templates
        Assert.Equal(new[] { "All", "Items" }, Tiles<HonorSelectShowType2>("UIRoot/ArenaInPanel/HonorPop").Select(b => b.mName.text));
        Assert.Null(GameObject.Find("UIRoot/ArenaInPanel/HonorPop/type2BtnPrefab"));
        Assert.Empty(Tiles<UISprite>("UIRoot/ArenaInPanel/HonorPop/type2Grid")); // their names only, no bare hook sprite
        Assert.Null(GameObject.Find("UIRoot/ArenaInPanel/HonorPop/goodsPrefab"));
        HonorGoodsBtn good = Tiles<HonorGoodsBtn>("UIRoot/ArenaInPanel/HonorPop/goodsGrid").First(g => g.mCostPrestige.text == "100(0/5)");
        Click(good.gameObject);
        Client.Click("UIRoot/BuyEnsurePanel/buyBtn");

        BinaryReader buy = Client.Request(Opcodes.PRESTIGE_SHOP_BUY);
        Assert.Equal(1, buy.ReadInt32());
        Assert.Equal(1, buy.ReadInt32());
        Client.Until(() => good.mCostPrestige.text == "100(1/5)", "the good's count");
        Assert.Equal("Exchange complete.", TextTip());
        Assert.Equal("150", Client.Find("UIRoot/ArenaInPanel/HonorPop/prestigeLabel").GetComponent<UILabel>().text);
    }

    /// <summary>Spend score in the wine bar's score shop: a hero for score (SCORE_BOX_EXCHANGE 5600).</summary>
    [Fact]
    public void ExchangesScoreForAHero()
    {
        Client.EnterLobby("on 5600\n104 0 i:1 i:18 i:20\n5600 0\n");
        Client.Push("104 0 i:1 i:18 i:120");
        ClickBuilding(503); // the wine bar
        Client.Click("UIRoot/WinePanel/scorBoxBtn");
        Client.Click("UIRoot/BoxIntPanel/countryBtn_1");
        BoxIntManager scoreShop = Client.Find("UIRoot/BoxIntPanel").GetComponent<BoxIntManager>();
        BoxIntScript hero = Tiles<BoxIntScript>("UIRoot/BoxIntPanel/grids_1").Single();
        Assert.Equal("Guan Yu", hero.nameLab.text);
        Assert.Null(GameObject.Find("UIRoot/BoxIntPanel/scorBoxObj") ?? GameObject.Find("UIRoot/BoxIntPanel/countryBtn_4") ?? GameObject.Find("UIRoot/BoxIntPanel/popTween")); // the heroes and the four countries' tabs, no template, no bare tween
        Click(hero.gameObject);
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Assert.Equal(1, Client.Request(Opcodes.SCORE_BOX_EXCHANGE).ReadInt32());
        Client.Until(() => GameObject.Find("UIRoot/ShowPanel") != null, "the hero shown");
        Assert.Equal(LabelDescManager.GetStr("BoxIntPanel_Background_TitleSprite_ScoreLab") + "20", scoreShop.scoreLab.text);
    }

    /// <summary>Buy silver with gold: the lobby's silver button, the exchange popup, its confirm, GOLD_EXCHANGE_BUY 4202, the history row.</summary>
    [Fact]
    public void ExchangesGoldForSilver()
    {
        Client.EnterLobby("on 4202\n4201 0 i:1 i:3 i:1\n104 0 i:2 i:5 i:190 i:3 i:6000\n4202 0\n");
        Client.Push("4200 0 i:0");
        Client.Click("LobbyManager/buySliverBtn");
        Engine.Run(0.5f);
        GoldPointManager panel = Client.Find("UIRoot/GoldPointPanel").GetComponent<GoldPointManager>();
        Assert.Equal("10", panel.needGold.text);
        Assert.Null(GameObject.Find("UIRoot/GoldPointPanel/typeSprite")); // no bare icon (the name's holder is the title's icon)
        Client.Click("UIRoot/GoldPointPanel/useBtn");
        Assert.Equal("x10", panel.ensureGoldPoint.costCountLabel.text);
        Client.Click("UIRoot/GoldPointPanel/ensureGoldPoint/ensureBtn");

        BinaryReader buy = Client.Request(Opcodes.GOLD_EXCHANGE_BUY);
        Assert.Equal(3, buy.ReadInt32());
        Assert.Equal(1, buy.ReadInt32());
        Client.Until(() => Tiles<GoldPointHistoryElem>("UIRoot/GoldPointPanel/historyGrid").Length == 1, "the history row");
        Assert.Null(GameObject.Find("UIRoot/GoldPointPanel/historyElemPrefab")); // no row template
        Assert.Equal("10", Tiles<GoldPointHistoryElem>("UIRoot/GoldPointPanel/historyGrid")[0].usedGoldNumLabel.text);
        Assert.Equal(1, Singleton<UserDataManager>.Instance.mGoldExchangeDataManager.mGoldExchangeDataDic[3].tBuyNum);
        Assert.Equal(string.Format(LabelDescManager.GetStr("GoldPointManager_InfoChange_canUsedTimeLabel"), 2, 3), panel.canUsedTimeLabel.text);
    }

    /// <summary>
    /// Daily deals in the recharge panel: the discount pack (DAILY_GOODS_DISCOUNT_BUY 7200) and a
    /// daily goods exchange (FORGING_STONE_GOODS_EXCHANGE 7300), each with its count refreshed.
    /// </summary>
    [Fact]
    public void BuysTheDailyDealAndExchangesGoods()
    {
        Client.EnterLobby("on 7200\n7201 0 i:1 i:1\n104 0 i:1 i:5 i:150\n7200 0\non 7300\n7302 0 i:1 i:1\n7300 0\n");
        Client.Push("7201 0 i:0 i:1");
        Client.Push("7301 0 i:0");
        Client.Push("104 0 i:1 i:8 i:1");
        OpenRecharge();

        Client.Click("UIRoot/RechargePanel/payBtnGrid/mrToggle");
        DailyDiscountManager deal = Client.Find("UIRoot/RechargePanel/meiObj").GetComponent<DailyDiscountManager>();
        Assert.Equal("0/1", deal.buyNumlab.text);
        Client.Click("UIRoot/RechargePanel/meiObj/buyBtn");
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Client.Request(Opcodes.DAILY_GOODS_DISCOUNT_BUY);
        Client.Until(() => deal.buyNumlab.text == "1/1", "the bought count");
        Assert.Equal(LabelDescManager.GetStr("DailyDiscount_ShowTip_BuySuccess"), TextTip());

        Client.Click("UIRoot/RechargePanel/payBtnGrid/exToggle");
        GoodsExchangeList row = Tiles<GoodsExchangeList>("UIRoot/RechargePanel/exObj/exGrid")[0];
        Assert.Null(GameObject.Find("UIRoot/RechargePanel/exObj/exListPrefab")); // no row template
        string attempts = LabelDescManager.GetStr("RobManager_InitGrid_robChance");
        Assert.Equal(attempts + "3/3", row.buyNumLab.text);
        Click(row.exchangeBtn);
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Assert.Equal(1, Client.Request(Opcodes.FORGING_STONE_GOODS_EXCHANGE).ReadInt32());
        Client.Until(() => row.buyNumLab.text == attempts + "2/3", "the exchange count");
    }

    /// <summary>The deal's rules: VIP 0 and a used-up daily count are refused with their tips and send nothing.</summary>
    [Fact]
    public void DailyDiscountRefusesLowVipAndUsedUpCount()
    {
        Client.EnterLobby();
        Client.Push("7201 0 i:0 i:1");
        OpenRecharge();
        Client.Click("UIRoot/RechargePanel/payBtnGrid/mrToggle");
        Assert.Equal("Needs a VIP level above 0", Client.Find("UIRoot/RechargePanel/meiObj").GetComponent<DailyDiscountManager>().vipLimitLab.text);
        Client.Click("UIRoot/RechargePanel/meiObj/buyBtn");
        Assert.Equal(LabelDescManager.GetStr("DailyDiscount_ShowTip_VipNotConform"), TextTip());

        Client.Push("104 0 i:1 i:8 i:1");
        Client.Push("7201 0 i:1 i:1");
        Client.Click("UIRoot/RechargePanel/meiObj/buyBtn");
        Assert.Equal(LabelDescManager.GetStr("DailyDiscount_ShowTip_BuyTimesNotEnough"), TextTip());
        Assert.Null(GameObject.Find("UIRoot/WindowTips"));
        Engine.Run(1);
        Assert.DoesNotContain((short)Opcodes.DAILY_GOODS_DISCOUNT_BUY, Client.Sent());
    }

    /// <summary>Draw from a lucky box: the wine bar's free single draw (LUCKY_BOX_GET_REWARD_ONE 4302), the result panel with the drawn
    /// goods revealed by the chest animation's events, the next draw's price, the badge; then ten draws (LUCKY_BOX_GET_REWARD_TEN 4303)
    /// whose second good is a hero: its card shows, and the other goods follow once it is closed.</summary>
    [Fact]
    public void DrawsFromALuckyBox()
    {
        Client.EnterLobby("on 4302\n4301 0 i:1 i:1 i:1 i:1765000000\n4304 0 i:1 i:1 i:103 i:2 i:1\n4302 0\n"
            + "on 4303\n4304 0 i:10 i:1 i:103 i:2 i:1 i:4 i:101 i:1 i:3" + string.Concat(Enumerable.Repeat(" i:1 i:103 i:1 i:1", 8)) + "\n4303 0\n");
        Client.Push("4300 0 i:0");
        Client.Push("104 0 i:1 i:8 i:1"); // VIP 1: the skip toggle shows, the animation not skipped
        ClickBuilding(503); // the wine bar
        Assert.Equal("[00FF00]Skip animation: off", Client.Find("UIRoot/WinePanel/ShowAminBtn/aminSwitchLab").GetComponent<UILabel>().text);
        GoldBoxScript bronze = Tiles<GoldBoxScript>("UIRoot/WinePanel/gird").First(b => b.name == "00000001");
        Assert.Null(GameObject.Find("UIRoot/WinePanel/box")); // the boxes, no box template
        Assert.Null(GameObject.Find("UIRoot/WinePanel/chostScript") ?? GameObject.Find("UIRoot/WinePanel/chostPanel")); // nor a result before a draw
        Assert.Equal("0", bronze.onePriceLabel.text);
        Click(bronze.oneBtn);

        Assert.Equal(1, Client.Request(Opcodes.LUCKY_BOX_GET_REWARD_ONE).ReadInt32());
        Client.Until(() => GameObject.Find("UIRoot/WinePanel/chostScript") != null, "the result chest");
        ChostScript result = Client.Find("UIRoot/WinePanel/chostScript").GetComponent<ChostScript>();
        Client.Until(() => result.AgainLab.text == LabelDescManager.GetStr("ChostScript_GetOne"), "the result panel");
        Assert.Equal(103, Singleton<UserDataManager>.Instance.mLuckyBoxDataManager.mRewardGoodProList.Single().mCard.GetId());
        Client.Until(() => result.BtnObj.activeInHierarchy, "the drawn goods shown and the buttons back");
        Assert.Equal("Stamina PotionX2", Tiles<WineGoodsScrpit>("UIRoot/WinePanel/chostPanel/grid").Single().name.text);
        Assert.Null(GameObject.Find("UIRoot/WinePanel/chostScript/goods")); // the chest shows no goods template
        Assert.All(new[] { "objP", "objA", "objS", "moveObj", "chostTweenS", "ChostStarS", "closeBtn" }, t => Assert.Null(GameObject.Find("UIRoot/WinePanel/chostScript/" + t))); // nor the flight's or bare tweens
        Assert.Equal("10000", result.Price.text);
        Assert.Equal("1", LobbyManager.Instance.lobbyBtnTipsLabel.text);

        Click(result.okBtn);
        Client.Push("104 0 i:1 i:3 i:100000");
        Click(bronze.tenBtn);
        Client.Request(Opcodes.LUCKY_BOX_GET_REWARD_TEN);
        Client.Until(() => result.tipsScript.gameObject.activeInHierarchy, "the hero's card");
        Assert.Equal("Xiahou Dun", result.tipsScript.nameLabel.text);
        Assert.Equal(2, Tiles<WineGoodsScrpit>("UIRoot/WinePanel/chostPanel/grid").Length);
        Engine.Run(3);
        Assert.False(result.againBtn.activeInHierarchy || result.okBtn.activeInHierarchy);
        Click(result.tipsScript.closeBtn);
        Client.Until(() => result.BtnObj.activeInHierarchy, "the other goods shown and the buttons back");
        Assert.Equal(10, Tiles<WineGoodsScrpit>("UIRoot/WinePanel/chostPanel/grid").Length);
        Assert.Equal("90000", result.Price.text);
    }

    /// <summary>Ten draws from the gold box cost more gold than the player has: the gold tip, and nothing is sent.</summary>
    [Fact]
    public void TenDrawsWithoutTheGoldAreRefused()
    {
        Client.EnterLobby();
        Client.Push("4300 0 i:0");
        ClickBuilding(503); // the wine bar
        Click(Tiles<GoldBoxScript>("UIRoot/WinePanel/gird").First(b => b.name == "00000002").tenBtn);
        Assert.Equal(string.Format(LabelDescManager.GetStr("GlobalModule_IsGoldEnough_ShowTips_lab"), 2520, 200), WindowTip());
        Engine.Run(1);
        Assert.DoesNotContain((short)Opcodes.LUCKY_BOX_GET_REWARD_TEN, Client.Sent());
    }

    /// <summary>
    /// Recharge: a pay row of the VIP panel asks for an order (PAY_GET_ORDER_ID 2003); an order
    /// that passes the integrity check sends nothing more; the credit arriving later (PAY_BUY) shows its tip. The recharge page shows
    /// no VIP level's page, the privileges page only the player's level's page and no pay row.
    /// </summary>
    [Fact]
    public void RechargeAsksForAnOrderAndShowsTheCredit()
    {
        Client.EnterLobby("on 2003\n2003 0 i:5001 i:1 i:6 s:500116 s:" + Md5.GetMd5Str("500116") + "\n");
        Client.Click("LobbyManager/payAndVipPanel");
        VipManager vip = Client.Find("UIRoot/VipPanel").GetComponent<VipManager>();
        Assert.Empty(vip.GetComponentsInChildren<VipScript>()); // the recharge page shows no VIP level's page
        Assert.Null(GameObject.Find("UIRoot/VipPanel/payBuyBtn")); // nor the rows' templates
        Assert.Null(GameObject.Find("UIRoot/VipPanel/VipInstructions"));
        Assert.Equal("VIP", Client.Find("UIRoot/VipPanel/addBtnLab").GetComponent<UILabel>().text); // the page button names the privileges page
        Assert.Equal("Gold to the next VIP level: 60", Client.Find("UIRoot/VipPanel/guides/kengDieLab").GetComponent<UILabel>().text); // in the hint the code hides at the top level
        GemManager row = Tiles<GemManager>("UIRoot/VipPanel/addFloor/payGrid").First(g => g.mPaymentShowData.mPaymentPro.tId == 1);
        Click(row.gameObject);

        Assert.Equal(1, Client.Request(Opcodes.PAY_GET_ORDER_ID).ReadInt32());
        Client.Until(() => Singleton<UserDataManager>.Instance.mPaymentDataManager.mPayGetOrderIdMsg.mOrderId == 5001, "the order");
        Engine.Run(1);
        Assert.DoesNotContain((short)119, Client.Sent());

        Client.Push("104 0 i:2 i:5 i:260 i:9 i:60");
        Client.Push("2000 0 i:1");
        Assert.Equal(LabelDescManager.GetStr("PacketManager_PAY_BUY_payok"), WindowTip());
        Assert.Equal(PayFirstStatusEnum.PAY_FIRST_STATUS_HAS_PAY_NOT_REWARD, Singleton<UserDataManager>.Instance.mPaymentDataManager.GetPayFirstStatus());

        Client.Click("UIRoot/WindowTips/closeBtn");
        Client.Click("UIRoot/VipPanel/rechargeBtn"); // the privileges page: the player's level's page only, no pay rows
        Assert.Equal("VIP 0\n2 stamina buys a day\n", vip.GetComponentsInChildren<VipScript>().Single().DescriptionLab.text);
        Assert.Null(GameObject.Find("UIRoot/VipPanel/vipFloor/vipGrid/VipInstructions(Clone)/mScrollView")); // the page is its own scroll view
        Assert.Empty(vip.GetComponentsInChildren<GemManager>());
        Client.Click("UIRoot/VipPanel/rightBtn"); // VIP 0's text slides out to the left, VIP 1's in from the right
        Engine.Run(1.5f);
        Assert.Equal(new Vector3(-1000, 128, 0), vip.vipScriptList[0].DescriptionLab.transform.localPosition);
        Assert.Equal(new Vector3(0, 128, 0), vip.vipScriptList[1].DescriptionLab.transform.localPosition);
        Assert.True(vip.leftBtn.activeSelf);
        Client.Click("UIRoot/VipPanel/rechargeBtn"); // back to the recharge page, then the privileges page opens again on the player's level
        Client.Click("UIRoot/VipPanel/rechargeBtn");
        Assert.False(vip.leftBtn.activeSelf);
        Assert.Same(vip.vipScriptList[0].mScrollView, vip.mUIDragScrollView.scrollView);
    }

    /// <summary>An order whose checksum does not match is reported as USER_INVALID 119.</summary>
    [Fact]
    public void TamperedOrderIsReportedInvalid()
    {
        Client.EnterLobby("on 2003\n2003 0 i:5001 i:1 i:6 s:500116 s:" + Md5.GetMd5Str("500117") + "\n");
        Client.Click("LobbyManager/payAndVipPanel");
        Click(Tiles<GemManager>("UIRoot/VipPanel/addFloor/payGrid").First(g => g.mPaymentShowData.mPaymentPro.tId == 1).gameObject);
        Client.Request((Opcodes)119);
    }

    /// <summary>Buy a month card: the recharge panel's month card tab, the confirm, PAY_BUY_MONSCARD 2007, MONTH_CARD_INIT.</summary>
    [Fact]
    public void BuysAMonthCard()
    {
        Client.EnterLobby("on 2007\n104 0 i:1 i:5 i:175\n4100 0 i:1767591000 i:0\n2007 0\n");
        OpenRecharge();
        Client.Click("UIRoot/RechargePanel/payBtnGrid/mToggle");
        MonthScript card = Client.Find("UIRoot/RechargePanel/rechPanelObj/MonthCard").GetComponent<MonthScript>();
        Assert.Equal(LabelDescManager.GetStr("MonthScript_BuyMounthCard"), card.buyBtnLab.text);
        Assert.Equal("Today's gold: 0", Client.Find("UIRoot/RechargePanel/rechPanelObj/MonthCard/myGoldObj/myGold").GetComponent<UILabel>().text); // in its object
        Assert.Null(GameObject.Find("UIRoot/RechargePanel/rechPanelObj/MonthCard/tipsBtn")); // the reward tips' close waits with them
        Client.Click("UIRoot/RechargePanel/rechPanelObj/MonthCard/buyBtn");
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");

        Client.Request(Opcodes.PAY_BUY_MONSCARD);
        Client.Until(() => card.buyBtnLab.text == LabelDescManager.GetStr("MonthScript_GetReward"), "the claim button");
        Assert.Equal(MonthCardStatusEnum.MonthCardStatusEnumCanGetReward, Singleton<UserDataManager>.Instance.mMonthCardDataManager.GetMonthCardStatusEnum());
        Assert.Equal(string.Format(LabelDescManager.GetStr("MonthScript_Validity"), 30), card.timeLabel.text);
    }

    /// <summary>Claim the first-recharge reward (PAY_FIRST_GET_REWARD 2005) once the player has paid.</summary>
    [Fact]
    public void ClaimsTheFirstRechargeReward()
    {
        Client.EnterLobby("on 2005\n2005 0\n", "1600 0 i:1 i:3 i:0 i:0 i:0"); // and the spring event's notice (system mail 3)
        Client.Push("104 0 i:1 i:9 i:60");
        RechargeManager recharge = OpenRecharge();
        // the other views, their grids and labels wait for their tabs; the pay list shows, the event list and its button's template don't
        Assert.All(new[] { "danObj", "leiObj", "meiObj", "exObj", "NewActivityObj", "rightBackGroundB", "goldProgress", "dGrid", "goldNum", "activityTitleLab", "activityBtnGrid", "activityBtn", "payNumTips" }, t => Assert.Null(GameObject.Find("UIRoot/RechargePanel/" + t)));
        Assert.All(new[] { "fToggle", "mToggle", "dToggle", "aToggle", "mrToggle", "exToggle" }, t => Client.Find("UIRoot/RechargePanel/payBtnGrid/" + t)); // the pay tabs' buttons, in the pay list's grid (hidden with it)
        Client.Click("UIRoot/RechargePanel/activityToggle");
        Assert.Equal("Spring Event", Client.Find("UIRoot/RechargePanel/activityBtnGrid/RechargeScript(Clone)/nameLab").GetComponent<UILabel>().text);
        Assert.False(recharge.fToggle.gameObject.activeInHierarchy || recharge.exToggle.gameObject.activeInHierarchy); // hidden with the pay list's grid
        Client.Click("UIRoot/RechargePanel/payToggel");
        Client.Click("UIRoot/RechargePanel/payBtnGrid/fToggle");
        FirstPayManager first = Client.Find("UIRoot/RechargePanel/firstPay").GetComponent<FirstPayManager>();
        Assert.Equal(LabelDescManager.GetStr("FirstPayManager_Init_lingqu"), first.buyLab.text);
        Assert.Equal("1", recharge.firstLab.text);
        Assert.Equal(new[] { "X1", "X10000", "X10", "X1" }, first.num.Select(l => l.text)); // the table's four rewards, no empty slot
        Assert.Null(GameObject.Find("UIRoot/RechargePanel/firstPay/tips") ?? GameObject.Find("UIRoot/RechargePanel/firstPay/tipsBtn")); // the claimed tip waits for the claim
        Client.Click("UIRoot/RechargePanel/firstPay/buyBtn");
        Client.Click("UIRoot/RechargePanel/firstPay/tips/tipsBtn"); // shown by the claim, closed by its button
        Assert.False(first.tips.activeSelf);

        Client.Request(Opcodes.PAY_FIRST_GET_REWARD);
        Assert.NotNull(GameObject.Find("UIRoot/ShowPanel"));
        Client.Until(() => first.buyLab.text == LabelDescManager.GetStr("FirstPayManager_Init_yiqu"), "the claimed button");
        Assert.False(first.buyBtn.GetComponent<UIButton>().isEnabled);
        Assert.Equal(PayFirstStatusEnum.PAY_FIRST_STATUS_HAS_GET_REWARD, Singleton<UserDataManager>.Instance.mPaymentDataManager.GetPayFirstStatus());
    }

    /// <summary>
    /// Claim the other recharge-linked rewards: a single-recharge reward through the claim popup
    /// (PAY_ONE_REWARD_GET 5002) and the month card's daily gold (MONTH_CARD_GET_REWARD 4101).
    /// </summary>
    [Fact]
    public void ClaimsSingleRechargeAndMonthCardRewards()
    {
        Client.EnterLobby("on 5002\n5001 0 i:1 i:1 i:0\n5002 0\non 4101\n4100 0 i:1767591000 i:1\n104 0 i:1 i:5 i:300\n4101 0\n");
        Client.Push("5000 0 i:1 i:1 i:1");
        Client.Push("4100 0 i:1767591000 i:0");
        RechargeManager recharge = OpenRecharge();
        Assert.Equal("1", recharge.singleLab.text);
        Assert.False(recharge.missionTip.gameObject.activeSelf); // the claim popup waits for a row's click
        Client.Click("UIRoot/RechargePanel/payBtnGrid/dToggle");
        DailyBtnScript single = Tiles<DailyBtnScript>("UIRoot/RechargePanel/danObj/dGrid").Single();
        Assert.Equal("Recharge 6 once", single.nameLab.text);
        Assert.Equal("X1000", single.GetComponentsInChildren<GoodsScript>().Single().numLab.text); // its reward, no empty tile
        Assert.False(single.GoBtn.activeSelf);
        Click(single.gameObject);
        Client.Click("UIRoot/RechargePanel/missionTip/confirmBtn");
        Assert.Equal(1, Client.Request(Opcodes.PAY_ONE_REWARD_GET).ReadInt32());
        Client.Until(() => !recharge.singleLab.transform.parent.gameObject.activeSelf, "the single-recharge badge hidden");
        Assert.Equal(0, Singleton<UserDataManager>.Instance.mPayOneRewardDataManager.GetOnePay);

        Client.Click("UIRoot/RechargePanel/payBtnGrid/mToggle");
        MonthScript card = Client.Find("UIRoot/RechargePanel/rechPanelObj/MonthCard").GetComponent<MonthScript>();
        Assert.Equal(LabelDescManager.GetStr("MonthScript_GetReward"), card.buyBtnLab.text);
        Client.Click("UIRoot/RechargePanel/rechPanelObj/MonthCard/buyBtn");
        Client.Request(Opcodes.MONTH_CARD_GET_REWARD);
        Client.Until(() => card.tipsPanel.activeSelf, "the reward tips");
        Client.Click("UIRoot/RechargePanel/rechPanelObj/MonthCard/tipsPanel/tipsBtn");
        Assert.False(card.tipsPanel.activeSelf);
        Assert.Equal(LabelDescManager.GetStr("MonthScript_GetedReward"), card.buyBtnLab.text);
        Assert.False(card.buyBtn.GetComponent<UIButton>().isEnabled);
    }

    /// <summary>The recharge panel, through the lobby menu's recharge button.</summary>
    static RechargeManager OpenRecharge()
    {
        Client.Click("LobbyManager/menuScrollView/RechargePanelBtn");
        Client.Until(() => GameObject.Find("UIRoot/RechargePanel") != null, "the recharge panel");
        Engine.Frame();
        return Client.Find("UIRoot/RechargePanel").GetComponent<RechargeManager>();
    }

    static string WindowTip()
    {
        return Client.Find("UIRoot/WindowTips").GetComponent<TipsManager>().tipsLabel.text;
    }
}
