using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>H. Guild / league: the lobby's guild button, the guild panel and the screens it opens.</summary>
public class GuildTests
{
    // LEAGUE_INFO 4800: id, name, level, score, rank, leader, members, funds, notice, join rule, level limit.
    const string League = "4800 0 i:7 s:Shu i:2 i:900 i:3 s:Liubei i:12 i:1500 s:\"Hold the pass\" i:2 i:5";
    // A member entry: user id, nickname, level, head hero, league id, position (1001 leader, 3001 officer,
    // 4001 member), battle effect, contribution, contribution total, last contribution time.
    const string Me = "i:10001 s:Liubei i:10 i:201 i:7 i:1001 i:5000 i:300 i:900 i:1765000000";
    // LEAGUE_SELF_INIT 4801: the player's entry, then today's war score.
    const string Self = "4801 0 " + Me + " i:40";
    // BOSS_INIT 5200: count, then (date action, start, end): boss battle (1) and war start (4), both later today.
    const string Dates = "5200 0 i:2 i:1 i:1765003600 i:1765007200 i:4 i:1765010000 i:1765020000";
    // The same with both under way.
    const string OpenDates = "5200 0 i:2 i:1 i:1764990000 i:1765090000 i:4 i:1764990000 i:1765090000";
    // FEATURE_ENTER_INIT 4500: count, (feature, entered): arena and plunder seen (the Lobby's arena door reads them).
    const string Joined = League + "\n" + Self + "\n" + Dates + "\n4500 0 i:2 i:1 i:1 i:2 i:1";

    static PacketManager Packets { get { return Singleton<PacketManager>.Instance; } }
    static UserDataManager Data { get { return Singleton<UserDataManager>.Instance; } }
    static LeagueDataManager Leagues { get { return Data.mLeagueDataManager; } }

    static string Text(string path)
    {
        return Client.Find(path).GetComponent<UILabel>().text;
    }

    /// <summary>Clicks, then runs frames until the client has handled a server frame with this opcode.</summary>
    static void ClickFor(Opcodes reply, string path)
    {
        bool handled = false;
        System.Action<Opcodes> seen = o => handled |= o == reply;
        PacketManager.OnReceiveEvent += seen;
        Client.Click(path);
        Client.Until(() => handled, "the " + reply + " reply");
        PacketManager.OnReceiveEvent -= seen;
        Engine.Frame();
    }

    /// <summary>The Lobby menu's guild door.</summary>
    const string GuildBtn = "LobbyManager/menuScrollView/GuildInBtn";

    /// <summary>A player in no guild: the guild button opens the create popup.</summary>
    static void OpenCreate()
    {
        Client.Click(GuildBtn);
        Client.Until(() => GameObject.Find("UIRoot/GuildCreatePanel") != null, "the create popup");
        Engine.Frame();
    }

    /// <summary>Opens the create form of the create popup.</summary>
    static string OpenCreateForm()
    {
        OpenCreate();
        Client.Click("UIRoot/GuildCreatePanel/createGuildBtn");
        return "UIRoot/GuildCreatePanel/CreateGuildSettingsPanel/";
    }

    /// <summary>Enters the lobby as the leader of guild 7 (these frames pushed after the guild's) and opens the guild
    /// panel from the lobby button.</summary>
    static void OpenGuild(string extra = "", params string[] frames)
    {
        Client.EnterLobby(extra);
        foreach (string line in Joined.Split('\n')) Client.Push(line);
        foreach (string line in frames) Client.Push(line);
        ClickFor(Opcodes.LEAGUE_ENTER, GuildBtn);
        Client.Until(() => GameObject.Find("UIRoot/guildManager") != null, "the guild panel");
        Engine.Frame();
    }

    /// <summary>Enter the guild, or create one: a player in no guild opens the create popup from the lobby button,
    /// fills the form and pays in gold; the guild panel opens with the new guild.</summary>
    [Fact]
    public void CreatesAGuild()
    {
        Client.EnterLobby("on 4804\n" + Joined + "\n4804 0");
        string settings = OpenCreateForm();
        Client.Type(settings + "guildNameInput", "Shu");
        Client.Type(settings + "guildNewsInput", "Hold the pass");
        Client.Type(settings + "lvInput", "5");
        ClickFor(Opcodes.LEAGUE_CREATE, settings + "createByGoldBtn");

        BinaryReader create = Client.Request(Opcodes.LEAGUE_CREATE);
        Assert.Equal((int)LeagueCreateModeEnum.LeagueCreateModeEnumGold, create.ReadInt32());
        Assert.Equal("Shu", Packets.GetString(create));
        Assert.Equal("Hold the pass", Packets.GetString(create));
        Assert.Equal(2, create.ReadInt32());
        Assert.Equal(5, create.ReadInt32());
        Engine.Run(1);
        Assert.Null(GameObject.Find("UIRoot/GuildCreatePanel"));
        Assert.Equal("Shu", Text("UIRoot/guildManager/mingcheng"));
        Assert.Equal("Hold the pass", Text("UIRoot/guildManager/Announcement"));
        Assert.Equal("2", Text("UIRoot/guildManager/gonghuidengji"));
        Assert.Equal("12/25", Text("UIRoot/guildManager/chengyuanshu"));
        Assert.Matches(@"^\d\d:\d\d:\d\d$", Text("UIRoot/guildManager/leagueBossTimeOutLabel"));
        Assert.Null(GameObject.Find("UIRoot/guildManager/jinriduizhan")); // no label the code never fills
        Assert.Equal(7, Leagues.GetSelfLeagueUser().tLeagueId);
    }

