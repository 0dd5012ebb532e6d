using System.Linq;
using UnityEngine;
using Xunit;
using static Client;

/// <summary>K. Daily tasks and rewards.</summary>
public class TaskTests
{
    /// <summary>Daily sign-in: the lobby's sign-in button, today's slot, SIGN_IN_GET_REWARD 2100.</summary>
    [Fact]
    public void SignsInForTheDay()
    {
        Client.EnterLobby("on 2100\n104 0 i:2 i:27 i:1 i:3 i:6000\n2100 0 i:1\n");
        Client.Click("LobbyManager/registerBtn");
        Engine.Run(0.5f);
        RegisterManager panel = Client.Find("UIRoot/RegisterPanel").GetComponent<RegisterManager>();
        Assert.Equal("1", panel.SignNum.text);
        RewardBtnScript today = Tiles<RewardBtnScript>("UIRoot/RegisterPanel/grid").First(b => b.RotationSprite.activeSelf);
        Assert.Equal("x1000", today.NumLab.text);
        Assert.Null(GameObject.Find("UIRoot/RegisterPanel/RewardBtn")); // the days' rows, no row template
        Assert.DoesNotContain(today.GetComponentsInChildren<UILabel>(), l => l.text == ""); // no VIP multiplier text on a normal day
        Assert.Null(GameObject.Find("UIRoot/RegisterPanel/grid/RewardBtn(Clone)/GoodsSprite/mBaseSprite")); // the day's item icon, no stray sprite under it
        Click(today.gameObject);

        Client.Request(Opcodes.SIGN_IN_GET_REWARD);
        Client.Until(() => today.DoneSprite.activeSelf, "today's slot marked done");
        Assert.True(panel.tips.activeSelf);
        Assert.False(panel.SignNum.transform.parent.gameObject.activeSelf);
        Assert.Equal(string.Format(LabelDescManager.GetStr("RegisterManager_AlreadyRegister"), 1), panel.continuousLab.text);
        Assert.Equal(1, Singleton<UserDataManager>.Instance.mSignInDataManager.mSignInGetRewardMsg.mSignInPro.tId);
    }

