/*
 * Drives the payment shop on the client. It builds the sorted list of shown items with the
 * player's purchase counts, and formats price and gold text by platform and language. PayBtnClick
 * sends either an order-id request or, on PlatEnumBJ, a direct buy. PayGetOrderIdMsgInit reads an
 * order-id packet, checks it against its MD5 string, and then calls the payment API of the current
 * platform. Purchase counts come from InitUserPay and ChangeUserPay.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The number of times the player bought one payment item, stored under its payment config id.
/// </summary>
public class UserPay
{
    public Int32 tPaymentProId;
    public Int32 tNum;
}

public class PaymentShowData
{
    /// <summary>
    /// Null when the player has no purchase record for this item; IsNeedRecomment treats that as
    /// zero bought.
    /// </summary>
    public UserPay mUserPay;
    public PaymentPro mPaymentPro;

    /// <summary>
    /// Recommends only limited items that can still be bought. A tLimitBuyNum of 0 never
    /// recommends. With a limit of 3, a tNum of 2 returns true and a tNum of 3 returns false.
    /// </summary>
    public Boolean IsNeedRecomment()
    {
        if (mPaymentPro.tLimitBuyNum == 0)
        {
            return false;
        }
        if (mUserPay == null)
        {
            return true;
        }
        if (mUserPay.tNum >= mPaymentPro.tLimitBuyNum)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Picks a format string by platform and fills it with tRmb at the end. On HGIOS, and on
    /// Kaiying with the Traditional or English language, it returns "$" followed by tHGIOSUSDPrice
    /// and ignores tRmb.
    /// </summary>
    public String GetPriceStr()
    {
        String result = String.Empty;
        if (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatEnumIOS91)
        {
            result = LabelDescManager.GetStr("PaymentDataManager_GetPriceStr_dou");
        }
        else if (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatEnumKaiying)
        {
            // For other Kaiying languages this format is filled with tRmb by the final
            // String.Format.
            result = "NT$ {0:D}";
            if (GlobalModule.Instance.mLanguageControlManager.mLanguageEnumCur == LanguageEnum.LanguageEnumTraditionalSanguo
                || GlobalModule.Instance.mLanguageControlManager.mLanguageEnumCur == LanguageEnum.LanguageEnumEnglishSanguo)
            {
                return String.Format("${0}", mPaymentPro.tHGIOSUSDPrice);
            }
        }
        else if (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatWdj)
        {
            result = LabelDescManager.GetStr("PaymentDataManager_GetPriceStr_wdou");
        }
        else if (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatEnumHGIOS)
        {
            return String.Format("${0}", mPaymentPro.tHGIOSUSDPrice);
        }
        else
        {
            result = LabelDescManager.GetStr("PaymentDataManager_GetPriceStr_yuan");
        }
        return String.Format(result, mPaymentPro.tRmb);
    }

    public String GetGoldStr()
    {
        // When tId is 7, the config string STR_PRO_MONTH_CARD_DESC replaces the gold amount text.
        if (mPaymentPro.tId == 7)
        {
            return Singleton<UserDataManager>.Instance.downLoadDataManager.GetStrProValue(StrProEnum.STR_PRO_MONTH_CARD_DESC);
        }
        String str = LabelDescManager.GetStr("PaymentDataManager_GetPriceStr_yuanbao");
        return String.Format(str, mPaymentPro.tAddGold);
    }

    /// <summary>
    /// The checks run in order and the first match wins. Item 7 formats 30 and
    /// INT_MONTH_CARD_ADD_GOLD. Korean language with tPayCntNotMonth at or below 0 gives a fixed
    /// label. An item with no limit and no extra gold gives an empty string.
    /// </summary>
    public String GetAddtionGoldStr()
    {
        String result = String.Empty;
        if (mPaymentPro.tId == 7)
        {
            String str = LabelDescManager.GetStr("PaymentDataManager_GetPriceStr_Getyuanbao");
            return String.Format(str, 30, Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_MONTH_CARD_ADD_GOLD));
        }
        if (GlobalModule.Instance.mLanguageControlManager.mLanguageEnumCur == LanguageEnum.LanguageEnumHanGuo
            && Singleton<UserDataManager>.Instance.mPaymentDataManager.tPayCntNotMonth <= 0)
        {
            return LabelDescManager.GetStr("PaymentDataManager_GetAddtionGoldStr_ATTR_PAY_GOLD_strFormat");
        }
        if (mPaymentPro.tLimitBuyNum == 0 && mPaymentPro.tExtraAddGold == 0)
        {
            return result;
        }
        // A limited item shows tLimitAddGold and tLimitBuyNum only while it is recommended. Once
        // used up, it falls through to the extra-gold text, or to an empty string when
        // tExtraAddGold is not positive.
        if (mPaymentPro.tLimitBuyNum > 0 && IsNeedRecomment())
        {
            String str2 = LabelDescManager.GetStr("PaymentDataManager_GetPriceStr_Getyuanbao1");
            return String.Format(str2, mPaymentPro.tLimitAddGold, mPaymentPro.tLimitBuyNum);
        }
        if (mPaymentPro.tExtraAddGold > 0)
        {
            String str3 = LabelDescManager.GetStr("PaymentDataManager_GetPriceStr_Getyuanbao2");
            return String.Format(str3, mPaymentPro.tExtraAddGold);
        }
        return result;
    }
}

public class PayBuyMsg
{
    public Int32 mPaymentProId;
}

public class PayGetOrderIdMsg
{
    public Int32 mOrderId;
    public Int32 mPaymentProId;
}

public class PaymentDataManager
{
    /// <summary>
    /// Read by GetAddtionGoldStr; at or below 0 with the Korean language it selects the fixed
    /// label.
    /// </summary>
    public Int32 tPayCntNotMonth;
    public Dictionary<Int32, UserPay> mUserPayList = new Dictionary<Int32, UserPay>();
    public PayBuyMsg mPayBuyMsg = new PayBuyMsg();

    public String mOrderStr = String.Empty;
    public PayGetOrderIdMsg mPayGetOrderIdMsg = new PayGetOrderIdMsg();

    /// <summary>
    /// Orders by tSort from high to low, so a higher tSort comes first. Equal values return 0, and
    /// List.Sort is not stable, so tied items may change places.
    /// </summary>
    public Int32 Sort(PaymentShowData p1, PaymentShowData p2)
    {
        if (p1.mPaymentPro.tSort > p2.mPaymentPro.tSort)
        {
            return -1;
        }
        if (p1.mPaymentPro.tSort < p2.mPaymentPro.tSort)
        {
            return 1;
        }
        return 0;
    }

    public List<PaymentShowData> GetPaymentShowDataList()
    {
        List<PaymentShowData> list = new List<PaymentShowData>();
        Dictionary<Int32, PaymentPro> dictionary = Singleton<UserDataManager>.Instance.downLoadDataManager.mPaymentProList;
        foreach (PaymentPro current in dictionary.Values)
        {
            // Only configs with tIsNeedShow become rows; each is paired with the player's UserPay
            // when one exists.
            if (!current.tIsNeedShow)
            {
            }
            else
            {
                PaymentShowData paymentShowData = new PaymentShowData();
                paymentShowData.mPaymentPro = current;
                if (this.mUserPayList.ContainsKey(current.tId))
                {
                    paymentShowData.mUserPay = this.mUserPayList[current.tId];
                }
                else
                {
                    paymentShowData.mUserPay = null;
                }
                list.Add(paymentShowData);
            }
        }
        list.Sort(new Comparison<PaymentShowData>(Sort));
        return list;
    }

    public void InitUserPay(BinaryReader br)
    {
        // Clearing first makes the packet replace every count; ChangeUserPay alone merges into
        // what is stored.
        mUserPayList.Clear();
        ChangeUserPay(br);
    }

    public void ChangeUserPay(BinaryReader br)
    {
        // Reads an Int32 count, then pairs of payment id and purchase count. Every id is stored,
        // with no config lookup, unlike the reward managers.
        Int32 num = br.ReadInt32();
        for (Int32 i = 0; i < num; i++)
        {
            Int32 num2 = br.ReadInt32();
            Int32 num3 = br.ReadInt32();
            UserPay userPay = null;
            if (mUserPayList.ContainsKey(num2))
            {
                userPay = mUserPayList[num2];
            }
            else
            {
                userPay = new UserPay();
                mUserPayList[num2] = userPay;
            }
            userPay.tPaymentProId = num2;
            userPay.tNum = num3;
        }
    }

    /// <summary>
    /// Reads the order id, payment id and tRmb, then two strings: a source string and an MD5 hash.
    /// Any failed check logs, sends USER_INVALID and returns before a payment call.
    /// </summary>
    public void PayGetOrderIdMsgInit(BinaryReader br)
    {
        mPayGetOrderIdMsg.mOrderId = br.ReadInt32();
        mPayGetOrderIdMsg.mPaymentProId = br.ReadInt32();
        Int32 tRmb = br.ReadInt32();
        Int32 tServerId = MyPlayerPrefs.GetServerId();
        // Server id, order id and current epoch joined with "t"; server 5, order 1203 and epoch
        // 1000 give "5t1203t1000".
        String orderStr = tServerId.ToString() + "t" + mPayGetOrderIdMsg.mOrderId.ToString() + "t" + TimeManager.GetEpochSyn().ToString();
        String selfSource = Singleton<PacketManager>.Instance.GetString(br);
        String md5Hash = Singleton<PacketManager>.Instance.GetString(br);
        // The expected source is the three numbers written as decimal text and joined; order 1203,
        // payment 4 and rmb 30 give "1203430", which must equal the received source string.
        String str = mPayGetOrderIdMsg.mOrderId.ToString() + mPayGetOrderIdMsg.mPaymentProId.ToString() + tRmb.ToString();
        if (str != selfSource)
        {
            Debug.LogError("PayGetOrderIdMsgInit selfSource err, selfSource = " + str + " md5Source = " + selfSource);
            Singleton<SendPacket>.Instance.USER_INVALID();
            return;
        }
        if (Md5.GetMd5Str(str) != md5Hash)
        {
            Debug.LogError("PayGetOrderIdMsgInit Md5.GetMd5Str( selfSource ) != md5Hash, Md5.GetMd5Str( selfSource ) = " + Md5.GetMd5Str(str) + " md5Hash = " + md5Hash + " selfSource = " + str);
            Singleton<SendPacket>.Instance.USER_INVALID();
            return;
        }
        if (Md5.GetMd5Str(selfSource) != md5Hash)
        {
            Debug.LogError("PayGetOrderIdMsgInit Md5.GetMd5Str( md5Source ) != md5Hash Md5.GetMd5Str( md5Source ) = " + Md5.GetMd5Str(selfSource) + " md5Hash = " + md5Hash + " md5Source = " + selfSource);
            Singleton<SendPacket>.Instance.USER_INVALID();
            return;
        }
        Debuger.Log("orderId = " + mPayGetOrderIdMsg.mOrderId + " paymentId = " + mPayGetOrderIdMsg.mPaymentProId);
        // Dictionary indexer, so a payment id missing from config throws KeyNotFoundException.
        PaymentPro paymentPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mPaymentProList[mPayGetOrderIdMsg.mPaymentProId];
        Int32 tAddGold = paymentPro.tAddGold;
        String str2 = tAddGold.ToString();
        // The item name is the gold label filled with tAddGold; item 7 uses the month card
        // description instead.
        String name = string.Format(LabelDescManager.GetStr("PaymentDataManager_PayGetOrderIdMsgInit_yuanbao"), str2);
        if (paymentPro.tId == 7)
        {
            name = Singleton<UserDataManager>.Instance.downLoadDataManager.GetStrProValue(StrProEnum.STR_PRO_MONTH_CARD_DESC);
        }
        // Stays empty unless the 1SDK case finds an SdkInfoProDic entry for its sub-platform.
        String url = String.Empty;
        switch (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum)
        {
            case PlatEnum.PlatEnumIOS91:
                SdkConector.NdUniPayAsyn(orderStr, paymentPro.tId.ToString(), name, tRmb, 1, LabelDescManager.GetStr("PaymentDataManager_PayGetOrderIdMsgInit_Describe"));
                Debuger.Log("IsIos91 orderStr = " + orderStr);
                break;
            case PlatEnum.PlatEnumTbt:
                TbtSdkCallBack.TBPayRMB(tRmb, orderStr, orderStr);
                Debuger.Log("IsTbt orderStr = " + orderStr);
                break;
            case PlatEnum.PlatEnumUC:
                String name2 = Singleton<UserDataManager>.Instance.mUserAttr.tNickName;
                UCGameSdk.Pay(false, tRmb, 0, Singleton<UserDataManager>.Instance.mUserAttr.tUserId.ToString(), name2, Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV).ToString(), orderStr, UCConfig.notifyUrl);
                Debuger.Log("IsUC orderStr = " + orderStr);
                break;
            case PlatEnum.PlatEnumTorreTor:
                // The amount is multiplied by 100, so 30 becomes 3000; the QF sub-platform
                // replaces it with 100. The name then becomes the gold label with its placeholder
                // removed.
                tRmb = tRmb * 100;
                if (GlobalModule.Instance.mPlatDataManager.mPlatTorreTorSubEnum == PlatTorreTorSubEnum.PlatTorreTorSubEnumQF)
                {
                    tRmb = 100;
                }
                name = LabelDescManager.GetStr("PaymentDataManager_PayGetOrderIdMsgInit_yuanbao").Replace("{0}", string.Empty);
                Debuger.Log("call TorreTor Pay " + orderStr + Singleton<UserDataManager>.Instance.recommendServerManager.tTorreTorCallBackUrl);
                LJSDK.Instance.pay(tRmb, name, tAddGold, orderStr, Singleton<UserDataManager>.Instance.recommendServerManager.tTorreTorCallBackUrl);
                break;
            case PlatEnum.PlatEnumBDY:
                BdGameSdk.BdPay(tRmb, 10, name, mPayGetOrderIdMsg.mOrderId.ToString(), orderStr);
                break;
            case PlatEnum.PlatWdj:
                // The amount is multiplied only in this call; tRmb itself is unchanged.
                WdjGameSdk.Pay(name, tRmb * 100, orderStr);
                break;
            case PlatEnum.PlatEnumKaiying:
                int attr = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PAY_GOLD);
                // The multiplier is 2 when ATTR_PAY_GOLD is 0 or less and 1 once it is positive.
                int num = 2;
                if (attr > 0)
                {
                    num = 1;
                }
                Debuger.Log("Ky pay charMulityNum = " + num);
                KaiYingConnect.KaiyingPay(tServerId.ToString(), Singleton<UserDataManager>.Instance.mUserAttr.tUserId.ToString(), "applestore_tw", Singleton<UserDataManager>.Instance.mUserAttr.tUserId.ToString(), orderStr,
                     GlobalModule.Instance.mPlatDataManager.mKyPayUrl, num);
                break;
            case PlatEnum.PlatEnumPP:
                // PP uses a shorter order string without the epoch; server 5 and order 1203 give
                // "5t1203".
                orderStr = tServerId.ToString() + "t" + mPayGetOrderIdMsg.mOrderId.ToString();
                PPBonjour.exchangeGoods(tRmb, orderStr, name, Singleton<UserDataManager>.Instance.mUserAttr.tUserId.ToString(), MyPlayerPrefs.GetServerId());
                break;
            case PlatEnum.PlatEnumTStore:
                Boolean isTest = Config.Instance.isTest;
                TStoreBridge.CallPaymentRequest(paymentPro.tTStoreId, name, orderStr, string.Empty);
                break;
            case PlatEnum.PlatEnum1SDK:
                // Same amount and name handling as TorreTor, but checks mPlat1SdkSubEnum and also
                // looks up the callback url.
                tRmb = tRmb * 100;
                if (GlobalModule.Instance.mPlatDataManager.mPlat1SdkSubEnum == PlatTorreTorSubEnum.PlatTorreTorSubEnumQF)
                {
                    tRmb = 100;
                }
                name = LabelDescManager.GetStr("PaymentDataManager_PayGetOrderIdMsgInit_yuanbao").Replace("{0}", string.Empty);
                Debuger.Log("call 1sdk Pay " + orderStr + Singleton<UserDataManager>.Instance.recommendServerManager.tTorreTorCallBackUrl);
                PlatTorreTorSubEnum key = GlobalModule.Instance.mPlatDataManager.mPlat1SdkSubEnum;
                if (Singleton<UserDataManager>.Instance.downLoadDataManager.SdkInfoProDic.ContainsKey(key))
                {
                    url = Singleton<UserDataManager>.Instance.downLoadDataManager.SdkInfoProDic[key].tUrl;
                }
                OneSdkBridge.Instance.Pay(tRmb, name, 1, orderStr, url);
                break;
            case PlatEnum.PlatEnumHGGooglePlay:
                GooglePlayBilling.Instance.Pay(paymentPro.tGooglePlayId, orderStr);
                break;
			case PlatEnum.PlatEnumPubGame:
				PubGameBridge.Instance.Purchase(tServerId.ToString());
				break;
		    case PlatEnum.PlatEnumXy:
			    XyConnect.PaywithAmount(tRmb.ToString(), tServerId.ToString(),orderStr);
				break;
		    case PlatEnum.PlatEnumQihoo360:
				break;
            case PlatEnum.PlatEnumHGIOS:
                AppStorePurchase.Instance.Purchase(paymentPro.tIOSID, orderStr);
                break;
            case PlatEnum.PlatEnumOppo:
                SDKBridge.Instance.PaySdk(tRmb, name, tServerId.ToString(), orderStr, url);
                break;
        }
    }

    /// <summary>
    /// The reward-taken flag is checked first, so it wins over the pay gold check. Otherwise an
    /// ATTR_PAY_GOLD at or below 0 means not paid.
    /// </summary>
    public PayFirstStatusEnum GetPayFirstStatus()
    {
        if (Singleton<UserDataManager>.Instance.mUserAttr.tIsGetPayFirstReward == 1)
        {
            return PayFirstStatusEnum.PAY_FIRST_STATUS_HAS_GET_REWARD;
        }
        if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PAY_GOLD) <= 0)
        {
            return PayFirstStatusEnum.PAY_FIRST_STATUS_NOT_PAY;
        }
        return PayFirstStatusEnum.PAY_FIRST_STATUS_HAS_PAY_NOT_REWARD;
    }

    public void ClickMonthCardBtn()
    {
        Singleton<SendPacket>.Instance.PAY_BUY_MONSCARD();
    }

    /// <summary>
    /// Every platform except PlatEnumBJ requests an order id with PAY_GET_ORDER_ID and returns;
    /// only BJ sends PAY_BUY directly.
    /// </summary>
    public void PayBtnClick(Int32 paymentProId)
    {
        if (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatEnumTorreTor)
        {
            Int32 serverId = MyPlayerPrefs.GetServerId();
            String serverName = MyPlayerPrefs.GetServerName();
        }
        if (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum != PlatEnum.PlatEnumBJ)
        {
            Singleton<SendPacket>.Instance.PAY_GET_ORDER_ID(paymentProId);
            return;
        }
        Singleton<SendPacket>.Instance.PAY_BUY(paymentProId);
    }
}
