/*
 * Fills a weapon details popup from one of two sources. A forge rule gives a preview of its
 * resulting EquipPro, with effects at level 1 and no gems. An owned EquipData shows effects at its
 * own level and its three gem slots.
 */
using UnityEngine;

public class GodWeaponDetailsManager : MonoBehaviour {

    public UILabel attributeLab;
    public UILabel detailLab;
    public UILabel weaponNameLab;

    public UISprite mWeapon;

    public GameObject closeBtn;

    public GemDes[] equipGem;

    public bool mIndependent = false;

    /// <summary>
    /// 独立弹窗
    /// </summary>
    public void Init(bool mIndependent, RuleRelicForgePro mRuleRelicForgePro)
    {
        // Previews the forge result at level 1 through the private overload, which also hides the
        // gem slots.
        Init(mIndependent, mRuleRelicForgePro.GetNextEquipPro());
        InitGem(null);
    }

	void Start () {
        UIEventListener.Get(closeBtn).onClick += ButtonClick;
	}

    /// <summary>
    /// 初始化宝石显示
    /// </summary>
    void InitGem(EquipData data)
    {
        // Handles exactly three gem slots and reads the first three equip slots of the data; null
        // hides all three.
        for (int i = 0; i < 3; i++)
        {
            if (data == null)
            {
                equipGem[i].gameObject.SetActive(false);

            }
            else
            {
                equipGem[i].gameObject.SetActive(true);
                equipGem[i].Init(data.mEquipSlotDataList[i].mGemData);
            }
        }
    }
    /// <summary>
    /// Shared by both public paths; it writes a level-1 effect text and hides gems, which the
    /// EquipData path then overwrites.
    /// </summary>
    void Init(bool mIndependent, EquipPro mEquipPro)
    {
        detailLab.text = mEquipPro.GetGodWeaponDesc();
        attributeLab.text = mEquipPro.GetEffectStr(1);
        KitBagAtlasManager.Instance.SetSprite(mWeapon, mEquipPro.GetImg());
        string str = string.Empty;
        for (int i = 0; i < mEquipPro.GetName().Length; i++)
        {
            if (i < mEquipPro.GetName().Length - 1)
            {
                str += mEquipPro.GetName()[i] + "\n";
            }
            else
            {
                str += mEquipPro.GetName()[i];
            }
        }

        weaponNameLab.text = str;
        InitGem(null);
    }
    public void Init(bool mIndependent, EquipData mEquipData)
    {
        Init(mIndependent, mEquipData.mEquipPro);
        // Replaces the level-1 effect text with the text for the equipment's actual level.
        attributeLab.text = mEquipData.mEquipPro.GetEffectStr(mEquipData.tLv);


        this.mIndependent = mIndependent;
        InitGem(mEquipData);
    }
    void ButtonClick(GameObject go)
    {
        if (go == closeBtn)
        {
            PopViewManager.ClosePopPanel(gameObject);
        }
    }
    void Update()
    {

    }
}
