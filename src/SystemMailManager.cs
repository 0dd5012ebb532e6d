using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// One mail entry. Table mails are keyed by tSystemMailProId. Admin mails (mIsGm) and custom-reward
/// mails are keyed by tTime.
/// </summary>
public class SystemMail
{
    public int tSystemMailProId;
    public int tIsOpen;
    public RuleRewardPro mRuleRewardPro;
    public int tValue;
    public SystemMailPro mSystemMailPro;

    public int tTime;
    public bool mIsGm;
    public bool mIsCustomReward;
    public string tDescFromServer = string.Empty;

    public string GetDesc()
    {
        string str = mSystemMailPro.tDesc;
        // Mail 101 fills its format placeholder with tValue.
        if (101 == tSystemMailProId)
        {
            str = string.Format(str, tValue);
        }

        // For admin mail, non-empty server text replaces the table text. Otherwise the unformatted
        // table text is used.
        if (mIsGm)
        {
            if (string.Empty != tDescFromServer)
            {
                str = tDescFromServer;
            }
            else
            {
                str = mSystemMailPro.tDesc;
            }
        }
        return str;
    }

    public List<RewardGoodPro> GetRewardGoodProList()
    {
        // 全服等级
        if (101 == tSystemMailProId)
        {
            List<RewardGoodPro> rewardGoodProList = new List<RewardGoodPro>();
            if (null != mRuleRewardPro)
            {
                return mRuleRewardPro.mRewardGoodProList;
            }
            return rewardGoodProList;
        }
        return mSystemMailPro.mRewardGoodProList;
    }
};

public class SystemMailGetRewardMsg
{
    public int mDeleteMailId;
};

public class SystemMailManager 
{
    public Dictionary<int, SystemMail> mSystemMailList = new Dictionary<int, SystemMail>();

    public SystemMailGetRewardMsg mSystemMailGetRewardMsg = new SystemMailGetRewardMsg();

    public List<SystemMail> mGmSystemMailList = new List<SystemMail>();

    public List<SystemMail> mGmRewardList = new List<SystemMail>();

    /// <summary>
    /// Each record's first int serves as both pro id and time. The SystemMailPro built from the
    /// packet is written into the shared mSystemMailProList under that key, replacing any row with
    /// the same key.
    /// </summary>
    public void InitGmRewardList(BinaryReader br)
    {
        mGmRewardList.Clear();
        int tRewardDataCount = br.ReadInt32();
        for (int i = 0; i < tRewardDataCount; i++)
        {
            SystemMailPro systemMailPro = new SystemMailPro();
            SystemMail systemMail = new SystemMail();
            systemMailPro.tId = br.ReadInt32();
            systemMail.tTime = systemMailPro.tId;
            systemMail.tIsOpen = br.ReadInt32();
            systemMailPro.tTitle = Singleton<PacketManager>.Instance.GetString(br);
            systemMailPro.tDesc = Singleton<PacketManager>.Instance.GetString(br);
            systemMail.mIsGm = true;
            systemMail.mIsCustomReward = true;
            
            int tRewardCount = br.ReadInt32();
            for (int j = 0; j < tRewardCount; j++)
            {
                TableType goodsTableType = (TableType)br.ReadInt32();
                int goodsProId = br.ReadInt32();
                int num = br.ReadInt32();
                // starLv is read even when the reward cannot be created, so the next record stays
                // aligned. That reward is then dropped.
                int starLv = br.ReadInt32();
                RewardGoodPro rewardPro = Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(goodsTableType, goodsProId, num, true);
                if (null == rewardPro)
                {
                    Debug.LogError("InitGmRewardList rewardGoodsPro not found");
                    continue;
                }
                rewardPro.tStarLv = starLv;
                systemMailPro.mRewardGoodProList.Add(rewardPro);
            }
            systemMail.tSystemMailProId = systemMail.tTime;
            systemMail.mSystemMailPro = systemMailPro;
            Singleton<UserDataManager>.Instance.downLoadDataManager.mSystemMailProList[systemMail.tTime] = systemMailPro;
            mGmRewardList.Add(systemMail);
        }
    }
    
