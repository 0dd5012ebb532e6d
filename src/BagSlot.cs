/*
 * One bag cell. Init fills its icon, name, count, description and level badge from an ICard, and
 * removes the cell when the card is null. When isInBag is true, a click opens the equipment detail
 * popup. Otherwise the click writes the cell's key into the owning BagManager and shows the
 * detail. Pressing shows a tooltip with the card name, and releasing hides it.
 */
using System.Collections;
using UnityEngine;

public class BagSlot : MonoBehaviour
{
    public UISprite icon;
    public string slotName;
    public UILabel numberText;
    public string Description;
    public AudioClip Sound;
    public ICard iCard;
    public BagManager bagManager;
    public int num;
    public EquipmentManager equipmentManager;
    public UISprite levelBack;
    public UILabel levelText;

    public bool isInBag = false;

    /// <summary>
    /// 删除自己
    /// </summary>
    /// <returns></returns>
    IEnumerator DestorySlot()
    {
        // Waits one frame, then destroys this cell's object.
        yield return null;
        Destroy(this.gameObject);
    }

    public void Init(ICard data)
    {
        // Clears the level badge first, because pooled cells keep the state left by their previous
        // card.
        levelBack.spriteName = string.Empty;
        levelText.text = string.Empty;
        if (data == null)
        {
            // When the card is null and a Novice-tagged object exists, the cell moves under
            // PopViewParent and the guide advances before the cell is removed.
            Debuger.Log("更换的装备为空");
            if (GameObject.FindGameObjectWithTag("Novice") != null)
            {
                transform.parent = GameObject.FindGameObjectWithTag("PopViewParent").transform;
                NoviceLead.instance.PlayQueue();
                NoviceLead.instance.ResetHand();
            }
            StartCoroutine(DestorySlot());
            return;
        }
        ItemData itemData = data as ItemData;
        // A chip whose hero name id is 1112 is tagged "Chip" and renamed "0".
        if (itemData != null && itemData.mItemPro.tType == ItemTypeEnum.ITEM_TYPE_CHIP && itemData.mItemPro.mHeroPro.tHeroNameProId == 1112)
        {
            this.gameObject.tag = "Chip";
            this.gameObject.name = "0";
        }

        iCard = data;
        KitBagAtlasManager.Instance.SetSprite(icon, data.GetImg());
        icon.spriteName = data.GetImg();
        slotName = data.GetName();

        GemData gemData = data as GemData;
        // Gems take their count from mNum and show a level badge; other cards use GetNum.
        if (gemData == null)
        {
            num = data.GetNum();
        }
        else
        {
            num = gemData.mNum;
            levelBack.spriteName = "heise";
            levelText.text = "LV" + gemData.mGemPro.tLevel;
        }

        // A count of 0 or 1 shows no number; a count of 3 shows "3".
        if (num == 1 || num == 0)
        {
            numberText.text = string.Empty;
        }
        else
        {
            numberText.text = num.ToString();
        }
        Description = data.GetDesc();

        EquipData equip = data as EquipData;
        if (equip != null)
        {
            levelBack.spriteName = "heise";
            levelText.text = "LV" + equip.tLv;
        }
    }

    public void OnClick()
    {
        Debuger.Log(isInBag);
        if (isInBag)
        {
            //打开一个
            GameObject obj = PopViewManager.CreatePopPanel("Lobby/EquipShow");
            obj.GetComponent<EquipmentManager>().Init(iCard as EquipData);
            obj.GetComponent<EquipmentManager>().UnShow();
        }
        else if (bagManager != null)
        {
            bagManager.slot = new ICardId(iCard.GetTableType(), iCard.GetId());
            bagManager.UpdateDetail(this);
            bagManager.MoveFoward();
        }
    }
    /// <summary>
    /// While pressed, the tooltip shows a localized prefix followed by the card name; release
    /// passes null to hide it.
    /// </summary>
    void OnPress(bool show)
    {
        if (show)
        {
            UITooltip.ShowText(LabelDescManager.GetStr("BagSlot_OnPress_ShowText") + iCard.GetName());
        }
        else
        {
            UITooltip.ShowText(null);
        }
    }
}
