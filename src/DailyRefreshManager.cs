/*
 * Applies the once-a-day reset to cached user data when the stored next-refresh time has passed.
 * InitTimeRefresh must run first to load both refresh times from the packet; DaiyRefresh then
 * compares the daily one with the synced epoch time and, when due, advances it one day and resets
 * shop counts, the main city floor gain, speak cards, sign-in progress, elite stage counts, and
 * plunder and welfare attributes.
 */
using UnityEngine;
using System.IO;


public class DailyRefreshManager
{
    /// <summary>
    /// Set at the start of each due refresh and read by the elite loop below.
    /// </summary>
    private UserDataManager userDataManager;

    //zero refresh timer
    public int tDailyTimeRefresh;

    //monday refresh timer
    public int tActivityTimeRefresh;

    public DailyRefreshManager()
    {
    }

    public void InitTimeRefresh(BinaryReader br)
    {
        tDailyTimeRefresh = br.ReadInt32();
        tActivityTimeRefresh = br.ReadInt32();
        Debuger.Log("InitTimeRefresh gap dailyFresh time = " + TimeManager.GetFitureSyn(tDailyTimeRefresh));
        Debuger.Log("InitTimeRefresh gap activityFreshTime = " + TimeManager.GetFitureSyn(tActivityTimeRefresh));
    }

    public void DaiyRefresh()
    {
        int curTime = TimeManager.GetEpochSyn();
        // The check is strict, so at exactly the refresh time nothing happens. Only one day is
        // added per call: with a stored time of 1000 and now 200000, this call moves it to 87400
        // and the next call refreshes again.
        if (curTime <= tDailyTimeRefresh)
        {
            return;
        }
        tDailyTimeRefresh += 24 * 3600;

        userDataManager = Singleton<UserDataManager>.Instance;

        //shop refresh
        {
            var list1 = Singleton<UserDataManager>.Instance.mShopDataManager.mShopDataList;
            var dic = Singleton<UserDataManager>.Instance.downLoadDataManager.mShopProList;
            foreach (var shopData in list1.Values)
            {
                if (!dic.ContainsKey(shopData.tShopId))
                {
                    Debuger.LogError("DaiyRefresh shopPro not found, shopId = " + shopData.tShopId);
                    continue;
                }
                var shopPro = dic[shopData.tShopId];
                // Only daily-limited items whose buy limit is at least 1000000 have their bought
                // count cleared; other items keep theirs.
                if (shopPro.tLimitType == ShopLimitType.SHOP_LIMIT_TYPE_DAILY && shopPro.tBuyLimit >= 1000000)
                {
                    shopData.tNum = 0;
                }
            }
        }

        // floor refresh
        {
            var list = Singleton<UserDataManager>.Instance.mFloorDataManager.mFloorDataList;
            foreach (var p in list.Values)
            {
                // Only the first floor with pro id 101 is reset; the view is notified afterwards
                // whether or not one was found.
                if (p.tFloorProId == 101)
                {
                    p.tNum = 0;
                    p.tGainCd = 0;
                    break;
                }
            }
            //拉取比较简单，反正没多少
            Singleton<PacketManager>.Instance.SendMssgToView(Opcodes.FLOOR_MAIN_CITY_GAIN_CHANGE, true);
        }


        {
            int speakNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.CHAT_SPEAT_CARD_INIT_NUM);
            // Speak cards are topped up, never reduced: with an initial value of 5, a count of 3
            // becomes 5 and a count of 8 stays 8.
            if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SPEAK_CARD) < speakNum)
            {
                Singleton<UserDataManager>.Instance.mUserAttr.SetAttr(AttrType.ATTR_SPEAK_CARD, speakNum);
            }
        }

        //签到
        //1.签到天数
        {
            UserAttr u = Singleton<UserDataManager>.Instance.mUserAttr;
            DownLoadDataManger p = Singleton<UserDataManager>.Instance.downLoadDataManager;


            int isGetSignIn = u.GetAttr(AttrType.ATTR_IS_GET_SIGN_IN_REWARD);
            // Sign-in advances only after the day's reward was claimed, moving to the next id if
            // the table has it and otherwise back to 1, so 7 wraps to 1 when 8 is absent; the
            // claimed flag is then cleared.
            if (isGetSignIn == 1)
            {
                int signInId = u.GetAttr(AttrType.ATTR_SIGN_IN_ID);
                if (p.mSignInProList.ContainsKey(signInId + 1))
                {
                    u.SetAttr(AttrType.ATTR_SIGN_IN_ID, signInId + 1);
                }
                else
                {
                    u.SetAttr(AttrType.ATTR_SIGN_IN_ID, 1);
                }
                u.SetAttr(AttrType.ATTR_IS_GET_SIGN_IN_REWARD, 0);
            }
        }



        //精英副本v1.0
        {
            UserAttr u = Singleton<UserDataManager>.Instance.mUserAttr;
            DownLoadDataManger p = Singleton<UserDataManager>.Instance.downLoadDataManager;
            int maxEliteAtkNum = p.GetIntProValue(IntProEnum.INT_ELITE_ATK_MAX_NUM);
            u.SetAttr(AttrType.ATTR_ELITE_ATK_NUM, maxEliteAtkNum);

            //刷新v1.0 

            foreach (var p1 in userDataManager.mEliteDataManager.mEliteDataList.Values)
            {
                p1.tAtkNum = 0;
                p1.tGoldAtkNum = 0;
                p1.tIsInGoldAtk = 0;
            }
        }

        {
            UserAttr u = Singleton<UserDataManager>.Instance.mUserAttr;
            DownLoadDataManger p = Singleton<UserDataManager>.Instance.downLoadDataManager;

            //ChipPlunder  天刷新
            u.SetAttr(AttrType.ATTR_PLUNDER_ATK_NUM, p.GetIntProValue(IntProEnum.PLUNDER_ATK_NUM_MAX));
            u.SetAttr(AttrType.ATTR_PLUNDER_HAS_ATK_NUM, 0);

            //全民福利 刷新
            u.SetAttr(AttrType.ATTR_MUSCLE_BUY_NUM, 0);
        }
    }

    public void ActivityRefresh()
    { }
}
