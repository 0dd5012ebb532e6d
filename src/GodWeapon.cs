/*
 * Shows a required material as an icon with an owned/required count. When the material is a normal
 * item, a click opens its item path panel. Awake caches the sprite and the first child label. Init
 * fills both and keeps the card for the click handler, so Init must run before a click.
 */
using UnityEngine;

public class GodWeapon : ItemBase
{
	private UISprite sprite;
	private UILabel countLabel;
	ICard mICard;
	void Awake()
	{
		if (sprite == null) {
			sprite = GetComponent<UISprite>();
		}
		if (countLabel == null) {
			countLabel = GetComponentInChildren<UILabel>();
		}
	}
	
	void Start(){
		UIEventListener.Get(this.gameObject).onClick = GetDetailOnClick;
	}
	public void Init(RewardGoodPro rewardGoodPro)
	{
		KitBagAtlasManager.Instance.SetSprite(sprite,rewardGoodPro.mCard.GetImg());
		sprite.MakePixelPerfect();
		if (countLabel != null)
		{
			// With 2 owned and 5 required the label reads 2/[FF0000]5; with enough owned no tag is
			// added.
			if(rewardGoodPro.mRewardNum > Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(rewardGoodPro.mCard))
			{
				countLabel.text = 
					Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(rewardGoodPro.mCard) + "/[FF0000]" +
					rewardGoodPro.mRewardNum;
			}
			else
			{
				countLabel.text = 
					Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(rewardGoodPro.mCard) + "/" +
						rewardGoodPro.mRewardNum;
			}
		}
		mICard = rewardGoodPro.mCard;
	}
	
	void GetDetailOnClick(GameObject sender)
	{
		if(mICard.GetTableType() == TableType.TABLE_TYPE_NORMA_ITEM)
		{
			GameObject itempath = PopViewManager.CreatePopPanel(PopViewEnum.Lobby_ItemPathPanel);
			itempath.GetComponent<ItemPathPanel> ().Init (mICard);
		}
	}
}