    /// <summary>Find and apply to a guild: the join list, a guild's details, then the request; the guild takes
    /// the player at once and its panel opens.</summary>
    [Fact]
    public void FindsAndJoinsAGuild()
    {
        // LEAGUE_GET_LIST 4806: total, page, count, leagues. LEAGUE_GET_OTHER_USER_INFO 4814: count, members.
        // LEAGUE_REQ_ENTER 4807: 1 = joined.
        Client.EnterLobby("on 4806\n4806 0 i:1 i:0 i:1 i:7 s:Shu i:2 i:900 i:3 s:Liubei i:12 i:1500 s:Hi i:1 i:5\n"
            + "on 4814\n4814 0 i:1 i:20002 s:Guanyu i:30 i:202 i:7 i:1001 i:9000 i:0 i:0 i:0\n"
            + "on 4807\n" + Joined + "\n4807 0 i:1");
        OpenCreate();
        ClickFor(Opcodes.LEAGUE_GET_LIST, "UIRoot/GuildCreatePanel/joinGuildBtn");

        BinaryReader get = Client.Request(Opcodes.LEAGUE_GET_LIST);
        Assert.Equal((int)LeagueListGetEnum.LeagueListGetEnumUseNearby, get.ReadInt32());
        Assert.Equal(0, get.ReadInt32());
        string row = "UIRoot/GuildCreatePanel/GuildListPanel/page0/000000";
        Assert.Equal("Shu", Text(row + "/nameLabel"));
        Assert.Equal("12/25", Text(row + "/memberCountLabel"));
        Assert.Null(GameObject.Find("UIRoot/GuildCreatePanel/GuildListPanel/page0/guildElemPrefab")); // no row template
        ClickFor(Opcodes.LEAGUE_GET_OTHER_USER_INFO, row);
        Assert.Equal(7, Client.Request(Opcodes.LEAGUE_GET_OTHER_USER_INFO).ReadInt32());
        Assert.Equal("Shu", Text("UIRoot/GuildCreatePanel/GuildListPanel/GuildInfoPanel/guildNameLabel"));
        Assert.Equal("Guanyu", Leagues.mOtherLeagueUserList[0].tNickName);
        Assert.Null(GameObject.Find("UIRoot/GuildCreatePanel/GuildListPanel/GuildInfoPanel/guildGuildMemeberElemPrefab")); // no member row template
        ClickFor(Opcodes.LEAGUE_REQ_ENTER, row + "/enterBtn");

        Assert.Equal(7, Client.Request(Opcodes.LEAGUE_REQ_ENTER).ReadInt32());
        Engine.Run(1);
        Assert.Null(GameObject.Find("UIRoot/GuildCreatePanel"));
        Assert.NotNull(GameObject.Find("UIRoot/guildManager"));
        Assert.Equal(LabelDescManager.GetStr("GuildListPageControl_EnterSuccess"), Client.TextTip());
    }

    const string Guanyu = "i:20002 s:Guanyu i:30 i:202 i:7 i:4001 i:9000 i:50 i:200 i:1765000000";

    /// <summary>Opens the guild panel with its member tab, which asks for the members: the player and Guanyu. LEAGUE_GET_USER_INFO 4805: count, member entries.</summary>
    static void OpenMembers(string extra, params string[] frames)
    {
        OpenGuild("on 4805\n4805 0 i:2 " + Me + " " + Guanyu + "\n" + extra, frames);
        Client.Until(() => GameObject.Find("UIRoot/guildManager/members/grid/MemberPrefab(Clone)") != null, "the member list");
        Engine.Run(1);
    }

    /// <summary>Manage members, applications: the request count shows on the tab; agreeing with nobody ticked only
    /// tells to tick someone; the ticked player is taken in.</summary>
    [Fact]
    public void ApprovesAnApplication()
    {
        // LEAGUE_REQ_LIST 4803: count, then (user id, nickname, level, battle effect). LEAGUE_USER_CHANGE 4811: count,
        // member entries.
        OpenMembers("on 4819\n4803 0 i:0\n4811 0 i:1 i:30003 s:Zhangfei i:12 i:203 i:7 i:4001 i:800 i:0 i:0 i:0\n4819 0",
            "4803 0 i:1 i:30003 s:Zhangfei i:12 i:800");
        Assert.Equal("1", Text("UIRoot/guildManager/members/requestCountLabel"));
        Assert.Null(GameObject.Find("UIRoot/guildManager/requestCountLabel")); // the one badge, on the member tab
        Client.Click("UIRoot/guildManager/members/shenqing");
        string applications = "UIRoot/guildManager/guildApplicationTrans/GuildApplication/";
        Assert.Equal("Zhangfei", Text(applications + "page0/mGrid/ApplicationPrefab(Clone)/name"));
        Assert.Null(GameObject.Find(applications + "page0/prefab") ?? GameObject.Find(applications + "prefab")); // no row template
        Client.Click(applications + "tongyi");
        Assert.Equal(LabelDescManager.GetStr("GuildApplication_AgreeRequestListNoSelectUser"), Client.TextTip());
        Assert.DoesNotContain((short)Opcodes.LEAGUE_AGREE_REQ, Client.Sent());
        Client.Click(applications + "page0/mGrid/ApplicationPrefab(Clone)/toggle");
        ClickFor(Opcodes.LEAGUE_AGREE_REQ, applications + "tongyi");

        BinaryReader agree = Client.Request(Opcodes.LEAGUE_AGREE_REQ);
        Assert.Equal(new[] { 1, 1, 30003 }, new[] { agree.ReadInt32(), agree.ReadInt32(), agree.ReadInt32() });
        Engine.Run(1);
        Assert.Null(GameObject.Find(applications.TrimEnd('/')));
        Assert.Equal(3, Leagues.mLeagueUserList.Count);
        Assert.Empty(Leagues.mLeagueReqList);
        Assert.Null(GameObject.Find("UIRoot/guildManager/members/requestCountLabel"));
    }

