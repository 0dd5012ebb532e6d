/*
 * Makes one grid cell for a chip item in the bag, letting the player commit copies of it to the
 * chip exchange. num counts how many are committed from this cell. A click adds one and reports it
 * to DebrisUpManager, and the NotUse sprite, shown while num is above zero, takes them back one at
 * a time. The number label reads num over the current bag count.
 */
using AppDataExample;
using UnityEngine;
public class debrisPrefab : MonoBehaviour
{
    public UISprite chipPic;
    public UISprite NotUse;
    public UILabel ChipName;
    ItemData data;
    public UILabel Number;
    int ItemNum
    {
        // The count is read again from the bag by this item's id on every access, so it follows
        // the live count.
        get { return Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList[data.GetId()].GetNum(); }
    }
    int num;
    void Start()
    {
        // The remove sprite stays nearly transparent until something is committed.
        NotUse.alpha = 0.01f;
        UIEventListener.Get(NotUse.gameObject).onClick = Remove;
    }

    public void Init(ItemData data)
    {
        this.data = data;
        chipPic.spriteName = data.GetImg();
        ChipName.text = data.mItemPro.mHeroPro.GetName();
        Number.text = "0/" + ItemNum;
    }
    void Remove(GameObject go)
    {
        // Nothing can be taken back at zero. When the last one is removed, the sprite fades back
        // to nearly transparent.
        if (num == 0) return;
        --num;
        if (num == 0)
        {
            NotUse.alpha = 0.01f;
        }
        Number.text = num + "/" + ItemNum;
        // Both the per-item count and the overall progress drop by one.
        DebrisUpManager.instance.RemoveReward(data);
        DebrisUpManager.instance.RemoveReward(1);
    }
    void OnClick()
    {
        int total = DebrisUpManager.instance.addNum;
        // A click is ignored once every copy in the bag is committed or the exchange already has
        // overNum chips.
        if (num >= ItemNum || total >= DebrisUpManager.instance.overNum) return;
        // j is the number to add; after the guard num is below ItemNum, so j stays 1.
        int i = num;
        int j = 1;
        if (num + 1 > ItemNum)
        {
            j = ItemNum - i;
        }
        if (j != 0)
        {
            // The chip is recorded, progress advances, and a copy of the cell flies to the tween
            // panel.
            DebrisUpManager.instance.AddReward(data, j);
            DebrisUpManager.instance.UpdateProgress(j);
            DebrisUpManager.instance.InitTween(gameObject);
        }
        num = i + j;
        if (num > 0)
        {
            NotUse.alpha = 1f;
        }
        else
        {
            NotUse.alpha = 0.01f;
        }
        Number.text = num + "/" + ItemNum;
    }
}
