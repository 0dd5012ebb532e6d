using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Medal screen (Lobby/MagicPanel): the medal catalogue, the fragments of the selected medal with
/// the compose button (KIT_BAG_COMPOSE_MAGIC, then the fusion effect), and the list of players to
/// raid for a fragment (KIT_BAG_MAGIC_CHIP_PLUNDER_LIST) and the raid's battle confirm once the
/// raided player's troop arrives (ARENA_BATTLE_ENEMY). MagicSthengthen derives from it to share
/// the selected medal with MagicEffect.
/// </summary>
public class MagicManager : MonoBehaviour
{
    public UIGrid magicGrid;
    public GameObject magicItemPrefab;
    public UISprite curMagicSprite;
    public UILabel curNameLabel;
    public UILabel curDescLabel;
    public MagicChipItem[] chipItems;
    public GameObject composeBtn;
    public MagicEffect magicEffect;
    public RobingScript robingScript;
    public GameObject closeBtn;

    [HideInInspector]
    public MagicEquipPro curMagicEquipPro;

    private List<MagicItem> magicItemList = new List<MagicItem>();
    private MagicChipPro plunderChipPro;

    /// <summary>
    /// Builds the catalogue in medal id order and shows the selected medal, the first one unless
    /// FightingJump chose another.
    /// </summary>
    protected virtual void Start()
    {
        UIEventListener.Get(closeBtn).onClick = Close;
        UIEventListener.Get(composeBtn).onClick = Compose;
        List<int> idList = new List<int>(Singleton<UserDataManager>.Instance.downLoadDataManager.mMagicEquipProList.Keys);
        idList.Sort();
        foreach (int id in idList)
        {
            GameObject go = NGUITools.AddChild(magicGrid.gameObject, magicItemPrefab);
            go.name = id.ToString();
            magicItemList.Add(go.GetComponent<MagicItem>());
        }
        magicGrid.repositionNow = true;
        robingScript.gameObject.SetActive(false);
        magicEffect.gameObject.SetActive(false);
        if (curMagicEquipPro == null && idList.Count > 0)
        {
            curMagicEquipPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mMagicEquipProList[idList[0]];
        }
        ShowCurMagic(null);
    }

    protected virtual void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    protected virtual void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    /// <summary>
    /// Back from a fragment raid: the raided medal is selected.
    /// </summary>
    public void FightingJump()
    {
        curMagicEquipPro = Singleton<UserDataManager>.Instance.mMagicDataManager.lastPlunderMagicEquipPro;
    }

    public void SelectMagicItem(MagicEquipPro magicEquipPro)
    {
        ShowCurMagic(magicEquipPro);
    }

    /// <summary>
    /// Shows the given medal, or the current one again when null (fragment counts changed). The
    /// compose button shows when the owned fragments make at least one medal.
    /// </summary>
    public virtual void ShowCurMagic(MagicEquipPro magicEquipPro)
    {
        if (magicEquipPro != null)
        {
            curMagicEquipPro = magicEquipPro;
        }
        if (curMagicEquipPro == null)
        {
            return;
        }
        foreach (MagicItem item in magicItemList)
        {
            item.Init(Singleton<UserDataManager>.Instance.downLoadDataManager.mMagicEquipProList[int.Parse(item.name)], this);
        }
        KitBagAtlasManager.Instance.SetSprite(curMagicSprite, curMagicEquipPro.tImg);
        curNameLabel.text = curMagicEquipPro.tName;
        curDescLabel.text = curMagicEquipPro.GetEffectDesc(1);
        for (int i = 0; i < chipItems.Length; i++)
        {
            chipItems[i].gameObject.SetActive(i < curMagicEquipPro.tMagicChipProList.Count);
            if (i < curMagicEquipPro.tMagicChipProList.Count)
            {
                chipItems[i].Init(curMagicEquipPro, curMagicEquipPro.tMagicChipProList[i], this);
            }
        }
        composeBtn.SetActive(Singleton<UserDataManager>.Instance.mMagicDataManager.GetMagicEquipCompoundNum(curMagicEquipPro) > 0);
    }

    /// <summary>
    /// Asks for players holding the fragment; the list opens when it arrives.
    /// </summary>
    public void ShowPluderList(MagicEquipPro magicEquipPro, MagicChipPro magicChipPro)
    {
        Singleton<UserDataManager>.Instance.mMagicDataManager.lastPlunderMagicEquipPro = magicEquipPro;
        plunderChipPro = magicChipPro;
        Singleton<SendPacket>.Instance.KIT_BAG_MAGIC_CHIP_PLUNDER_LIST(magicEquipPro.tId, magicChipPro.tId);
    }

    /// <summary>
    /// Asks again for the fragment last raided.
    /// </summary>
    public void RefreshPluderList()
    {
        if (plunderChipPro != null)
        {
            ShowPluderList(Singleton<UserDataManager>.Instance.mMagicDataManager.lastPlunderMagicEquipPro, plunderChipPro);
        }
    }

    void Compose(GameObject sender)
    {
        Singleton<SendPacket>.Instance.KIT_BAG_COMPOSE_MAGIC(curMagicEquipPro.tId);
    }

    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.KIT_BAG_COMPOSE_MAGIC:
                magicEffect.gameObject.SetActive(true);
                magicEffect.Init(this, delegate () { magicEffect.gameObject.SetActive(false); });
                break;
            case Opcodes.KIT_BAG_MAGIC_CHIP_PLUNDER_LIST:
                if (plunderChipPro != null)
                {
                    robingScript.gameObject.SetActive(true);
                    robingScript.Init(Singleton<UserDataManager>.Instance.mMagicDataManager.mArenaShowDataList, this);
                }
                break;
            case Opcodes.ARENA_BATTLE_ENEMY:
                // A row's rob button asked for the player's troop (RobPlayerItem keeps the player
                // waiting in troopDataManager): the fragment raid's battle confirm opens.
                ArenaShowData waitShowData = Singleton<UserDataManager>.Instance.troopDataManager.mWaitShowArenaShowData;
                if (waitShowData != null)
                {
                    PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop").GetComponent<EnsurePopManager>().InitMagicPlunderFighting(waitShowData);
                    Singleton<UserDataManager>.Instance.troopDataManager.mWaitShowArenaShowData = null;
                }
                break;
        }
    }

    void Close(GameObject sender)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }
}