    /// <summary>Manage members: the leader opens a member's details, promotes him, kicks him, then leaves the guild.</summary>
    [Fact]
    public void PromotesKicksAndLeaves()
    {
        OpenMembers("on 4817\n4811 0 i:1 " + Guanyu.Replace("i:4001", "i:3001") + "\n4817 0");
        string row = "UIRoot/guildManager/members/grid/MemberPrefab(Clone)";
        Assert.Equal("Guanyu", Text(row + "/mingchen"));
        Assert.Null(GameObject.Find("UIRoot/guildManager/members/prefab")); // no row template
        Assert.Null(GameObject.Find("UIRoot/guildManager/members/tanhePanel")); // the impeach panel waits for its button
        ClickFor(Opcodes.LEAGUE_USER_TROOP, row);
        Assert.Equal(20002, Client.Request(Opcodes.LEAGUE_USER_TROOP).ReadInt32());
        Assert.Equal(LabelDescManager.GetStr("guildManager_Application_nicheng") + " Guanyu", Text("UIRoot/guildManager/Detail/UserName"));
        Assert.NotNull(GameObject.Find("UIRoot/guildManager/Detail/shengzhi"));
        Assert.Null(GameObject.Find("UIRoot/guildManager/Detail/prefab")); // no head template
        Assert.Null(GameObject.Find("UIRoot/guildManager/Detail/jiangzhi"));
        Assert.False(Client.Find("UIRoot/guildManager/Detail").GetComponent<GuildMemberDetail>().jiangzhiLabel.gameObject.activeInHierarchy); // with its button
        Client.Click("UIRoot/guildManager/Detail/shengzhi");
        ClickFor(Opcodes.LEAGUE_POSITION_UP, "UIRoot/WindowTips/ensureQuitBtn");
        Assert.Equal(20002, Client.Request(Opcodes.LEAGUE_POSITION_UP).ReadInt32());
        Assert.Equal(3001, Leagues.mLeagueUserList.Find(o => o.tUserId == 20002).mLeaguePositionPro.tId);
        Assert.NotNull(GameObject.Find("UIRoot/guildManager/Detail/jiangzhi"));
        Client.Click("UIRoot/guildManager/Detail/qingli");
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Assert.Equal(20002, Client.Request((Opcodes)4815).ReadInt32()); // LEAGUE_KICK
        Assert.Null(GameObject.Find("UIRoot/guildManager/Detail"));

        Client.Click("UIRoot/guildManager/members/tuichu");
        Assert.Equal("Disband the guild? You cannot join another guild for 01 hour(s).", Text("UIRoot/WindowTips/tipsLabel"));
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Client.Request((Opcodes)4812); // LEAGUE_EXIT
        Engine.Run(1);
        Assert.Null(GameObject.Find("UIRoot/guildManager"));
    }

    /// <summary>Edit guild settings: the settings panel shows the guild's notice, join rule and level limit; the
    /// edited ones are sent and the guild panel shows the new notice.</summary>
    [Fact]
    public void EditsTheSettings()
    {
        OpenGuild("on 4813\n" + League.Replace("Hold the pass", "Meet at dawn") + "\n4813 0");
        Client.Click("UIRoot/guildManager/gonghuishezhi");
        string settings = "UIRoot/guildManager/GuildSetting/";
        Assert.Equal("Hold the pass", Client.Find(settings + "Annoucement").GetComponent<UIInput>().value);
        Assert.True(Client.Find(settings + "toggles_1").GetComponent<UIToggle>().value);
        Assert.Equal("5", Client.Find(settings + "lv").GetComponent<UIInput>().value);
        Client.Type(settings + "Annoucement", "Meet at dawn");
        Client.Type(settings + "lv", "8");
        Client.Click(settings + "toggles_2");
        ClickFor(Opcodes.LEAGUE_SET_CHANGE, settings + "btn");

        BinaryReader set = Client.Request(Opcodes.LEAGUE_SET_CHANGE);
        Assert.Equal("Meet at dawn", Packets.GetString(set));
        Assert.Equal((int)LeagueEnterConditionEnum.LeagueEnterConditionNoOne, set.ReadInt32());
        Assert.Equal(8, set.ReadInt32());
        Assert.Null(GameObject.Find("UIRoot/guildManager/GuildSetting"));
        Assert.Equal("Meet at dawn", Text("UIRoot/guildManager/Announcement"));
    }

    /// <summary>Donate to the guild: the silver input keeps to what the player owns (5000 of 99999 typed), that is
    /// sent; the contribution and funds shown grow.</summary>
    [Fact]
    public void Donates()
    {
        // USER_ATTR_CHANGE 104: count, (attribute, value): silver, league contribution, silver donated today.
        OpenGuild("on 4820\n104 0 i:3 i:3 i:0 i:21 i:100 i:44 i:5000\n" + League.Replace("i:1500", "i:1600") + "\n"
            + "4811 0 i:1 " + Me.Replace("i:300 i:900", "i:400 i:1000") + "\n4820 0");
        Client.Click("UIRoot/guildManager/juanxian");
        string donations = "UIRoot/guildManager/donations/";
        Assert.Equal(string.Format(LabelDescManager.GetStr("Donations_juanXian"), 150000), Text(donations + "YouCanDon"));
        Assert.Equal("1000", Client.Find(donations + "SilverLabel").GetComponent<UIInput>().value);
        Client.Type(donations + "SilverLabel", "99999");
        Assert.Equal("5000", Client.Find(donations + "SilverLabel").GetComponent<UIInput>().value);
        ClickFor(Opcodes.LEAGUE_DONATE, donations + "SilverBtn");

        BinaryReader donate = Client.Request(Opcodes.LEAGUE_DONATE);
        Assert.Equal((int)AttrType.ATTR_SILVER, donate.ReadInt32());
        Assert.Equal(5000, donate.ReadInt32());
        Assert.Equal(LabelDescManager.GetStr("Donations_chengGong"), Client.TextTip());
        Assert.Equal(string.Format(LabelDescManager.GetStr("Donations_juanXian"), 145000), Text(donations + "YouCanDon"));
        Assert.Equal("400", Text("UIRoot/guildManager/gongxian"));
        Assert.Equal("1600", Text("UIRoot/guildManager/zijin"));
        Engine.Run(3);
        Assert.Equal("100", Text(donations + "myContribute"));
    }

