using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gem sockets of one piece of gear, filled by dragging gems onto them (Equipment_Gem_GemPosition).
/// gemDict holds the inlaid gem of each gem type, since gear takes one gem per type. A socket's
/// click shows its gem, with a button that takes it off (EQUIP_REMOVE_GEM).
/// </summary>
public class Equipment_Gem : MonoBehaviour
{
    public Equipment_Gem_GemPosition[] gemPositions;
    public UILabel gemNumLabel;
    public GameObject gemDetail;
    public UILabel gemNameLabel;
    public UILabel gemDescLabel;
    public GameObject removeBtn;

    public Dictionary<GemTypeEnum, GemData> gemDict = new Dictionary<GemTypeEnum, GemData>();

    private EquipData equipData;
    private Equipment_Gem_GemPosition detailPosition;

    void Start()
    {
        UIEventListener.Get(removeBtn).onClick = RemoveGem;
    }

    /// <summary>
    /// One socket per slot of the gear, in slot order.
    /// </summary>
    public void Init(EquipData equipData)
    {
        this.equipData = equipData;
        gemDict.Clear();
        for (int i = 0; i < gemPositions.Length && i < equipData.mEquipSlotDataList.Length; i++)
        {
            gemPositions[i].equipment_Gem = this;
            gemPositions[i].Init(equipData.mEquipSlotDataList[i]);
            GemData gem = equipData.mEquipSlotDataList[i].mGemData;
            if (gem != null)
            {
                gemDict[gem.mGemPro.tGemTypeId] = gem;
            }
        }
        gemDetail.SetActive(false);
        InitGemNum();
    }

    /// <summary>
    /// Shows "inlaid/most" gems, e.g. "2/3".
    /// </summary>
    public void InitGemNum()
    {
        gemNumLabel.text = gemDict.Count + "/" + equipData.mEquipPro.tMaxGemNum;
    }

    /// <summary>
    /// Inlays the bag's gem (gem pro id) in the socket; the gem's own price type and price are paid.
    /// </summary>
    public void SendPack(int gemId, int positionId)
    {
        GemPro gemPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList[gemId];
        AttrType attrType = gemPro.tInlayCostPriceType == 1 ? AttrType.ATTR_GOLD : AttrType.ATTR_SILVER;
        Singleton<SendPacket_Song>.Instance.EQUIP_ADD_GEM(equipData.GetId(), gemId, positionId, gemPro.tInlayCostPriceNum, attrType);
    }

    /// <summary>
    /// An empty socket shows nothing.
    /// </summary>
    public void ShowGemDetail(GemData gemData, Equipment_Gem_GemPosition position)
    {
        if (gemData == null)
        {
            gemDetail.SetActive(false);
            return;
        }
        detailPosition = position;
        gemNameLabel.text = gemData.GetName();
        gemDescLabel.text = gemData.mGemPro.GetDesc();
        gemDetail.SetActive(true);
    }

    void RemoveGem(GameObject sender)
    {
        Singleton<SendPacket_Song>.Instance.EQUIP_REMOVE_GEM(equipData.GetId(), detailPosition.positionId);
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
    /// The server has changed the gear (KIT_BAG_EQUIP_CHANGE) before it answers the removal: the
    /// emptied socket lets go of its gem, the sockets and the inlay part are read again, and so is
    /// the hero's detail. After an inlay (the inlay part refreshes itself) the sockets are read again.
    /// </summary>
    void OnReceive(Opcodes opCode)
    {
        if (opCode == Opcodes.EQUIP_REMOVE_GEM)
        {
            detailPosition.RemoveGem();
            Init(equipData);
            GetComponentInParent<EquipmentManager>().gemPart.Init(equipData);
            HeroShowManger.instance.InitHeroDetail();
        }
        else if (opCode == Opcodes.EQUIP_ADD_GEM)
        {
            Init(equipData);
        }
    }
}
