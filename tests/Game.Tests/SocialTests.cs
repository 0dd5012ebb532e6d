using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Client;

/// <summary>J. Social: mail, GM mail replies, chat, mentor and apprentice.</summary>
public class SocialTests
{
    static UserDataManager Data { get { return Singleton<UserDataManager>.Instance; } }

    /// <summary>The Lobby, with init frames added to the example's reply to 123, and extra reply-script entries.</summary>
    static void EnterLobby(string init, string extra = "")
    {
        Client.EnterLobby(extra, init);
    }

    static MailInfo mailInfo;

    /// <summary>Opens the mail box from the lobby's mail object; returns its rows.</summary>
    static MonoBehaviour[] OpenMailBox()
    {
        Click("LobbyManager/openMailBox");
        Engine.Frame();
        mailInfo = Client.Find("UIRoot/MailBoxPanel").GetComponent<MailBoxManager>().mailInfo;
        return Tiles<MonoBehaviour>("UIRoot/MailBoxPanel/grid").Where(o => o is MailBtnAScript || o is MailBtnBScript || o is MailBtnCScript).ToArray();
    }

    /// <summary>
    /// Read mail and take its attachments: the lobby badge counts a system mail and an arena
    /// defence mail, the box lists both; the system mail opens, shows its detail and is claimed (its row
    /// and detail go); the arena mail shows its own detail (no claim).
    /// </summary>
    [Fact]
    public void ReadsMailsAndTakesTheAttachments()
    {
        // SYSTEM_MAIL_INIT 1600: count, then (mail, opened, rule reward, value). MAIL_INIT 3300: count,
        // then (mail, mail kind, sender, sender name, time, opened, 5 values (ranks before and after),
        // 2 texts). The claim answers SYSTEM_MAIL_GET_REWARD 1602 (mail) after the attribute change
        // (gold +100).
        EnterLobby("1600 0 i:1 i:1 i:0 i:0 i:0\n3300 0 i:1 i:7 i:2 i:20002 s:Caocao i:1764990000 i:0 i:19 i:20 i:0 i:0 i:0 s:\"\" s:\"\"",
            "on 1602\n104 0 i:1 i:5 i:300\n1602 0 i:1\n");
        Assert.Equal("2", LobbyManager.Instance.mailNumLab.text);

        MonoBehaviour[] rows = OpenMailBox();
        Assert.Equal(2, rows.Length);
        MailBtnAScript row = (MailBtnAScript)rows[0];
        MailBtnBScript arena = (MailBtnBScript)rows[1];
        Assert.Equal("Welcome", row.mailLab[0].text);
        Assert.Equal("Caocao defeated you in the arena.", arena.mailLab[0].text.Trim());
        Click(row.gameObject);
        Assert.Equal(1, Client.Request((Opcodes)PacketDefine.Packet_SYSTEM_MAIL_OPEN).ReadInt32());
        Assert.Equal("Welcome, my lord!", mailInfo.contentLab.text.Trim());
        Assert.Equal("Court", mailInfo.fromLab.text);
        Assert.Equal(2, mailInfo.scrollView.GetComponentsInChildren<MailReward>().Length);
        Assert.All(new[] { "rewardA", "rewardB" }, t => Assert.Null(GameObject.Find("UIRoot/MailBoxPanel/CenterObj/" + t))); // no bare reward row templates
        Assert.Equal("1", LobbyManager.Instance.mailNumLab.text);
        Assert.Equal(1, Data.mSystemMailManager.mSystemMailList[1].tIsOpen);

        Click(mailInfo.receiveBtn);
        Assert.Equal(1, Client.Request(Opcodes.SYSTEM_MAIL_GET_REWARD).ReadInt32());
        Client.Until(() => Data.mSystemMailManager.mSystemMailList.Count == 0, "the claim");
        Assert.Equal(300, Data.mUserAttr.GetAttr(AttrType.ATTR_GOLD));
        Engine.Frame();
        Assert.False(mailInfo.gameObject.activeSelf);
        Assert.Empty(Tiles<MailBtnAScript>("UIRoot/MailBoxPanel/grid"));
        arena = Tiles<MailBtnBScript>("UIRoot/MailBoxPanel/grid").Single();

        Click(arena.gameObject);
        Assert.Equal("Caocao defeated you in the arena.", mailInfo.contentLab.text.Trim());
        Assert.Equal("Arena Defense", mailInfo.titleLab.text);
        Assert.False(mailInfo.receiveBtn.activeSelf);
        Assert.False(mailInfo.receiveLab.gameObject.activeInHierarchy); // the claim label goes with its button
    }

