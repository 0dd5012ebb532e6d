/*
 * One equipment slot of a fixed EquipType on the hero panel. Init fills the slot from a troop
 * entry or empties it, and InitEq draws the icon, the level and hint badges for evolving, forging,
 * breaking, levelling up and fillable gems. ChangeEquip accepts an item, sends the change for the
 * owning panel's seat and redraws. RemoveEquip sends id 0 to clear the slot. equipManagement must
 * be set, which HeroShowManger.UpdateEquip does, and isNotEquip turns the slot read-only.
 */
using UnityEngine;
using System.Collections.Generic;



//功能：装备槽
public class MySlotEquip : DragFunction
{
    #region 属性
    //装备的类型
    public EquipType type;

    //装备图标
    public UISprite Icon;

    //装备
    public UILabel Laber;

    /// <summary>
    /// When true, ChangeEquip and OnClick return immediately; HeroShowManger.IsUsedHero sets it.
    /// </summary>
    public bool isNotEquip;

    public HeroShowManger equipManagement;

    public EquipData equipData;

    public UISprite levelBack;

    public UILabel levelText;

    /// <summary>
    /// Highlight on an empty slot for which the bag holds an item of the slot's type.
    /// </summary>
    public GameObject light;

    public GameObject CanFillSprite;

    public UILabel CanFillNumber;

    public bool isArenaShow;

    public GameObject IsCanLp;

    public GameObject IsCanEvo;

    public UILabel IsCanEvoLab;
    #endregion

    #region 方法
    public void InitEq(EquipData data)
    {
        if (data != null)
        {
            KitBagAtlasManager.Instance.SetSprite(Icon, data.mEquipPro.tImg);
            Icon.spriteName = data.mEquipPro.tImg;
            levelBack.spriteName = "heise";
            levelText.text = "LV" + data.tLv;
            light.gameObject.SetActive(false);

            // Only one label shows, in this order of priority: evolve, then forge, then break.
            if (data.IsCanEvolve)
            {
                IsCanEvo.SetActive(true);
                IsCanEvoLab.text = LabelDescManager.GetStr("Resources_PopView_Lobby@HeroPop_Right_RightList_Zhuangbei_Slot1_Sprite_Sprite_Label0");
            }
            else if (data.IsCanForge)
            {
                IsCanEvo.SetActive(true);
                IsCanEvoLab.text = LabelDescManager.GetStr("MySlotEquip_IsCanForge");
            }
            else if (data.IsCanBreak)
            {
                IsCanEvo.SetActive(true);
                IsCanEvoLab.text = LabelDescManager.GetStr("MySlotEquip_IsCanBreak");
            }
            
            else
            {
                IsCanEvo.SetActive(false);
            }

            if (data.IsCanLevelUp)
            {
                IsCanLp.SetActive(true);
            }
            else
            {
                IsCanLp.SetActive(false);
            }
        }
        else
        {
            // For an empty slot the highlight turns on if any bag item has this slot's type; the
            // loop stops at the first match.
            Icon.spriteName = string.Empty;
            levelBack.spriteName = string.Empty;
            levelText.text = string.Empty;

            List<EquipData> equipDataList = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetEquipDataList();
            foreach (EquipData item in equipDataList)
            {
                if (item.mEquipPro.tType == type)
                {
                    light.gameObject.SetActive(true);
                    break;
                }
            }
        }
        IsCanFillGem();
    }

    /// <summary>
    /// isArenaShow is stored after the base Init, so it only affects later clicks; afterwards every
    /// hint is forced off.
    /// </summary>
    public void Init(TroopEquipData troopEquipData,bool isArenaShow)
    {
        Init(troopEquipData);
        this.isArenaShow = isArenaShow;
        IsCanLp.SetActive(false);
        IsCanEvo.SetActive(false);
        light.gameObject.SetActive(false);
        CanFillSprite.gameObject.SetActive(false);
    }

    public void Init(TroopEquipData troopEquipData)
    {
        if (troopEquipData == null)
        {
            // A null entry shows a placeholder sprite through the atlas manager and clears
            // equipData and every hint.
            KitBagAtlasManager.Instance.SetSprite(Icon, "hongse");
            equipData = null;
            levelBack.spriteName = string.Empty;
            levelText.text = string.Empty;
            IsCanLp.SetActive(false);
            IsCanEvo.SetActive(false);
            CanFillSprite.SetActive(false);
            return; 
        }
        equipData = troopEquipData.mEquipData;
        InitEq(equipData);
    }

