/*
 * Shows a stamina info popup while it is held. Pressing plays the scale tween and starts a loop
 * that rewrites, every second, the current time, the time to the next point, the time to full, the
 * purchases used and the per-point interval. Releasing reverses the tween and stops the loop.
 */
using UnityEngine;
using System.Collections;

public class MuscleInfo : MonoBehaviour {

    public UILabel allResumeTimeLabel;
    public UILabel buyNumLabel;
    public UILabel currentTimeLabel;
    public UILabel resumeNeedTimeLabel;
    public UILabel resumeTimeLabel;
    public TweenScale tweenScale;


    string allResumeTitle = LabelDescManager.GetStr("MuscleInfo_allResumeTitle");
    string currentTimeTitle = LabelDescManager.GetStr("MuscleInfo_currentTimeTitle");
    string buyNumTitle = LabelDescManager.GetStr("MuscleInfo_buyNumTitle");
    string resumeOneNeedTime = LabelDescManager.GetStr("MuscleInfo_resumeOneNeedTime");
    string resumeTime = LabelDescManager.GetStr("MuscleInfo_resumeTime");


    void Awake()
    {
        tweenScale = GetComponent<TweenScale>();
        
    }

    public void Init()
    {
        StartCoroutine(TimeCountDown());
    }

    /// <summary>
    /// Each pass starts a fresh copy of itself, so only StopAllCoroutines in OnRelese, not a stored
    /// handle, can end the loop.
    /// </summary>
    IEnumerator TimeCountDown()
    {
        currentTimeLabel.text = string.Format(currentTimeTitle, TimeManager.GetTime(TimeManager.GetEpochSyn().ToString()).ToString("HH:mm:ss"));
        resumeTimeLabel.text = string.Format(resumeOneNeedTime, TimeManager.GetTimeString(TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mUserAttr.tMuscleCd), "HH:mm:ss"));
        // The cap is the level plus the base cap minus one, e.g. level 10 with a base of 50 gives
        // 59.
        int maxNum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV) + Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT)-1;
        int oneNeedTime = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_CD);
        int vipLv = Singleton<UserDataManager>.Instance.mVipDataManager.GetVipLv(); 
        int buyNum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE_BUY_NUM);
        
        // The purchase allowance comes from the VIP table, indexed by VIP level.
        int maxCanBuyNum = Singleton<UserDataManager>.Instance.downLoadDataManager.mVipLvProList[vipLv].tBuyMuscleNum;
        buyNumLabel.text = string.Format(buyNumTitle,buyNum, maxCanBuyNum);
        // Time to full is the whole points still missing after the one in progress, times the
        // per-point interval, plus what remains on that point. For example, cap 59, stamina 55,
        // 360 s per point and 120 s left gives (59-55-1)*360+120 = 1200 s, shown as 00:20:00; at
        // or above the cap it is 0.
        int totalCd = ((maxNum - Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE)-1) * oneNeedTime) + TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mUserAttr.tMuscleCd);

        if (maxNum <= Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE))
        {
            totalCd = 0;

        }
        allResumeTimeLabel.text = string.Format(allResumeTitle, TimeManager.GetTimeString(totalCd, "HH:mm:ss"));
        
        string timeStr = TimeManager.GetTimeString(oneNeedTime, "mm");

        resumeNeedTimeLabel.text = string.Format(resumeTime, timeStr);
        yield return new WaitForSeconds(1);
        StartCoroutine(TimeCountDown());

    }

    public void OnPress()
    {
        tweenScale.PlayForward();
        Init();

    }

    public void OnRelese()
    {
        tweenScale.PlayReverse();
        StopAllCoroutines();
    }

}
