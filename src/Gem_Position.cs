/*
 * Shows one gem socket of an equipment and inlays a gem into it. Callers set equipSlotData and
 * slotType and then call Init. Init picks the next gem: one level above the socketed gem, or the
 * level-1 gem of slotType for an empty socket. It shows that gem's images, description, cost and
 * owned count, and keeps the owned GemData in AddGem together with the cost and currency. Click
 * sends the inlay request only when AddGem is set; otherwise it shows a tip.
 */
using UnityEngine;

public class Gem_Position : MonoBehaviour {

	public UISprite Gem1;
	public UISprite Gem2;

	public UILabel GemDes;
	public UILabel NeedText;
	public UILabel CastText;
	public GameObject lvBtn;

	public UILabel Gem1Level;
	public UILabel Gem2Level;
	public UILabel gemNum;

	public EquipSlotData equipSlotData;
	public int slotType;

	GemData AddGem;
	int costMoney;
	AttrType attrType;
	void Start () {

		UIEventListener.Get(lvBtn).onClick = Click;
		UIEventListener.Get(Gem2.gameObject).onClick = ShowTip;
	}

	void ShowTip(GameObject go)
	{
		// For an empty socket, the tip appears only when no matching gem is owned.
		if(equipSlotData.mGemData == null)
		{
			if(AddGem == null)
			{
				GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("Gem_Position_ShowTip_ShowTips"));
			}
			return;
		}
		// A filled socket whose next gem is already owned opens nothing. Otherwise GemCompose
		// opens preselected with the socketed gem.
		if(AddGem != null)
			return;

		GemCompose gemCompose = PopViewManager.CreatePopPanel ("Lobby/GemCompose").GetComponent<GemCompose> ();
		gemCompose.InitSelect (equipSlotData.mGemData == null ? null : equipSlotData.mGemData.mGemPro);
	}

	void Click(GameObject go)
	{
		if(AddGem == null)
		{
			GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("Gem_Position_ShowTip_ShowTips"));
			return;
		}
				
		Singleton<SendPacket_Song>.Instance.EQUIP_ADD_GEM(equipSlotData.mEquipData.GetId(),AddGem.GetId(), equipSlotData.mSeatId, costMoney,attrType);
	}

	public void Init()
	{
		// Both icons are reset because the empty-socket branch greys Gem1 and the widget is reused
		// across calls.
		Gem1.color = Color.white;
		Gem2.color = Color.white;

		GemPro nextGemPro = null;
		System.Collections.Generic.List<GemPro> gemList = new System.Collections.Generic.List<GemPro>(Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList.Values);

		System.Collections.Generic.List<GemData> gemDataList = new System.Collections.Generic.List<GemData>(Singleton<UserDataManager>.Instance.mKitBagDataManager.mGemDataList.Values);

		if(equipSlotData.mGemData != null)
		{
			// Finds the same gem type one level up. When that level is missing from the table the
			// slot has no next gem and nothing more is shown.
			nextGemPro = gemList.Find(a=> a.tGemTypeId == equipSlotData.mGemData.mGemPro.tGemTypeId 
			                          && a.tLevel == equipSlotData.mGemData.mGemPro.tLevel + 1); 
			if(nextGemPro == null)
			{
				// Clearing AddGem makes Click show the tip. The labels are left as an earlier call
				// wrote them.
				this.AddGem = null;
				return;
			}

			Gem1Level.text = "LV." + equipSlotData.mGemData.mGemPro.tLevel;
			Gem2Level.text = "LV." + (equipSlotData.mGemData.mGemPro.tLevel + 1);
			KitBagAtlasManager.Instance.SetSprite(Gem1,nextGemPro.GetImg());
			Gem1.spriteName = nextGemPro.GetImg();
			NeedText.text = string.Format(LabelDescManager.GetStr("Gem_Position_Init_NeedText"), equipSlotData.mGemData.mGemPro.GetName()); 
		}
		else
		{
			// The gem table needs a level-1 entry for slotType. Without one, nextGemPro is null
			// and the next line throws.
			nextGemPro = gemList.Find(a=> a.tLevel == 1 
			                          && (int)a.tGemTypeId == slotType); 
			KitBagAtlasManager.Instance.SetSprite(Gem1,nextGemPro.GetImg());
			Gem1.spriteName = nextGemPro.GetImg();
			Gem1.color = Color.gray;
			NeedText.text = string.Format(LabelDescManager.GetStr("Gem_Position_Init_NeedText"), nextGemPro.GetName()); 
		}

		KitBagAtlasManager.Instance.SetSprite(Gem2,nextGemPro.GetImg());
		Gem2.spriteName = nextGemPro.GetImg();
		GemDes.text = nextGemPro.GetDesc();
		string color;
		// Price type 1 is charged in gold and any other type in silver. The amount gets an NGUI
		// colour tag when the balance is short, for example a price of 500 with 300 gold.
		if(nextGemPro.tInlayCostPriceType == 1)
		{
			color = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_GOLD) < nextGemPro.tInlayCostPriceNum ? "[FF0000]" : string.Empty;
		}
		else
		{
			color = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER) < nextGemPro.tInlayCostPriceNum ? "[FF0000]" : string.Empty;
		}
		CastText.text = LabelDescManager.GetStr("Gem_Position_Init_CastText") + color + nextGemPro.tInlayCostPriceNum 
			+  (nextGemPro.tInlayCostPriceType == 1 ? LabelDescManager.GetStr("Gem_Position_Init_CastText1") : LabelDescManager.GetStr("Gem_Position_Init_CastText2"));
		costMoney = nextGemPro.tInlayCostPriceNum;
		attrType = nextGemPro.tInlayCostPriceType == 1 ? AttrType.ATTR_GOLD : AttrType.ATTR_SILVER;

		GemData gemData = gemDataList.Find(a=> a.mGemPro.GetId() == nextGemPro.GetId());

		// One gem is needed. Owning 2 shows 2/1 and adds a ping-pong scale tween to the button.
		// Owning none shows the count with a colour tag and removes every TweenScale on the
		// button.
		if((gemData != null ? gemData.mNum : 0) >= 1)
		{
			gemNum.text = (gemData != null ? gemData.mNum : 0) + "/" + 1;
			TweenScale ts = lvBtn.AddComponent<TweenScale>();
			ts.duration = 0.5f;
			ts.to = new Vector3(1.2f,1.2f,1);
			ts.style = UITweener.Style.PingPong;
		}
		else
		{
			TweenScale[] tss = lvBtn.GetComponents<TweenScale>();
			foreach(TweenScale ts in tss)
			{
				Destroy(ts);
			}

			gemNum.text = "[FF0000]" + (gemData != null ? gemData.mNum : 0) + "[-]/" + 1;
		}

		this.AddGem = gemData;
	}
}