    /// <summary>A gold donation: the gold input reads text that is no number as 0 and more gold than the player owns
    /// (200) as what he owns, which is sent.</summary>
    [Fact]
    public void DonatesNoMoreGoldThanOwned()
    {
        OpenGuild();
        Client.Click("UIRoot/guildManager/juanxian");
        string donations = "UIRoot/guildManager/donations/";
        Client.Type(donations + "GodLabel", "abc");
        Assert.Equal("0", Client.Find(donations + "GodLabel").GetComponent<UIInput>().value);
        Client.Type(donations + "GodLabel", "500");
        Assert.Equal("200", Client.Find(donations + "GodLabel").GetComponent<UIInput>().value);
        Client.Click(donations + "GodBtn");

        BinaryReader donate = Client.Request(Opcodes.LEAGUE_DONATE);
        Assert.Equal((int)AttrType.ATTR_GOLD, donate.ReadInt32());
        Assert.Equal(200, donate.ReadInt32());
    }

    /// <summary>Claim guild task rewards: the claimable task's row opens the claim window; confirming sends the
    /// claim and the claimed row goes.</summary>
    [Fact]
    public void ClaimsAGuildTask()
    {
        // LEAGUE_TASK_INIT 5300 / _CHANGE 5301: count, (task id, progress, can claim, claimed).
        OpenGuild("on 5302\n5301 0 i:1 i:1 i:1 i:1 i:1\n5302 0", "5300 0 i:1 i:1 i:1 i:1 i:0");
        Assert.Equal("1", Text("UIRoot/guildManager/leagueTaskNumLabel"));
        Client.Click("UIRoot/guildManager/gonghuirenwu");
        Engine.Run(1);
        string row = "UIRoot/MissionPanel/gGrid/001";
        Assert.Equal("Donation", Text(row + "/nameLab"));
        Assert.Equal("Donate once.(1/1)", Text(row + "/explanLab"));
        Assert.Null(GameObject.Find("UIRoot/MissionPanel/leagueTaskNumLabel") ?? GameObject.Find(row + "/numLab")); // no empty labels
        Client.Click(row);
        Assert.Equal(LabelDescManager.GetStr("MissionManager_ShowTip_missionTip") + "Donation", Text("UIRoot/MissionPanel/missionTip/title"));
        ClickFor(Opcodes.LEAGUE_TASK_GET_REWARD, "UIRoot/MissionPanel/missionTip/confirmBtn");

        Assert.Equal(1, Client.Request(Opcodes.LEAGUE_TASK_GET_REWARD).ReadInt32());
        Assert.Null(GameObject.Find(row));
        Assert.Equal(0, Data.mLeagueTaskDataManager.GetDailyTaskWaitRewardNum());
        Assert.Null(GameObject.Find("UIRoot/guildManager/leagueTaskNumLabel"));
    }

    // The player's troop: ranker 1 (RANKER_INIT 1100), Zhao Yun (HERO_INIT 200: hero 1, level 8, spearmen) alone in
    // seat 1 (TROOP_SEAT_INIT 300).
    static readonly string[] Troop = { "1100 0 i:3 i:1 i:1 i:1 i:1 i:2 i:1 i:1 i:1 i:3 i:1 i:1 i:1",
        "200 0 i:1 i:1 i:201 i:8 i:2001 i:1 i:500 i:1000 i:1000 i:110 i:0 i:0 i:0 i:1 i:5 i:900 i:0 i:0 i:0 i:0",
        "300 0 i:1 i:1 i:1 i:0 i:0 i:0 i:0 i:100" };

    /// <summary>Opens the boss panel from the guild panel.</summary>
    static void OpenBoss()
    {
        Client.Click("UIRoot/guildManager/tiaozhanBoss");
        Engine.Run(1);
    }

    /// <summary>Guild boss, choose: before the battle opens the leader turns to the next boss and picks it; the
    /// panel shows it chosen.</summary>
    [Fact]
    public void ChoosesTheGuildBoss()
    {
        // BOSS_CHANGE 5201: the chosen boss, then the HP left on its nine seats.
        OpenGuild("on 5202\n5201 0 i:4 i:700 i:600 i:0 i:0 i:0 i:0 i:0 i:0 i:0\n5202 0", "5201 0 i:1 i:900 i:800 i:0 i:0 i:0 i:0 i:0 i:0 i:0");
        OpenBoss();
        string boss = "UIRoot/GuildBossPanel/";
        Assert.Null(GameObject.Find("UIRoot/guildManager"));
        Assert.Equal("Warlord Lu Bu", Text(boss + "page0/bossNameLabel"));
        Assert.Equal(LabelDescManager.GetStr("GuildBossPanel_UnOpenTips_Choosed_Challenge"), Text(boss + "unOpenInfo/openBossLabel"));
        Assert.False(Client.Find(boss + "startFightingBtn").GetComponent<UIButton>().isEnabled);
        Assert.Null(GameObject.Find(boss + "unOpenInfo/rewardPrefab") ?? GameObject.Find(boss + "heroTex")); // no reward template, no bare picture beside the pages
        Client.Click(boss + "rightBtn");
        Assert.Equal("Yellow Turban Chief", Text(boss + "page1/bossNameLabel"));
        Assert.Equal(LabelDescManager.GetStr("GuildBossPanel_UnOpenTips_Choose_Challenge"), Text(boss + "unOpenInfo/openBossLabel"));
        ClickFor(Opcodes.LEAGUE_BOSS_SET, boss + "unOpenInfo/openBossBtn");

        Assert.Equal(4, Client.Request(Opcodes.LEAGUE_BOSS_SET).ReadInt32());
        Assert.Equal(4, Leagues.mLeagueSelectBossData.mLeagueBossPro.tLeagueBossProId);
        Assert.Equal(LabelDescManager.GetStr("GuildBossPanel_UnOpenTips_Choosed_Challenge"), Text(boss + "unOpenInfo/openBossLabel"));
        Assert.False(Client.Find(boss + "unOpenInfo/openBossBtn").GetComponent<UIButton>().isEnabled);
    }

