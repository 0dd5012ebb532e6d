using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Client;

/// <summary>K. Daily tasks and rewards.</summary>
public class TaskTests
{
    /// <summary>K1 Daily sign-in: the lobby's sign-in button, today's slot, SIGN_IN_GET_REWARD 2100.</summary>
    [Fact]
    public void K1_SignsInForTheDay()
    {
        Client.EnterLobby("on 2100\n104 0 i:2 i:27 i:1 i:3 i:6000\n2100 0 i:1\n");
        Client.Click("LobbyManager/registerBtn");
        Engine.Run(0.5f);
        RegisterManager panel = Client.Find("UIRoot/RegisterPanel").GetComponent<RegisterManager>();
        Assert.Equal("1", panel.SignNum.text);
        RewardBtnScript today = Tiles<RewardBtnScript>("UIRoot/RegisterPanel/grid").First(b => b.RotationSprite.activeSelf);
        Assert.Equal("x1000", today.NumLab.text);
        Click(today.gameObject);

        Client.Request(Opcodes.SIGN_IN_GET_REWARD);
        Client.Until(() => today.DoneSprite.activeSelf, "today's slot marked done");
        Assert.True(panel.tips.activeSelf);
        Assert.False(panel.SignNum.transform.parent.gameObject.activeSelf);
        Assert.Equal(string.Format(LabelDescManager.GetStr("RegisterManager_AlreadyRegister"), 1), panel.continuousLab.text);
        Assert.Equal(1, Singleton<UserDataManager>.Instance.mSignInDataManager.mSignInGetRewardMsg.mSignInPro.tId);
    }

    /// <summary>K1 VIP sign-in: the sign-in panel's VIP tab, today's VIP slot, SIGN_IN_GET_REWARD_VIP 2101.</summary>
    [Fact]
    public void K1_SignsInForTheVipDay()
    {
        Client.EnterLobby("on 2101\n2102 0 i:2\n104 0 i:1 i:5 i:400\n2101 0\n");
        Client.Push("104 0 i:1 i:8 i:1");
        Client.Push("2102 0 i:1");
        Client.Click("LobbyManager/registerBtn");
        Engine.Run(0.5f);
        RegisterManager panel = Client.Find("UIRoot/RegisterPanel").GetComponent<RegisterManager>();
        Assert.Equal("1", panel.VipSignNum.text);
        Client.Click("UIRoot/RegisterPanel/vipRegistBtn");
        RewardBtnScript today = Tiles<RewardBtnScript>("UIRoot/RegisterPanel/grid").First(b => b.RotationSprite.activeSelf);
        Click(today.gameObject);

        Client.Request(Opcodes.SIGN_IN_GET_REWARD_VIP);
        Client.Until(() => today.DoneSprite.activeSelf, "today's VIP slot marked done");
        Assert.False(panel.VipSignNum.transform.parent.gameObject.activeSelf);
        Assert.Equal(string.Format(LabelDescManager.GetStr("RegisterManager_AlreadyRegister"), 1), panel.continuousLab.text);
    }

    /// <summary>Only today's slot claims: a later day's slot sends nothing.</summary>
    [Fact]
    public void SignInIgnoresADayNotYetReached()
    {
        Client.EnterLobby();
        Client.Click("LobbyManager/registerBtn");
        Engine.Run(0.5f);
        RewardBtnScript later = Tiles<RewardBtnScript>("UIRoot/RegisterPanel/grid").First(b => !b.RotationSprite.activeSelf && !b.DoneSprite.activeSelf);
        Click(later.gameObject);
        Engine.Run(1);
        Assert.DoesNotContain((short)Opcodes.SIGN_IN_GET_REWARD, Client.Sent());
    }

