/*
 * Drives the break-through panel for one owned weapon. Init shows the cost, a vertical weapon name
 * and icon, and fills the reward chip slots chosen by reward count. It also fills the details
 * child, then prepares the effect manager and hides it. The breach button sends a RELIC_ADVANCED
 * request. When that reply arrives through PacketManager, the chips are hidden and the effect
 * plays; its callback runs Init again with the same EquipData to redraw the panel.
 */
using UnityEngine;

public class GodWeaponBreakManager : MonoBehaviour {

    public GodWeapon[] mGodWeapon;

    public UILabel mWeaponNameLab;

    public GameObject InstructionBtn;

    public UILabel mCostLab;
    public UISprite mWeapon;

    public GameObject mBreachBtn;

    public GodWeaponDetailsManager mGodWeaponDetailsManager;
    public GodWeaponBreakEffectManger mGodWeaponBreakEffectManger;

    private EquipData mEquipData;

    public GameObject closeBtn;
    public GameObject backBtn;
    private System.Collections.Generic.List<GodWeapon> mmWeaponChip = new System.Collections.Generic.List<GodWeapon>();

    private int count;
    /// <summary>
    /// CostOfferPro  获取 
    /// </summary>
    public void Init(EquipData mEquipData)
    {
        this.mEquipData = mEquipData;
        // Reactivates all slots so a previous call's hides do not affect this reward count.
        MGodWeaponInit();
        //预算 锻造
        mCostLab.text = LabelDescManager.GetStr("GodWeapon_Cost") + ":" + mEquipData.mEquipPro.tTurnCostPrice.ToString();

        string str = string.Empty;
        // Puts each character on its own line for a vertical label; for example, a three-character
        // name becomes "A\nB\nC", with no newline after the last character.
        for (int i = 0; i < mEquipData.mEquipPro.GetName().Length; i++)
        {
            if (i < mEquipData.mEquipPro.GetName().Length - 1)
            {
                str += mEquipData.mEquipPro.GetName()[i] + "\n";
            }
            else
            {
                str += mEquipData.mEquipPro.GetName()[i];
            }
        }
        mWeaponNameLab.text = str;
        KitBagAtlasManager.Instance.SetSprite(mWeapon, mEquipData.mEquipPro.GetImg());

        count = mEquipData.mEquipPro.mCostOfferPro.rewardGoodProList.Count;
        mmWeaponChip = WeaponChip();
        int i2 = 0;
        foreach (RewardGoodPro item in mEquipData.mEquipPro.mCostOfferPro.rewardGoodProList)
        {
            mmWeaponChip[i2].Init(item);
            i2++;
        }
        mGodWeaponDetailsManager.Init(false, mEquipData);
        // The effect manager is filled now, while its chips are reset, and its object is then kept
        // hidden until the server confirms the break.
        mGodWeaponBreakEffectManger.Init(mEquipData);
        mGodWeaponBreakEffectManger.gameObject.SetActive(false);
    }
    /// <summary>
    /// Uses the same slot rules as the effect manager: 3 rewards use slots 0–2, 4 use slots 1–4, 5
    /// use all, and 0 hides all. Any other count logs the CostOfferPro id and returns an empty
    /// list.
    /// </summary>
    System.Collections.Generic.List<GodWeapon> WeaponChip()
    {
        System.Collections.Generic.List<GodWeapon> _list = new System.Collections.Generic.List<GodWeapon>();
        switch (count)
        {
            case 3:
                mGodWeapon[3].gameObject.SetActive(false);
                mGodWeapon[4].gameObject.SetActive(false);

                for (int i = 0; i < 3; i++)
                {
                    _list.Add(mGodWeapon[i]);
                }
                break;
            case 4:

                mGodWeapon[0].gameObject.SetActive(false);
                for (int i = 0; i < 5 - 1; i++)
                {
                    _list.Add(mGodWeapon[i + 1]);
                }
                break;
            case 5:
                for (int i = 0; i < 5; i++)
                {
                    _list.Add(mGodWeapon[i]);
                }
                break;
            case 0:
                for (int i = 0; i < 5; i++)
                {
                    mGodWeapon[i].gameObject.SetActive(false);
                }
                break;
            default:
                Debug.LogError("CostOfferPro Id" + mEquipData.mEquipPro.mCostOfferPro.tId);
                break;

        }
        return _list;
    }
    void OnEnable()
    {
        // The packet handler is attached only while the panel is enabled and is removed in
        // OnDisable.
        PacketManager.OnReceiveEvent += OnRecive;
    }
    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnRecive;
    }

    void OnRecive(Opcodes codes)
    {
        switch (codes)
        {
            case Opcodes.RELIC_ADVANCED:
                // Hides this panel's chips so that only the effect's copies are visible during the
                // animation.
                for (int i = 0; i < mmWeaponChip.Count; i++)
                {
                    mmWeaponChip[i].gameObject.SetActive(false);
                }
                mGodWeaponBreakEffectManger.gameObject.SetActive(true);
                mGodWeaponBreakEffectManger.PlayEffectShow(() =>
                {
                    // Redraws from the stored EquipData object, so the panel shows whatever values
                    // it holds when the animation ends.
                    Init(mEquipData);
                });
                break;
        }

    }

    void MGodWeaponInit()
    {
        for (int i = 0; i < mGodWeapon.Length; i++)
        {
            mGodWeapon[i].gameObject.SetActive(true);
        }
    }
    void ButtonClick(GameObject go)
    {

        if (go == mBreachBtn)
        {
            // Only sends the request; the panel changes when the RELIC_ADVANCED reply reaches
            // OnRecive.
            Singleton<SendPacket>.Instance.RELIC_ADVANCED(mEquipData.tEquipId);
        }
        if (go == InstructionBtn)
        {
            GameObject _go = PopViewManager.CreatePopPanel(PopViewEnum.Lobby_InstructionBookPanel);
            _go.GetComponent<InstructionBook>().mBookType = InstructionBook.BookType.Break;
        }
    }
    void Start()
    {
        // Handlers are added once, in Start; both close and back simply close this popup.
        UIEventListener.Get(mBreachBtn).onClick += ButtonClick;
        UIEventListener.Get(InstructionBtn).onClick += ButtonClick;
        UIEventListener.Get(closeBtn).onClick += Close;
        UIEventListener.Get(backBtn).onClick += Close;
    }
    void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }

}
