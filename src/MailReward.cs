/*
 * Fills one reward entry. Hero cards also show a star sprite and a frame taken from the hero's
 * colour image, while other cards hide both. The label reads the name, " X" and the count.
 */
using UnityEngine;

public class MailReward : MonoBehaviour
{
	public UISprite rewardImg;

	public UILabel rewardNum;

	public UISprite star;

	public UISprite bianKuang;

	private void Start()
	{
	}

	public void Init(RewardGoodPro reward)
	{
		if (reward.mCard.GetTableType() == TableType.TABLE_TYPE_HERO)
		{
			star.gameObject.SetActive(true);
			// The star level is formatted to two digits, so 3 gives the suffix 03.
			star.spriteName = "xing" + reward.tStarLv.ToString("00");
			bianKuang.gameObject.SetActive(true);
			bianKuang.spriteName = (reward.mCard as HeroPro).tColorTypeImg;
		}
		else
		{
			star.gameObject.SetActive(false);
			bianKuang.gameObject.SetActive(false);
		}
		KitBagAtlasManager.Instance.SetSprite(rewardImg, reward.mCard.GetImg());
		rewardImg.MakePixelPerfect();
		rewardNum.text = reward.mCard.GetName() + " X" + reward.mRewardNum;
	}
}