    /// <summary>
    /// K2 Claim quest rewards: the lobby's mission button, a finished main quest's row, the claim
    /// popup's confirm (TASK_MAIN_GET_REWARD 3102), then a finished daily quest (TASK_DAILY_GET_REWARD 3202).
    /// </summary>
    [Fact]
    public void K2_ClaimsMainAndDailyQuestRewards()
    {
        Client.EnterLobby("on 3102\n3101 0 i:1 i:1 i:1 i:1 i:1\n3102 0 i:1\non 3202\n3201 0 i:1 i:1 i:1 i:1\n3202 0\n");
        Client.Push("3101 0 i:1 i:1 i:1 i:1 i:0");
        Client.Push("4200 0 i:0");
        Client.Push("3201 0 i:2 i:1 i:1 i:0 i:3 i:0 i:0");
        Assert.Equal("2", LobbyManager.Instance.lobbyBtnTipsLabel.text);
        Client.Click("LobbyManager/MissionBtn");
        Engine.Run(0.5f);
        MissionManager panel = Client.Find("UIRoot/MissionPanel").GetComponent<MissionManager>();
        Assert.Equal("1", panel.mainTaskNumLabel.text);

        DailyBtnScript main = Tiles<DailyBtnScript>("UIRoot/MissionPanel/mGrid").Single();
        Assert.Equal("Rising Lord", main.nameLab.text);
        Click(main.gameObject);
        Assert.True(panel.missionTip.gameObject.activeSelf);
        Client.Click("UIRoot/MissionPanel/missionTip/confirmBtn");
        Assert.Equal(1, Client.Request(Opcodes.TASK_MAIN_GET_REWARD).ReadInt32());
        Client.Until(() => !main.gameObject.activeSelf, "the claimed row hidden");

        DailyBtnScript exchange = Tiles<DailyBtnScript>("UIRoot/MissionPanel/dGrid").First(d => d.data2.mTaskDailyPro.tId == 3);
        Assert.Equal("Exchange gold once.(0/1)", exchange.explanLab.text);
        DailyBtnScript daily = Tiles<DailyBtnScript>("UIRoot/MissionPanel/dGrid").First(d => d.data2.mTaskDailyPro.tId == 1);
        Click(daily.gameObject);
        Client.Click("UIRoot/MissionPanel/missionTip/confirmBtn");
        Assert.Equal(1, Client.Request(Opcodes.TASK_DAILY_GET_REWARD).ReadInt32());
        Client.Until(() => daily == null, "the claimed daily row removed");
        Assert.Equal(0, Singleton<UserDataManager>.Instance.mTaskDataManager.GetDailyTaskWaitRewardNum());
        Assert.False(LobbyManager.Instance.lobbyBtnTipsLabel.transform.parent.gameObject.activeSelf);
    }

    /// <summary>The gold-exchange quest's Go button opens the silver exchange (its row names it BuySliverBtn).</summary>
    [Fact]
    public void GoldExchangeQuestGoesToTheSilverExchange()
    {
        Client.EnterLobby();
        Client.Push("4200 0 i:0");
        Client.Push("3201 0 i:1 i:3 i:0 i:0");
        Client.Click("LobbyManager/MissionBtn");
        Engine.Run(0.5f);
        Click(Tiles<DailyBtnScript>("UIRoot/MissionPanel/dGrid").Single().GoBtn);
        Engine.Run(1);
        Assert.Equal(LabelDescManager.GetStr("GoldPointManager_Init_dianjin1"), Client.Find("UIRoot/GoldPointPanel").GetComponent<GoldPointManager>().nameLabel.text);
    }

    /// <summary>
    /// K3 Claim online-time and newcomer rewards (OnLineRewardPanel): a due online reward
    /// (ONLINE_REWARD_GET 3902), then the newcomer reward (NEW_REWARD_GET 4001).
    /// </summary>
    [Fact]
    public void K3_ClaimsOnlineAndNewcomerRewards()
    {
        Client.EnterLobby("on 3902\n3901 0 i:1 i:1 i:1 i:1764999000\n3902 0\non 4001\n4000 0 i:1 i:1\n4001 0\n");
        Client.Push("3900 0 i:2 i:1 i:0 i:1764999000 i:2 i:0 i:1900000000");
        Client.Push("4000 0 i:1 i:0");
        Client.Click("LobbyManager/menuScrollView/OnlineRewardPanelBtn");
        Engine.Run(0.5f);
        MissionManager panel = Client.Find("UIRoot/OnLineRewardPanel").GetComponent<MissionManager>();
        Assert.Equal("1", panel.mainTaskNumLabel.text);
        Assert.Equal("1", panel.dailyTaskNumLabel.text);

        DailyBtnScript online = Tiles<DailyBtnScript>("UIRoot/OnLineRewardPanel/mGrid").First(d => d.onlineRewardData.tOnlineRewardProId == 1);
        Assert.Equal("1000 silver", online.nameLab.text);
        Click(online.gameObject);
        Client.Click("UIRoot/OnLineRewardPanel/missionTip/confirmBtn");
        Assert.Equal(1, Client.Request(Opcodes.ONLINE_REWARD_GET).ReadInt32());
        Client.Until(() => online == null, "the claimed online row removed");
        Assert.Equal(0, Singleton<UserDataManager>.Instance.mOnlineRewardDataManager.GetRewardNum());

        DailyBtnScript newcomer = Tiles<DailyBtnScript>("UIRoot/OnLineRewardPanel/dGrid").First(d => d.newRewardPro.tId == 1);
        Click(newcomer.gameObject);
        Client.Click("UIRoot/OnLineRewardPanel/missionTip/confirmBtn");
        Client.Request(Opcodes.NEW_REWARD_GET);
        Client.Until(() => newcomer == null, "the claimed newcomer row removed");
        Assert.Equal(1, Singleton<UserDataManager>.Instance.mNewRewardDataManager.tIsGetNewReward);
    }

