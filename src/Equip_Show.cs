/*
 * Popup showing one equipped item's icon, coloured name, slot-type value, level and three gem
 * slots, with a button that unequips it. Init has to run before the button is used, because
 * OffEquip reads the stored EquipData. OffEquip sends the change request and, only on a success
 * code, refreshes hero selection and seat display, closes an open bag, plays a sound and closes
 * the popup. A click on the background only plays a sound and closes it.
 */
using System;
using UnityEngine;

public class Equip_Show : MonoBehaviour
{
    public UIButton EquipBtn;
    public UISprite icon;
    public UILabel EquipName;
    public UILabel EquipLevel;
    public UILabel EquipAtk;
    public UISprite backGroud;
    public MySlotEquip mySlotEquip;

    private EquipData equipData;

    public GemDes[] equipGem;

    private void Start()
    {
        UIEventListener.Get(backGroud.gameObject).onClick = Close;
        UIEventListener.Get(EquipBtn.gameObject).onClick = OffEquip;
    }

    private void OffEquip(GameObject go)
    {
        // The request is built from the seat shown by HeroShowManger plus the item's slot type and
        // unique id.
        Errcode errcode = Singleton<SendPacket>.Instance.TROOP_CHANGE_EQUIP(HeroShowManger.instance.seatData.tSeatId,
            equipData.mEquipPro.tType, equipData.tEquipId); //卸下装备/装备  布阵槽id，装备pro部位，装备唯一id
        // On any other code the error is shown and the popup stays open with nothing refreshed.
        if (errcode != Errcode.PROC_CLIENT_SUCCESS)
        {
            Singleton<PacketManager>.Instance.ShowErrCode(errcode);
            return;
        }
        SelectHeroManager.instance.Init();
        //刷新本地人物formation、equip信息
        HeroShowManger.instance.UpdateHero(HeroShowManger.instance.seatData);
        BagTweenManager btm = HeroShowManger.instance.gameObject.GetComponent<BagTweenManager>();
        // BagClick(null) is called only while the bag's Package object is active.
        if (btm.Package.activeSelf)
        {
            btm.BagClick(null);
        }
        AudioManager.Instance.PlayAudio(1010);
        PopViewManager.ClosePopPanel(this.gameObject);
    }

    private void Close(GameObject go)
    {
        AudioManager.Instance.PlayAudio(1015);
        PopViewManager.ClosePopPanel(this.gameObject);
    }

    public void Init(EquipData data)
    {
        equipData = data;
        // SetSprite is followed by a direct spriteName assignment of the same name.
        KitBagAtlasManager.Instance.SetSprite(icon, data.mEquipPro.tImg);

        icon.spriteName = data.mEquipPro.tImg;
        // The colour type's tRGBColor string is placed in front of the name.
        EquipName.text = data.mEquipPro.mCommonColorTypePro.tRGBColor + data.mEquipPro.GetName();
        String equipType = String.Empty;
        switch (data.mEquipPro.tType)
        {
            case EquipType.EQUIP_TYPE_WEAPON:
                equipType = LabelDescManager.GetStr("Equip_Show_Init_EQUIP_TYPE_WEAPON_name");
                break;
            case EquipType.EQUIP_TYPE_DEFEND:
                equipType = LabelDescManager.GetStr("Equip_Show_Init_EQUIP_TYPE_DEFEND_name");
                break;
            case EquipType.EQUIP_TYPE_HP:
                equipType = LabelDescManager.GetStr("Equip_Show_Init_EQUIP_TYPE_HP_name");
                break;
            case EquipType.EQUIP_TYPE_RANKER:
                equipType = LabelDescManager.GetStr("Equip_Show_Init_EQUIP_TYPE_RANKER_name");
                break;
        }
        EquipAtk.text = equipType + data.GetThisLvValue.ToString();
        // Below tMaxLv the level number is formatted into the label; at or above it, a fixed text
        // replaces the number.
        if (data.tLv < data.mEquipPro.tMaxLv)
        {
                EquipLevel.text =
                    string.Format(LabelDescManager.GetStr("Equip_Show_Init_EquipLevel"),
                    data.tLv.ToString());
            
        }
        else
        {
            EquipLevel.text = LabelDescManager.GetStr("Equip_Show_Init_EquipLevel1");
        }

        // Needs at least three entries in both equipGem and mEquipSlotDataList, otherwise the
        // indexing throws.
        for (int i = 0; i < 3; i++)
        {
            equipGem[i].Init(data.mEquipSlotDataList[i].mGemData);
        }
    }
}
