using UnityEngine;

/// <summary>
/// Equipment popup (Lobby/EquipLevelUp, Lobby/EquipShow): the level-up, gem and evolve parts of one
/// piece of gear. UnShow leaves only the details, for gear looked at from the bag or another
/// player's lineup.
/// </summary>
public class EquipmentManager : MonoBehaviour
{
    public Equipment_LevelUp levelUpPart;
    public NewEquip_Gem gemPart;
    public Equipment_Evolve evolvePart;
    /// <summary>
    /// The gear's sockets; a socket's click shows its gem with the button that takes it off.
    /// </summary>
    public Equipment_Gem gemSockets;
    public GameObject closeBtn;
    /// <summary>
    /// Takes the gear off the seat slot that opened the popup (MySlotEquip.RemoveEquip).
    /// </summary>
    public GameObject offBtn;

    /// <summary>
    /// The seat slot that opened the popup, if any.
    /// </summary>
    [HideInInspector]
    public MySlotEquip mySlotEquip;

    void Awake()
    {
        levelUpPart.equipmentManager = this;
        gemPart.manager = this;
        UIEventListener.Get(closeBtn).onClick = Close;
        UIEventListener.Get(offBtn).onClick = Off;
    }

    public void Init(EquipData equipData)
    {
        levelUpPart.Init(equipData);
        gemPart.Init(equipData);
        gemSockets.Init(equipData);
        evolvePart.Init(equipData);
    }

    public void InitArenaShow(EquipData equipData)
    {
        Init(equipData);
        UnShow();
    }

    /// <summary>
    /// Hides every action: the level-up buttons, the unequip button, the gem part and the evolve part.
    /// </summary>
    public void UnShow()
    {
        offBtn.SetActive(false);
        levelUpPart.ConfirmBtn.gameObject.SetActive(false);
        levelUpPart.quickConfirmBtn.gameObject.SetActive(false);
        gemPart.gameObject.SetActive(false);
        gemSockets.gameObject.SetActive(false);
        evolvePart.gameObject.SetActive(false);
    }

    void Close(GameObject sender)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }

    void Off(GameObject sender)
    {
        mySlotEquip.RemoveEquip();
        Close(sender);
    }
}
