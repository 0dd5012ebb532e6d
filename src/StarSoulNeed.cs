/*
 * One cost-item slot in StarTipPanel. Init shows the item's icon and owned/needed count, and works
 * out how many sweeps the player can afford at the item's first source gate. A click either shows
 * where to get a scroll-type item or opens the gate chooser with that sweep count, then selects
 * this slot and deselects its siblings.
 */
using UnityEngine;
using System.Collections.Generic;
using BRANELOR.Rpc.Packets;

public class StarSoulNeed : MonoBehaviour
{
    ItemPro itemPro;
    public UISprite needSprite;
    public UILabel needLabel;
    public bool isReel;
    public GameObject light;
    public GameObject green;
    /// <summary>
    /// True when the owned count reaches the need. An unselected slot only glows while this is
    /// false.
    /// </summary>
    private bool isFull;
    internal void Init(ItemPro itemPro, int p)
    {
        this.itemPro = itemPro;
        Dictionary<int, ItemData> mItemDataList = Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList;
        List<ItemData> mlistItemData = new List<ItemData>(mItemDataList.Values);
        // Scans all bag entries for the item id, and no entry counts as 0 owned.
        ItemData ItemNum = mlistItemData.Find((ItemData a) => { return a.mItemPro.GetId() == itemPro.GetId(); });

        KitBagAtlasManager.Instance.SetSprite(needSprite, itemPro.GetImg());
        needSprite.spriteName = itemPro.GetImg();
        if ((ItemNum == null ? 0 : ItemNum.tNum) >= p)
        {
            needLabel.text = itemPro.GetName() + "\n" + (ItemNum == null ? 0 : ItemNum.tNum) + "/" + p;
            isFull = true;
        }
        else
        {
            // The owned count turns red when short, e.g. "Name\n[FF0000]3[-]/5".
            needLabel.text = itemPro.GetName() + "\n[FF0000]" + (ItemNum == null ? 0 : ItemNum.tNum) + "[-]/" + p;
            isFull = false;
        }
        // The sweep count is stamina divided by the first gate's cost, capped at 10. Stamina 37 at
        // cost 6 gives 6, and stamina 100 gives 10. With no source gates it stays 10.
        times = 10;
        if (itemPro.mGetGateProList.Count != 0)
        {
            int tmp = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE) / itemPro.mGetGateProList[0].tCostMuscle;
            if (times >= tmp)
            {
                times = tmp;
            }
        }
    }

    int times;
    public void OnClick()
    {
        if (itemPro.tType == ItemTypeEnum.ITEM_TYPE_STAR_SOUL_SCROLL)
        {
            GlobalModule.Instance.ShowTextTips(itemPro.tGetPath);
        }
        else
        {
            StarSoulManager.instace.tip.ShowChoose(itemPro, times);
        }
        Select();
    }

    private void Select()
    {
        // Every child of the parent needs a StarSoulNeed component, or GetComponent returns null
        // here.
        foreach (Transform item in transform.parent)
        {
            item.GetComponent<StarSoulNeed>().Select(false);
        }
        Select(true);
    }
    public void Select(bool judge)
    {
        if (judge)
        {
            green.SetActive(true);
            light.SetActive(false);
        }
        else
        {
            green.SetActive(false);
            // The glow marks an unselected slot that is short on items but has a source gate that
            // can be swept.
            if (JudgeEnable() && !isFull)
            {
                light.SetActive(true);
            }
            else
            {
                light.SetActive(false);
            }
        }
    }

    private bool JudgeEnable()
    {
        bool judge = false;
        // One sweepable gate is enough, and an empty gate list gives false.
        foreach (GatePro gate in itemPro.mGetGateProList)
        {
            if (Singleton<UserDataManager>.Instance.mGateDataManager.IsGateCanSweep(gate.tId) == GateDataManager.GateSweepState.CanSweep)
            {
                judge = true;
                break;
            }            
        }
        if (!judge)
        {
            return false;
        }
        return true;
    }
}
