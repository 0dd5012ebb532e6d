/*
 * One row in the equipment selection list. Init looks up the equipment's table entry and enables
 * forging for non-relics or break-through for relics. It fills level, name, break level and
 * wearer, and flags when the wearer has a fate entry tied to this equipment. Each button opens its
 * panel and passes this row's EquipData to it.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaitSelectItem : MonoBehaviour {

    public UILabel mLvLab;
    public UILabel mNamelab;
    public UILabel mBreachLvLab;
    public UILabel mWearer;
    public UILabel mYmygzsLab;

    public UISprite mIcon;

    public GameObject mForgingBtn;
    public GameObject mBreakBtn;

    private EquipData mEquipData;
	void Start () {
        // Handlers are added once in Start, so repeated Init calls on a reused row do not stack
        // them.
        UIEventListener.Get(mForgingBtn).onClick+=Forging_OnClick;
        UIEventListener.Get(mBreakBtn).onClick +=Break_OnClick;
	}

    public void Init(EquipData mEquipData)
    {
        Dictionary<int, EquipPro> eqs = Singleton<UserDataManager>.Instance.downLoadDataManager.mEquipProList;
        // The dictionary indexer throws KeyNotFoundException if the equipment's table id is not
        // present.
        EquipPro mEquipPro = eqs[mEquipData.tEquipProId];
        // Relics can only be broken through and other equipment can only be forged, so exactly one
        // button is enabled.
        if (mEquipPro.tIsRelic)
        {
            mForgingBtn.GetComponent<UIButton>().isEnabled = false;
            mBreakBtn.GetComponent<UIButton>().isEnabled = true;
        }
        else
        {
            mForgingBtn.GetComponent<UIButton>().isEnabled = true;
            mBreakBtn.GetComponent<UIButton>().isEnabled = false;
        }

        this.mEquipData = mEquipData;
        mLvLab.text = this.mEquipData.tLv.ToString();
        mNamelab.text = mEquipPro.GetName();
        mBreachLvLab.text = LabelDescManager.GetStr("WaitSelectItem_BreakLv") + mEquipData.mEquipPro.tBreakLv;
        HeroData mHeroData = mEquipData.GetHeroData();
        // Cleared first because rows are reused and the previous equipment's wearer text would
        // otherwise remain.
        mWearer.text = string.Empty;
        mYmygzsLab.text = string.Empty;

        if (mHeroData != null)
        {
            mWearer.text = mHeroData.GetName() + LabelDescManager.GetStr("WaitSelectItem_Wearing");

            // Searches the wearer's fate entries for a reward whose card equals this equipment's
            // EquipPro, stopping both loops at the first match.
            FriendChipData data = Singleton<UserDataManager>.Instance.mFriendChipDataManager.GetFriendChipData(mHeroData.tHeroId, mHeroData.mIsSelf);


            bool IsF = false;
            foreach (var item in data.mFriendChipProDic.Values)
            {
                foreach (var item2 in item.mFriendChipPro.mFriendChipInfoList)
                {
                    // Entries without a reward are skipped so the Equals call is not made on null.
                    if (item2.mRewardGoodPro == null)
                        continue;
                    if(item2.mRewardGoodPro.mCard.Equals(mEquipData.mEquipPro))
                    {
                        IsF = true;
                        break;
                    }
                }
                if (IsF)
                    break;
            }
            if (IsF)
                mYmygzsLab.text = LabelDescManager.GetStr("WaitSelectItem_HaveActFate"); ;

        }

        KitBagAtlasManager.Instance.SetSprite(mIcon, mEquipPro.GetImg());
    }

    void Forging_OnClick(GameObject go)
    {

        GameObject _go = PopViewManager.CreatePopPanel(PopViewEnum.Lobby_GodWeaponForfingPanel);
        // The new panel is filled right after creation, with this row's equipment.
        _go.GetComponent<GodWeaponForfingManager>().Init(mEquipData);
        
    }

    void Break_OnClick(GameObject go)
    {
        GameObject _go = PopViewManager.CreatePopPanel(PopViewEnum.Lobby_GodWeaponBreakPanel);
        _go.GetComponent<GodWeaponBreakManager>().Init(mEquipData);
    }
	void Update () {
	
	}
}
