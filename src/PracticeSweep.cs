/*
 * Confirmation dialog for a gold sweep of the practice tower. Init shows the configured gold cost
 * and the absolute floor number, and it also sends a buy-click stat each time it runs. EnsureSweep
 * rereads the cost, sends the sweep request only if gold is enough, and closes the dialog.
 */
using UnityEngine;

public class PracticeSweep : MonoBehaviour {
	
	public UILabel infoLabel;
	public GameObject returnBtn;
	public GameObject ensureBtn;
	public UILabel needGoldLabel;
	
	void Start () {
		UIEventListener.Get(returnBtn).onClick += Close;
		UIEventListener.Get(ensureBtn).onClick += EnsureSweep;
	}
	
	public void Init(PracticeTowerPro mPracticeTowerPro){
		
		int needGold = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_PRACTICE_TOWER_SWEEP_COST_GOLD);
		needGoldLabel.text = string.Format(LabelDescManager.GetStr("PracticeTowerSweepNeedGold"),needGold);	//需要{0}金币
		
		// Three gates per layer, so layer 3, gate 2 gives floor (3-1)*3+2 = 8.
		int needGateId = (mPracticeTowerPro.tLayerId -1)*3 + mPracticeTowerPro.tGateId;		//需要层数
		infoLabel.text = string.Format(LabelDescManager.GetStr("PracticeTowerSweepTips"), needGateId);	//狂扫第{0}层
		
		Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumPracticeTowerGoldSweep, 1);
	}
	
	void Close(GameObject go){
		this.gameObject.SetActive(false);
	}
	void EnsureSweep(GameObject go){
		int needGold = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_PRACTICE_TOWER_SWEEP_COST_GOLD);
		if(GlobalModule.Instance.IsGoldEnough(needGold))
			Singleton<SendPacket>.Instance.PRACTICE_TOWER_SWEEP();
		
		// The dialog closes whether or not the sweep request was sent.
		Close(this.gameObject);
	}
}
