/*
 * Drives the child sprite animations that show a hero's walking ranker sprite. Awake caches them,
 * so Init and SetColor only reach children that existed at Awake.
 */
using UnityEngine;

public class PracticeRanker : MonoBehaviour {
	private UISpriteAnimation[] 	spriteAnimationList;

	void Awake(){
		spriteAnimationList = GetComponentsInChildren<UISpriteAnimation>();
	}
	
	void Start () {

	}
	public void Init(HeroPro mHeroPro){
		for(int i=0; i<spriteAnimationList.Length; i++){
			// Every animation gets the same prefix, and Reset restarts it on the new frames.
			spriteAnimationList[i].namePrefix = mHeroPro.mRankerPro.tImg + "_Walk_";
			spriteAnimationList[i].Reset();
		}
	}
	
	public void SetColor(bool isPass){
		Color mColor = Color.white;
		if(!isPass) mColor = Color.gray;
		
		for(int i=0; i<spriteAnimationList.Length; i++){
			// Animations whose sprite is not yet resolved are skipped.
			if(spriteAnimationList[i].mSprite != null){
				spriteAnimationList[i].mSprite.color = mColor;
			}
		}
	}
}