    /// <summary>The mail box with a mail whose kind is missing from the mail table (MAIL_INIT): it is left out, and the mail after it still lists.</summary>
    [Fact]
    public void LeavesOutAMailOfAnUnknownKind()
    {
        EnterLobby("3300 0 i:2 i:6 i:99 i:20002 s:Caocao i:1764990000 i:0 i:0 i:0 i:0 i:0 i:0 s:\"\" s:\"\""
            + " i:7 i:2 i:20002 s:Caocao i:1764990000 i:0 i:19 i:20 i:0 i:0 i:0 s:\"\" s:\"\"");
        OpenMailBox();
        Assert.Equal(7, Data.mMailDataManager.mMailDataList.Single().tMailId);
        Assert.Equal("Caocao defeated you in the arena.", Tiles<MailBtnBScript>("UIRoot/MailBoxPanel/grid").Single().mailLab[0].text.Trim());
    }

    /// <summary>Reply to a GM mail: the reply button, the text, the request, and the mail and its row gone when the server takes it.</summary>
    [Fact]
    public void RepliesToAGmMail()
    {
        // SYSTEM_MAIL_GM_INIT 1604: count, then (time, mail, text, opened); the reply is answered by
        // SYSTEM_MAIL_GM_REMOVE 1612 (time).
        EnterLobby("1604 0 i:1 i:1764990000 i:102 s:\"Did the lost gold come back?\" i:0", "on 1607\n1612 0 i:1764990000\n1607 0\n");
        Click(OpenMailBox()[0].gameObject);
        Assert.Equal(1764990000, Client.Request((Opcodes)PacketDefine.Packet_SYSTEM_GM_OPEN).ReadInt32());
        Assert.Equal("Did the lost gold come back?", mailInfo.contentLab.text);
        Assert.Equal(LabelDescManager.GetStr("MainInfoResponse"), mailInfo.receiveLab.text);

        Click(mailInfo.receiveBtn);
        Assert.True(mailInfo.playerInputPanel.activeSelf);
        mailInfo.playerInput.value = "Yes, thank you.";
        Click(mailInfo.confirmBtn);
        BinaryReader reply = Client.Request(Opcodes.SYSTEM_MAIL_GM_RESPONSE);
        Assert.Equal(1764990000, reply.ReadInt32());
        Assert.Equal("Yes, thank you.", Singleton<PacketManager>.Instance.GetString(reply));
        Client.Until(() => !mailInfo.playerInputPanel.activeSelf, "the reply's answer");
        Assert.Empty(Data.mSystemMailManager.mGmSystemMailList);
        Engine.Frame();
        Assert.False(mailInfo.gameObject.activeSelf);
        Assert.Empty(Tiles<MailBtnAScript>("UIRoot/MailBoxPanel/grid"));
    }

    /// <summary>
    /// Rules: an empty reply is refused with a tip and sends nothing; a customer-service mail
    /// without goods is answered through its own request.
    /// </summary>
    [Fact]
    public void RefusesAnEmptyReplyAndAnswersACustomerServiceMail()
    {
        // SYSTEM_MAIL_GM_REWARD 1613: count, then (time, opened, title, text, reward count, rewards).
        EnterLobby("1613 0 i:1 i:1764980000 i:0 s:Refund s:\"Tell us your order number.\" i:0");
        Click(OpenMailBox()[0].gameObject);
        // the reply's input shows only with its panel
        Assert.False(mailInfo.playerInput.gameObject.activeInHierarchy);
        Click(mailInfo.receiveBtn);
        Click("UIRoot/MailBoxPanel/CenterObj/playerInputPanel/confirmBtn");
        Engine.Run(0.5f);
        Assert.DoesNotContain((short)Opcodes.SYSTEM_MAIL_CUSTOM_RESPONSE, Client.Sent());
        Assert.Equal(LabelDescManager.GetStr("MailInfo_UserInput_Invalid"), PopViewManager.Instance.textTips.text);
        Click("UIRoot/MailBoxPanel/CenterObj/playerInputPanel/inputPanelClose");
        Assert.False(mailInfo.playerInput.gameObject.activeInHierarchy);

        Click(mailInfo.receiveBtn);
        Type("UIRoot/MailBoxPanel/CenterObj/playerInputPanel/playerInput", "Order 42");
        Click("UIRoot/MailBoxPanel/CenterObj/playerInputPanel/confirmBtn");
        BinaryReader reply = Client.Request(Opcodes.SYSTEM_MAIL_CUSTOM_RESPONSE);
        Assert.Equal(1764980000, reply.ReadInt32());
        Assert.Equal("Order 42", Singleton<PacketManager>.Instance.GetString(reply));
    }

