/*
 * Keeps the client's state for per-payment rewards and cumulative-payment rewards, read from
 * binary packets and joined with config entries held by downLoadDataManager. The Init methods
 * clear a dictionary and then read a full list. The Change methods read the same format but update
 * entries in place and keep ids the packet leaves out. The two count properties give how many
 * entries are actionable, and each returns 0 when its show flag is 0.
 */
using System;
using System.IO;
using System.Collections.Generic;

public class PayOneReward
{
    public PayOneRewardPro mPayOneRewardPro;
    public Int32 payOneRewardProId;
    public Int32 tPayNum;
}

public class PaySumRewardData
{
    public PaySumRewardPro mPaySumRewardPro;
    public Int32 tPaySumRewardProId;
    public Int32 tIsGetReward;   
}

public class PayOneRewardDataManager
{
    public Dictionary<Int32, PayOneReward> mPayOneRewardDic = new Dictionary<Int32, PayOneReward>();
    public Dictionary<Int32, PaySumRewardData> mPaySumRewardDataDic = new Dictionary<Int32,PaySumRewardData>();

    public Int32 GetOnePay
    {
        get
        {
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_DAN_BTN_IS_NEED_SHOW) == 0)
            {
                return 0;
            }
            Int32 result = 0;
            // Counts entries with a positive tPayNum; entries with 0, 2 and 1 give 2.
            foreach (KeyValuePair<Int32, PayOneReward> pair in mPayOneRewardDic)
            {
                if (pair.Value.tPayNum > 0)
                {
                    result += 1;
                }
            }
            return result;
        }
    }

    public Int32 GetSumPay
    {
        get
        {
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_LEI_BTN_IS_NEED_SHOW) == 0)
            {
                return 0;
            }
            Int32 result = 0;
            foreach (KeyValuePair<Int32, PaySumRewardData> pair in mPaySumRewardDataDic)
            {
                // An entry counts when its reward is not yet taken (tIsGetReward 0) and
                // ATTR_PAY_SUM_GOLD has reached its tPayGold; with tPayGold 500, a total of 600
                // counts and a total of 400 does not.
                if (pair.Value.tIsGetReward == 0 && pair.Value.mPaySumRewardPro.tPayGold <= Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PAY_SUM_GOLD))
                {
                    result += 1;
                }
            }
            return result;
        }
    }

    public void InitPayOneReward(BinaryReader br)
    {
        // Clearing first drops ids that are absent from this packet, which ChangePayOneReward
        // alone would keep.
        mPayOneRewardDic.Clear();
        ChangePayOneReward(br);
    }

    public void ChangePayOneReward(BinaryReader br)
    {
        // Wire layout: an Int32 count, then that many pairs of Int32 config id and Int32 pay
        // number.
        Int32 num = br.ReadInt32();
        for (Int32 i = 0; i < num; i++)
        {
            Int32 id = br.ReadInt32();
            Int32 num2 = br.ReadInt32();
            PayOneReward payOneReward = null;
            if (mPayOneRewardDic.ContainsKey(id))
            {
                payOneReward = mPayOneRewardDic[id];
            }
            else
            {
                payOneReward = new PayOneReward();
                payOneReward.payOneRewardProId = id;
                if (Singleton<UserDataManager>.Instance.downLoadDataManager.mPayOneRewardProDic.ContainsKey(id))
                {
                    payOneReward.mPayOneRewardPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mPayOneRewardProDic[id];
                }
                else
                {
                    Debuger.LogError("ChangePayOneReward pro not found, proid = " + id);
                    // An id with no config is never stored, but both of its Int32 values were
                    // already read, so the reader stays aligned for the next pair.
                    continue;
                }
                mPayOneRewardDic[payOneReward.payOneRewardProId] = payOneReward;
            }
			// An existing entry keeps its config reference and only has its number overwritten.
			payOneReward.tPayNum = num2;
        }
    }

    public void InitPaySumRewardData(BinaryReader br)
    {
        mPaySumRewardDataDic.Clear();
        ChangePaySumRewardData(br);
    }

    public void ChangePaySumRewardData(BinaryReader br)
    {
        // Same layout and skip rule as ChangePayOneReward; here the second Int32 becomes
        // tIsGetReward, and a value of 0 makes the entry count in GetSumPay.
        Int32 num = br.ReadInt32();
        for (Int32 i = 0; i < num; i++)
        {
            Int32 id = br.ReadInt32();
            Int32 num2 = br.ReadInt32();
            PaySumRewardData paySumRewardData = null;
            if (mPaySumRewardDataDic.ContainsKey(id))
            {
                paySumRewardData = mPaySumRewardDataDic[id];
            }
            else
            {
                paySumRewardData = new PaySumRewardData();
                paySumRewardData.tPaySumRewardProId = id;
                if (Singleton<UserDataManager>.Instance.downLoadDataManager.mPaySumRewardProDic.ContainsKey(id))
                {
                    paySumRewardData.mPaySumRewardPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mPaySumRewardProDic[id];
                }
                else
                {
                    Debuger.LogError("ChangePaySumRewardData pro not found, proId = " + id);
                    continue;
                }
                mPaySumRewardDataDic[paySumRewardData.tPaySumRewardProId] = paySumRewardData;
            }
            paySumRewardData.tIsGetReward = num2;
        }
    }
}