    /// <summary>Guild boss, fight: in the battle window with no attempts left the player buys one, then starts the
    /// fight against the chosen boss; the battle reports the damage dealt to each seat.</summary>
    [Fact]
    public void FightsTheGuildBoss()
    {
        // LEAGUE_BOSS_ATK_HP_INIT 5205: count, (user id, nickname, damage). USER_ATTR_CHANGE 104: boss attempts (41).
        OpenGuild("on 5206\n104 0 i:1 i:41 i:1\n5206 0\non 5203\n5204 0\n5203 0", OpenDates.Replace("i:4 i:1764990000", "i:4 i:1765010000"),
            "5201 0 i:1 i:900 i:800 i:0 i:0 i:0 i:0 i:0 i:0 i:0", "5205 0 i:1 i:10001 s:Liubei i:300", Troop[0], Troop[1], Troop[2]);
        OpenBoss();
        string boss = "UIRoot/GuildBossPanel/";
        Assert.Equal("1700/" + Leagues.mLeagueSelectBossData.mLeagueBossPro.GetTotalHp(), Text(boss + "bloodLabel"));
        Assert.Equal(string.Format(LabelDescManager.GetStr("GuildBossFightingLog_SelfBattleValue"), 300), Text(boss + "log/selfResultLabel"));
        Assert.Null(GameObject.Find(boss + "log/resultPrefab")); // no row template
        Client.Click(boss + "startFightingBtn");
        Assert.Equal(string.Format(LabelDescManager.GetStr("GuildBossManager_ChallengeCountNotEnough"), 10, 1), Text("UIRoot/WindowTips/tipsLabel"));
        ClickFor(Opcodes.LEAGUE_BOSS_BUY_ATK, "UIRoot/WindowTips/ensureQuitBtn");
        Assert.Equal(string.Format(LabelDescManager.GetStr("GuildBossManager_SelfChallengeTime"), 1), Text(boss + "challengeCountLabel"));

        Client.Click(boss + "startFightingBtn");
        Assert.Equal("Warlord Lu Bu", Text("UIRoot/EnsureFightingPop/gateLabel"));
        ClickFor(Opcodes.LEAGUE_BOSS_START_BATTLE, "UIRoot/EnsureFightingPop/ensureFightingBtn");
        Assert.Equal(new[] { 900, 800, 0, 0, 0, 0, 0, 0, 0 }, Leagues.mBossStartHp);
        Assert.Equal(FightingWith.LeagueBoss, GlobalModule.Instance.playerFightingWith);
        Client.SetUpBattle();
        BinaryReader over = Client.BattleResult(Opcodes.LEAGUE_BOSS_BATTLE_OVER);
        // The damage dealt to each seat: its HP at the start less what is left.
        HeroFighting[] enemies = FightingManager.Instance.enemyHero;
        for (int i = 0; i < 9; i++) Assert.Equal(Leagues.mBossStartHp[i] - (enemies[i].alive ? enemies[i].HeroHp : 0), over.ReadInt32());
        Client.Until(() => GameObject.Find("UIRoot/WinOfLosePanel") != null, "the result screen");
    }

