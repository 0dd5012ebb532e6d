/*
 * Shows one magic equipment card and sends a request to wear it. Init looks up the card's
 * MagicEquipPro by tMagicProId, fills the level, name, type and two effect labels for the current
 * level, and keeps the type and data for Wear_OnClick.
 */
using UnityEngine;

public class BagSlotMagic : MonoBehaviour {

	public UILabel mMagicAtrrLab1;

	public UILabel mMagicAtrrLab2;

	public UISprite mMagicImg;

	public UILabel mMagicLevelLab;

	public UILabel mMagicNameLab;

	public UILabel mMagicTypeLab;

	public GameObject mWearBtn;

	private MagicType mType;

	private MagicData mMagicData;
	public bool isInBag ;
	// Use this for initialization
	void Start () {
		UIEventListener.Get (mWearBtn).onClick = Wear_OnClick;
	}
	
	public void Init(MagicData mMagicData)
	{
		// With null data or a pro id of 0, the labels stay untouched and mMagicData stays unset.
		if (mMagicData != null && mMagicData.tMagicProId != 0) {
				mType = UserDataManager.Instance.downLoadDataManager.mMagicEquipProList [mMagicData.tMagicProId].tType;
				this.mMagicData = mMagicData;
				MagicEquipPro mp = UserDataManager.Instance.downLoadDataManager.mMagicEquipProList [mMagicData.tMagicProId];
				mMagicLevelLab.text = mMagicData.tLv.ToString ();
				mMagicNameLab.text = mp.tName;
				mMagicTypeLab.text = mp.tTypeDesc;
				// Effect descriptions 0 and 1 are both computed at the card's current level.
				mMagicAtrrLab1.text = mp.GetEffectDesc (0, mMagicData.tLv);
				mMagicAtrrLab2.text = mp.GetEffectDesc (1, mMagicData.tLv);
				KitBagAtlasManager.Instance.SetSprite (mMagicImg, mp.tImg);
		}
	}

	void Wear_OnClick(GameObject sender)
	{

		// Sends the seat id of the hero HeroShowManger is showing, the magic type as an int, and
		// the magic id.
		Singleton<SendPacket>.Instance.KIT_BAG_MAGIC_WEAR(HeroShowManger.instance.seatData.tSeatId, (int)mType, mMagicData.tMagicId);
	}
}
