/*
 * Plays the animation that combines chips into the current magic equip. Init stores the manager
 * and an optional callback, takes the manager's current equip, lays out one chip slot per chip and
 * starts PlayAction. Three chips use slots 0-2, four use slots 1-4 and five use all slots, so
 * every array needs at least five entries. PlayAction spins the backgrounds, waits 0.5 seconds,
 * flies the chips to the centre, then hides and resets the lights, chips and backgrounds. It fades
 * in the line and the result, then calls ShowCurMagic(null) and the callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class MagicEffect : MonoBehaviour
{

    //碎片
    public MagicChipItem[] mMagicChipItems;
    //碎片底图 
    public UISprite[] mRotateObjs;
    public TweenAlpha mResultMagicEquip;
    public TweenAlpha mLine;
    public GameObject[] mLights;

    public MagicEquipPro curMagicEquipPro;
    private MagicManager mMagicManager;
    //执行完结束后回调
    private System.Action mAction;
  
    public void Init(MagicManager mMagicManager, System.Action mAction)
    {
        this.mAction = mAction;
        this.mMagicManager = mMagicManager;
        this.curMagicEquipPro = mMagicManager.curMagicEquipPro;
        ShowMagicChips();
        StartCoroutine(PlayAction());
    }

    void ShowMagicChips()
    {
        int nums = curMagicEquipPro.tMagicChipProList.Count;
        // With four chips, list entry i goes to slot i + 1 and slot 0 is hidden, which keeps the
        // layout centred. Any other count logs an error and leaves the slots as they were.
        switch (nums)
        {
            case 3:
                for (int i = 0; i < 3;i++)
                {
                    mMagicChipItems[i].gameObject.SetActive(true);
                    mRotateObjs[i].gameObject.SetActive(true);
                    ShowOneMagicChip(i, curMagicEquipPro, curMagicEquipPro.tMagicChipProList[i]);
                }
                for (int i = 3; i < 5; i++)
                {
                    mMagicChipItems[i].gameObject.SetActive(false);
                    mRotateObjs[i].gameObject.SetActive(false);
                }
                break;
            case 4:
                mMagicChipItems[0].gameObject.SetActive(false);
                mRotateObjs[0].gameObject.SetActive(false);
                for (int i = 0; i < 4; i++)
                {
                    mMagicChipItems[i+1].gameObject.SetActive(true);
                    mRotateObjs[i+1].gameObject.SetActive(true);
                    ShowOneMagicChip(i+1, curMagicEquipPro, curMagicEquipPro.tMagicChipProList[i]);
                }
                break;
            case 5:
                for (int i = 0; i < 5; i++)
                {
                    mMagicChipItems[i].gameObject.SetActive(true);
                    mRotateObjs[i].gameObject.SetActive(true);
                    ShowOneMagicChip(i, curMagicEquipPro, curMagicEquipPro.tMagicChipProList[i]);
                }
                break;
            default:
                Debuger.LogError("碎片数量出错");
                break;
        }
    }

    void ShowOneMagicChip(int position, MagicEquipPro mMagicEquipPro, MagicChipPro mMagicChipPro)
    {
        // Uses the sprite-only Init overload, so these chips show no count and have no click
        // handler.
        mMagicChipItems[position].GetComponent<MagicChipItem>().Init(mMagicEquipPro, mMagicChipPro); 
    }

    //动作
    IEnumerator PlayAction()
    {
        float mDelayTime = 0.5f;
        // The fades are reset first, so a repeat run starts from the beginning of each tween.
        mLine.ResetToBeginning();
        mResultMagicEquip.ResetToBeginning();
        int nums = curMagicEquipPro.tMagicChipProList.Count;
        // Lights follow the same slot pattern as the chips. There is no default case, so any other
        // count leaves the lights unchanged.
        switch (nums)
        {
            case 3:
                for (int i = 0; i < 3;i++)
                {
                    mLights[i].gameObject.SetActive(true);
                }
                for (int i = 3; i < 5; i++)
                {
                    mLights[i].gameObject.SetActive(false);
                }
                break;
            case 4:
                mLights[0].gameObject.SetActive(false);
                for (int i = 0; i < 4;i++)
                {
                    mLights[i+1].gameObject.SetActive(true);
                }
                break;
            case 5:
                for (int i = 0; i < 5; i++)
                {
                    mLights[i].gameObject.SetActive(true);
                }
                break;
        }


        //勋章底图转
        for (int i = 0; i < mRotateObjs.Length; i++)
        {
            // Loops over every background, including the ones hidden for three or four chips.
            mRotateObjs[i].GetComponent<TweenRotation>().PlayForward();
        }
        yield return new WaitForSeconds(mDelayTime);
        //碎片飞到中间
        for (int i = 0; i < mMagicChipItems.Length; i++)
        {
            mMagicChipItems[i].GetComponent<TweenPosition>().PlayForward();
        }
        // Waits for the length of slot 0's tween, which is read even when slot 0 is hidden in the
        // four-chip layout.
        yield return new WaitForSeconds(mMagicChipItems[0].GetComponent<TweenPosition>().duration);
        //光团隐藏
        for (int i = 0; i < mLights.Length; i++)
        {
            mLights[i].SetActive(false);
        }
        //碎片隐藏
        for (int i = 0; i < mMagicChipItems.Length; i++)
        {
            mMagicChipItems[i].gameObject.SetActive(false);
            // Reset after hiding, so the next run starts from the original positions.
            mMagicChipItems[i].GetComponent<TweenPosition>().ResetToBeginning();
        }
        //碎片底图隐藏
        for (int i = 0; i < mRotateObjs.Length; i++)
        {
            mRotateObjs[i].gameObject.SetActive(false);
            mRotateObjs[i].GetComponent<TweenRotation>().ResetToBeginning();
        }
        //线性渐现
        mLine.PlayForward();
        //合成后的勋章渐现
        mResultMagicEquip.PlayForward();

        // After the result has faded in, the manager refreshes its view and then the callback
        // fires.
        yield return new WaitForSeconds(mResultMagicEquip.duration);

        mMagicManager.ShowCurMagic(null); 
        if (mAction != null)
        {
            mAction();
        } 
    }
     
}