    /// <summary>
    /// K4 Rate the game for a reward (the sign-in panel's five-star view): the go button reports the
    /// click (FIVE_STAR_CLICK 5701, answered with the reward time, here already past), then claims
    /// (FIVE_STAR_REWARD 5700).
    /// </summary>
    [Fact]
    public void K4_RatesTheGameAndClaimsTheReward()
    {
        Client.EnterLobby("on 5701\n5702 0 i:1764999000\n5701 0\non 5700\n5700 0 i:-1\n");
        Client.Click("LobbyManager/registerBtn");
        Engine.Run(0.5f);
        FiveStarEvaluate five = Client.Find("UIRoot/RegisterPanel/fiveStarEvaluate").GetComponent<FiveStarEvaluate>();
        Assert.Equal(LabelDescManager.GetStr("FiveStarEvaluate_ChangeBtn_qwwxpj"), five.btnLabel.text);
        Client.Click("UIRoot/RegisterPanel/fiveStarEvaluate/goBtn");

        Client.Request(Opcodes.FIVE_STAR_CLICK);
        Client.Until(() => five.btnLabel.text == LabelDescManager.GetStr("FiveStarEvaluate_ChangeBtn_lqjl"), "the claim button");
        Assert.True(five.fiveStarSign.activeSelf);
        Client.Click("UIRoot/RegisterPanel/fiveStarEvaluate/goBtn");
        Client.Request(Opcodes.FIVE_STAR_REWARD);
        Client.Until(() => five.btnLabel.text == LabelDescManager.GetStr("FiveStarEvaluate_ChangeBtn_ylq"), "the claimed button");
        Assert.Equal(LabelDescManager.GetStr("Resources_PopView_Lobby@FirstPayPanel_TipsPanel_Sprite_Label"), TextTip());
        Assert.False(five.fiveStarSign.activeSelf);
    }

    /// <summary>K5 Redeem a gift code: the settings panel's exchange input, SET_EXCHANGE_CARD_USE_CMD 3007, the card's text.</summary>
    [Fact]
    public void K5_RedeemsAGiftCode()
    {
        Client.EnterLobby("on 3007\n3007 0 i:1\n");
        OpenSetup();
        Client.Click("UIRoot/SetupPanel/exchangeBtn");
        Client.Type("UIRoot/SetupPanel/exchangeIn", "GIFT-2026");
        Client.Click("UIRoot/SetupPanel/ExchangePanel/confirmBtn");

        BinaryReader use = Client.Request((Opcodes)3007);
        Assert.Equal("GIFT-2026", Singleton<PacketManager>.Instance.GetString(use));
        Client.Until(() => TextTip() == "Gift code: 50 gold.", "the card's text");
        Assert.Equal("", Client.Find("UIRoot/SetupPanel/exchangeIn").GetComponent<UIInput>().value);
    }

    /// <summary>A used gift code comes back as an error code: the ErrCodePro text shows and the input stays.</summary>
    [Fact]
    public void UsedGiftCodeShowsTheErrorText()
    {
        Client.EnterLobby("on 3007\n3007 3008\n");
        OpenSetup();
        Client.Click("UIRoot/SetupPanel/exchangeBtn");
        Client.Type("UIRoot/SetupPanel/exchangeIn", "GIFT-2026");
        Client.Click("UIRoot/SetupPanel/ExchangePanel/confirmBtn");

        Client.Until(() => TextTip() == "Set activity card has use.", "the error text");
        Assert.Equal("GIFT-2026", Client.Find("UIRoot/SetupPanel/exchangeIn").GetComponent<UIInput>().value);
    }

    /// <summary>
    /// K6 Read the announcements: the lobby opens them once at entry; closing them with a VIP
    /// sign-in due opens the VIP sign-in; the settings panel's notice button opens them again.
    /// </summary>
    [Fact]
    public void K6_ReadsTheAnnouncements()
    {
        Client.EnterLobby();
        AnnouncePrefab notice = Tiles<AnnouncePrefab>("UIRoot/Announcement/grid").Single();
        Assert.Equal("Welcome", notice.Title.text);
        Assert.Equal("Welcome, my lord!\n  Daily tasks reset at 05:00.", notice.Text.text);
        Client.Push("104 0 i:1 i:8 i:1");
        Client.Push("2102 0 i:1");
        Client.Click("UIRoot/Announcement/CloseBtn");
        Engine.Frame();
        Assert.Null(GameObject.Find("UIRoot/Announcement"));
        Assert.Equal(RegisterManager.RegistState.Vip, Client.Find("UIRoot/RegisterPanel").GetComponent<RegisterManager>().initState);

        OpenSetup();
        Client.Click("UIRoot/SetupPanel/GonggaoBtn");
        Engine.Frame();
        Assert.Equal("Welcome", Tiles<AnnouncePrefab>("UIRoot/Announcement/grid").Single().Title.text);
    }

    /// <summary>The settings panel (a lobby menu button opens it), with its exchange box's behaviour as the prefab holds it.</summary>
    static void OpenSetup()
    {
        SetupManager prefab = Prefab<SetupManager>("Lobby/SetupPanel");
        ExchangeScript exchange = prefab.ExchangePanel.AddComponent<ExchangeScript>();
        exchange.ExchangePanel = prefab.ExchangePanel;
        exchange.inputLab = prefab.exchangeIn;
        PopViewManager.CreatePopPanel("Lobby/SetupPanel");
        Engine.Frame();
    }

}
