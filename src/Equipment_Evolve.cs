using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Evolve part of the equipment popup: the silver price and the materials of turning the gear into
/// its next tier (EQUIP_TURN). A material's slot opens where to get it (step 2); after the turn the
/// success popup shows the gear before and after.
/// </summary>
public class Equipment_Evolve : MonoBehaviour
{
    public EvolvePosition[] materialPositions;
    public UILabel costLabel;
    public GameObject evolveBtn;
    public PropLootManager propLoot;

    private EquipData equipData;

    void Start()
    {
        UIEventListener.Get(evolveBtn).onClick = Evolve;
    }

    /// <summary>
    /// Gear with no next tier, and relics, cannot evolve: the button is hidden.
    /// </summary>
    public void Init(EquipData equipData)
    {
        this.equipData = equipData;
        evolveBtn.SetActive(equipData.mEquipPro.NextPro != null && !equipData.mEquipPro.tIsRelic);
        costLabel.text = equipData.mEquipPro.tTurnCostPrice.ToString();
        List<EquipTurnShowData> list = Singleton<UserDataManager>.Instance.mEquipTrainDataManager.GetEquipTurnShowDataList(equipData);
        for (int i = 0; i < materialPositions.Length; i++)
        {
            materialPositions[i].gameObject.SetActive(i < list.Count);
            if (i < list.Count)
            {
                materialPositions[i].equipment_Evolve = this;
                materialPositions[i].Init(list[i]);
            }
        }
        propLoot.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows where the material can be found.
    /// </summary>
    public void ShowStep2(EquipTurnShowData equipTurnShowData)
    {
        propLoot.gameObject.SetActive(true);
        propLoot.Init(equipTurnShowData);
    }

    /// <summary>
    /// SendPacket_Song checks the silver and every material before sending.
    /// </summary>
    void Evolve(GameObject sender)
    {
        Singleton<SendPacket_Song>.Instance.EQUIP_TURN(equipData.tEquipId);
    }

    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes opCode)
    {
        if (opCode == Opcodes.EQUIP_TURN && equipData != null)
        {
            equipData = Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[equipData.tEquipId];
            PopViewManager.CreatePopPanel("Lobby/EquipEvolveSuccess").GetComponent<EquipEvolveSuccess>().Init(equipData);
            GetComponentInParent<EquipmentManager>().Init(equipData);
        }
    }
}
