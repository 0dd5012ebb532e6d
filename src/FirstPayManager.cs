/*
 * Drives the first-payment reward panel. Init reads the player's first-pay status and the
 * downloaded reward definition, sets the action button's sprite, label and enabled state, and
 * fills one icon slot per reward. Init runs on Start, on every enable, and again when a
 * reward-claim or month-card reply arrives, so the button follows the status after a claim. The
 * button either opens the VIP flow or sends the claim. The hero preview opens the skill popup for
 * the hero picked out during Init.
 */
using UnityEngine;

public class FirstPayManager : MonoBehaviour
{
	public UILabel descLab;
	public UISprite[] img;
	public UILabel[] num;
	public UILabel[] pNum;
	public GameObject buyBtn;
	public UISprite BuyBtnImg;
	public UILabel buyLab;
	public GameObject tips;
	public GameObject tipsBtn;

	public GameObject heroBtn;
	public UITexture heroTexture;
	ICard mChipCard;
	HeroPro mHeroPro;
	RewardGoodPro mRewardGoodPro;
	/// <summary>
	/// Cached by Init and read by GetOnClick, so a click acts on the status from the last refresh.
	/// </summary>
	PayFirstStatusEnum payFirstEnum;

	public GameObject shan;
	PayFirstRewardPro mPayFirstRewardPro;
	
	void Start ()
	{
		UIEventListener.Get(tipsBtn).onClick = CloseTips;
		UIEventListener.Get(buyBtn).onClick = GetOnClick;
		UIEventListener.Get(heroBtn).onClick = ShowHeroSkill;
		UIEventListener.Get(heroTexture.gameObject).onClick = ShowHeroSkill;
		Init();
	}
	
	void OnEnable()
	{
		PacketManager.OnReceiveEvent += OnReceive;
		Init();
	}
	
	void OnDisable()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}
	
	void OnReceive(Opcodes opcode)
	{	
		switch(opcode)
		{
		case Opcodes.PAY_FIRST_GET_REWARD:
		case Opcodes.MONTH_CARD_INIT:
			Init();
			AudioManager.Instance.PlayAudio (1024);
			break;
		}
	}
	
	void Init()
	{
		// Reset on every call, because only the already-claimed branch below turns the button off
		// again.
		buyBtn.GetComponent<UIButton>().isEnabled = true;
		shan.SetActive(false);
		payFirstEnum = Singleton<UserDataManager>.Instance.mPaymentDataManager.GetPayFirstStatus();
		
		if(payFirstEnum == PayFirstStatusEnum.PAY_FIRST_STATUS_NOT_PAY)
		{
			BuyBtnImg.spriteName = "anniu04";
			buyLab.text = LabelDescManager.GetStr("FirstPayManager_Init_qianwang");
		}
		else if(payFirstEnum == PayFirstStatusEnum.PAY_FIRST_STATUS_HAS_PAY_NOT_REWARD)
		{
			BuyBtnImg.spriteName = "anniu05";
			buyLab.text = LabelDescManager.GetStr("FirstPayManager_Init_lingqu");
			shan.SetActive(true);
		}
		else if(payFirstEnum == PayFirstStatusEnum.PAY_FIRST_STATUS_HAS_GET_REWARD)
		{
			buyBtn.GetComponent<UIButton>().isEnabled = false;
			BuyBtnImg.spriteName = "anniu04";
			buyLab.text = LabelDescManager.GetStr("FirstPayManager_Init_yiqu");
		}
		
		
		mPayFirstRewardPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mPayFirstRewardPro;
		System.Collections.Generic.List<PayFirstRewardGoodPro> payFirst = mPayFirstRewardPro.mPayFirstRewardGoodProList;
		descLab.text = mPayFirstRewardPro.tUserDesc;
		
		int i = 0;
		// Slots are filled by position. img and num need at least as many entries as the reward
		// list; pNum may be shorter, and rewards past its end get no worth text.
		foreach(PayFirstRewardGoodPro py in payFirst)
		{
			
			if(py.mRewardGoodPro.mCard.GetTableType() == TableType.TABLE_TYPE_NORMA_ITEM)
			{
				ItemPro itemPro = py.mRewardGoodPro.mCard as ItemPro;
				// A hero chip only supplies the hero for the skill preview. Its slot skips
				// ItemBase setup but still gets the sprite and count below, and mRewardGoodPro is
				// not set here.
				if(itemPro.tType == ItemTypeEnum.ITEM_TYPE_CHIP)
				{
					mHeroPro = itemPro.mHeroPro;
				}
				else
				{
					ItemBase itemBase = img[i].GetComponent<ItemBase>();
					itemBase.InitBase(py.mRewardGoodPro.mCard);
				}
			}
			else if(py.mRewardGoodPro.mCard.GetTableType() == TableType.TABLE_TYPE_HERO)
			{
				mHeroPro = py.mRewardGoodPro.mCard as HeroPro;
				mRewardGoodPro = py.mRewardGoodPro;
				heroTexture.mainTexture = Resources.Load("HeroTex/"+mHeroPro.tImgName) as Texture;
			}
			
			KitBagAtlasManager.Instance.SetSprite(img[i],py.mRewardGoodPro.mCard.GetImg());
			// For a reward count of 5 the label reads X5.
			num[i].text = "X"+ py.mRewardGoodPro.mRewardNum.ToString ();
			if(i <= pNum.Length -1)
			{
				pNum[i].text = py.tWorthStr;
			}
			i++;
		}
	}
	
	void GetOnClick(GameObject sender)
	{
		// The reward popup, the claim packet and the tips object all go out on the click. The
		// button only changes when the PAY_FIRST_GET_REWARD reply reaches OnReceive and Init runs
		// again.
		if(payFirstEnum == PayFirstStatusEnum.PAY_FIRST_STATUS_HAS_PAY_NOT_REWARD)
		{
			
			GameObject tipsPanel = PopViewManager.CreatePopPanel("Lobby/ShowPanel");
			tipsPanel.GetComponent<TipsShowScript>().Init(mRewardGoodPro,2);
			
			Singleton<SendPacket>.Instance.PAY_FIRST_GET_REWARD();
			tips.SetActive(true);
		}
		else if(payFirstEnum == PayFirstStatusEnum.PAY_FIRST_STATUS_NOT_PAY)
		{
			PopViewManager.CreatePopPanel("Lobby/VipPanel");
			// Transform.FindChild returns null when no child is named RechargePanel, and reading
			// .gameObject on that throws, so the child must exist here.
			PopViewManager.ClosePopPanel(PopViewManager.Instance.transform.FindChild("RechargePanel").gameObject);
		}
	}
	
	void ShowHeroSkill(GameObject sender)
	{
		if(mHeroPro != null)
		{
			GameObject showSkill = PopViewManager.CreatePopPanel("Lobby/ShowHeroSkill");
			// The star level comes from the hero reward entry kept in Init; a chip alone keeps none
			// and shows star 0.
			showSkill.GetComponent<ShowHeroSkillManager>().Init(mHeroPro,mRewardGoodPro != null ? mRewardGoodPro.tStarLv : 0);
		}
		else
		{
			Debuger.LogError("first heroPro not found");
		}
	}
	
	void GetClose(GameObject sneder)
	{
		PopViewManager.ClosePopPanel(this.gameObject);
	}
	
	void CloseTips(GameObject sender)
	{
		tips.SetActive(false);
	}
}
