/*
 * Keeps the player's mail list and turns each mail into display text and reward items. Mail
 * records arrive on a BinaryReader. The change method upserts by mail id, fills the fixed fields
 * and the integer slots, derives type-specific members from those slots, then reads two strings.
 * Every mail kept in the list has a template from the downloaded mail table, so the show-type
 * filters below can dereference it. Text and rewards are computed on demand from the template's
 * type, its format string and the stored slots.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public class MailData
{
    public int                     tMailId;
    public MailPro                 mMailPro;
    public int                     tSendUserId;
    public string                  tSendNickName;
    public int                     tTime;
    public int                     tIsOpen;
    /// <summary>
    /// Integer payload slots. Only the first five are filled from the stream, and each mail type
    /// reads its own indices.
    /// </summary>
    public int[]                   mValue = new int[50];
    public string                  tValueStr1;
    public string                  tValueStr2;

    //merge member
    public int mSrcArenaRanking;
    public int mNowArenaRanking;
    public int mChangeSliver;
    public int mChangeForage;
    public int mChangeExploit;
    public int mChangePrestige;

    public MailData()
    {

    }

    public string GetTimeStr()
    {
        return TimeManager.GetTimeBeforeStr(tTime);
    }

    /// <summary>
    /// Uses the first reward as the mail's icon, or returns null when the type yields no rewards.
    /// </summary>
    public RewardGoodPro GetRewardImg()
    {
        List<RewardGoodPro> mRewardGoodProList = this.GetGoodsList();
        if (mRewardGoodProList.Count <= 0)
        {
            return null;
        }
        return mRewardGoodProList[0];
    }

    /// <summary>
    /// Returns 0 for every input; types other than the two arena defense types also log an error.
    /// </summary>
    public int GetArenaRankerChangeNum()
    {
        switch (mMailPro.tType)
        {
            case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_WIN:
                {
                    return 0;
                }
            case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_LOSE:
                {
                        break;
                    }
                
            default:
                Debuger.LogError("GetArenaRankerChangeNum err");
                break;
        }
        return 0; 
    }

    /// <summary>
    /// Starts from the template's format string, which an unsupported type returns as is. Each case
    /// fills that format with the arguments its text expects, in the order of the placeholders.
    /// </summary>
    public string GetMsg()
    {
        string mText = mMailPro.tStrFormat;

        switch (mMailPro.tType)
        {
            case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_WIN:
                {
                    //竞技场玩家自己，登顶
                    //恭喜你!战胜曹操成功登顶，您现在征服者竞技场里的第一名
                    mText = string.Format(mMailPro.tStrFormat, tSendNickName);
                    break;
                }
            case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_LOSE:
                {
                    //竞技场玩家自己，防守失败
                    //噢，嗷鸣！非常遗憾！曹操挑战了您，您竞技场排名从第2名降至第4名
                    mText = string.Format(mMailPro.tStrFormat, tSendNickName, mSrcArenaRanking, mNowArenaRanking);
                    break;
                }
            case MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_WIN:
            case MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_LOSE:
                {
                    // Prestige is shown negated, so a stored -10 from a lost defense shows as 10.
                    mText = string.Format(mMailPro.tStrFormat, tSendNickName, mChangeSliver, mChangeExploit, -mChangePrestige);
                    break;
                }
            case MailTypeEnum.MAIL_TYPE_LEAGUE_BOSS_WIN:
            case MailTypeEnum.MAIL_TYPE_LEAGUE_BOSS_FAIL:
                {
                    //您在某个联盟野外BOSS战挑战**为自己的联盟取得了资源点个占领权！
                    //**联盟野外BOSS**点已被其他联盟抢占！
                    string mName = UserDataManager.Instance.downLoadDataManager.mLeagueBossProList.Find(o => o.tLeagueBossProId == mValue[0]).tBossGateName;
                    mText = string.Format(mMailPro.tStrFormat, mName);
                    break;
                }
            case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_WIN:
            case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_FAIL:
            case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_EQUAL:
                {
                    mText = string.Format(mMailPro.tStrFormat, mValue[0], mValue[1], tValueStr1);
                    break;
                }
            case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_ENEMY_DISMISS:
            case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_MISS_MATCH:
                {
                    mText = string.Format(mMailPro.tStrFormat, mValue[0]);
                    break;
                }
            case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_WEEK_REWARD:
            {
                mText = string.Format(mMailPro.tStrFormat, mValue[0], mValue[1]);
                break;
            }
            case MailTypeEnum.MAIL_TYPE_LEAGUE_LEADER_DELATE:
            {
                mText = string.Format(mMailPro.tStrFormat, tValueStr1, mValue[0], tValueStr2);
                break;
            }
            case MailTypeEnum.MAIL_TYPE_SERVER_SEND:
            {
                // Server mails show the first string payload as their whole text, ignoring the
                // template format.
                mText = tValueStr1;
                break;
            }
            default:
                Debuger.LogError("MailData GetMsg not suport type, type = " + mMailPro.tType + " id = " + mMailPro.tId);
                break;
        }

        return mText;
    }

    /// <summary>
    /// Builds or looks up the reward list by type. League types return the reward table's own list
    /// object rather than a new one. Other types return a new list, which is empty when there is
    /// nothing to give.
    /// </summary>
    public List<RewardGoodPro> GetGoodsList()
    {
        List<RewardGoodPro> mRewardGoodProList = new List<RewardGoodPro>();

        switch (mMailPro.tType)
        {
            case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_WIN:
            {
                // Arena types only refresh the ranking members here, as a side effect, and return
                // an empty list.
                mSrcArenaRanking = 0;
                mNowArenaRanking = 0;
                break;
            }
            case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_LOSE:
            {
                mSrcArenaRanking = mValue[0];
                mNowArenaRanking = mValue[1];
                break;
            }
            case MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_WIN:
            case MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_LOSE:
            {
                int randNum = mValue[0];
                int getType = mValue[1];
                int getValue = mValue[2];
                int tMedal = mValue[3];

                //攻夺
                mRewardGoodProList.Add(UserDataManager.Instance.downLoadDataManager.CreateRewardPro(TableType.TABLE_TYPE_ATTR, (int)AttrType.ATTR_SILVER, -mChangeSliver, true));
                mRewardGoodProList.Add(UserDataManager.Instance.downLoadDataManager.CreateRewardPro(TableType.TABLE_TYPE_ATTR, (int)AttrType.ATTR_FORAGE, -mChangeForage, true));
                mRewardGoodProList.Add(UserDataManager.Instance.downLoadDataManager.CreateRewardPro(TableType.TABLE_TYPE_ATTR, (int)AttrType.ATTR_EXPLOLT, -mChangeExploit, true));
                mRewardGoodProList.Add(UserDataManager.Instance.downLoadDataManager.CreateRewardPro(TableType.TABLE_TYPE_ATTR, (int)AttrType.ATTR_PRESTIGE, mChangePrestige, true));
                break;
            }
            case MailTypeEnum.MAIL_TYPE_LEAGUE_BOSS_WIN:
            {
                // Boss wins take the boss entry's rewards; as in the message, the first slot must
                // match an entry.
                return UserDataManager.Instance.downLoadDataManager.mLeagueBossProList.Find(o => o.tLeagueBossProId == mValue[0]).mRewardGoodList;
            }
            case MailTypeEnum.MAIL_TYPE_LEAGUE_BOSS_FAIL:
            case MailTypeEnum.MAIL_TYPE_LEAGUE_LEADER_DELATE:
            {
                break;
            }
            case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_WIN:
            case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_ENEMY_DISMISS:
            case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_MISS_MATCH:
            {
                // Win, enemy-dismiss and miss-match mails share one reward set whose id comes from
                // a configured integer value. That id must be a key of the reward table.
                int proId = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_LEAGUE_WAR_WIN_REWARD);
                return UserDataManager.Instance.downLoadDataManager.mRuleRewardProList[proId].mRewardGoodProList;
            }
            case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_FAIL:
            {
                int proId = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_LEAGUE_WAR_FAIL_REWARD);
                return UserDataManager.Instance.downLoadDataManager.mRuleRewardProList[proId].mRewardGoodProList;
            }
            case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_EQUAL:
            {
                int      proId         = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_LEAGUE_WAR_EQUIP);
                return UserDataManager.Instance.downLoadDataManager.mRuleRewardProList[proId].mRewardGoodProList;
            }
            case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_WEEK_REWARD:
            {
                // Weekly rewards take their reward id from the third slot instead of a configured
                // value.
                int proId  = mValue[2];
                return UserDataManager.Instance.downLoadDataManager.mRuleRewardProList[proId].mRewardGoodProList;
            }
            case MailTypeEnum.MAIL_TYPE_SERVER_SEND:
            {
                int proId = mValue[0];
                // Only server mails check the id first, falling back to the empty list when the id
                // is unknown.
                if (UserDataManager.Instance.downLoadDataManager.mRuleRewardProList.ContainsKey(proId))
                {
                    return UserDataManager.Instance.downLoadDataManager.mRuleRewardProList[proId].mRewardGoodProList;
                }
                break;
            }
            default:
                Debuger.LogError("MailData GetGoodsList not suport type, type = " + mMailPro.tType + " id = " + mMailPro.tId);
                break;
        }

        return mRewardGoodProList;
    }
}

public class MailDataManager
{
    /// <summary>
    /// Keeps the id from the last reward claim, even when no mail matched it.
    /// </summary>
    public int                     tRemoveMailId;
    public List<MailData>          mMailDataList = new List<MailData>();

    public MailDataManager()
    {

    }

    /// <summary>
    /// Clears the list first, so the stream must carry the full mail set; the change method alone
    /// merges into it.
    /// </summary>
    public void InitMailData(BinaryReader br)
    {
        mMailDataList.Clear();
        ChangeMailData(br);
    }

    /// <summary>
    /// Record layout: mail id, template id, sender id, nickname string, time, open flag, five Int32
    /// slots, two strings.
    /// </summary>
    public void ChangeMailData(BinaryReader br)
    {
        int mailCount = br.ReadInt32();
        for (int i = 0; i < mailCount; i ++)
        {
            int mailId = br.ReadInt32();

            // Linear search by id, so each record costs a scan of the list. An existing mail is
            // updated in place.
            MailData mailData = mMailDataList.Find(o => (o.tMailId == mailId));
            if (mailData == null)
            {
                mailData = new MailData();
                mailData.tMailId = mailId;
                mMailDataList.Add(mailData);
            }

            int mailProId = br.ReadInt32();
            if (UserDataManager.Instance.downLoadDataManager.mMailProList.ContainsKey(mailProId))
            {
                mailData.mMailPro = UserDataManager.Instance.downLoadDataManager.mMailProList[mailProId];
            }
            else
            {
                mailData.mMailPro = null;
                Debuger.LogError("ChangeMailData MailPro not found, proId = " + mailProId);
            }
            mailData.tSendUserId = br.ReadInt32();
            mailData.tSendNickName = PacketManager.Instance.GetString(br);
            mailData.tTime = br.ReadInt32();
            mailData.tIsOpen = br.ReadInt32();
            for (int j = 0; j < 5; j ++)
            {
                mailData.mValue[j] = br.ReadInt32();
            }

            if (mailData.mMailPro == null)
            {
                // Consuming both strings puts the reader at the start of the next record. A mail
                // that already had this id is removed as well.
                PacketManager.Instance.GetString(br);
                PacketManager.Instance.GetString(br);
                mMailDataList.Remove(mailData);
                continue;
            }

            // Mails whose pro id was not found above have already been read to the end and dropped.
            switch (mailData.mMailPro.tType)
            {
                case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_WIN:
                    {
                        mailData.mSrcArenaRanking = 0;
                        mailData.mNowArenaRanking = 0;
                        break;
                    }
                case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_LOSE:
                    {
                        mailData.mSrcArenaRanking    = mailData.mValue[0];
                        mailData.mNowArenaRanking    = mailData.mValue[1];                        
                        break;
                    }
                case MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_WIN:
                case MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_LOSE:
                    {
                        // Plunder slots map in order to silver, forage, exploit and prestige. A
                        // lost defense stores prestige negated, so a raw 10 becomes -10.
                        mailData.mChangeSliver    = mailData.mValue[0];
                        mailData.mChangeForage    = mailData.mValue[1];
                        mailData.mChangeExploit   = mailData.mValue[2];
                        mailData.mChangePrestige  = mailData.mValue[3];

                        if (mailData.mMailPro.tType == MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_WIN)
                        {
                        }
                        else
                        {
                            mailData.mChangePrestige = -mailData.mChangePrestige;
                        }
                        break;
                    }
                case MailTypeEnum.MAIL_TYPE_LEAGUE_BOSS_WIN:
                case MailTypeEnum.MAIL_TYPE_LEAGUE_BOSS_FAIL:
                case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_WIN:
                case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_FAIL:
                case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_EQUAL:
                case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_ENEMY_DISMISS:
                case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_MISS_MATCH:
                case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_WEEK_REWARD:
                case MailTypeEnum.MAIL_TYPE_LEAGUE_LEADER_DELATE:
                case MailTypeEnum.MAIL_TYPE_SERVER_SEND:
                {
                    break;
                }
                default:
                    Debuger.LogError("MailData ChangeMailData not suport type, type = " + mailData.mMailPro.tType + " id = " + mailData.mMailPro.tId);
                    break;
            }
            // These are read after the type switch for every kept mail, matching the two reads in
            // the dropped-mail branch.
            mailData.tValueStr1 = PacketManager.Instance.GetString(br);
            mailData.tValueStr2 = PacketManager.Instance.GetString(br);
        }
    }

    /// <summary>
    /// Removes the mail whose reward was claimed. An unknown id only logs an error and leaves the
    /// list as is.
    /// </summary>
    public void MailGetRewardMsg(BinaryReader br)
    {
        tRemoveMailId = br.ReadInt32();

        MailData mailData = mMailDataList.Find(o => (o.tMailId == tRemoveMailId));
        if (mailData != null)
        {
            mMailDataList.Remove(mailData);
        }
        else
        {
            UnityEngine.Debug.LogError("MailGetRewardMsg MailData not found, mailId = " + tRemoveMailId);
        }
    }

    /// <summary>
    /// When more than 20 mails are held, removes just one entry, the last in list order.
    /// </summary>
    private void RemoveFirstMail()
    {
        if (mMailDataList.Count > 20)
        {
            mMailDataList.RemoveAt(mMailDataList.Count - 1);
        }
        
    }

    /// <summary>
    /// Marks every unopened mail of the show type as opened and returns how many changed. Calling
    /// it again right away returns 0.
    /// </summary>
    public int MailOpen(MailShowTypeEnum showType)
    {
        int openNum = 0;

        foreach (MailData mailData in mMailDataList)
        {
            if (mailData.mMailPro.tShowType != showType)
            {
                continue;
            }

            if (mailData.tIsOpen == 0)
            {
                openNum++;
                mailData.tIsOpen = 1;
            }
        }
        return openNum;
    }

    /// <summary>
    /// Counts mails of the show type whose open flag is not 1, so any value other than 1 counts as
    /// unopened.
    /// </summary>
    public int GetMailUnOpenNum(MailShowTypeEnum showType)
    {
        int openNum = 0;

        foreach (MailData mailData in mMailDataList)
        {
            if (mailData.mMailPro.tShowType != showType)
            {
                continue;
            }

            if (mailData.tIsOpen == 1)
            {
                continue;
            }
            openNum++;
        }
        return openNum;
    }

    /// <summary>
    /// Orders by descending mail id: ids 3, 7, 5 sort to 7, 5, 3.
    /// </summary>
    private int SortMailData(MailData p1, MailData p2)
    {
        if (p1.tMailId > p2.tMailId)
        {
            return -1;
        }
        if (p1.tMailId < p2.tMailId)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Returns a new filtered list sorted with the highest id first, leaving the stored order
    /// alone.
    /// </summary>
    public List<MailData> GetMailList(MailShowTypeEnum showType)
    {
        List<MailData> result = new List<MailData>();
        foreach (MailData mailData in mMailDataList)
        {
            if (mailData.mMailPro.tShowType != showType)
            {
                continue;
            }
            result.Add(mailData);
        }

        result.Sort(SortMailData);
        return result;
    }
}
