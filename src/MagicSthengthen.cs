using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Medal strengthen view, on the strengthen panel beside its MagicBag (Lobby/MagicStrengthenPanel):
/// the medal to strengthen and up to five medals picked from the bag to feed it
/// (KIT_BAG_MAGIC_UPGRADE). It derives from MagicManager so that the upgrade effect
/// (mMagicSthenthenEffect, a MagicEffect) can read the medal from curMagicEquipPro; the medal
/// screen's catalogue and replies are not used here.
/// </summary>
[RequireComponent(typeof(MagicBag))]
public class MagicSthengthen : MagicManager
{
    public static MagicSthengthen Instance = null;

    public MagicEffect mMagicSthenthenEffect;
    public UISprite magicSprite;
    public UILabel nameLabel;
    public UILabel levelLabel;
    public UILabel expLabel;
    public UISprite[] consumeSprites;
    public GameObject ensureBtn;

    /// <summary>
    /// Most medals one upgrade can consume (the request has five places).
    /// </summary>
    const int MaxConsumeNum = 5;

    private MagicData magicData;
    private List<MagicData> consumeList = new List<MagicData>();
    private List<MagicItemInBag> consumeItemList = new List<MagicItemInBag>();

    /// <summary>
    /// The bag beside it lists materials: its rows pick and unpick instead of opening strengthening.
    /// </summary>
    void Awake()
    {
        Instance = this;
        MagicBag bag = GetComponent<MagicBag>();
        bag.curCondition = MagicBag.BagCondition.Sthengthen;
        bag.mMagicBagItem.GetComponent<MagicItemInBag>().mMagicBagType = MagicItemInBag.MagicBagType.Sthengthen;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    protected override void Start()
    {
        UIEventListener.Get(ensureBtn).onClick = Ensure;
        UIEventListener.Get(closeBtn).onClick = Close;
        mMagicSthenthenEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// The bag beside it joins no close button in Strengthen mode; the panel closes here.
    /// </summary>
    void Close(GameObject sender)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }

    protected override void OnEnable()
    {
    }

    protected override void OnDisable()
    {
    }

    /// <summary>
    /// Shows the medal and empties the picked materials. Null shows the same medal again, read anew
    /// after an upgrade.
    /// </summary>
    public void Init(MagicData magicData)
    {
        if (magicData != null)
        {
            this.magicData = magicData;
        }
        else
        {
            this.magicData = Singleton<UserDataManager>.Instance.mMagicDataManager.mMagicDataList[this.magicData.tMagicId];
        }
        curMagicEquipPro = this.magicData.mMagicEquipPro;
        foreach (MagicItemInBag item in consumeItemList)
        {
            item.State = false;
        }
        consumeList.Clear();
        consumeItemList.Clear();
        KitBagAtlasManager.Instance.SetSprite(magicSprite, curMagicEquipPro.tImg);
        nameLabel.text = curMagicEquipPro.tName;
        levelLabel.text = "LV:" + this.magicData.tLv;
        expLabel.text = this.magicData.tExp.ToString();
        ShowConsume();
    }

    public void AddConsumeMagic(MagicData magicData, MagicItemInBag item)
    {
        if (magicData.tMagicId == this.magicData.tMagicId || consumeList.Count >= MaxConsumeNum)
        {
            return;
        }
        consumeList.Add(magicData);
        consumeItemList.Add(item);
        item.State = true;
        ShowConsume();
    }

    public void RemoveConsumeMagic(MagicData magicData, MagicItemInBag item)
    {
        consumeList.Remove(magicData);
        consumeItemList.Remove(item);
        item.State = false;
        ShowConsume();
    }

    /// <summary>
    /// The upgrade effect ends on ShowCurMagic(null); MagicBag redraws this view after it.
    /// </summary>
    public override void ShowCurMagic(MagicEquipPro magicEquipPro)
    {
    }

    void ShowConsume()
    {
        for (int i = 0; i < consumeSprites.Length; i++)
        {
            consumeSprites[i].spriteName = string.Empty;
            if (i < consumeList.Count)
            {
                KitBagAtlasManager.Instance.SetSprite(consumeSprites[i], consumeList[i].mMagicEquipPro.tImg);
            }
        }
    }

    /// <summary>
    /// Sends the medal and the picked medals' ids, 0 in the unused places.
    /// </summary>
    void Ensure(GameObject sender)
    {
        if (consumeList.Count == 0)
        {
            return;
        }
        int[] ids = new int[MaxConsumeNum];
        for (int i = 0; i < consumeList.Count; i++)
        {
            ids[i] = consumeList[i].tMagicId;
        }
        Singleton<SendPacket>.Instance.KIT_BAG_MAGIC_UPGRADE(magicData.tMagicId, ids[0], ids[1], ids[2], ids[3], ids[4]);
    }
}
