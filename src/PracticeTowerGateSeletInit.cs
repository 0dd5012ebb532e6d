/*
 * Fills the gate selection panel with the gate's absolute floor number and one PracticeGateSelect
 * per star level.
 */
using UnityEngine;
using System.Collections.Generic;

public class PracticeTowerGateSeletInit : MonoBehaviour {

	public UILabel levelShowLabel;
	public PracticeGateSelect[] practiceGateInfoList;
	public GameObject backBtn;
	
	void Start () {
		UIEventListener.Get(backBtn).onClick += Back;
	}
	
	void Back(GameObject go){
		this.gameObject.SetActive(false);
	}
	
	public void Init(PracticeTowerLayerInfo mPracticeTowerLayerInfo ,int gateId ){
		
		levelShowLabel.text = string.Format(LabelDescManager.GetStr("PracticePracticeLevelSelect_GateTitle"),(mPracticeTowerLayerInfo.mLayer-1)*3 + gateId);	//第{0}层
		
		Dictionary<int, PracticeTowerPro> tmpdic = mPracticeTowerLayerInfo.mPracticeTowerProDic[gateId];
		
		// Element i receives star level i+1, so the gate's dictionary must hold keys 1 to the
		// array length, or the lookup in PracticeGateSelect throws.
		for(int i = 0; i < practiceGateInfoList.Length; i++){
			practiceGateInfoList[i].Init(mPracticeTowerLayerInfo,gateId,i+1);
		}
	}
}