    /// <summary>Guild war: the war map pairs the two guilds' members; the player picks an enemy, sees the preview
    /// and starts the fight; the battle reports its outcome.</summary>
    [Fact]
    public void AttacksInTheGuildWar()
    {
        // LEAGUE_WAR_INIT 5402: enter status (1 can enter), own guild and enemy guild (id, name, today's score).
        // LEAGUE_WAR_USER_INIT 5403 / _ENEMY_INIT 5404: count, (user id, nickname, level, battle effect, lives).
        // The preview (ARENA_BATTLE_ENEMY 708) sends the enemy's lineup: BATTLE_ENEMY_HERO_LIST 902 (count, heroes as
        // HERO_INIT's) and BATTLE_ENEMY_TROOP_SEAT_LIST 901 (count, seats as TROOP_SEAT_INIT's).
        OpenGuild("on 708\n902 0 i:1 i:7 i:101 i:6 i:2001 i:1 i:300 i:600 i:600 i:100 i:0 i:0 i:0 i:0 i:0 i:700 i:0 i:0 i:0 i:0\n"
            + "901 0 i:1 i:1 i:7 i:0 i:0 i:0 i:0 i:100\n708 0\non 5406\n5406 0", OpenDates, "5402 0 i:1 i:7 s:Shu i:40 i:8 s:Wei i:20",
            "5403 0 i:1 i:10001 s:Liubei i:10 i:5000 i:3", "5404 0 i:1 i:40004 s:Caocao i:12 i:6000 i:2",
            "104 0 i:1 i:42 i:2", Troop[0], Troop[1], Troop[2]);
        Assert.Equal("Wei", Text("UIRoot/guildManager/enemyLeagueLabel"));
        Client.Click("UIRoot/guildManager/gonghuizhan");
        Engine.Run(1);
        string enemy = "UIRoot/GuildWar/grid/000000/cityInfos_1/";
        Assert.Equal("Wei", Text("UIRoot/GuildWar/enemyNameLabel"));
        Assert.Equal("2", Text("UIRoot/GuildWar/enemyTotalLivesLabel"));
        Assert.Equal("LV:12   Caocao", Text(enemy + "nameLabel"));
        Assert.Equal("+5", Text(enemy + "scoreLabel"));
        // one row a pair, and no row template beside the grid
        Assert.Single(Client.Find("UIRoot/GuildWar").GetComponentsInChildren<GuildWarCityPair>());
        Assert.Null(GameObject.Find("UIRoot/GuildWar/tweenScale")); // no bare tween
        // the war log and its close button show once the log button is on
        Assert.Null(GameObject.Find("UIRoot/GuildWar/battleLogLabel") ?? GameObject.Find("UIRoot/GuildWar/CloseInfoBtn"));
        Client.Click("UIRoot/GuildWar/battleLogBtn");
        Assert.NotNull(GameObject.Find("UIRoot/GuildWar/battleLogLabel"));
        Client.Click("UIRoot/GuildWar/CloseInfoBtn");
        Assert.Null(GameObject.Find("UIRoot/GuildWar/battleLogLabel"));
        Client.Click(enemy + "cityBtn");
        ClickFor(Opcodes.ARENA_BATTLE_ENEMY, enemy + "fightingBtn");
        Engine.Run(1);

        Assert.Single(Client.Sent(), o => o == (short)Opcodes.ARENA_BATTLE_ENEMY);
        Assert.Single(Client.Find("UIRoot").GetComponentsInChildren<EnsurePopManager>());
        Assert.Equal(40004, Client.Request(Opcodes.ARENA_BATTLE_ENEMY).ReadInt32());
        Assert.Equal("Caocao", Text("UIRoot/EnsureFightingPop/chapterLabel"));
        ClickFor(Opcodes.LEAGUE_WAR_START_BATTLE, "UIRoot/EnsureFightingPop/ensureFightingBtn");
        Assert.Equal(40004, Client.Request(Opcodes.LEAGUE_WAR_START_BATTLE).ReadInt32());
        Assert.Equal(FightingWith.LeagueWar, GlobalModule.Instance.playerFightingWith);
        Client.SetUpBattle();
        BinaryReader over = Client.BattleResult(Opcodes.LEAGUE_WAR_BATTLE_OVER);
        Assert.Equal(FightingManager.Instance.IsWin ? 1 : 0, over.ReadInt32());
        Client.Until(() => GameObject.Find("UIRoot/WinOfLosePanel") != null, "the result screen");
    }

    /// <summary>Exchange hero shards: the player chooses the third hero on offer, feeds enough shards and exchanges them, then
    /// refreshes the heroes on offer for gold.</summary>
    [Fact]
    public void ExchangesShards()
    {
        // CHIP_EXCHANGE_INIT 5100: count, secret shop ids. KIT_BAG_ITEM_INIT 801 / _CHANGE 804: count, (item, count,
        // temporary). CHIP_EXCHANGE 5102: the contribution left.
        OpenGuild("on 5102\n804 0 i:1 i:2201 i:3 i:0\n5102 0 i:290\non 5101\n5100 0 i:3 i:3 i:2 i:1\n5101 0",
            "5100 0 i:3 i:1 i:2 i:3", "801 0 i:1 i:2201 i:8 i:0");
        Client.Click("UIRoot/guildManager/suipianjitan");
        Engine.Run(1);
        string swap = "UIRoot/DebSwap/";
        Assert.Equal(new[] { "Select", "Selected", "Select" }, new[] { Text(swap + "debrisData_0/checkLab"), Text(swap + "debrisData_1/checkLab"), Text(swap + "debrisData_2/checkLab") });
        Client.Click(swap + "debrisData_2");
        Assert.Equal(new[] { "Select", "Selected" }, new[] { Text(swap + "debrisData_1/checkLab"), Text(swap + "debrisData_2/checkLab") });
        Assert.Equal("Xiahou Dun", Text(swap + "debrisData_2/heroName"));
        Assert.Equal("Xiahou Dun Shard", Text(swap + "debrisChangeManager/heroName"));
        Assert.Equal("Zhao Yun", Text(swap + "grid/debrisPrefab(Clone)/ChipName"));
        Assert.Null(GameObject.Find(swap + "chipPrefab")); // the shard rows only, no row template
        Assert.Equal("0/8", Text(swap + "grid/debrisPrefab(Clone)/Number"));
        for (int i = 0; i < 5; i++) Client.Click(swap + "grid/debrisPrefab(Clone)");
        Assert.Equal("5/5", Text(swap + "barLab"));
        ClickFor(Opcodes.CHIP_EXCHANGE, swap + "exchangeBtn");

        BinaryReader exchange = Client.Request(Opcodes.CHIP_EXCHANGE);
        Assert.Equal(new[] { 3, 1, 2201, 5 }, new[] { exchange.ReadInt32(), exchange.ReadInt32(), exchange.ReadInt32(), exchange.ReadInt32() });
        Assert.Equal(290, Leagues.GetSelfLeagueUser().tContribute);
        Assert.Equal(3, Data.mKitBagDataManager.mItemDataList[2201].GetNum());
        Assert.Equal("0/3", Text(swap + "grid/debrisPrefab(Clone)/Number"));

        Client.Click(swap + "reFreshBtn");
        ClickFor(Opcodes.CHIP_EXCHANGE_REFRESH, "UIRoot/WindowTips/ensureQuitBtn");
        Client.Request(Opcodes.CHIP_EXCHANGE_REFRESH);
        Assert.Equal(3, Data.mChipExchangeDataManager.mChipExchangeDataList[0].mSecretShopPro.tId);
    }

