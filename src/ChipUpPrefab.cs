/*
 * Shows one fragment row in the star-up grid. A click adds up to ten pieces to ChipUpManager's
 * selection, and tapping the overlay removes one. num counts this row's pieces, shown as
 * num/owned, and the overlay is almost invisible while num is 0.
 */
using UnityEngine;

public class ChipUpPrefab : MonoBehaviour {

	//碎片图片
	public UISprite chipPic;
	//添加图标背景图
	public UISprite NotUse;
	//名字
	public UILabel ChipName;

	private ItemData data;
	//占有个数/加减个数
	public UILabel Number;
	private int num = 0;

	/// <summary>
	/// 获得拥有物品
	/// </summary>
	private int ItemNum{
		get{
			// Reads the owned count from the bag by item id on every access.
			return Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList[data.GetId()].GetNum();
		}
	}
	void Start () {
		//减多余的
		NotUse.alpha = 0.01f;

		// The overlay sprite doubles as the remove button.
		UIEventListener.Get(NotUse.gameObject).onClick = Remove;
	}

	void Remove(GameObject go){
		//减去一个
		if(num==0)
			return;
		num--;
		//减去到0
		if(num ==0){
			NotUse.alpha = 0.01f;
		}
		Number.text = num.ToString()+"/"+ItemNum;
		// After removing a piece, progress is recomputed, which animates the bar down.
		ChipUpManager.instance.RemoveReward(data);
		ChipUpManager.instance.UpdateProgress();
	}
	public void Init(ItemData data){
		this.data = data;

		KitBagAtlasManager.Instance.SetSprite(chipPic,data.GetImg());

		ChipName.text = data.mItemPro.mHeroPro.GetName();
		Number.text = "0/"+ItemNum;
	}
	//点击添加
	void OnClick(){
		//英雄为空
		if(ChipUpManager.instance.data == null){
			//do nothing
			return;
		}
		//个数为0，2状态
		if(num>=ItemNum){
			//do nothing
			return;
		}

		//进度值
		int m  = num;
		//每次添加个数为10
		int TenNum = 10;

		//已经添加的数+每次快捷增加的+原装碎片数
		if(num+TenNum>ItemNum){
			//满足 到去最大值
			TenNum  =(ItemNum - m);
		}
		// Caps the pieces added by the manager's i - j (bar target minus current value).
		if(TenNum >ChipUpManager.instance.i - ChipUpManager.instance.j){
			TenNum =ChipUpManager.instance.i - ChipUpManager.instance.j;
		}
		if(ChipUpManager.instance.isFull){
			GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("ChipUpPrefab_OnClick_ShowTextTips"));
		}
		// When the cap leaves zero, nothing is sent, and num stays as it was.
		if(TenNum!=0){
			ChipUpManager.instance.AddReward(data,TenNum);
			ChipUpManager.instance.UpdateProgress();
			ChipUpManager.instance.InitTween(gameObject);
		}

		num = m + TenNum; 
		if(num>0){
			NotUse.alpha = 1;
		}else{
			NotUse.alpha = 0.01f;
		}
		Number.text = num.ToString()+"/"+ItemNum;
	}
}
