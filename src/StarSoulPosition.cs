/*
 * One soul position on a layer. Init looks up which soul sits at that index in the layer config
 * and shows it as composed or not, lighting an uncomposed one when the bag covers all its costs. A
 * click opens StarShowPanel for a composed soul, or StarTipPanel otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarSoulPosition : MonoBehaviour
{
    public bool isOpen;
    public UISprite soulPosition;
    StarSoulPro pro;
    public int id;
    public GameObject light;

    public void Init(int Lay,int position,int isOpen)
    {
        int id1 = Singleton<UserDataManager>.Instance.downLoadDataManager.mStarSoulLayerProDic[Lay].tSoul[position];
        pro = Singleton<UserDataManager>.Instance.downLoadDataManager.mStarSoulProDic[id1];
        // Only 1 counts as composed. Any other value hides the icon by setting alpha to 0.
        if (isOpen == 1)
        {
            this.isOpen = true;
            soulPosition.alpha = 1f;
            light.SetActive(false);
        }
        else
        {
            this.isOpen = false;
            soulPosition.alpha = 0f;
            if(!IsEnough(pro))
            {
                light.SetActive(false);
            }
            else
            {
                light.SetActive(true);
            }

        }
    }

    private bool IsEnough(StarSoulPro pro)
    {
        // Every cost item must be covered. A missing bag entry counts as 0, and an empty cost list
        // passes.
        foreach (KeyValuePair<ItemPro, int> item in pro.CostItemDic)
        {
            Dictionary<int, ItemData> mItemDataList = Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList;
            List<ItemData> mlistItemData = new List<ItemData>(mItemDataList.Values);
            ItemData ItemNum = mlistItemData.Find((ItemData a) => { return a.mItemPro.GetId() == item.Key.GetId(); });

            if ((ItemNum == null ? 0 : ItemNum.GetNum()) < item.Value)
            {
                return false;
            }
        }

        return true;
    }

    void OnClick()
    {
        if (isOpen)
        {
            StarSoulManager.instace.tip2.gameObject.SetActive(true);
            StarSoulManager.instace.tip2.Init(pro,id);
        }
        else
        {
            StarSoulManager.instace.tip.gameObject.SetActive(true);
            // The id field, not the position index, is what StarTipPanel later sends in the
            // compose request.
            StarSoulManager.instace.tip.Init(pro, id);
        }
    }

}
