/*
 * Fills a popup shown after a successful equipment change. Init shows the equip slot, its name and
 * a slot-type label, then the value before and after the change. The before value comes from the
 * earlier EquipPro stored in the bag data manager's mEquipTurnSuccessMsg, not from the data that
 * is passed in. Clicking the back sprite closes the popup.
 */
using UnityEngine;

public class EquipEvolveSuccess : MonoBehaviour
{
    public BagSlot equip;

    public UILabel equipName;
    public UILabel equipShowType;
    public UILabel equipBefore;
    public UILabel equipAfter;

    public GameObject NewGem;
    
    public UILabel GemColor;

    public UISprite back;

    private void Start()
    {
        UIEventListener.Get(back.gameObject).onClick = Close;
    }

    private void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(this.gameObject);
    }

    public void Init(EquipData data)
    {
        // Hidden on every Init; nothing in this class shows it again.
        NewGem.SetActive(false);

        equip.Init(data);
        equipName.text = data.mEquipPro.GetName();
        // Types other than these four leave equipShowType's previous text in place.
        switch (data.mEquipPro.tType)
        {
            case EquipType.EQUIP_TYPE_WEAPON:
                equipShowType.text = LabelDescManager.GetStr("EquipEvolveSuccess_Init_equipShowType0");
                break;
            case EquipType.EQUIP_TYPE_DEFEND:
                equipShowType.text = LabelDescManager.GetStr("EquipEvolveSuccess_Init_equipShowType1");
                break;
            case EquipType.EQUIP_TYPE_HP:
                equipShowType.text = LabelDescManager.GetStr("EquipEvolveSuccess_Init_equipShowType2");
                break;
            case EquipType.EQUIP_TYPE_RANKER:
                equipShowType.text = LabelDescManager.GetStr("EquipEvolveSuccess_Init_equipShowType3");
                break;
        }
        EquipPro pro = Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipTurnSuccessMsg.mBeforeEquipPro;
        // Applies the earlier template's growth at the item's current level, initial + (level − 1)
        // × growth; for example, level 5, growth 3 and initial 10 give 22.
        equipBefore.text = (((data.tLv - 1) * pro.tLvGrowUpRate) + pro.tInitValueRate).ToString();
        equipAfter.text = data.GetThisLvValue.ToString();
    }
}
