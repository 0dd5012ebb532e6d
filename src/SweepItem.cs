/*
 * Fills one sweep result row: the ATTR_EXP, ATTR_EXPLOLT and ATTR_SILVER rewards go to their three
 * labels, which are reset to 0 first, and every reward not from the attribute table is handed to
 * the row's SweepRewardItemList to build item cells.
 */
using UnityEngine;
using System.Collections.Generic;

public class SweepItem : MonoBehaviour
{
    public UILabel titleLabel;

    public UILabel expLabel;     //经验label
    public UILabel explotLabel;     //功勋label
    public UILabel coinLabel;     //银币label
    public SweepRewardItemList list;

    // Use this for initialization
    void Start ()
    {
        
    }

    public void Init(SweepRewardData sweepRewardData)
    {
        expLabel.text = "0";
        explotLabel.text = "0";
        coinLabel.text = "0";

        List<RewardGoodPro> itemList = new List<RewardGoodPro>();
        for (int i = 0; i < sweepRewardData.mRewardGoodProList.Count; i++)
        {
            // An attribute reward with any other id matches no case and is dropped, so it appears
            // neither in a label nor in the list.
            if (sweepRewardData.mRewardGoodProList[i].mCard.GetTableType() == TableType.TABLE_TYPE_ATTR)
            {
                switch ((AttrType)sweepRewardData.mRewardGoodProList[i].mCard.GetId())
                {
                    case AttrType.ATTR_SILVER:
                        coinLabel.text = sweepRewardData.mRewardGoodProList[i].mRewardNum.ToString();
                        break;
                    case AttrType.ATTR_EXPLOLT:
                        explotLabel.text = sweepRewardData.mRewardGoodProList[i].mRewardNum.ToString();
                        break;
                    case AttrType.ATTR_EXP:
                        expLabel.text = sweepRewardData.mRewardGoodProList[i].mRewardNum.ToString();
                        break;
                }
            }
            else
            {
                itemList.Add(sweepRewardData.mRewardGoodProList[i]);
            }
        }

        list.Init(itemList);
    }
}