    /// <summary>VIP sign-in: the sign-in panel's VIP tab, today's VIP slot, SIGN_IN_GET_REWARD_VIP 2101.</summary>
    [Fact]
    public void SignsInForTheVipDay()
    {
        Client.EnterLobby("on 2101\n2102 0 i:2\n104 0 i:1 i:5 i:400\n2101 0\n");
        Client.Push("104 0 i:1 i:8 i:1");
        Client.Push("2102 0 i:1");
        Client.Click("LobbyManager/registerBtn");
        Engine.Run(0.5f);
        RegisterManager panel = Client.Find("UIRoot/RegisterPanel").GetComponent<RegisterManager>();
        Assert.Equal("1", panel.VipSignNum.text);
        Assert.True(panel.normalRegistBtn.GetComponent<UIToggle>().value);
        Client.Click("UIRoot/RegisterPanel/vipRegistBtn");
        Assert.False(panel.normalRegistBtn.GetComponent<UIToggle>().value); // the tabs are one group: the VIP tab alone is lit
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
    /// Claim quest rewards: the lobby's mission button, a finished main quest's row, the claim
    /// popup's confirm (TASK_MAIN_GET_REWARD 3102), then a finished daily quest (TASK_DAILY_GET_REWARD 3202).
    /// </summary>
    [Fact]
    public void ClaimsMainAndDailyQuestRewards()
    {
        Client.EnterLobby("on 3102\n3101 0 i:1 i:1 i:1 i:1 i:1\n3102 0 i:1\non 3202\n3201 0 i:1 i:1 i:1 i:1\n3202 0\n");
        Client.Push("3101 0 i:1 i:1 i:1 i:1 i:0");
        Client.Push("4200 0 i:0");
        Client.Push("3201 0 i:2 i:3 i:0 i:0 i:1 i:1 i:0");
        Assert.Equal("2", LobbyManager.Instance.lobbyBtnTipsLabel.text);
        Client.Click("LobbyManager/MissionBtn");
        Engine.Run(0.5f);
        Client.Click("UIRoot/MissionPanel/closeBtn"); // reopened, the panel starts with rows of its own
        Engine.Run(1);
        Client.Click("LobbyManager/MissionBtn");
        Engine.Run(0.5f);
        MissionManager panel = Client.Find("UIRoot/MissionPanel").GetComponent<MissionManager>();
        Assert.Equal("1", panel.mainTaskNumLabel.text);

        DailyBtnScript main = Tiles<DailyBtnScript>("UIRoot/MissionPanel/mGrid").Single();
        Assert.Equal(3, panel.GetComponentsInChildren<DailyBtnScript>().Length); // the quests' rows, no row template
        Assert.All(new[] { "leagueTaskNumLabel", "dLabel", "mlabel" }, t => Assert.Null(GameObject.Find("UIRoot/MissionPanel/" + t))); // no empty count or hint
        Assert.Equal("Rising Lord", main.nameLab.text);
        Assert.Equal("X1000", main.GetComponentsInChildren<GoodsScript>().Single().numLab.text); // its reward, no empty tile
        Assert.DoesNotContain(main.GetComponentsInChildren<UILabel>(), l => l.text == ""); // no empty number label
        Assert.False(main.GoBtn.activeSelf); // only an unfinished daily quest shows Go
        Click(main.gameObject);
        Assert.True(panel.missionTip.gameObject.activeSelf);
        Transform tip = panel.missionTip.transform; // the quest's reward tile, no empty template or list beside it
        Assert.Equal("grid confirmBtn Back title", string.Join(" ", Enumerable.Range(0, tip.childCount).Select(i => tip.GetChild(i).name)));
        Assert.Equal("X1000", tip.GetComponentsInChildren<GoodsScript>().Single().numLab.text);
        Client.Click("UIRoot/MissionPanel/missionTip/confirmBtn");
        Assert.Equal(1, Client.Request(Opcodes.TASK_MAIN_GET_REWARD).ReadInt32());
        Client.Until(() => !main.gameObject.activeSelf, "the claimed row hidden");

        Assert.Equal(new[] { 1, 3 }, Tiles<DailyBtnScript>("UIRoot/MissionPanel/dGrid").Select(d => d.data2.mTaskDailyPro.tId)); // the finished quest first
        DailyBtnScript exchange = Tiles<DailyBtnScript>("UIRoot/MissionPanel/dGrid").First(d => d.data2.mTaskDailyPro.tId == 3);
        Assert.Equal("Exchange gold once.(0/1)", exchange.explanLab.text);
        Assert.True(exchange.GoBtn.activeSelf);
        // the row shows its own parts only: no atlas (an asset), no wiring on the Go button's door, which the code adds at run time
        Assert.DoesNotContain(exchange.GetComponentsInChildren<Transform>(), t => t.GetComponents<UIAtlas>().Length > 0 || t.name == "DailyTip" || t.name == "mButton");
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
    /// Claim online-time and newcomer rewards (OnLineRewardPanel): a due online reward
    /// (ONLINE_REWARD_GET 3902), then the newcomer reward (NEW_REWARD_GET 4001).
    /// </summary>
    [Fact]
    public void ClaimsOnlineAndNewcomerRewards()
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
        Assert.Equal(5, panel.GetComponentsInChildren<DailyBtnScript>().Length); // two online and three newcomer rows, no row template
        Assert.Null(GameObject.Find("UIRoot/OnLineRewardPanel/leagueTaskNumLabel")); // no guild-quest count
        Assert.Equal("1000 silver", online.nameLab.text);
        Assert.Equal("X1000", online.GetComponentsInChildren<GoodsScript>().Single().numLab.text); // its reward, no empty tile
        Assert.False(online.GoBtn.activeSelf);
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
    /// Rate the game for a reward (the sign-in panel's five-star view): the go button reports the
    /// click (FIVE_STAR_CLICK 5701, answered with the reward time, here already past), then claims
    /// (FIVE_STAR_REWARD 5700).
    /// </summary>
    [Fact]
    public void RatesTheGameAndClaimsTheReward()
    {
        Client.EnterLobby("on 5701\n5702 0 i:1764999000\n5701 0\non 5700\n5700 0 i:-1\n");
        Client.Click("LobbyManager/registerBtn");
        Engine.Run(0.5f);
        FiveStarEvaluate five = Client.Find("UIRoot/RegisterPanel/fiveStarEvaluate").GetComponent<FiveStarEvaluate>();
        Assert.Equal(LabelDescManager.GetStr("FiveStarEvaluate_ChangeBtn_qwwxpj"), five.btnLabel.text);
        Assert.Null(GameObject.Find("UIRoot/RegisterPanel/fiveStarEvaluate/rewardPrefab")); // the reward's items, no template
        Client.Click("UIRoot/RegisterPanel/fiveStarEvaluate/goBtn");

        Client.Request(Opcodes.FIVE_STAR_CLICK);
        Client.Until(() => five.btnLabel.text == LabelDescManager.GetStr("FiveStarEvaluate_ChangeBtn_lqjl"), "the claim button");
        Assert.True(five.fiveStarSign.activeSelf);
        Client.Click("UIRoot/RegisterPanel/fiveStarEvaluate/goBtn");
        Client.Request(Opcodes.FIVE_STAR_REWARD);
        Client.Until(() => five.btnLabel.text == LabelDescManager.GetStr("FiveStarEvaluate_ChangeBtn_ylq"), "the claimed button");
        Assert.Equal("Reward claimed.", TextTip());
        Assert.False(five.fiveStarSign.activeSelf);
    }
}
