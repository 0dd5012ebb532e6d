/*
 * Shows one difficulty option (star level) of a gate, with the obtainable star count and a hero
 * image cropped around the head. Clicking opens the fight confirmation popup with the chosen tower
 * entry.
 */
using UnityEngine;

public class PracticeGateSelect : MonoBehaviour {
	public UITexture heroTex;
	public UILabel canGetStarLabel;
	public UILabel modelLabel;
	
	private PracticeTowerPro mPracticeTowerPro;
	private PracticeTowerLayerInfo mPracticeTowerLayerInfo;
	
	void Start () {
	
	}
	
	public void Init(PracticeTowerLayerInfo mPracticeTowerLayerInfo,int gateId,int star ){
		
		this.mPracticeTowerLayerInfo = mPracticeTowerLayerInfo;
		// The star argument picks the difficulty entry, and a missing key throws here.
		mPracticeTowerPro = mPracticeTowerLayerInfo.mPracticeTowerProDic[gateId][star];
		
		canGetStarLabel.text = string.Format(LabelDescManager.GetStr("PracticePracticeLevelSelect_CanGet"), mPracticeTowerPro.tStarLv.ToString());
		
		
		HeroPro mHeroPro = mPracticeTowerPro.mLeagueBossPro.GetMainHeroPro();
		
		Texture mTexture = Resources.Load("HeroTex/" + mHeroPro.GetImg()) as Texture;
		
		const float ALL_SIZE = 500.0f;	// 源图Rect边长
		
		float tSize = (float)mTexture.height;	// 原图高
		float tOriPivot = (float)mHeroPro.tHeadPixelY;
		float tHeadCutSize = (float)heroTex.height;
		
		// The crop starts half the view height below the head pixel and is clamped so it stays
		// inside the 500-pixel source.
		float tMinPixel = Mathf.Clamp(tOriPivot - tHeadCutSize/2.0f, 0f, ALL_SIZE - tHeadCutSize);
		// For example, head Y 250, view height 200 and texture height 500 give tMinPixel 150, then
		// 150*500/250000 = 0.3.
		float tClampPixel = Mathf.Clamp01(tMinPixel *tSize /(ALL_SIZE*ALL_SIZE));
		
		heroTex.mainTexture = mTexture;
		// Continuing that example, the UV rect starts at 0.3 and spans 200/500 = 0.4 of the
		// texture height.
		heroTex.uvRect = new Rect( 0.0f, tClampPixel, 1.0f, tHeadCutSize/ALL_SIZE);
	}
	
	void OnClick(){
		EnsurePopManager mEnsurePopManager = PopViewManager.CreatePopPanel(PopViewEnum.Lobby_EnsureFightingPop).GetComponent<EnsurePopManager>();
		mEnsurePopManager.InitPracticeTower(mPracticeTowerPro, modelLabel.text,PracticeTowerManager.Instance.mActivityPro);
	}
}