    /// <summary>
    /// A chat message as the server writes it: id, channel, kind (2 player), country, user, name,
    /// text, notice type, 5 notice values, 2 notice texts.
    /// </summary>
    static string ChatMsg(int id, ChannelTypeEnum channel, string name, string text)
    {
        return "i:" + id + " i:" + (int)channel + " i:2 i:1 i:20002 s:" + name + " s:\"" + text + "\" i:0 i:0 i:0 i:0 i:0 i:0 s:\"\" s:\"\"";
    }

    /// <summary>Opens the chat window from the Lobby's mini chat window (ChatMini).</summary>
    static ChatManager OpenChatWindow()
    {
        Click("LobbyManager/openChatWindow");
        Engine.Frame();
        return Client.Find("UIRoot/ChatWindowPanel").GetComponent<ChatManager>();
    }

    /// <summary>
    /// Read chat: the messages of the login (CHAT_ENTER 1700) in the lobby's mini chat, a new
    /// message counted while the chat is folded, the window's world and country tabs.
    /// </summary>
    [Fact]
    public void ReadsChat()
    {
        EnterLobby("1700 0 i:2 " + ChatMsg(1, ChannelTypeEnum.CHANNEL_TYPE_WORLD, "Caocao", "Hello all") + " " + ChatMsg(2, ChannelTypeEnum.CHANNEL_TYPE_COUNTRY, "Zhangfei", "Shu rises"));
        LobbyManager lobby = LobbyManager.Instance;
        Assert.Contains("Hello all", lobby.chatMiniLab.text);
        Assert.Contains("Shu rises", lobby.chatMiniLab.text);
        Assert.Contains("Hello all", lobby.chatMiniLab.text.Split('\n')[0]); // the oldest on top

        Click(lobby.openChatMini);
        Client.Push("1701 0 " + ChatMsg(3, ChannelTypeEnum.CHANNEL_TYPE_WORLD, "Sunquan", "Anyone here?"));
        Assert.Equal("1", lobby.chatNumLab.text);
        Assert.Contains("Anyone here?", lobby.chatMiniLab.text);
        Assert.Contains("Anyone here?", lobby.chatMiniLab.text.Split('\n').Last());

        Click(lobby.openChatMini);
        ChatManager chat = OpenChatWindow();
        Click("UIRoot/ChatWindowPanel/worldTab");
        string world = chat.mChatInput.chatLabel.text;
        Assert.Equal(3, world.Split('\n').Length);
        Assert.Contains("Caocao", world);
        Client.Push("1701 0 " + ChatMsg(5, ChannelTypeEnum.CHANNEL_TYPE_COUNTRY, "Zhaoyun", "Guard the ford")); // the world view merges the country channel
        Assert.EndsWith("Guard the ford", chat.mChatInput.chatLabel.text);
        Click("UIRoot/ChatWindowPanel/countryTab");
        Assert.Contains("Shu rises", chat.mChatInput.chatLabel.text);
        Assert.DoesNotContain("Hello all", chat.mChatInput.chatLabel.text);

        Client.Push("1701 0 " + ChatMsg(4, ChannelTypeEnum.CHANNEL_TYPE_COUNTRY, "Guanyu", "For Shu!"));
        Assert.EndsWith("For Shu!", chat.mChatInput.chatLabel.text);
    }

    /// <summary>Send a chat message: typed in the chat window on the channel picked in its list, sent, and the input
    /// emptied; an empty text sends nothing.</summary>
    [Fact]
    public void SendsAChatMessage()
    {
        EnterLobby("");
        ChatManager chat = OpenChatWindow();
        chat.mUIPopupList.value = ChatManager.countryChannelName;
        Client.Type("UIRoot/ChatWindowPanel/mChatInput/input", "");
        Assert.DoesNotContain((short)1702, Client.Sent());

        Client.Type("UIRoot/ChatWindowPanel/mChatInput/input", "Meet at the gate");
        BinaryReader say = Client.Request((Opcodes)1702);
        Assert.Equal((int)ChannelTypeEnum.CHANNEL_TYPE_COUNTRY, say.ReadInt32());
        Assert.Equal("Meet at the gate", Singleton<PacketManager>.Instance.GetString(say));
        Assert.Equal("", chat.mChatInput.input.value);
    }

