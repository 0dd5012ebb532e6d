/*
 * Shows one prestige shop entry with the reward card's name, image and price. Clicking opens the
 * purchase panel, and the price text is refreshed when a purchase reply names this entry.
 */
using UnityEngine;

public class HonorGoodsBtn : MonoBehaviour {
    public UILabel mName;
    public UILabel mCostPrestige;
    public UISprite mUISprite;

    private PrestigeShopPro mPrestigeShopPro;
    // Use this for initialization
    void Start()
    {

    }

    public void Init(PrestigeShopPro prestigeShopPro)
    {
        mPrestigeShopPro = prestigeShopPro;
        mName.text = prestigeShopPro.mRewardGoodPro.mCard.GetName();
        KitBagAtlasManager.Instance.SetSprite(mUISprite, prestigeShopPro.mRewardGoodPro.mCard.GetImg());
        Change();
    }

	/// <summary>
	/// With a buy limit, the text adds bought/limit; e.g. cost 200, 1 bought and limit 3 give
	/// "200(1/3)". No purchase record counts as 0 bought, and a limit of 0 or less shows the price
	/// alone.
	/// </summary>
	private void Change()
	{
		if(mPrestigeShopPro.tBuyLimit > 0)
        {
            string str = "{0:D}({1:D}/{2:D})";
            int tBuyNum = 0;
            if (Singleton<UserDataManager>.Instance.mPrestigeShopManager.mPrestigeShopDataDic.ContainsKey(mPrestigeShopPro.tId))
            {
                tBuyNum = Singleton<UserDataManager>.Instance.mPrestigeShopManager.mPrestigeShopDataDic[mPrestigeShopPro.tId].tBuyNum;
            }
            mCostPrestige.text = string.Format(str, mPrestigeShopPro.tCostPrestige, tBuyNum, mPrestigeShopPro.tBuyLimit);
        }
        else
        {
            mCostPrestige.text = mPrestigeShopPro.tCostPrestige.ToString();
        }
	}

	void OnClick()
    {
		BuyManager mBuyManager = PopViewManager.CreatePopPanel("Lobby/BuyEnsurePanel").GetComponent<BuyManager>();
		mBuyManager.InitPrestigeBuy(mPrestigeShopPro);
    }

    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes protocolID)
    {
        switch (protocolID)
        {
            case Opcodes.PRESTIGE_SHOP_BUY:
                // Every entry receives the reply; only the entry whose id was bought updates.
                if(Singleton<UserDataManager>.Instance.mPrestigeShopManager.mBuyPrestigeShopProId == mPrestigeShopPro.tId)
				{
					Change();
				}
                break;
        }
    }
}
