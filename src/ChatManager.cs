/*
 * Drives a chat panel. A static current channel, mCurShow, is kept between openings of the panel,
 * and the ChatInput view is redrawn from the message lists held by the chat data manager. Start
 * fills the popup and the toggles, makes world the default when no channel was chosen, then
 * InitPopValue matches the popup and toggles to mCurShow. A popup change goes through ClickPopView
 * to SelectChannel, which reloads messages with InitShow and updates mCurShow. While the panel is
 * enabled, OnReceive appends each newly added message that belongs in the current view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChatManager : MonoBehaviour
{
    #region mono function

    public ChatInput mChatInput;
    public GameObject[] channelToggle;
    public GameObject closeBtn; 
    public GameObject grayBagd;
    public UIPopupList mUIPopupList;

    /// <summary>
    /// These names are looked up once, when the class is first used. ClickPopView and InitPopValue
    /// compare popup values against these same strings, so the popup items added in Start must come
    /// from the same keys.
    /// </summary>
    public static string countryChannelName = LabelDescManager.GetStr("ChatManager_countryChannelName");
    public static string worldChannelName = LabelDescManager.GetStr("ChatManager_worldChannelName");
    public static string guildChannelName = LabelDescManager.GetStr("ChatManager_guildChannelName");
    public static string teamChannelName = LabelDescManager.GetStr("ChatManager_teamChannelName");
    /// <summary>
    /// Unlike the other names, the GM name is a fixed literal, not a localized string.
    /// </summary>
    public static string gmChannelName = "GM";

    /// <summary>
    /// Set on each instance; ClickPopView returns early on its first call and clears this flag.
    /// </summary>
    private bool mIsFirst = true;

    /// <summary>
    /// Static, so the last channel shown carries over to later instances of the panel. BASE means
    /// nothing was chosen yet; Start replaces it with world.
    /// </summary>
    public static ChannelTypeEnum mCurShow = ChannelTypeEnum.CHANNEL_TYPE_BASE;
    /// <summary>
    /// Channel last chosen through SelectChannel. SelectChannel compares against it to skip
    /// choosing the same channel twice.
    /// </summary>
    public ChannelTypeEnum mChannelTypeEnum;

    public Dictionary<ChannelTypeEnum, ChannelToggle> mChannelToggleDic;

    void Start()
    {
        // Items are rebuilt in a fixed order: world, country, guild, team, then GM only when the
        // user's tIsGm equals 1.
        mUIPopupList.items.Clear();

        mUIPopupList.items.Add(LabelDescManager.GetStr("ChatManager_worldChannelName"));
        mUIPopupList.items.Add(LabelDescManager.GetStr("ChatManager_countryChannelName"));
        mUIPopupList.items.Add(LabelDescManager.GetStr("ChatManager_guildChannelName"));
        mUIPopupList.items.Add(LabelDescManager.GetStr("ChatManager_teamChannelName"));
        if (Singleton<UserDataManager>.Instance.mUserAttr.tIsGm == 1)
        {
            mUIPopupList.items.Add(gmChannelName);
        }

        Singleton<UserDataManager>.Instance.mDailyRefreshManager.DaiyRefresh();

        // Both the close button and the gray background close the panel through GetClose.
        UIEventListener.Get(this.closeBtn).onClick = this.GetClose;
        UIEventListener.Get(this.grayBagd).onClick = this.GetClose;

        // Every entry must carry a ChannelToggle component. Each one is given this manager before
        // InitPopValue reads its mChannelType.
        foreach (GameObject obj in channelToggle)
        {
            obj.GetComponent<ChannelToggle>().Init(this);
        }

        if (mCurShow == ChannelTypeEnum.CHANNEL_TYPE_BASE)
        {
            mCurShow = ChannelTypeEnum.CHANNEL_TYPE_WORLD;
        }

        InitPopValue();

    }

    /// <summary>
    /// For world, country, guild, team and GM this method only sets the popup value; it does not
    /// load messages itself. ALL and SYSTEM have no popup item, so they are loaded directly with
    /// InitShow. Afterwards, the toggle whose channel equals mCurShow is switched on.
    /// </summary>
    void InitPopValue()
    {
        switch (mCurShow)
        {
            case ChannelTypeEnum.CHANNEL_TYPE_WORLD:
                mUIPopupList.value = worldChannelName;
                break;

            case ChannelTypeEnum.CHANNEL_TYPE_COUNTRY:
                mUIPopupList.value = countryChannelName;
                break;

            case ChannelTypeEnum.CHANNEL_TYPE_LEAGUE:
                mUIPopupList.value = guildChannelName;
                break;

            case ChannelTypeEnum.CHANNEL_TYPE_TEAM:
                mUIPopupList.value = teamChannelName;
                break;

            case ChannelTypeEnum.CHANNEL_TYPE_GM:
                mUIPopupList.value = gmChannelName;
                break;
            // Example: with mCurShow ALL, InitShow(ALL) shows the full list and mChannelTypeEnum
            // becomes world. A later choice of world in the popup then returns early in
            // SelectChannel.
            case ChannelTypeEnum.CHANNEL_TYPE_ALL:
                InitShow(mCurShow);
                mChannelTypeEnum = ChannelTypeEnum.CHANNEL_TYPE_WORLD;
                break;
            case ChannelTypeEnum.CHANNEL_TYPE_SYSTEM:
                InitShow(mCurShow);
                mChannelTypeEnum = ChannelTypeEnum.CHANNEL_TYPE_WORLD;
                break;

        }

        foreach (GameObject obj in channelToggle)
        {
            if (obj.GetComponent<ChannelToggle>().mChannelType == mCurShow)
            {
                obj.GetComponent<UIToggle>().value = true;
            }
        }
    }

    /// <summary>
    /// Subscribes only while enabled and unsubscribes in OnDisable, so a hidden panel receives no
    /// packets.
    /// </summary>
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.CHAT_MSG_ADD_ONE:
                // The event carries only the opcode, so the message itself is read from mAddOneMsg
                // on the data manager.
                ChatMsg chatMsg = Singleton<UserDataManager>.Instance.mChatDataManager.mAddOneMsg.chatMsg;
                // A new message is shown when it belongs to the current channel, when it is a
                // country, guild or team message while world is shown, or on every message while
                // ALL is shown.
                if (chatMsg.mChannelTypeEnum == mCurShow)
                {
                    mChatInput.AddChatMsg(chatMsg);
                }
                else if (mCurShow == ChannelTypeEnum.CHANNEL_TYPE_ALL)
                {
                    mChatInput.AddChatMsg(chatMsg);
                }
                else if (mCurShow == ChannelTypeEnum.CHANNEL_TYPE_WORLD
                    && (chatMsg.mChannelTypeEnum == ChannelTypeEnum.CHANNEL_TYPE_COUNTRY
                        || chatMsg.mChannelTypeEnum == ChannelTypeEnum.CHANNEL_TYPE_LEAGUE
                        || chatMsg.mChannelTypeEnum == ChannelTypeEnum.CHANNEL_TYPE_TEAM))
                {
                    mChatInput.AddChatMsg(chatMsg);
                }

                break;
        }
    }

    /// <summary>
    /// Maps the popup's current text back to a channel by comparing it with the static names,
    /// selects that channel, then switches on the toggle for it. An unknown value is logged, and
    /// channel stays BASE, so no toggle matches.
    /// </summary>
    public void ClickPopView()
    {
        if (mIsFirst)
        {
            mIsFirst = false;
            return;
        }
        ChannelTypeEnum channel = ChannelTypeEnum.CHANNEL_TYPE_BASE;

        if (countryChannelName == mUIPopupList.value)
        {
            channel = ChannelTypeEnum.CHANNEL_TYPE_COUNTRY;
            SelectChannel(ChannelTypeEnum.CHANNEL_TYPE_COUNTRY);
        }
        else if (worldChannelName == mUIPopupList.value)
        {
            channel = ChannelTypeEnum.CHANNEL_TYPE_WORLD;
            SelectChannel(ChannelTypeEnum.CHANNEL_TYPE_WORLD);
        }
        else if (guildChannelName == mUIPopupList.value)
        {
            channel = ChannelTypeEnum.CHANNEL_TYPE_LEAGUE;
            SelectChannel(ChannelTypeEnum.CHANNEL_TYPE_LEAGUE);
        }
        else if (teamChannelName == mUIPopupList.value)
        {
            channel = ChannelTypeEnum.CHANNEL_TYPE_TEAM;
            SelectChannel(ChannelTypeEnum.CHANNEL_TYPE_TEAM);
        }
        else if (gmChannelName == mUIPopupList.value)
        {
            channel = ChannelTypeEnum.CHANNEL_TYPE_GM;
            SelectChannel(ChannelTypeEnum.CHANNEL_TYPE_GM);
        }
        else
        {
            Debuger.LogError("ClickPopView channel err, value = " + mUIPopupList.value);
        }

        if (mCurShow != ChannelTypeEnum.CHANNEL_TYPE_ALL || mCurShow != ChannelTypeEnum.CHANNEL_TYPE_GM)
        {
            foreach (GameObject obj in channelToggle)
            {
                if (obj.GetComponent<ChannelToggle>().mChannelType == channel)
                {
                    obj.GetComponent<UIToggle>().value = true;
                }
            }            
        }
    }

    /// <summary>
    /// Returns early when the channel equals mChannelTypeEnum. For world, country, guild and team
    /// it reloads messages through InitShow, unless ALL is being shown: then the view keeps every
    /// message and only mChannelTypeEnum records the choice. GM has no case, so choosing GM changes
    /// mChannelTypeEnum but leaves mCurShow and the shown messages as they were.
    /// </summary>
    private void SelectChannel(ChannelTypeEnum channel)
    {
        if (mChannelTypeEnum == channel)
        {
            return;
        }
        switch (channel)
        {
            case ChannelTypeEnum.CHANNEL_TYPE_WORLD:
            case ChannelTypeEnum.CHANNEL_TYPE_COUNTRY:
            case ChannelTypeEnum.CHANNEL_TYPE_LEAGUE:
            case ChannelTypeEnum.CHANNEL_TYPE_TEAM:
                if (mCurShow != ChannelTypeEnum.CHANNEL_TYPE_ALL)
                {
                    InitShow(channel);
                }
                break;
        }
        mChannelTypeEnum = channel;
    }

    /// <summary>
    /// Chooses the source list, clears the view with Reset, re-adds every message in list order,
    /// and only then stores the channel in mCurShow. Any other channel, such as GM or BASE, is
    /// logged and returns before Reset, so the view and mCurShow stay unchanged.
    /// </summary>
    public void InitShow(ChannelTypeEnum curChannel)
    {
        List<ChatMsg> chatMsgList;
        if (curChannel == ChannelTypeEnum.CHANNEL_TYPE_ALL)
        {
            chatMsgList = Singleton<UserDataManager>.Instance.mChatDataManager.mAllChatMsgList;
        }
        else if(curChannel == ChannelTypeEnum.CHANNEL_TYPE_WORLD)
        {
            // World merges the world, country, guild and team lists into a new list, so sorting it
            // leaves the stored lists in their own order. It is sorted with SortByMsgId and the
            // last 50 entries are kept. Example: 70 merged messages give RemoveRange(0, 20), which
            // drops the first 20 after sorting.
            chatMsgList = new List<ChatMsg>();
            chatMsgList.AddRange(Singleton<UserDataManager>.Instance.mChatDataManager.mWorldChatMsgList);
            chatMsgList.AddRange(Singleton<UserDataManager>.Instance.mChatDataManager.mCountryChatMsgList);
            chatMsgList.AddRange(Singleton<UserDataManager>.Instance.mChatDataManager.mLeagueChatMsgList);
            chatMsgList.AddRange(Singleton<UserDataManager>.Instance.mChatDataManager.mTeamMsgList);
            chatMsgList.Sort(Singleton<UserDataManager>.Instance.mChatDataManager.SortByMsgId);
            if(chatMsgList.Count > 50)
            {
                chatMsgList.RemoveRange(0, chatMsgList.Count - 50);
            }
        }
        else if (curChannel == ChannelTypeEnum.CHANNEL_TYPE_COUNTRY)
        {

            // Country, guild, system and team views use the stored list itself instead of a copy,
            // with no limit on count.
            chatMsgList = Singleton<UserDataManager>.Instance.mChatDataManager.mCountryChatMsgList;
        }
        else if (curChannel == ChannelTypeEnum.CHANNEL_TYPE_LEAGUE)
        {

            chatMsgList = Singleton<UserDataManager>.Instance.mChatDataManager.mLeagueChatMsgList;
        }
        else if (curChannel == ChannelTypeEnum.CHANNEL_TYPE_SYSTEM)
        {

            chatMsgList = Singleton<UserDataManager>.Instance.mChatDataManager.mSystemChatMsgList;
        }
        else if (curChannel == ChannelTypeEnum.CHANNEL_TYPE_TEAM)
        {
            chatMsgList = Singleton<UserDataManager>.Instance.mChatDataManager.mTeamMsgList;

        }
        else
        {
            Debuger.LogError("InitShow ChannelTypeEnum err, curChannel = " + curChannel);
            return;
        }

        mChatInput.Reset();
        foreach (ChatMsg chatMsg in chatMsgList)
        {
            mChatInput.AddChatMsg(chatMsg);
        }

        mCurShow = curChannel;
    }


    /// <summary>
    /// Passes this panel's own GameObject to PopViewManager to close it.
    /// </summary>
    private void GetClose(GameObject sender)
    {
        PopViewManager.CloseSecondPopPanel(gameObject);
    }

    #endregion
}
