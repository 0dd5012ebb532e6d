/*
 * Pops up the rewards for a star tier or a finished battle. A reward list is split into three
 * attribute labels and a row of item cells, and the background sprite is widened to fit the wider
 * of the two groups. The UITweeners collected in Awake play forward to show and in reverse to
 * hide; each forward play also registers ResizeBound on finish so the width is measured again once
 * the animation ends. Item cells are pooled in rewardItems and reused across calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarRewardShow : MonoBehaviour
{
    public UILabel expLabel;     //经验label
    public UILabel explotLabel;     //功勋label
    public UILabel silverLabel;     //银币label
    public Transform attrRoot;
    public Transform itemRoot;
    public GameObject rewardItemPrfab;
    public UISprite backgroundSprite;
    public GameObject ensureBtn;
    List<RewardItem> rewardItems;
    GateChapterStarRewardPro gateChapterStarRewardPro;


    private UITweener[] tweener;
    void Awake()
    {
        tweener = GetComponents<UITweener>();
    }

    // Use this for initialization
    void Start ()
    {
        if (ensureBtn != null)
        {
            UIEventListener.Get(ensureBtn).onClick += Close;
        }
	}

    public void Init(GateChapterStarRewardPro gateChapterStarRewardPro, GameObject sender)
    {
        foreach (UITweener tw in tweener)
        {
            TweenPosition tp = tw as TweenPosition;
            if (tp != null)
            {
                // The popup slides from the clicked button's local position to a point 100 units
                // above it.
                tp.from = sender.transform.localPosition;
                tp.to = new Vector3(tp.from.x, tp.from.y + 100, 0);
            }

            tw.PlayForward();
            tw.onFinished.Add(new EventDelegate(ResizeBound));
        }

        if (this.gateChapterStarRewardPro == gateChapterStarRewardPro)
        {
            return;
        }

        Init(gateChapterStarRewardPro.mRuleRewardPro.mRewardGoodProList);

        //显示奖励
        Bounds attrBounds = NGUIMath.CalculateRelativeWidgetBounds(attrRoot);
        Bounds itemBounds = NGUIMath.CalculateRelativeWidgetBounds(itemRoot);

        int width = (int)Mathf.Max(attrBounds.size.x, itemBounds.size.x);
        // The 20 adds margin beyond the wider group; e.g. attribute bounds 180 and item bounds 240
        // give a width of 260.
        backgroundSprite.width = width + 20;

    }

    public void Init(List<RewardGoodPro> rewardGoodProList)
    {
        // Labels start at 0 so an attribute missing from this list does not keep an earlier value.
        expLabel.text = "0";
        explotLabel.text = "0";
        silverLabel.text = "0";


        List<RewardGoodPro> itemList = new List<RewardGoodPro>();
        foreach (RewardGoodPro rgp in rewardGoodProList)
        {
            // Attribute-table rewards whose id matches none of the three cases are neither shown
            // in a label nor added to the item list.
            if (rgp.mCard.GetTableType() == TableType.TABLE_TYPE_ATTR)
            {
                switch ((AttrType)rgp.mCard.GetId())
                {
                    case AttrType.ATTR_EXP:
                        expLabel.text = rgp.mRewardNum.ToString();
                        break;
                    case AttrType.ATTR_EXPLOLT:
                        explotLabel.text = rgp.mRewardNum.ToString();
                        break;
                    case AttrType.ATTR_SILVER:
                        silverLabel.text = rgp.mRewardNum.ToString();
                        break;
                }
            }
            else
            {
                itemList.Add(rgp);
            }
        }

        InitList(itemList);
    }

    void ResizeBound()
    {
        Bounds attrBounds = NGUIMath.CalculateRelativeWidgetBounds(attrRoot);
        Bounds itemBounds = NGUIMath.CalculateRelativeWidgetBounds(itemRoot);

        int width = (int)Mathf.Max(attrBounds.size.x, itemBounds.size.x);
        backgroundSprite.width = width + 20;
    }

    void InitList(List<RewardGoodPro> rewardGoodProList)
    {
        if (rewardItems == null)
        {
            rewardItems = new List<RewardItem>();
        }


        int length = rewardGoodProList.Count;

        for (int i = 0; i < length; ++i)
        {
            RewardItem rewardItem = null;
            // Pooled cells are reused and reactivated; new ones are created under itemRoot at 0.6
            // scale only when the pool is too short.
            if (i < rewardItems.Count)
            {
                rewardItem = rewardItems[i];
                rewardItem.gameObject.SetActive(true);
            }
            else
            {
                GameObject go = NGUITools.AddChild(itemRoot.gameObject, rewardItemPrfab);
                rewardItem = go.GetComponent<RewardItem>();
                rewardItem.transform.localScale = Vector3.one * 0.6f;
                rewardItems.Add(rewardItem);
            }

            // The width is measured before Init fills the cell, so it reflects the cell's prefab
            // or earlier content.
            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(rewardItem.transform);

            float x = bounds.size.x;

            // Cells alternate right and left of centre, using integer i / 2. With 4 cells of width
            // x: 0.5x, -0.5x, 1.5x, -1.5x. With 3 cells: 0, -x, x, so the first cell sits in the
            // middle.
            if (length % 2 == 0)
            {
                if (i % 2 == 0)
                {
                    rewardItem.transform.localPosition = new Vector3(x * (i / 2 + 0.5f), 0, 0);
                }
                else
                {
                    rewardItem.transform.localPosition = new Vector3(-x * (i / 2 + 0.5f), 0, 0);
                }
            }
            else
            {
                if (i % 2 == 0)
                {
                    rewardItem.transform.localPosition = new Vector3(x * (i / 2), 0, 0);
                }
                else
                {
                    rewardItem.transform.localPosition = new Vector3(-x * (i / 2 + 1), 0, 0);
                }
            }
            
            rewardItem.Init(rewardGoodProList[i]);
        }

        // Pooled cells beyond the current count are hidden, not destroyed.
        for (int i = length; i < rewardItems.Count; ++i)
        {
            rewardItems[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Closing shows a reward tip and then plays the tweens in reverse.
    /// </summary>
    void Close(GameObject sender)
    {
        GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("StarRewardShow_GetReward"));

        Hide();
    }

    public void Hide()
    {
        foreach (UITweener tw in tweener)
        {
            tw.PlayReverse();
        }
    }

    /// <summary>
    /// Shows the battle-over rewards instead of a star tier's: tweens play forward without moving
    /// their start point, and the width is sized at once and again when the tweens finish.
    /// </summary>
    internal void InitGetReward()
    {
        foreach (UITweener tw in tweener)
        {
            tw.PlayForward();
            tw.onFinished.Add(new EventDelegate(ResizeBound));
        }

        Init(UserDataManager.Instance.mRewardDataManager.mBattleOverRewardList);

        //显示奖励
        Bounds attrBounds = NGUIMath.CalculateRelativeWidgetBounds(attrRoot);
        Bounds itemBounds = NGUIMath.CalculateRelativeWidgetBounds(itemRoot);

        int width = (int)Mathf.Max(attrBounds.size.x, itemBounds.size.x);
        backgroundSprite.width = width + 20;
    }
}
