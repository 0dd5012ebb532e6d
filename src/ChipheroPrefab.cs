/*
 * Shows one hero entry in the hero select panel. A tap hands the hero and its isUsed flag to
 * ChipUpManager and closes the panel. A horizontal swipe of more than 0.2 world units asks the
 * panel to page instead.
 */
using UnityEngine;

public class ChipheroPrefab : MonoBehaviour {

	public UISprite heroHead;
	public UISprite heroBack;
	public GameObject IsUsed;
	public bool isUsed;
	public UILabel heroLv;
	public UILabel heroName;

	HeroData data;

	public ChipSelectHero manager;

	public UISprite heroStar;

	private Vector3 mLastPos;

	private Plane mPlane;

	private Transform mTrans;
	public void Init(HeroData data){
		this.data = data;
		// A null hero is logged, but the lines after it still dereference data.
		if(data == null){
			Debuger.LogError("is empty");
		}

		KitBagAtlasManager.Instance.SetSprite(heroHead,data.heroPro.GetImg());
		//头像
		heroBack.spriteName = data.heroPro.tColorTypeImg;
		heroLv.text = data.tLv.ToString();

		heroName.text = data.GetName();

		heroStar.spriteName = data.StarImg;
	}
	void OnClick(){
		//选择英雄
		ChipUpManager.instance.SelectHero(data,isUsed);
		//关闭当前面板
		manager.Close(null);
	}

	void OnPress(bool pressed){
		if(mTrans == null) mTrans = transform;
		
		if (pressed) {
			mLastPos = UICamera.lastWorldPosition;
			// On press, the touch point is stored along with a plane through it facing the camera.
			// On release, the ray is cast onto that plane to measure the drag.
			mPlane = new Plane(mTrans.rotation * Vector3.back, mLastPos);
		}else {
			Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
			float dist = 0f;
			
			if (mPlane.Raycast(ray, out dist))
			{	
				Vector3 currentPos = ray.GetPoint(dist);
				Vector3 offset = currentPos - mLastPos;
				mLastPos = currentPos;
				// A drag to the left calls SelectAfter and a drag to the right calls SelectBefore.
				if (offset.x < -0.2f)
				{
					manager.SelectAfter(null);
				}
				else if (offset.x > 0.2f)
				{
					manager.SelectBefore(null);
				}
			}
		}
	}
}
