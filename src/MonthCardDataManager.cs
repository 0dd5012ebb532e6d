/*
 * Tracks a month card by its end time in epoch seconds and a reward-claimed flag, both read from
 * the stream. Status, days left and price text are derived from these values against the synced
 * clock.
 */
using System.IO;
using LitJson;

public class MonthCardDataManager
{
    public int tMonthCardTime;
    public int tIsGetMonthCardReward;

    public MonthCardDataManager()
    {

    }
    public void InitMonthCardData(BinaryReader br)
    {
        tMonthCardTime = br.ReadInt32();
        tIsGetMonthCardReward = br.ReadInt32();
    }

    public MonthCardStatusEnum GetMonthCardStatusEnum()
    {
        int tTime = TimeManager.GetEpochSyn();
        // The card counts as expired from the exact end second onward.
        if (tTime >= tMonthCardTime)
        {
            return MonthCardStatusEnum.MonthCardStatusEnumHasNot;
        }

        if (tIsGetMonthCardReward == 1)
        {
            return MonthCardStatusEnum.MonthCardStatusEnumHasGetReward;
        }

        return MonthCardStatusEnum.MonthCardStatusEnumCanGetReward;
    }

    public int GetRemainDay()
    {
        int tTime = TimeManager.GetEpochSyn();
        if (tTime >= tMonthCardTime)
        {
            return 0;
        }

        int dTime = tMonthCardTime - tTime;
        // Partial days round up: 90000 seconds left gives 90000 / 86400 + 1 = 2, and 1 second left
        // gives 1.
        return dTime / 86400 + 1;
    }

    public int GetCanGetGold()
    {
        return UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_MONTH_CARD_ADD_GOLD);
    }

    public string GetMonthPriceStr()
    {
        PaymentPro mPaymentPro = UserDataManager.Instance.downLoadDataManager.mPaymentProList[7];
        string text = LabelDescManager.GetStr("MonthCardDataManager_GetMonthPriceStr_Monthcard");
        string mStr = string.Format(text, mPaymentPro.tRmb, this.GetCanGetGold());
        return mStr;
    }

    /// <summary>
    /// Returns 0 while the configured show value is 0; otherwise returns 1 only if the reward can
    /// be claimed now.
    /// </summary>
    public int GetCanGetRewardNum()
    {
        if (UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_MONTH_BTN_IS_NEED_SHOW) == 0)
        {
            return 0;
        }

        if (GetMonthCardStatusEnum() == MonthCardStatusEnum.MonthCardStatusEnumCanGetReward)
        {
            return 1;
        }
        return 0;
    }
}
