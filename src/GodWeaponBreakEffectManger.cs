/*
 * Plays the break-through reveal animation for a weapon's reward chips. Init first reactivates all
 * five chip slots and rewinds every tween. It then hides the slots the reward count does not use
 * and fills the rest in list order. PlayEffectShow starts a coroutine that moves and scales the
 * visible chips, then fades in the mask and weapon background, hides the light and finally calls
 * the given callback. Init must run before PlayEffectShow, because the coroutine reads the tween
 * arrays that Init collects.
 */
using UnityEngine;
using System.Collections;

public class GodWeaponBreakEffectManger : MonoBehaviour {

    public GodWeapon[] mGodWeapon;
    public TweenAlpha Mask;
    public TweenAlpha mWeaponBk;

    public GameObject light;

    /// <summary>
    /// Filled by MGodWeaponInit from the chip parent's children; PlayEffect uses the first entry's
    /// duration to time its first wait.
    /// </summary>
    private TweenPosition[] mGodWeaponTween;
    private TweenScale[] mGodWeaponScale;

    private System.Collections.Generic.List<GodWeapon> mmWeaponChip = new System.Collections.Generic.List<GodWeapon>();

    private int count;

    public void Init(EquipData data)
    {
        count = data.mEquipPro.mCostOfferPro.rewardGoodProList.Count;
        MGodWeaponInit();
        // The rewards are paired with the returned slots by position, so the first reward goes to
        // the first returned slot.
        mmWeaponChip = WeaponChip();
        int i = 0;
        foreach (RewardGoodPro item in data.mEquipPro.mCostOfferPro.rewardGoodProList)
        {
            mmWeaponChip[i].Init(item);
            i++;
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Picks which of the five fixed slots show the chips. For example, 3 rewards hide slots 3 and
    /// 4 and return slots 0–2; 4 rewards hide slot 0 and return slots 1–4; 5 rewards return all
    /// slots; 0 hides every slot and returns an empty list. Any other count returns an empty list
    /// and leaves all slots active.
    /// </summary>
    System.Collections.Generic.List<GodWeapon> WeaponChip()
    {
        System.Collections.Generic.List<GodWeapon> _list = new System.Collections.Generic.List<GodWeapon>();
        switch (count)
        {
            case 3:
                mGodWeapon[3].gameObject.SetActive(false);
                mGodWeapon[4].gameObject.SetActive(false);

                for (int i = 0; i < 3; i++)
                {
                    _list.Add(mGodWeapon[i]);
                }
                break;
            case 4:

                mGodWeapon[0].gameObject.SetActive(false);
                for (int i = 0; i < 5 - 1; i++)
                {
                    _list.Add(mGodWeapon[i + 1]);
                }
                break;
            case 5:
                for (int i = 0; i < 5; i++)
                {
                    _list.Add(mGodWeapon[i]);
                }
                break;
            case 0:
                for (int i = 0; i < 5; i++)
                {
                    mGodWeapon[i].gameObject.SetActive(false);
                }
                break;
        }
        return _list;
    }

    #region 动画方法
    /// <summary>
    /// 显示界面的初始化
    /// </summary>
    void MGodWeaponInit()
    {
        //初始化界面显示
        light.SetActive(true);
        // Every slot is activated first so that hides from an earlier Init do not carry over, and
        // so GetComponentsInChildren, which skips inactive objects by default, finds every tween.
        for (int i = 0; i < mGodWeapon.Length; i++)
        {
            mGodWeapon[i].gameObject.SetActive(true);
        }
        mGodWeaponTween = mGodWeapon[0].transform.parent.GetComponentsInChildren<TweenPosition>();
        mGodWeaponScale = mGodWeapon[0].transform.parent.GetComponentsInChildren<TweenScale>();
        for (int i = 0; i < mGodWeaponTween.Length; i++)
        {
            mGodWeaponTween[i].ResetToBeginning();
            mGodWeaponScale[i].ResetToBeginning();
        }

        Mask.ResetToBeginning();
        mWeaponBk.ResetToBeginning();

    }

    System.Action playEndAction;

    public void PlayEffectShow(System.Action playEndAction)
    {
        this.playEndAction = playEndAction;
        StartCoroutine("PlayEffect");
    }
    private IEnumerator PlayEffect()
    {
        PlayItemTween();
        PlayItemScale();
        // Waits for the first chip's move to finish before starting the mask and background fades.
        yield return new WaitForSeconds(mGodWeaponTween[0].duration);
        PlayMaskTween();
        PlayWeaponTween();

        light.SetActive(false);
        // The callback is timed by the mask fade alone, not by the weapon background fade.
        yield return new WaitForSeconds(Mask.duration);
        if (playEndAction != null)
        {
            playEndAction();
        }
    }
    /// <summary>
    /// 碎片的移动
    /// </summary>
    private void PlayItemTween()
    {
        for (int i = 0; i < mGodWeaponTween.Length; i++)
        {
            // Only active chips play, so the slots that WeaponChip hid stay still.
            if (mGodWeaponTween[i].gameObject.activeSelf)
                mGodWeaponTween[i].PlayForward();
        }
    }

    /// <summary>
    /// 碎片的缩放
    /// </summary>
    private void PlayItemScale()
    {
        for (int i = 0; i < mGodWeaponScale.Length; i++)
        {
            if (mGodWeaponScale[i].gameObject.activeSelf)
                mGodWeaponScale[i].PlayForward();
        }
    }
    /// <summary>
    /// 遮罩的显示
    /// </summary>
    private void PlayMaskTween()
    {
        Mask.PlayForward();
    }

    /// <summary>
    /// 神兵的显示
    /// </summary>
    private void PlayWeaponTween()
    {
        mWeaponBk.PlayForward();
    }
    #endregion
}