    /// <summary>Buy runes in the guild rune shop: the shop lists the runes the guild sells; buying one sends it
    /// and the rune shards shown drop.</summary>
    [Fact]
    public void BuysARune()
    {
        // USER_ATTR_CHANGE 104: rune shards (19). RUNES_DATA_CHANGE 4903: count, (rune id, rune, level, exp).
        OpenGuild("on 4911\n104 0 i:1 i:19 i:20\n4903 0 i:1 i:501 i:801 i:1 i:0\n4911 0", "104 0 i:1 i:19 i:120");
        Client.Click("UIRoot/guildManager/hufuguan");
        Engine.Run(1);
        Assert.Null(GameObject.Find("UIRoot/TigerRune/runeGamePanel/donations")); // until a draw lacks contribution
        Client.Click("UIRoot/TigerRune/runeShopBtn");
        string item = "UIRoot/TigerRune/RuneShop/runeGrid/RuneShopItem(Clone)/";
        Assert.Null(GameObject.Find("UIRoot/TigerRune/shopPrefab") ?? GameObject.Find("UIRoot/TigerRune/RuneShop/runeChipLabel")); // the runes and the shop's own shards label only
        Assert.Equal("Tiger Tally of Might", Text(item + "nameLabel"));
        Assert.Equal("100", Text(item + "needChipLabel"));
        Assert.Equal("120", Text("UIRoot/TigerRune/RuneShop/bgSprite/Sprite/chipNumLabel"));
        ClickFor(Opcodes.RUNES_LEAGUE_BUY, item + "buyBtn");

        Assert.Equal(801, Client.Request(Opcodes.RUNES_LEAGUE_BUY).ReadInt32());
        Assert.Equal("20", Text("UIRoot/TigerRune/RuneShop/bgSprite/Sprite/chipNumLabel"));
        Assert.Equal(LabelDescManager.GetStr("RuneGame_RunesBuy"), Client.TextTip());
        Assert.Equal(801, Data.mRunesDataManager.mRunesDataList.Find(o => o.tRunesId == 501).mRunesPro.tRunesId);
        // No other label still shows the shards before the buy.
        Assert.DoesNotContain(Client.Find("UIRoot/TigerRune").GetComponentsInChildren<UILabel>(), l => l.text == "120");
    }

    /// <summary>Rule: a rune draw with too little contribution (5 of 10) sends nothing and offers the donation popup,
    /// whose silver input keeps to what the player owns.</summary>
    [Fact]
    public void ARuneDrawShortOfContributionOffersTheDonation()
    {
        OpenGuild("", "4801 0 " + Me.Replace("i:300 i:900", "i:5 i:900") + " i:40");
        Client.Click("UIRoot/guildManager/hufuguan");
        Engine.Run(1);
        Client.Click("UIRoot/TigerRune/runeGamePanel/startRuneGameBtn");
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        string donations = "UIRoot/TigerRune/runeGamePanel/donations/";
        Client.Type(donations + "SilverLabel", "99999");
        Assert.Equal("5000", Client.Find(donations + "SilverLabel").GetComponent<UIInput>().value);
        Assert.DoesNotContain((short)Opcodes.RUNES_EXCHANGE, Client.Sent());
    }

    /// <summary>Refused before anything is sent: the guild button below the guild level shows the level needed; in the
    /// create form a blocked name shows the naming tip, and too little silver offers more silver.</summary>
    [Fact]
    public void RefusesTheGuildButtonAndABadCreateForm()
    {
        // The example's login, then level 3 (USER_ATTR_CHANGE).
        Client.EnterLobby("", "104 0 i:1 i:1 i:3");
        Client.Click(GuildBtn);
        Engine.Run(1);
        Assert.Equal(string.Format(LabelDescManager.GetStr("PopJumpControl_OnClick_GuildIn"), 5), Client.TextTip());
        Assert.Null(GameObject.Find("UIRoot/GuildCreatePanel"));
        Assert.DoesNotContain((short)Opcodes.LEAGUE_ENTER, Client.Sent());

        Client.EnterLobby();
        string settings = OpenCreateForm();
        Client.Type(settings + "guildNameInput", "admin");
        Client.Click(settings + "createByGoldBtn");
        Assert.Equal("The guild name contains blocked words.", Text("UIRoot/WindowTips/tipsLabel"));
        Client.Click("UIRoot/WindowTips/closeBtn");
        Client.Type(settings + "guildNameInput", "Shu");
        Client.Click(settings + "createBySliverBtn");
        Engine.Run(1);
        Assert.Equal(string.Format(LabelDescManager.GetStr("GlobalModule_IsRequestEnough_formatStr"),
            LabelDescManager.GetStr("GlobalModule_ATTR_SILVER_string"), LabelDescManager.GetStr("GlobalModule_ATTR_SILVER_obj")), Text("UIRoot/WindowTips/tipsLabel"));
        Assert.DoesNotContain((short)Opcodes.LEAGUE_CREATE, Client.Sent());
    }