    /// <summary>
    /// All fields of an entry are read before the table lookup. Entries with an unknown pro id are
    /// dropped without misaligning the reader.
    /// </summary>
    public void GmSystemMailInit(BinaryReader br)
    {
        mGmSystemMailList.Clear();
        int tCount = br.ReadInt32();
        for (int i = 0; i < tCount; i++)
        {
            int tTime = br.ReadInt32();
            SystemMail systemMail = new SystemMail();
            systemMail.tTime = tTime;
            systemMail.tSystemMailProId = br.ReadInt32();
            systemMail.tDescFromServer = Singleton<PacketManager>.Instance.GetString(br);
            systemMail.tIsOpen = br.ReadInt32();
            systemMail.mIsGm = true;
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.mSystemMailProList.ContainsKey(systemMail.tSystemMailProId))
            {
                systemMail.mSystemMailPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mSystemMailProList[systemMail.tSystemMailProId];
                mGmSystemMailList.Add(systemMail);
            }
            else
            {
                Debug.LogError("GmSystemMail pro not found, proId = " + systemMail.tSystemMailProId + " time = " + tTime);
            }
        }
    }

    /// <summary>
    /// 系统邮件打开邮件
    /// </summary>
    /// <returns></returns>
    public bool SystemMailOpen(SystemMail p)
    {
        // Table mails send their table id. Admin and custom-reward mails send tTime, with the
        // packet type chosen by mIsCustomReward. An already-open mail returns false and sends
        // nothing. The open flag is set locally before any server reply.
        if (mSystemMailList.ContainsKey(p.tSystemMailProId))
        {
            if (1 == p.tIsOpen)
            {
                return false;
            }
            p.tIsOpen = 1;
            Singleton<SendPacket>.Instance.SendPacketData(new object[] { (short)PacketDefine.Packet_SYSTEM_MAIL_OPEN, p.mSystemMailPro.tId });
            return true;
        }
        if (1 == p.tIsOpen)
        {
            return false;
        }

        p.tIsOpen = 1;
        if (p.mIsCustomReward)
        {
            Singleton<SendPacket>.Instance.SendPacketData(new object[] { (short)PacketDefine.Packet_CUSTOM_REWARD_MAIL_OPEN, p.tTime });
        }
        else
        {
            Singleton<SendPacket>.Instance.SendPacketData(new object[] { (short)PacketDefine.Packet_SYSTEM_GM_OPEN, p.tTime });
        }
        return true;
    }

    /// <summary>
    /// Counts unopened mail across all three lists, leaving out mails whose row is flagged for the
    /// activity view.
    /// </summary>
    private int GetSystemMailUnOpen()
    {
        int tUnOpenNum = 0;
        foreach (SystemMail systemMail in mSystemMailList.Values)
        {
            if (false == systemMail.mSystemMailPro.tIsNeedShowActivities)
            {
                if (0 == systemMail.tIsOpen)
                {
                    ++tUnOpenNum;
                }
            }
        }

        foreach (SystemMail systemMail in mGmSystemMailList)
        {
            if (false == systemMail.mSystemMailPro.tIsNeedShowActivities)
            {
                if (0 == systemMail.tIsOpen)
                {
                    ++tUnOpenNum;
                }
            }
        }

        foreach (SystemMail systemMail in mGmRewardList)
        {
            if (false == systemMail.mSystemMailPro.tIsNeedShowActivities)
            {
                if (0 == systemMail.tIsOpen)
                {
                    ++tUnOpenNum;
                }
            }
        }

        return tUnOpenNum;
    }

    /// <summary>
    /// Only table mails are checked for the activity view.
    /// </summary>
    public int GetActivityUnOpen()
    {
        int tUnOpenNum = 0;
        foreach (SystemMail systemMail in mSystemMailList.Values)
        {
            if (systemMail.mSystemMailPro.tIsNeedShowActivities)
            {
                if (0 == systemMail.tIsOpen)
                {
                    ++tUnOpenNum;
                }
            }
        }
        return tUnOpenNum;
    }
    /// <summary>
    /// Zero yields an empty string, so the label shows nothing.
    /// </summary>
    public string GetSystemMailUnOpenStr()
    {
        int tUnOpenNum = GetSystemMailUnOpen();
        if (0 == tUnOpenNum)
        {
            return string.Empty;
        }
        return tUnOpenNum.ToString();
    }

    public string GetActivityUnOpenStr()
    {
        int tUnOpenNum = GetActivityUnOpen();
        if (0 == tUnOpenNum)
        {
            return string.Empty;
        }
        return tUnOpenNum.ToString();
    }

    private int GetGeneralMailUnOpenNum()
    {
        int unOpenNum = 0;
        foreach (MailData p in Singleton<UserDataManager>.Instance.mMailDataManager.mMailDataList)
        {
            if (0 == p.tIsOpen)
            {
                ++unOpenNum;
            }
        }
        return unOpenNum;
    }

    public string GetGeneralMailUnOpenNumStr()
    {
        int unOpenNum = GetGeneralMailUnOpenNum();
        if (0 == unOpenNum)
        {
            return string.Empty;
        }
        return unOpenNum.ToString();
    }


    public string GetMainUnOpenStr(MailShowTypeEnum mailType)
    {
        int unOpenNum = Singleton<UserDataManager>.Instance.mMailDataManager.GetMailUnOpenNum(mailType);
        if (0 == unOpenNum)
        {
            return string.Empty;
        }
        return unOpenNum.ToString();
    }

    public int GetAllMailUnOpenNum()
    {
        // Activity-flagged mails are not included in this total.
        return GetSystemMailUnOpen() + GetGeneralMailUnOpenNum();
    }
    public string GetAllMailUnOpenNumStr()
    {
        int unOpenNum = GetSystemMailUnOpen() + GetGeneralMailUnOpenNum();
        if (0 == unOpenNum)
        {
            return string.Empty;
        }
        return unOpenNum.ToString();
    }

    /// <summary>
    /// The new text is written onto the shared table row, so every mail using that row shows it.
    /// </summary>
    public void SystemMailChangePro(BinaryReader br)
    {
        int tSystemMailProNum = br.ReadInt32();
        for (int i = 0; i < tSystemMailProNum; i++)
        {
            int tSystemMailProId = br.ReadInt32();
            SystemMailPro pro = null;
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.mSystemMailProList.ContainsKey(tSystemMailProId))
            {
                pro = Singleton<UserDataManager>.Instance.downLoadDataManager.mSystemMailProList[tSystemMailProId];
            }
            else
            {
                continue;
            }
            pro.tDesc = Singleton<PacketManager>.Instance.GetString(br);
        }
    }

    /// <summary>
    /// Mail 101 is dropped when its rule reward is unknown, before the table row is checked. A
    /// repeated id keeps the last record.
    /// </summary>
    public void SystemMailInit(BinaryReader br)
    {
        Dictionary<int, SystemMailPro> systemMailProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mSystemMailProList;
        mSystemMailList.Clear();
        int tSystemMailCount = br.ReadInt32();
        for (int i = 0; i < tSystemMailCount; i++)
        {
            SystemMail systemMail = new SystemMail();
            systemMail.tSystemMailProId = br.ReadInt32();
            systemMail.tIsOpen = br.ReadInt32();
            int ruleRewardProId = br.ReadInt32();
            systemMail.tValue = br.ReadInt32();
            if (101 == systemMail.tSystemMailProId)
            {
                if (Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList.ContainsKey(ruleRewardProId))
                {
                    systemMail.mRuleRewardPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList[ruleRewardProId];
                }
                else
                {
                    Debug.LogError("SystemMailInit RuleRewardPro not found, ruleRewardId = " + ruleRewardProId);
                    continue;
                }
            }

            if (systemMailProList.ContainsKey(systemMail.tSystemMailProId))
            {
                systemMail.mSystemMailPro = systemMailProList[systemMail.tSystemMailProId];
                mSystemMailList[systemMail.tSystemMailProId] = systemMail;
            }
            else
            {
                Debuger.LogError("SystemMailInit systemPro not found systemId = " + systemMail.tSystemMailProId);
            }
        }
    }

    public void SystemMailGetReward(BinaryReader br)
    {
        int tSystemMailProId = br.ReadInt32();
        if (false == mSystemMailList.ContainsKey(tSystemMailProId))
        {
            Debuger.LogError("SystemMailGetReward SystemMail not found, systemMailProId = " + tSystemMailProId);
            return;
        }
        mSystemMailList.Remove(tSystemMailProId);
        // mDeleteMailId holds a table id here, but a time for admin and custom-reward removals.
        mSystemMailGetRewardMsg.mDeleteMailId = tSystemMailProId;
    }

    public void SystemCustomRewardMailRemove(BinaryReader br)
    {
        int time = br.ReadInt32();
        SystemMail systemMail = mGmRewardList.Find(o => o.tTime == time);
        if (null == systemMail)
        {
            Debug.LogError("SystemGmRemove not found, time = " + time);
            return;
        }

        mGmRewardList.Remove(systemMail);
        mSystemMailGetRewardMsg.mDeleteMailId = time;
    }

    public void SystemGmRemove(BinaryReader br)
    {
        int time = br.ReadInt32();
        SystemMail systemMail = mGmSystemMailList.Find(o => o.tTime == time);
        if (null == systemMail)
        {
            Debug.LogError("SystemGmRemove not found, time = " + time);
            return;
        }

        mGmSystemMailList.Remove(systemMail);
        mSystemMailGetRewardMsg.mDeleteMailId = time;
    }

    /// <summary>
    /// A higher table id sorts first.
    /// </summary>
    public int SortById(SystemMail s1, SystemMail s2)
    {
        if (s1.mSystemMailPro.tId > s2.mSystemMailPro.tId)
        {
            return -1;
        }
        if (s1.mSystemMailPro.tId < s2.mSystemMailPro.tId)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// A newer time sorts first.
    /// </summary>
    public int SortByTime(SystemMail s1, SystemMail s2)
    {
        if (s1.tTime > s2.tTime)
        {
            return -1;
        }
        if (s1.tTime < s2.tTime)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Builds a new list: admin and custom-reward mails first, newest first, then table mails by
    /// id, highest first. The stored collections are not reordered.
    /// </summary>
    public List<SystemMail> GetSystemMailList()
    {
        List<SystemMail> systemMailProCanGetReward = new List<SystemMail>();
        foreach (SystemMail systemMailPro in mSystemMailList.Values)
        {
            systemMailProCanGetReward.Add(systemMailPro);
        }
        systemMailProCanGetReward.Sort(SortById);

        List<SystemMail> gmSystemMailList = new List<SystemMail>();
        foreach (SystemMail systemMailPro in mGmSystemMailList)
        {
           
            gmSystemMailList.Add(systemMailPro);
        }

        foreach (SystemMail systemMailPro in mGmRewardList)
        {
            gmSystemMailList.Add(systemMailPro);
        }
        gmSystemMailList.Sort(SortByTime);

        //gmSystemMailList 是时间顺序排序的，systemMailProCanGetReward是id顺序排序的
        foreach (SystemMail systemMailPro in systemMailProCanGetReward)
        {
            gmSystemMailList.Add(systemMailPro);
        }
        return gmSystemMailList;
    }
}