    /// <summary>
    /// Returns false without changes when the slot is read-only, the item is null or of another
    /// type, or the change request returns anything other than PROC_CLIENT_SUCCESS, in which case
    /// the error code is shown. On success the slot, the hero list and the detail view refresh and
    /// a sound plays.
    /// </summary>
    public bool ChangeEquip(EquipData data)
    {
        if (isNotEquip)
        {
            return false;
        }
        if (data == null)
        {
            Debuger.Log("装备为空");
            return false;
        }
        if (data.mEquipPro.tType != type)
        {
            Debuger.Log("不符合");
            return false;
        }

        Errcode mErrcode = Singleton<SendPacket>.Instance.TROOP_CHANGE_EQUIP(equipManagement.seatData.tSeatId,type, data.tEquipId);
        if (mErrcode != Errcode.PROC_CLIENT_SUCCESS)
        {
            Singleton<PacketManager>.Instance.ShowErrCode(mErrcode);
            return false;
        }
        equipData = data;
        InitEq(equipData);
        SelectHeroManager.instance.Init();

        equipManagement.InitHeroDetail();
        AudioManager.Instance.PlayAudio(1010);

        light.gameObject.SetActive(false);
        IsCanFillGem();
        return true;
    }
    private void OnClick()
    {
        if (isNotEquip)
        {
            return;
        }
        // A filled slot opens the equipment popup, view-only in arena mode. An empty slot opens
        // the bag if it is closed, scrolls it back to the start and lists items of this slot's
        // type.
        if (equipData != null)
        {
            GameObject go = PopViewManager.CreatePopPanel("Lobby/EquipLevelUp");
            EquipmentManager equip = go.GetComponent<EquipmentManager>(); 
            equip.mySlotEquip = this;

            if (isArenaShow)
            {
                equip.InitArenaShow(equipData);
            }
            else
            {
                equip.Init(equipData);
            }
        }
        else 
        {
            if (isArenaShow)
            {
                return;
            }
            BagTweenManager bagTweenManager = equipManagement.gameObject.GetComponent<BagTweenManager>();
            if (!bagTweenManager.Package.activeSelf)
            {
                bagTweenManager.BagClick(null);
            }
            HeroShowManger.instance.scrollView.ResetPosition();
            equipManagement.InitPackage(type);
        }
    }

    public void RemoveEquip()
    {
        // Equip id 0 clears this type on the seat. The slot resets only after the call succeeds,
        // and the bag is then rebuilt with all items.
        Errcode mErrcode = Singleton<SendPacket>.Instance.TROOP_CHANGE_EQUIP(equipManagement.seatData.tSeatId, type, 0);
        if (mErrcode != Errcode.PROC_CLIENT_SUCCESS)
        {
            Singleton<PacketManager>.Instance.ShowErrCode(mErrcode);
            return;
        }
        Icon.spriteName = string.Empty;
        levelBack.spriteName = string.Empty;
        levelText.text = string.Empty;
        equipData = null;

        equipManagement.InitPackages();

        SelectHeroManager.instance.UpdateHeroPosition(equipManagement.seatData.mHeroData.tHeroId);
        equipManagement.InitHeroDetail();

        this.CanFillSprite.SetActive(false);
        this.light.gameObject.SetActive(true);
        this.IsCanEvo.SetActive(false);
        this.IsCanLp.SetActive(false);
    }

    /// <summary>
    /// Counts open sockets the bag can improve. An empty socket counts if the bag holds a level-1
    /// gem of the socket's type; a filled socket counts if the bag holds the next level of the same
    /// gem type. Example: a socket with a level-2 gem counts when a level-3 gem of that type is in
    /// the bag.
    /// </summary>
    private void IsCanFillGem()
    {
        if (equipData == null)
        {
            CanFillSprite.SetActive(false);
            return;
        }

        List<GemPro> GemPros = new List<GemPro>(Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList.Values);

        List<GemData> GemDatas = new List<GemData>(Singleton<UserDataManager>.Instance.mKitBagDataManager.mGemDataList.Values);

        int CanFillGem = 0;
        for (int i = 0; i < equipData.mEquipSlotDataList.Length; i++)
        {
            if (!equipData.mEquipSlotDataList[i].mIsOpen)
            {
                continue;
            }

            if (equipData.mEquipSlotDataList[i].mGemData == null)
            {
                // Index i addresses both the socket list and the equipment's tGemIdType, so the
                // two arrays run in parallel.
                GemPro gem = GemPros.Find(a => (int)a.tGemTypeId == equipData.mEquipPro.tGemIdType[i] && a.tLevel == 1);

                GemData gemData = gem == null ? null : GemDatas.Find(a => a.mGemPro.GetId() == gem.GetId());

                if (gemData != null)
                {
                    CanFillGem++;
                }
            }
            else
            {
                GemPro gem = GemPros.Find(a => a.tGemTypeId == equipData.mEquipSlotDataList[i].mGemData.mGemPro.tGemTypeId && a.tLevel == equipData.mEquipSlotDataList[i].mGemData.mGemPro.tLevel +1);

                GemData gemData = gem == null ? null : GemDatas.Find(a => a.mGemPro.GetId() == gem.GetId());

                if (gemData != null)
                {
                    CanFillGem++;
                }
            
            }
        }
        if (CanFillGem == 0)
        {
            CanFillSprite.SetActive(false);
        }
        else
        {
            CanFillSprite.SetActive(true);
            CanFillNumber.text = CanFillGem.ToString();
        }
        
    }


    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    /// <summary>
    /// On HERO_ADD a filled slot redraws its badges; an empty slot is left as it is.
    /// </summary>
    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.HERO_ADD:
                if (equipData == null)
                {
                    return;
                }
                InitEq(equipData);
                break;
        }
    }
    #endregion
}
