/*
 * Draws one gate card of a practice tower layer and lets the player open gate selection only for
 * the gate they are currently on. Init compares the gate id with the player's current gate id to
 * pick grey or white colouring, the pass, unpass and current markers, and the star count from the
 * passed-gate record. It fills the portrait and the walking animation from the boss's main hero
 * through PracticeRanker. OnClick reads the tower entry stored by Init, so Init must run before
 * any click.
 */
using UnityEngine;

public class PracticeGateInfo : MonoBehaviour {
	public PracticeRanker m_PracticeRanker;
	public UISprite portraitSprite;
	
	public PracticeTowerPro m_PracticeTowerPro;

	public GameObject unPassOBj;
	public GameObject passObj;
	public GameObject currentTips;
	public GameObject[] stars;
	
	private PracticeTowerLayerInfo mPracticeTowerLayerInfo;
	public UILabel gateLabel;
	
	void Start () {
	
	}
	
	public void Init(PracticeTowerLayerInfo mPracticeTowerLayerInfo ,int gateId){
		int nowGate = Singleton<UserDataManager>.Instance.mPracticeDataManager.tNowTowerGateId;
		
		// The card always uses the star-1 entry of the gate's dictionary, so the boss shown is the
		// same whichever star levels exist.
		m_PracticeTowerPro = mPracticeTowerLayerInfo.mPracticeTowerProDic[gateId][1];
		this.mPracticeTowerLayerInfo = mPracticeTowerLayerInfo;
		
		m_PracticeRanker.Init(m_PracticeTowerPro.mLeagueBossPro.GetMainHeroPro());
		
		KitBagAtlasManager.Instance.SetSprite(portraitSprite, m_PracticeTowerPro.mLeagueBossPro.GetMainHeroPro().tImgName);
		
		// With current gate 2, gate 1 shows as passed, gate 2 shows unpass plus the current tip,
		// and gate 3 shows unpass and grey.
		SetColor(gateId <= nowGate);
		
		currentTips.gameObject.SetActive(nowGate == gateId);
		
		passObj.gameObject.SetActive(gateId < nowGate);
		
		unPassOBj.gameObject.SetActive(nowGate <= gateId);
		
		// Each layer holds three gates, so layer 2, gate 1 displays floor (2-1)*3+1 = 4.
		gateLabel.text = string.Format(LabelDescManager.GetStr("PracticePracticeLevelSelect_GateTitle"),(mPracticeTowerLayerInfo.mLayer-1)*3 + gateId);	//第{0}层
		if( gateId <= nowGate ){		///到达了这层了
			PracticeTowerPro mPracticeTowerPro = Singleton<UserDataManager>.Instance.mPracticeDataManager.GetPassedPracticeTowerByGateId(gateId);
			// If a reached gate has no passed record, the stars keep whatever state they already
			// had.
			if(mPracticeTowerPro == null ) 	return;
			for( int i = 0; i < stars.Length; i++){
				stars[i].SetActive(i < mPracticeTowerPro.tStarLv);
			}
			
			// When the current gate's layer reward is waiting to be collected, the current gate is
			// redrawn as passed.
			if(gateId == nowGate 
				&& Singleton<UserDataManager>.Instance.mPracticeDataManager.mPracticeTowerStatus == PracticeTowerStatus.PracticeTowerStatusWaitForGetLayerReward)
			{
				passObj.SetActive(true);
				unPassOBj.gameObject.SetActive(false);
				currentTips.gameObject.SetActive(false);
			}
		}
	}
	
	void SetColor(bool isPassed){
		Color mColor = Color.white;
		if(!isPassed) mColor = Color.gray;
		
		portraitSprite.color = mColor;
		m_PracticeRanker.SetColor(isPassed);
	}
	
	void OnClick(){
		if(m_PracticeTowerPro.tGateId != Singleton<UserDataManager>.Instance.mPracticeDataManager.tNowTowerGateId)	return;
		
		PracticeTowerManager.Instance.ShowSelectGate(m_PracticeTowerPro.tGateId);
	}
}