    /// <summary>The join list: an id that is no number sends no search and resets the field; a number finds that guild
    /// alone; a join the server refuses shows its error text and leaves the player in the list.</summary>
    [Fact]
    public void SearchesByIdAndShowsARefusedJoin()
    {
        // LEAGUE_SEARCH_BY_ID 4821: count (0 or 1), leagues. ERR_LEAGUE_FULL 4808.
        Client.EnterLobby("on 4806\n4806 0 i:2 i:0 i:2 i:7 s:Shu i:2 i:900 i:3 s:Liubei i:12 i:1500 s:Hi i:1 i:5 "
            + "i:8 s:Wei i:3 i:700 i:4 s:Caocao i:20 i:3000 s:Ho i:1 i:5\n"
            + "on 4821\n4821 0 i:1 i:8 s:Wei i:3 i:700 i:4 s:Caocao i:20 i:3000 s:Ho i:1 i:5\non 4807\n4807 4808");
        OpenCreate();
        ClickFor(Opcodes.LEAGUE_GET_LIST, "UIRoot/GuildCreatePanel/joinGuildBtn");
        string panel = "UIRoot/GuildCreatePanel/GuildListPanel/";
        Assert.Null(GameObject.Find(panel + "rewardBack") ?? GameObject.Find(panel + "rewardLabel")); // the rewards' note waits for its button
        Client.Click(panel + "rewardBtn");
        Assert.Equal(LabelDescManager.GetStr("GuildListManager_rewardBack").Replace("|", "\n"), Text(panel + "rewardBack/rewardLabel"));
        Client.Type(panel + "guildIdInput", "Wei");
        Client.Click(panel + "searchBtn");
        Assert.Equal(LabelDescManager.GetStr("GuildListPageControl_Input_ErrorTips"), Client.TextTip());
        Assert.Equal("0", Client.Find(panel + "guildIdInput").GetComponent<UIInput>().value);
        Assert.DoesNotContain((short)Opcodes.LEAGUE_SEARCH_BY_ID, Client.Sent());

        Client.Type(panel + "guildIdInput", "8");
        ClickFor(Opcodes.LEAGUE_SEARCH_BY_ID, panel + "searchBtn");
        Assert.Equal(8, Client.Request(Opcodes.LEAGUE_SEARCH_BY_ID).ReadInt32());
        Assert.Equal("Wei", Text(panel + "page0/000000/nameLabel"));
        Assert.Null(GameObject.Find(panel + "page0/000001"));
        Client.Click(panel + "page0/000000/enterBtn");
        Client.Until(() => Client.TextTip() == "The guild is full.", "the error text");
        Assert.NotNull(GameObject.Find("UIRoot/GuildCreatePanel"));
        Assert.Null(GameObject.Find("UIRoot/guildManager"));
    }

    /// <summary>Shard exchange: the exchange button does nothing until enough shards are fed, and once the day's
    /// exchanges are used up the limit's error text shows and nothing more is sent.</summary>
    [Fact]
    public void StopsShardExchangesAtTheLimits()
    {
        // Two of the three exchanges a day (ChipExchangeNumPro) done: the reply counts the third (attribute 50).
        OpenGuild("on 5102\n104 0 i:1 i:50 i:3\n804 0 i:1 i:2201 i:5 i:0\n5102 0 i:250",
            "5100 0 i:3 i:1 i:2 i:3", "801 0 i:1 i:2201 i:10 i:0", "104 0 i:1 i:50 i:2");
        Client.Click("UIRoot/guildManager/suipianjitan");
        Engine.Run(1);
        string swap = "UIRoot/DebSwap/";
        for (int i = 0; i < 4; i++) Client.Click(swap + "grid/debrisPrefab(Clone)");
        Client.Click(swap + "exchangeBtn");
        Assert.Equal("4/5", Text(swap + "barLab"));
        Client.Click(swap + "grid/debrisPrefab(Clone)");
        ClickFor(Opcodes.CHIP_EXCHANGE, swap + "exchangeBtn");
        Engine.Run(2.5f);

        for (int i = 0; i < 5; i++) Client.Click(swap + "grid/debrisPrefab(Clone)");
        Client.Click(swap + "exchangeBtn");
        Assert.Equal("The chip exchange is at its limit.", Client.TextTip());
        Assert.Single(System.Array.FindAll(Client.Sent(), o => o == (short)Opcodes.CHIP_EXCHANGE));

        // Opened again with all three used, it shows the last tier's cost.
        Client.Click(swap + "closeBtn");
        Engine.Run(1);
        Client.Click("UIRoot/guildManager/suipianjitan");
        Engine.Run(1);
        Assert.Equal("Cost: 40", Text(swap + "debrisChangeManager/priceLab"));
    }

    /// <summary>The guild war button: before the war starts it tells the start time, and with no opponent matched it
    /// says so; the war map stays closed.</summary>
    [Fact]
    public void RefusesTheWarBeforeItStartsAndWithoutAnOpponent()
    {
        OpenGuild("", "5402 0 i:1 i:7 s:Shu i:40 i:0 s:\"\" i:0");
        Client.Click("UIRoot/guildManager/gonghuizhan");
        Assert.Equal(string.Format(LabelDescManager.GetStr("GuildManager_GuildWarOpenTime"), TimeManager.GetTime("1765010000").ToString("HH:mm")), Client.TextTip());
        Client.Push("5402 0 i:5 i:7 s:Shu i:40 i:0 s:\"\" i:0");
        Client.Click("UIRoot/guildManager/gonghuizhan");
        Engine.Run(1);
        Assert.Equal(LabelDescManager.GetStr("GuildManager_MissMatch"), Client.TextTip());
        Assert.Null(GameObject.Find("UIRoot/GuildWar"));
        Assert.NotNull(GameObject.Find("UIRoot/guildManager"));
    }

    /// <summary>A boss attempt costs gold: with less gold than that the purchase offers a recharge and sends nothing.</summary>
    [Fact]
    public void BossAttemptsNeedGold()
    {
        OpenGuild("", "5201 0 i:1 i:900 i:800 i:0 i:0 i:0 i:0 i:0 i:0 i:0", "104 0 i:1 i:5 i:4");
        OpenBoss();
        Client.Click("UIRoot/GuildBossPanel/addCountBtn");
        Assert.Equal(string.Format(LabelDescManager.GetStr("GuildBossManager_BuyChallengeCountTips"), 10), Text("UIRoot/WindowTips/tipsLabel"));
        Client.Click("UIRoot/WindowTips/ensureQuitBtn");
        Engine.Run(1);
        Assert.Equal(string.Format(LabelDescManager.GetStr("GlobalModule_IsGoldEnough_ShowTips_lab"), 10, 4), Text("UIRoot/WindowTips/tipsLabel"));
        Assert.DoesNotContain((short)Opcodes.LEAGUE_BOSS_BUY_ATK, Client.Sent());
    }
}
