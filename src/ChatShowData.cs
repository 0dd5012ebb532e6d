/*
 * Keeps the client's chat history per channel and in one combined list, fed from binary packets.
 * InitChatMsg rebuilds history from a full snapshot and AddOneMsg appends one live message, both
 * through AddMsg. AddMsg reads one message, routes it by channel, caps each channel list at 50,
 * tracks the latest notice and counts messages that arrive while the chat is closed.
 * GetChatMsgText turns a stored message into a color-tagged string, prefixing user messages with
 * channel and country labels and filling notices from a per-type format with config lookups.
 * SetIsOpen and GetNotSeeMsgNumStr drive the unread badge.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ChatDataManager {

    /// <summary>
    /// World-channel messages, trimmed to at most 50 after every add by dropping the entry at index
    /// 0.
    /// </summary>
    public List<ChatMsg> mWorldChatMsgList = new List<ChatMsg>();

    /// <summary>
    /// Slot for the message most recently added through AddOneMsg; it is null when that message's
    /// channel was not recognized.
    /// </summary>
    public AddOneMsg mAddOneMsg = new AddOneMsg();

    public List<ChatMsg> mCountryChatMsgList = new List<ChatMsg>();

    /// <summary>
    /// Every message routed to a known channel, in arrival order; unlike the channel lists it is
    /// not trimmed, so it grows until the next InitChatMsg.
    /// </summary>
    public List<ChatMsg> mAllChatMsgList = new List<ChatMsg>();

    public List<ChatMsg> mSystemChatMsgList = new List<ChatMsg>();

    /// <summary>
    /// Team-channel messages; InitChatMsg neither clears nor sorts this list, so team messages
    /// survive a new snapshot.
    /// </summary>
    public List<ChatMsg> mTeamMsgList = new List<ChatMsg>();
    
    public List<ChatMsg> mLeagueChatMsgList = new List<ChatMsg>();
    
    /// <summary>
    /// Set to the last added message only if that message is a notice or GM message; any other
    /// added message resets it to null, so it lasts until the next add.
    /// </summary>
    public ChatMsg mNocticeMsg;

    /// <summary>
    /// Count of messages added while mIsOpen is false; SetIsOpen(true) and Reset bring it back to
    /// 0.
    /// </summary>
    public int mNotSeeMsgNum;
    public bool mIsOpen = true;

    public ChannelTypeEnum mChannelTypeEnum;

    /// <summary>
    /// Restores the unread state to open with zero unseen, without touching any message list.
    /// </summary>
    public void Reset() {
        mIsOpen = true;
        mNotSeeMsgNum = 0;
    }

    public void InitChatMsg(BinaryReader br) {

        // Clearing first makes the snapshot replace the history instead of being appended to it.
        mWorldChatMsgList.Clear();
        mCountryChatMsgList.Clear();
        mSystemChatMsgList.Clear();
        mAllChatMsgList.Clear();
        mLeagueChatMsgList.Clear();

        // Each AddMsg call also trims and counts unseen, so a snapshot of 8 known-channel messages
        // received while closed raises mNotSeeMsgNum by 8.
        int chatMsgNum = br.ReadInt32();
        for (int i = 0; i < chatMsgNum; i++) {
            AddMsg(br);
        }

        // Sorting comes after trimming, so the cap keeps the last 50 read, not the 50 highest ids;
        // e.g. 60 world messages drop the first 10 read, and the remaining 50 are then ordered by
        // mMsgId.
        mWorldChatMsgList.Sort(SortByMsgId);
        mCountryChatMsgList.Sort(SortByMsgId);
        mAllChatMsgList.Sort(SortByMsgId);
        mLeagueChatMsgList.Sort(SortByMsgId);
        mSystemChatMsgList.Sort(SortByMsgId);
    }

    /// <summary>
    /// Writes one error-level log line per message with its id, enums, sender and text.
    /// </summary>
    void DebugShow(List<ChatMsg> chatMsgList, string listName) {
        foreach (ChatMsg chatMsg in chatMsgList) {
            Debug.LogError(chatMsg.mMsgId + " " + chatMsg.mChannelTypeEnum + " " + chatMsg.mChatMsgTypeEnum + " " + chatMsg.mCountryTypeEnum
                           + " " + chatMsg.mUserId + " " + chatMsg.mUserName + " " + chatMsg.mMsgText);
        }
    }

    /// <summary>
    /// AddMsg returns null for an unknown channel, so mAddOneMsg.chatMsg can be null afterward.
    /// </summary>
    public void AddOneMsg(BinaryReader br) {
        mAddOneMsg.chatMsg = AddMsg(br);
    }

    /// <summary>
    /// Every field is read before the channel switch, so a message with an unknown channel is still
    /// fully consumed and the next message starts at the right position.
    /// </summary>
    private ChatMsg AddMsg(BinaryReader br) {
        ChatMsg chatMsg = new ChatMsg();

        chatMsg.mMsgId = br.ReadInt32();
        chatMsg.mChannelTypeEnum = (ChannelTypeEnum)br.ReadInt32();
        chatMsg.mChatMsgTypeEnum = (ChatMsgTypeEnum)br.ReadInt32();
        chatMsg.mCountryTypeEnum = (CountryTypeEnum)br.ReadInt32();
        chatMsg.mUserId = br.ReadInt32();
        chatMsg.mUserName = Singleton<PacketManager>.Instance.GetString(br);
        chatMsg.mMsgText = Singleton<PacketManager>.Instance.GetString(br);

        // These extra values carry notice parameters whose meaning depends on the notice type, as
        // decoded in GetChatMsgText.
        chatMsg.mChatMsgIncValue.mNoticeMsgTypeEnum = (NoticeMsgTypeEnum)br.ReadInt32();
        chatMsg.mChatMsgIncValue.mValueInt1 = br.ReadInt32();
        chatMsg.mChatMsgIncValue.mValueInt2 = br.ReadInt32();
        chatMsg.mChatMsgIncValue.mValueInt3 = br.ReadInt32();
        chatMsg.mChatMsgIncValue.mValueInt4 = br.ReadInt32();
        chatMsg.mChatMsgIncValue.mValueInt5 = br.ReadInt32();
        chatMsg.mChatMsgIncValue.mValueStr1 = Singleton<PacketManager>.Instance.GetString(br);
        chatMsg.mChatMsgIncValue.mValueStr2 = Singleton<PacketManager>.Instance.GetString(br);

        switch (chatMsg.mChannelTypeEnum) {
            case ChannelTypeEnum.CHANNEL_TYPE_WORLD:
                mWorldChatMsgList.Add(chatMsg);
                // The cap is 50: adding the 51st message removes the one at index 0, the earliest
                // still held in list order.
                if (mWorldChatMsgList.Count > 50) {
                    mWorldChatMsgList.Remove(mWorldChatMsgList[0]);
                }
                break;
            case ChannelTypeEnum.CHANNEL_TYPE_COUNTRY:
                mCountryChatMsgList.Add(chatMsg);
                if (mCountryChatMsgList.Count > 50) {
                    mCountryChatMsgList.Remove(mCountryChatMsgList[0]);
                }
                break;
            case ChannelTypeEnum.CHANNEL_TYPE_LEAGUE:
                mLeagueChatMsgList.Add(chatMsg);
                if (mLeagueChatMsgList.Count > 50) {
                    mLeagueChatMsgList.Remove(mLeagueChatMsgList[0]);
                }
                break;
            case ChannelTypeEnum.CHANNEL_TYPE_SYSTEM:
                mSystemChatMsgList.Add(chatMsg);
                if (mSystemChatMsgList.Count > 50) {
                    mSystemChatMsgList.Remove(mSystemChatMsgList[0]);
                }
                break;
			case ChannelTypeEnum.CHANNEL_TYPE_TEAM:
				mTeamMsgList.Add(chatMsg);
				if (mTeamMsgList.Count > 50) {
					mTeamMsgList.Remove(mTeamMsgList[0]);
				}
				break;
            // An unknown channel returns null before the message reaches mAllChatMsgList, the
            // notice slot or the unseen count.
            default:
                Debuger.LogError("AddOneMsg channeltype err, channelType = " + chatMsg.mChannelTypeEnum);
                return null;
        }

        mAllChatMsgList.Add(chatMsg);

        // Only notice and GM messages are kept as the current notice; any other type clears it.
        if (chatMsg.mChatMsgTypeEnum == ChatMsgTypeEnum.CHAT_MSG_TYPE_NOTICE || chatMsg.mChatMsgTypeEnum == ChatMsgTypeEnum.CHAT_MSG_TYPE_GM_SAY) {
            mNocticeMsg = chatMsg;
        }
        else {
            mNocticeMsg = null;
        }

        // Messages are counted as unseen only while the chat is closed.
        if (!mIsOpen) {
            mNotSeeMsgNum++;
        }

        return chatMsg;
    }

    /// <summary>
    /// Orders messages by ascending mMsgId.
    /// </summary>
    public int SortByMsgId(ChatMsg c1, ChatMsg c2) {
        return c1.mMsgId.CompareTo(c2.mMsgId);
    }

    /// <summary>
    /// Zero yields an empty string so the badge label shows nothing; e.g. 3 yields "3".
    /// </summary>
    public string GetNotSeeMsgNumStr() {
        if (mNotSeeMsgNum == 0) {
            return string.Empty;
        }
        else {
            return mNotSeeMsgNum.ToString();
        }
    }

    /// <summary>
    /// Opening clears the unseen count; closing keeps the current count, so counting continues from
    /// it.
    /// </summary>
    public void SetIsOpen(bool isOpen) {
        if (isOpen) {
            mNotSeeMsgNum = 0;
        }
        mIsOpen = isOpen;
    }

    /// <summary>
    /// Builds text with [RRGGBB] color tags. A failed lookup logs and returns an empty string, and
    /// a message type other than user, GM or notice also ends with an empty result.
    /// </summary>
    public string GetChatMsgText(ChatMsg chatMsg) {
        string result = string.Empty;
        switch (chatMsg.mChatMsgTypeEnum) {
            case ChatMsgTypeEnum.CHAT_MSG_TYPE_USER:
                // User messages get a bracketed channel label, the country name, then the sender
                // and the text, each in its own color; a system-channel user message falls to the
                // default and returns empty.
                switch (chatMsg.mChannelTypeEnum) {
                    case ChannelTypeEnum.CHANNEL_TYPE_WORLD:
                        result += "[00FFFF]";
                        result += "【";
                        result += ChatManager.worldChannelName;
                        break;
                    case ChannelTypeEnum.CHANNEL_TYPE_COUNTRY:
                        result += "[FFFF00]";
                        result += "【";
                        result += ChatManager.countryChannelName;
                        break;
                    case ChannelTypeEnum.CHANNEL_TYPE_LEAGUE:
                        result += "[FFFF00]";
                        result += "【";
                        result += ChatManager.guildChannelName;
                        break;
                    case ChannelTypeEnum.CHANNEL_TYPE_TEAM:
                        result += "[FFFF00]";
                        result += "【";
                        result += ChatManager.teamChannelName;
                        break;
                    default:
                        Debug.LogError("GetChatMsgText ChannelTypeEnum err, mChannelTypeEnum = " + mChannelTypeEnum);
                        return string.Empty;
                }
                result += "】";
                // Example for a world message from a COUNTRY_TYPE_SHU user: [00FFFF]【world
                // label】[00FF00]country name[FF0000]sender:[FFFFFF]text. Only the three listed
                // countries produce output.
                string countryName = Singleton<UserDataManager>.Instance.downLoadDataManager.mCountryProList[chatMsg.mCountryTypeEnum].tName;

                switch (chatMsg.mCountryTypeEnum) {
                    case CountryTypeEnum.COUNTRY_TYPE_WEI:
                        result += "[0000FF]";
                        result += countryName;
                        break;
                    case CountryTypeEnum.COUNTRY_TYPE_SHU:
                        result += "[00FF00]";
                        result += countryName;
                        break;
                    case CountryTypeEnum.COUNTRY_TYPE_WU:
                        result += "[FF00FF]";
                        result += countryName;
                        break;
                    default:
                        Debug.LogError("ChatMsg chountryEnum err, enum = " + chatMsg.mCountryTypeEnum);
                        return string.Empty;
                }

                result += "[FF0000]";
                result += chatMsg.mUserName;
                result += ":";

                // League and team text gets its own color, and every other channel gets white.
                switch (chatMsg.mChannelTypeEnum) {
                    case ChannelTypeEnum.CHANNEL_TYPE_LEAGUE:
                        result += "[00ff06]";
                        break;
                    case ChannelTypeEnum.CHANNEL_TYPE_TEAM:
                        result += "[00fff0]";
                        break;
                    default:
                        result += "[FFFFFF]";
                        break;
                }
                result += chatMsg.mMsgText;
                break;
            // The localized format receives the open color tag, the white tag and the message text
            // as arguments 0, 1 and 2.
            case ChatMsgTypeEnum.CHAT_MSG_TYPE_GM_SAY:
                string str = LabelDescManager.GetStr("ChatDataManager_ChatMsgTypeEnum_xitong");
                result = string.Format(str, "[FF00FC]", "[FFFFFF]", chatMsg.mMsgText);
                break;
            case ChatMsgTypeEnum.CHAT_MSG_TYPE_NOTICE:
                NoticeMsgTypePro noticeMsgTypePro = null;
                string formatStr = string.Empty;
                // A missing config is tolerated only for NOTICE_MSG_SERVER_MSG; any other notice
                // type without a config returns empty.
                if (Singleton<UserDataManager>.Instance.downLoadDataManager.mNoticeMsgTypeProList.ContainsKey(chatMsg.mChatMsgIncValue.mNoticeMsgTypeEnum)) {
                    noticeMsgTypePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mNoticeMsgTypeProList[chatMsg.mChatMsgIncValue.mNoticeMsgTypeEnum];
                }
                else if (chatMsg.mChatMsgIncValue.mNoticeMsgTypeEnum != NoticeMsgTypeEnum.NOTICE_MSG_SERVER_MSG){
                    Debuger.LogError("GetChatMsgText NoticeMsgTypePro not found, proId = " + chatMsg.mChatMsgIncValue.mNoticeMsgTypeEnum);
                    return string.Empty;
                }

                // Without a config, which can only be the server-message case, the raw text serves
                // as both the format and the result.
                if (noticeMsgTypePro != null) {
                    formatStr = noticeMsgTypePro.tFormatMsg;
                }
                else {
                    formatStr = chatMsg.mMsgText;
                    result = formatStr;
                }

                switch (chatMsg.mChatMsgIncValue.mNoticeMsgTypeEnum) {
                    // mValueInt1 selects the box config, and mValueInt2 to mValueInt4 go to
                    // CreateRewardPro with mValueInt2 cast to TableType; a box id missing from
                    // mLuckyBoxProDic or a null reward returns empty.
                    case NoticeMsgTypeEnum.NOTICE_MSG_ITEM_BOX:
                    case NoticeMsgTypeEnum.NOTICE_MSG_LUCKY_BOX_HERO:
                        LuckyBoxPro luckyBoxPro = null;
                        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mLuckyBoxProDic.ContainsKey(chatMsg.mChatMsgIncValue.mValueInt1)) {
                            luckyBoxPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mLuckyBoxProDic[chatMsg.mChatMsgIncValue.mValueInt1];
                        }
                        else {
                            Debuger.LogError("GetChatMsgText LuckyBoxPro not found, LuckyBoxPro = " + chatMsg.mChatMsgIncValue.mValueInt1);
                            return string.Empty;
                        }
                        RewardGoodPro card = Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro((TableType)chatMsg.mChatMsgIncValue.mValueInt2, chatMsg.mChatMsgIncValue.mValueInt3, chatMsg.mChatMsgIncValue.mValueInt4, true);
                        if (card == null) {
                            Debuger.LogError("GetChatMsgText rewardGood err, tableType = " + (TableType)chatMsg.mChatMsgIncValue.mValueInt2 + " rewardgoodId = "
                                + chatMsg.mChatMsgIncValue.mValueInt3);
                            return string.Empty;
                        }

                        // For hero rewards, mValueInt5 is the star level. With a star config, the
                        // type's format gets the star color and level. Without one,
                        // mStrValueArr[0] is used with green and no level argument.
                        if (card.mCard.GetTableType() == TableType.TABLE_TYPE_HERO) {
                            int starLv = chatMsg.mChatMsgIncValue.mValueInt5;
                            string starColor = string.Empty;
                            if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList.ContainsKey(starLv)) {
                                formatStr = noticeMsgTypePro.mStrValueArr[0];
                                starColor = Singleton<UserDataManager>.Instance.downLoadDataManager.mCommonColorTypeList[CommonColorTypeEnum.COMMON_COLOR_GREEN].tRGBColor;
                                result = string.Format(formatStr, chatMsg.mUserName, luckyBoxPro.tName, starColor, card.mCard.GetName());
                            }
                            else {
                                starColor =  Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[starLv].mCommonColorTypePro.tRGBColor;
                                result = string.Format(formatStr, chatMsg.mUserName, luckyBoxPro.tName, starColor, starLv, card.mCard.GetName());
                            }
                        }
                        else {
                            // Other rewards pass their color, the count mRewardNum and the name
                            // into the format.
                            result = string.Format(formatStr, chatMsg.mUserName, luckyBoxPro.tName, card.mCard.GetColorRGB(), card.mRewardNum, card.mCard.GetName());
                        }
                        break;
                    case NoticeMsgTypeEnum.NOTICE_MSG_ARENA_CHANGE:
                        // The format receives the sender, mValueStr1 and mValueInt1, in that
                        // order.
                        result = string.Format(formatStr, chatMsg.mUserName, chatMsg.mChatMsgIncValue.mValueStr1, chatMsg.mChatMsgIncValue.mValueInt1);
                        break;
                    case NoticeMsgTypeEnum.NOTICE_MSG_PLUNDER_WANG_REACH:
                    case NoticeMsgTypeEnum.NOTICE_MSG_PLUNDER_KING_REACH:
                        result = string.Format(formatStr, chatMsg.mUserName);
                        break;
                    case NoticeMsgTypeEnum.NOTICE_MSG_ARENA_GET_REWARD:
                        // mValueInt1 is the gem id; an id missing from mGemProList returns empty.
                        GemPro gemPro = null;
                        int gemProId = chatMsg.mChatMsgIncValue.mValueInt1;
                        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList.ContainsKey(gemProId)) {
                            gemPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList[gemProId];
                        }
                        else {
                            Debuger.LogError("GetChatMsgText gempro not found, gemId = " + gemProId);
                            return string.Empty;
                        }

                        result = string.Format(formatStr, chatMsg.mUserName, gemPro.GetColorRGB(), gemPro.tName);
                        break;
                    case NoticeMsgTypeEnum.NOTICE_MSG_WINE_BUY_MSG:
                    case NoticeMsgTypeEnum.NOTICE_MSG_HERO_TURN_MSG:

                        HeroPro heroPro;
                        int heroProId = chatMsg.mChatMsgIncValue.mValueInt1;
                        if (Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList.ContainsKey(heroProId)) {
                            heroPro = Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList[heroProId];
                        }
                        else {
                            Debuger.LogError("GetChatMsgText hero pro not found heroProId = " + heroProId);
                            return string.Empty;
                        }

                        // The hero name is shown with tColorAddStr appended, in the hero's own
                        // color.
                        result = string.Format(formatStr, chatMsg.mUserName, heroPro.GetColorRGB(), heroPro.tName + heroPro.tColorAddStr);
                        break;
                    case NoticeMsgTypeEnum.NOTICE_MSG_EQUIP_TURN_MSG:
                        // mValueInt1 is the equipment id; an id missing from mEquipProList returns
                        // empty.
                        EquipPro equipPro = null;
                        int equipProId = chatMsg.mChatMsgIncValue.mValueInt1;
                        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mEquipProList.ContainsKey(equipProId)) {
                            equipPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mEquipProList[equipProId];
                        }
                        else {
                            Debuger.LogError("GetChatMsgText equipPro not found, equipProId = " + equipProId);
                            return string.Empty;
                        }

                        result = string.Format(formatStr, chatMsg.mUserName, equipPro.GetColorRGB(), equipPro.tName);
                        break;
                    case NoticeMsgTypeEnum.NOTICE_VIP_LV_UP:
                        int vip = chatMsg.mChatMsgIncValue.mValueInt1;
                        string gameVipStr = string.Empty;
                        // Scans the four thresholds in mIntValueArr from index 3 down, skips
                        // non-positive ones and takes the label at the first index the VIP level
                        // strictly exceeds. E.g. thresholds {0,5,10,15} with vip 12 fail 15, pass
                        // 10 and use mStrValueArr[2]. With vip 5 nothing passes, so the label
                        // stays empty.
                        for (int i = 3; i >= 0; i--) {
                            int limitVip = noticeMsgTypePro.mIntValueArr[i];
                            if (limitVip <= 0)
                                continue;

                            if (vip > limitVip) {
                                gameVipStr = noticeMsgTypePro.mStrValueArr[i];
                                break;
                            }
                        }
                        result = string.Format(formatStr, chatMsg.mUserName, vip, gameVipStr);
                        break;
                    case NoticeMsgTypeEnum.NOTICE_RUNES_EXCHANGE:
                        // An id missing from mRunesProDic logs and returns empty; otherwise the
                        // rune's color and name fill the format.
                        int runesProId = chatMsg.mChatMsgIncValue.mValueInt1;
                        RunesPro runesPro = null;
                        if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mRunesProDic.ContainsKey(runesProId)) {
                            Debug.LogError("Get notice msg, runesPro not found, runesProId = " + runesProId);
                            return string.Empty;
                        }

                        runesPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mRunesProDic[runesProId];
                        result = string.Format(formatStr, chatMsg.mUserName, runesPro.mCommonColorTypePro.tRGBColor, runesPro.tRunesName);
                        break;
                    case NoticeMsgTypeEnum.NOTICE_STAR_SOUL:
                    case NoticeMsgTypeEnum.NOTICE_MSG_TYPE_LV_UP:
                        // Both types share a format shape of sender plus one number taken from
                        // mValueInt1.
                        result = string.Format(formatStr, chatMsg.mUserName, chatMsg.mChatMsgIncValue.mValueInt1);
                        break;
                    case NoticeMsgTypeEnum.NOTICE_MSG_TYPE_HERO_UP_STAR:
                        int starId = chatMsg.mChatMsgIncValue.mValueInt1;
                        int heroProId1 = chatMsg.mChatMsgIncValue.mValueInt2;
                        // Star 1's color is the fallback, so an unknown star id still formats and
                        // only logs; the hero comes from GetHeroPro by mValueInt2.
                        string starColorRGB = Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[1].mCommonColorTypePro.tRGBColor;

                        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList.ContainsKey(starId)) {
                            starColorRGB = Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[starId].mCommonColorTypePro.tRGBColor;
                        }
                        else {
                            Debug.LogError("get notice msg, starlv not found, starLv = " + starId);
                        }

                        HeroPro heroPro1 = Singleton<UserDataManager>.Instance.downLoadDataManager.GetHeroPro(heroProId1);

                        result = string.Format(formatStr, chatMsg.mUserName, starColorRGB, starId, heroPro1.GetCommonColor().tRGBColor, heroPro1.tName);
                        break;
                    case NoticeMsgTypeEnum.NOTICE_MSG_TYPE_TEAM_BATTLE_WIN:
                        int teamBossProId = chatMsg.mChatMsgIncValue.mValueInt1;
                        // Unlike most notices, the displayed name comes from mValueStr1 rather
                        // than the sender field.
                        string strName = chatMsg.mChatMsgIncValue.mValueStr1;

                        string teamBossProName = string.Empty;
                        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mTeamBattleBossProDic.ContainsKey(teamBossProId)) {
                            teamBossProName = Singleton<UserDataManager>.Instance.downLoadDataManager.mTeamBattleBossProDic[teamBossProId].GetNameAddCreateLv();
                        }
                        else {
                            Debug.LogError("get notice msg, teamBossPro not found, teamBossProId = " + teamBossProId);
                            return string.Empty;
                        }

                        result = string.Format(formatStr, strName, teamBossProName);
                        break;
                    case NoticeMsgTypeEnum.NOTICE_MSG_TYPE_SCORE_BOX:
                        int heroProId2 = chatMsg.mChatMsgIncValue.mValueInt1;
                        int starLevel = chatMsg.mChatMsgIncValue.mValueInt2;

                        // Same fallback as the star notice: star 1's color is used unless
                        // mValueInt2 has its own star config.
                        string colorRGB2 = Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[1].mCommonColorTypePro.tRGBColor;
                        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList.ContainsKey(starLevel)) {
                            colorRGB2 = Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[starLevel].mCommonColorTypePro.tRGBColor;
                        }
                        else {
                            Debug.LogError("get notice msg starLv err, starLv = " + starLevel);
                        }
                        
                        string heroProName = Singleton<UserDataManager>.Instance.downLoadDataManager.GetHeroPro(heroProId2).tName;
                        result = string.Format(formatStr, chatMsg.mUserName, colorRGB2, starLevel, heroProName);

                        break;
                    case NoticeMsgTypeEnum.NOTICE_MSG_TYPE_LEAGUE_DAILY_OVER:
                        int heroId = chatMsg.mChatMsgIncValue.mValueInt1;
                        int exp = chatMsg.mChatMsgIncValue.mValueInt2;
                        string leagueName = chatMsg.mChatMsgIncValue.mValueStr1;
                        // The hero id and exp are inserted as plain numbers, with no config
                        // lookup.
                        result = string.Format(formatStr, leagueName, heroId, exp);
                        break;
                    case NoticeMsgTypeEnum.NOTICE_MSG_TYPE_LEAGUE_CREATE:
                        string str1 = chatMsg.mChatMsgIncValue.mValueStr1;
                        // The format receives the sender and mValueStr1.
                        result = string.Format(formatStr, chatMsg.mUserName, str1);
                        break;
                    case NoticeMsgTypeEnum.NOTICE_MSG_EQUIP_ADD_GEM:
                        int gemProId1 = chatMsg.mChatMsgIncValue.mValueInt1;
                        // The gem is fetched by GetGemPro rather than a dictionary check, and its
                        // common color and name fill the format.
                        GemPro gemPro1 = Singleton<UserDataManager>.Instance.downLoadDataManager.GetGemPro(gemProId1);
                        string gemColorRbg = gemPro1.GetCommonColor().tRGBColor;
                        result = string.Format(formatStr, chatMsg.mUserName, gemColorRbg, gemPro1.tName);
                        break;
                    case NoticeMsgTypeEnum.NOTICE_MSG_GATE_STAR_CROSS:
                        int gateChapterProId = chatMsg.mChatMsgIncValue.mValueInt1;
                        // The chapter is fetched by GetGateChapterPro, and only its name is added
                        // after the sender.
                        GateChapterPro pro = Singleton<UserDataManager>.Instance.downLoadDataManager.GetGateChapterPro(gateChapterProId);
                        result = string.Format(formatStr, chatMsg.mUserName, pro.tName);
                        break;
                    case NoticeMsgTypeEnum.NOTICE_MSG_SERVER_MSG:
                        // Server messages show their raw text unchanged.
                        result = chatMsg.mMsgText;
                        break;

                    default:
                        // Reaching here means a config existed, since only server messages may
                        // lack one, so result is still empty.
                        Debuger.LogError("GetChatMsgText NoticeMsgTypePro not found, proId = " + chatMsg.mChatMsgIncValue.mNoticeMsgTypeEnum);
                        return result;
                }
                break;
        }
        return result;
    }
}

/// <summary>
/// Slot holding the message last passed through ChatDataManager.AddOneMsg.
/// </summary>
public class AddOneMsg {
    public ChatMsg chatMsg;
}