    /// <summary>
    /// Mentor and apprentice: the settings' friend button opens the panel; an apprentice row with
    /// its reward box claimed and the next tier's box shown; a mentor looked up by id and confirmed; an
    /// apprentice let go.
    /// </summary>
    [Fact]
    public void TakesAMentorAndRewardsFromAnApprentice()
    {
        // SET_STUDENT_INIT 3001: count, then (user, nickname, level, last rewarded level, head hero);
        // SET_STUDENT_CHANGE 3002 the same; SET_GET_TEACHER_NAME 3003: nickname.
        EnterLobby("3001 0 i:1 i:30003 s:Zhaoyun i:35 i:0 i:201",
            "on 3005\n104 0 i:1 i:5 i:250\n3002 0 i:1 i:30003 s:Zhaoyun i:35 i:15 i:201\n3005 0\n"
            + "on 3003\n3003 0 s:Caocao\non 3004\n104 0 i:1 i:24 i:20002\n3004 0\n");
        Client.Click("LobbyManager/menuScrollView/SetupPanelBtn");
        Client.Until(() => GameObject.Find("UIRoot/SetupPanel") != null, "the settings");
        Engine.Frame();
        Client.Click("UIRoot/SetupPanel/friendBtn");
        Engine.Frame();
        InviteManager invite = Client.Find("UIRoot/InvitePanel").GetComponent<InviteManager>();
        InputScript mentor = invite.masterPanel.GetComponent<InputScript>();

        StudentScript row = invite.grid.GetComponentInChildren<StudentScript>();
        Assert.Equal("Zhaoyun", row.heroName.text);
        Assert.Equal("35", row.heroLv.text);
        Assert.Equal(new[] { "50", "100", "150", "200" }, invite.money.Select(m => m.text)); // a label per reward tier, none empty
        Assert.Equal("60Lv", invite.Lv[3].text);
        Assert.Null(GameObject.Find("UIRoot/InvitePanel/heroCase")); // the apprentice's row, no bare row or slot template
        Assert.Null(GameObject.Find("UIRoot/InvitePanel/heroLock"));
        Assert.False(invite.tipsObj.activeSelf); // the tips wait for a click
        Assert.True(row.box[0].activeSelf);
        Click(row.box[0]);
        Assert.Equal(30003, Client.Request(Opcodes.SET_GET_STUDENT_REWARD).ReadInt32());
        Client.Until(() => Data.mSetDataManager.mStudentDataList[30003].tGetRewardLv == 15, "the reward");
        Assert.Equal(250, Data.mUserAttr.GetAttr(AttrType.ATTR_GOLD));
        Assert.False(row.box[0].activeSelf);
        Assert.True(row.box[1].activeSelf); // the next tier (30) is claimable

        Click(invite.coachBtn);
        Assert.Null(GameObject.Find("UIRoot/InvitePanel/masterPanel/titleLab")); // no empty title in the mentor lookup
        Click(mentor.defineBtn);
        Assert.Equal("Look up a mentor by ID first.", Client.TextTip());
        Client.Type("UIRoot/InvitePanel/masterPanel/inPutBtn", "Caocao");
        Assert.Equal("Please enter a numeric ID.", Client.TextTip());
        Client.Type("UIRoot/InvitePanel/masterPanel/inPutBtn", "20002");
        Assert.Equal(20002, Client.Request(Opcodes.SET_GET_TEACHER_NAME).ReadInt32());
        Client.Until(() => mentor.masterNameLab.text == "Caocao", "the mentor's name");
        Click(mentor.defineBtn);
        Assert.Equal(20002, Client.Request(Opcodes.SET_TEACHER_CONFIRM).ReadInt32());
        Client.Until(() => mentor.inPutBtn.value == "20002", "the mentor");
        Assert.False(mentor.defineBtn.GetComponent<UIButton>().isEnabled);

        Click(row.breakBtn);
        Assert.Equal(30003, Client.Request(Opcodes.SET_STUDENT_DELETE).ReadInt32());
        Assert.Empty(Data.mSetDataManager.mStudentDataList);
        Assert.False(row.gameObject.activeSelf);
    }
}
